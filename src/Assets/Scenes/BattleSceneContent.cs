// Scene content in code for BattleScene.
using UnityEngine;

public static class BattleSceneContent {
	public static void Build(){
		new GameObject( "BattleScene" );
	}
}
