// Scene content in code for TitleScene.
using UnityEngine;

public static class TitleSceneContent {
	public static void Build(){
		new GameObject( "TitleScene" ).AddComponent<TitleScene>();
	}
}
