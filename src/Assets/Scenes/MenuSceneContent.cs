// Scene content in code for MenuScene: the MenuScene object with its slider methods, the top page (back, config) and
// the config page (the BGM, SE, minimap and pad alpha sliders at MenuSceneHeader's paths, back, back to the title and
// its check).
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
		SceneContents.Button( "BackButton", config, eButtonUniquType.Back );
		SceneContents.Button( "TitleButton", config, eButtonUniquType.None, MSH.HK_CONFIG_TITLE_BACK );
		Transform check = SceneContents.Image( MSH.CHECK_TITLE_PATH, config, false ).transform;
		SceneContents.Button( "Yes", check, eButtonUniquType.None, -1, eButtonType.Yes );
		SceneContents.Button( "No", check, eButtonUniquType.None, -1, eButtonType.No );
		Engine.Set( menu, "configPage", config.gameObject );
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
