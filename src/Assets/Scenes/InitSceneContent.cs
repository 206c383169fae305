// Scene content in code for InitScene (the boot load).
using UnityEngine;
using UnityEngine.StandIn;

public static class InitSceneContent {
	/// <summary>
	/// 新しいゲームで始めるマップ
	/// </summary>
	public const int START_MAP_ID = 0;

	public static void Build(){
		Engine.Set( new GameObject( "InitScene" ).AddComponent<InitScene>(), "startMapID", START_MAP_ID );
	}
}
