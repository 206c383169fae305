// Scene content in code: the debug menu (DebugController, its object and canvas), kept with LogoScene's persistent managers.
// Debug/Off holds the button that opens it (Debug_On); Debug/On the menu (its page buttons and Debug_Off); each page
// below its own Back. The buttons call DebugMethodButton / DebugMethodSlider by their persistent listeners, as the
// inspector sets them; the lists are the DebugScroll* controllers on Page/MainView/Viewport/Content.
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserUI;

public static class DebugMenuContent {
	/// <summary>
	/// 中身の無いページ (DebugController の RunInit が開閉する)
	/// </summary>
	static readonly string[] EMPTY_PAGES = {
		DebugController.BATTLE_PATH, DebugController.ENEMY_ACTION_PATH, DebugController.PAD_PATH, DebugController.EFFECT_PATH,
		DebugController.FONT_PATH, DebugController.STATE_PATH, DebugController.WEATHER_PATH, DebugController.BETA_PATH,
	};

	/// <summary> ボタン一つの高さ </summary>
	const float BUTTON_HEIGHT = 60f;

	public static void Build( Transform _root ){
		GameObject canvas = SceneContents.UI( "Canvas_Debug", _root );
		canvas.AddComponent<Canvas>();
		// DebugController の Awake が表示する
		Transform debug = SceneContents.UI( "Debug", canvas.transform, false ).transform;

		// 開くボタン (DebugController.SetButtonAlpha が Off/Debug と Off/Debug/Text を読む)
		Transform off = SceneContents.UI( DebugController.OFF_PATH, debug ).transform;
		SceneContents.Text( "Text", SceneContents.Button( "Debug", off, eButtonUniquType.Debug_On ).transform, "Debug" );

		// メニュー
		Transform on = Page( debug, DebugController.ON_PATH, false );
		SceneContents.Text( "Text", SceneContents.Button( "Close", on, eButtonUniquType.Debug_Off ).transform, "Close" );
		Method( "Flag", on, "Flag", 0, dmb => dmb.GoFlag );
		Method( "Field", on, "Field", 0, dmb => dmb.GoField );
		Method( "Item", on, "Item", 0, dmb => dmb.GoItem );
		Method( "Data", on, "Data", 0, dmb => dmb.GoData );
		Method( "Save", on, "Save", 0, dmb => dmb.GoSave );
		Method( "Load", on, "Load", 0, dmb => dmb.GoLoad );
		Method( "Event", on, "Event", 0, dmb => dmb.GoEvent );
		Method( "FPS", on, "FPS Off", 0, dmb => dmb.FPSOnOff );
		Method( "FPSMode", on, "負荷：通常", 0, dmb => dmb.FPSMode );
		Method( "DebugButton", on, "デバッグボタン On", 0, dmb => dmb.DebugButtonOnOff );

		// フラグ (1 から)
		ListPage<DebugScrollFlag>( debug, DebugController.FLAG_PATH, dmb => dmb.ChangeFlag );

		// フィールド: マップ・エンカウントのページ、切り替え、エンカウントまでの歩数
		Transform field = Page( debug, DebugController.FIELD_PATH );
		Method( "Map", field, "Map", 0, dmb => dmb.GoMap );
		Method( "Enc", field, "Encount", 0, dmb => dmb.GoEnc );
		Method( "Coll", field, "プレイヤー衝突判定 On", 0, dmb => dmb.MainPlayerCollOnOff );
		Method( "EncCancel", field, "エンカウントあり", 0, dmb => dmb.EncountCanselOnOff );
		Method( "AutoSkip", field, "メッセージ AutoSkip Off", 0, dmb => dmb.MessageAutoSkipOnOff );
		Slider( "EncLowMin", field, 0, 10f, 60f, true, 30f, " 歩", sl => sl.EncountRate );
		Slider( "EncLowMax", field, 1, 20f, 100f, true, 50f, " 歩", sl => sl.EncountRate );
		ListPage<DebugScrollMap>( debug, DebugController.MAP_PATH, dmb => dmb.ChangeMap );
		ListPage<DebugScrollEncount>( debug, DebugController.ENC_PATH, dmb => dmb.RunEncount );

		// アイテム: 足す個数を選んでから、アイテムを押す
		Transform item = ListPage<DebugScrollItem>( debug, DebugController.ITEM_PATH, dmb => dmb.ItemButton );
		Method( "Plus1", item, "+1", 1, dmb => dmb.ItemPlus );
		Method( "Plus10", item, "+10", 10, dmb => dmb.ItemPlus );
		Method( "Minus1", item, "-1", 1, dmb => dmb.ItemMinus );
		Method( "All", item, "All", -1, dmb => dmb.ItemButton );

		// データ: ★、主人公のレベル (SelfNumber はキャラ番号 << 8 + 増減)、戦闘の獲得倍率
		Transform data = Page( debug, DebugController.DATA_PATH );
		Method( "HeroPoint", data, "★ +1", 1, dmb => dmb.AddHeroPoint );
		Transform level = SceneContents.UI( "Level", data ).transform;
		SceneContents.Text( "Text", level );
		Method( "Up", level, "Lv +1", 1, dmb => dmb.ChangeCharaLevel );
		Method( "Down", level, "Lv -1", -1, dmb => dmb.ChangeCharaLevel );
		Slider( "GoldRate", data, -1, 0f, 4f, false, 1f, " 倍", sl => sl.GetGoldRate );
		Slider( "ExpRate", data, -1, 0f, 4f, false, 1f, " 倍", sl => sl.GetExpRate );

		// セーブ・ロード (スロット 1 + 番号)、イベント (ev_debug)
		ListPage<DebugScrollSave>( debug, DebugController.SAVE_PATH, dmb => dmb.SaveButton );
		ListPage<DebugScrollLoad>( debug, DebugController.LOAD_PATH, dmb => dmb.LoadButton );
		ListPage<DebugScrollEvent>( debug, DebugController.EVENT_PATH, dmb => dmb.SetEvent );

		foreach( string page in EMPTY_PAGES ){
			Page( debug, page );
		}

		GameObject go = new GameObject( "DebugController" );
		go.transform.SetParent( _root, false );
		Engine.Set( go.AddComponent<DebugController>(), "DebugObject", debug.gameObject );
	}

	/// <summary>
	/// ページ (戻るボタン付き、メニュー以外)
	/// </summary>
	static Transform Page( Transform _debug, string _path, bool _isBack = true ){
		Transform page = SceneContents.UI( _path, _debug, false ).transform;
		if( _isBack ){
			SceneContents.Text( "Text", SceneContents.Button( "Back", page, eButtonUniquType.Back ).transform, "Back" );
		}
		return page;
	}

	/// <summary>
	/// DebugMethodButton のメソッドを押すと呼ぶボタン (下へ並べる)
	/// </summary>
	static DebugMethodButton Method( string _name, Transform _parent, string _text, int _selfNumber, System.Func<DebugMethodButton, UnityAction> _method ){
		GameObject go = SceneContents.UI( _name, _parent );
		go.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0, -BUTTON_HEIGHT * ( _parent.childCount - 1 ) );
		go.AddComponent<Image>();
		DebugMethodButton dmb = go.AddComponent<DebugMethodButton>();
		dmb.SelfNumber = _selfNumber;
		UnityEventTools.AddPersistentListener( go.AddComponent<Button>().onClick, _method( dmb ) );
		SceneContents.Text( "Text", go.transform, _text );
		return dmb;
	}

	/// <summary>
	/// リストのページ: MainView/Viewport/Content の ScrollController と、ノードのテンプレート (押すと _method)
	/// </summary>
	static Transform ListPage<T>( Transform _debug, string _path, System.Func<DebugMethodButton, UnityAction> _method ) where T : ScrollController {
		Transform page = Page( _debug, _path );
		Transform viewport = SceneContents.UI( "Viewport", SceneContents.UI( "MainView", page ).transform ).transform;
		GameObject content = SceneContents.UI( "Content", viewport );
		GameObject node = Method( "Node", content.transform, "", 0, _method ).gameObject;
		node.GetComponent<RectTransform>().sizeDelta = new Vector2( 400, BUTTON_HEIGHT );
		Engine.Set( content.AddComponent<T>(), "nodeObject", Engine.Prefab( node ) );
		return page;
	}

	/// <summary>
	/// DebugMethodSlider の付いたスライダーと、値を出す兄弟の Value
	/// </summary>
	static void Slider( string _name, Transform _parent, int _selfNumber, float _min, float _max, bool _isWhole, float _value, string _unit,
			System.Func<DebugMethodSlider, UnityAction<float>> _method ){
		Transform group = SceneContents.UI( _name, _parent ).transform;
		SceneContents.Text( "Value", group, _value + _unit );
		GameObject go = SceneContents.UI( "Slider", group );
		go.GetComponent<RectTransform>().sizeDelta = new Vector2( 400, 40 );
		Slider slider = go.AddComponent<Slider>();
		Engine.Set( slider, "m_MinValue", _min );
		Engine.Set( slider, "m_MaxValue", _max );
		Engine.Set( slider, "m_WholeNumbers", _isWhole );
		Engine.Set( slider, "m_Value", _value );
		DebugMethodSlider method = go.AddComponent<DebugMethodSlider>();
		method.SelfNumber = _selfNumber;
		UnityEventTools.AddPersistentListener( slider.onValueChanged, _method( method ) );
	}
}
