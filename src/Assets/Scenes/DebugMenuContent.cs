// Scene content in code: the debug menu (DebugController, its object and canvas), kept with LogoScene's persistent managers.
using UnityEngine;
using UnityEngine.StandIn;

public static class DebugMenuContent {
	/// <summary>
	/// DebugController が開閉するページ
	/// </summary>
	static readonly string[] PAGES = {
		DebugController.ON_PATH, DebugController.OFF_PATH,
		DebugController.FLAG_PATH, DebugController.FIELD_PATH, DebugController.BATTLE_PATH, DebugController.MAP_PATH, DebugController.ENEMY_ACTION_PATH,
		DebugController.PAD_PATH, DebugController.EFFECT_PATH, DebugController.FONT_PATH, DebugController.SAVE_PATH, DebugController.LOAD_PATH,
		DebugController.DATA_PATH, DebugController.STATE_PATH, DebugController.ENC_PATH, DebugController.ITEM_PATH, DebugController.WEATHER_PATH,
		DebugController.BETA_PATH, DebugController.EVENT_PATH,
	};

	public static void Build( Transform _root ){
		GameObject canvas = SceneContents.UI( "Canvas_Debug", _root );
		canvas.AddComponent<Canvas>();
		// DebugController の Awake が表示する
		GameObject debug = SceneContents.UI( "Debug", canvas.transform, false );
		foreach( string page in PAGES ){
			SceneContents.UI( page, debug.transform );
		}

		GameObject go = new GameObject( "DebugController" );
		go.transform.SetParent( _root, false );
		Engine.Set( go.AddComponent<DebugController>(), "DebugObject", debug );
	}
}
