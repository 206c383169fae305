// Scene content in code for InitScene (the boot load).
using UnityEngine;

public static class InitSceneContent {
	public static void Build(){
		new GameObject( "InitScene" );
	}
}
