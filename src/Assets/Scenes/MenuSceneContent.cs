// Scene content in code for MenuScene.
using UnityEngine;

public static class MenuSceneContent {
	public static void Build(){
		new GameObject( "MenuScene" );
	}
}
