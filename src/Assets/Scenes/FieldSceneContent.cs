// Scene content in code for FieldScene.
using UnityEngine;

public static class FieldSceneContent {
	public static void Build(){
		new GameObject( "FieldScene" );
	}
}
