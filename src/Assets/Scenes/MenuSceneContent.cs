// Scene content in code for MenuScene: the MenuScene object with its slider methods, the top page (back, config) and
// the config page (the BGM, SE, minimap and pad alpha sliders at MenuSceneHeader's paths, the language button and its
// select page with the check window, back, back to the title and its check).
using MenuSceneHeader;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserUI;

public static class MenuSceneContent {
	public static void Build(){
		GameObject menuObj = new GameObject( "MenuScene" );
		MenuScene menu = menuObj.AddComponent<MenuScene>();
		Engine.Set( menu, "sliderMethod", menuObj.AddComponent<MenuSliderMethod>() );

		Transform canvas = SceneContents.UI( "Canvas", null ).transform;
		canvas.gameObject.AddComponent<Canvas>();

		// トップ: 戻るでフィールドへ、コンフィグボタンでコンフィグへ
		Transform top = SceneContents.UI( "TopPage", canvas ).transform;
		SceneContents.Button( MSH.TOP_BUTTON_BACK_PATH, top, eButtonUniquType.Back );
		SceneContents.Button( "ConfigButton", SceneContents.UI( MSH.BUTTON_SPACE_PATH, top ).transform, eButtonUniquType.None, MSH.HK_TOP_BUTTON_CON );
		Engine.Set( menu, "topPage", top.gameObject );

		// コンフィグ: スライダー、戻る、タイトルへ戻る (確認)
		Transform config = SceneContents.UI( "ConfigPage", canvas, false ).transform;
		Transform content = Path( config, MSH.DEEP_CONFIG_PATH );
		foreach( string name in new string[] { "BgmVol", "SeVol", "MapAlpha", "PadAlpha" } ){
			SceneContents.UI( "Slider", SceneContents.UI( name, content ).transform ).AddComponent<Slider>();
		}
		Transform language = SceneContents.Button( "Language", SceneContents.UI( "ButtonSpace", config.Find( "Window" ) ).transform, eButtonUniquType.None, MenuScene.HK_CONFIG_LANGUAGE ).transform;
		SceneContents.LocaleText( "Text", language, LocaleTextNames.LAN_BTN_ID );
		SceneContents.Button( "BackButton", config, eButtonUniquType.Back );
		SceneContents.Button( "TitleButton", config, eButtonUniquType.None, MSH.HK_CONFIG_TITLE_BACK );
		Transform check = SceneContents.Image( MSH.CHECK_TITLE_PATH, config, false ).transform;
		SceneContents.Button( "Yes", check, eButtonUniquType.None, -1, eButtonType.Yes );
		SceneContents.Button( "No", check, eButtonUniquType.None, -1, eButtonType.No );
		Engine.Set( menu, "configPage", config.gameObject );

		// 言語選択: 言語ごとのボタン (選択番号は eLocaleLanguage)、戻る、確認 (文は MenuScene が入れる)
		Transform select = SceneContents.Image( MSH.LANGUAGE_SELECT_PATH, config, false ).transform;
		SceneContents.LocaleText( "Title", select, LocaleTextNames.LAN_SEL_ID );
		int[] names = { LocaleTextNames.LAN_JPN_ID, LocaleTextNames.LAN_EN_ID, LocaleTextNames.LAN_CN_ID, LocaleTextNames.LAN_TW_ID };
		for( int i = 0; i < names.Length; i++ ){
			SceneContents.LocaleText( "Text", SceneContents.Button( ( (eLocaleLanguage)i ).ToString(), select, eButtonUniquType.None, i ).transform, names[ i ] );
		}
		SceneContents.Button( "BackButton", select, eButtonUniquType.Back );
		Transform window = SceneContents.UI( "Window", SceneContents.Image( "CheckWindow", select, false ).transform ).transform;
		SceneContents.Text( "Text", window );
		SceneContents.LocaleText( "Text", SceneContents.Button( "Yes", window, eButtonUniquType.None, -1, eButtonType.Yes ).transform, LocaleTextNames.LAN_CHANGE_YES_ID );
		SceneContents.LocaleText( "Text", SceneContents.Button( "No", window, eButtonUniquType.None, -1, eButtonType.No ).transform, LocaleTextNames.LAN_CHANGE_NO_ID );
	}

	/// <summary>
	/// パスの UI を順に作る。最後の子を返す
	/// </summary>
	static Transform Path( Transform _parent, string _path ){
		foreach( string name in _path.Split( '/' ) ){
			_parent = SceneContents.UI( name, _parent ).transform;
		}
		return _parent;
	}
}
