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

/// <summary>
/// Build creates Canvas_Debug under the given root with a Debug object beneath it, made with the
/// same false flag each page gets. It then adds the Off and On pages and one page per
/// DebugController path. Last, it adds a DebugController object whose DebugObject is Debug. Page
/// adds a Back button unless told not to, Method stacks a button below the parent's earlier
/// children, Slider adds a labelled slider, and ListPage fills a page's MainView/Viewport/Content
/// with a ScrollController holding a Node template. Each Method or Slider gets a SelfNumber and a
/// delegate that picks which method of its own component to bind.
/// </summary>
public static class DebugMenuContent {
	/// <summary>
	/// 中身の無いページ (DebugController の RunInit が開閉する)
	/// </summary>
	static readonly string[] EMPTY_PAGES = { DebugController.FONT_PATH, DebugController.WEATHER_PATH };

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
		// Page buttons pass SelfNumber 0. Close is child 0, so Flag lands at -60 and DebugButton,
		// the fourteenth, at -840.
		Method( "Flag", on, "Flag", 0, dmb => dmb.GoFlag );
		Method( "Field", on, "Field", 0, dmb => dmb.GoField );
		Method( "Item", on, "Item", 0, dmb => dmb.GoItem );
		Method( "Data", on, "Data", 0, dmb => dmb.GoData );
		Method( "Save", on, "Save", 0, dmb => dmb.GoSave );
		Method( "Load", on, "Load", 0, dmb => dmb.GoLoad );
		Method( "Event", on, "Event", 0, dmb => dmb.GoEvent );
		Method( "Battle", on, "Battle", 0, dmb => dmb.GoBattle );
		Method( "Pad", on, "Pad", 0, dmb => dmb.GoPad );
		Method( "Effect", on, "Effect", 0, dmb => dmb.GoEffect );
		Method( "Beta", on, "Beta", 0, dmb => dmb.GoBeta );
		Method( "FPS", on, "FPS Off", 0, dmb => dmb.FPSOnOff );
		Method( "FPSMode", on, "負荷：通常", 0, dmb => dmb.FPSMode );
		Method( "DebugButton", on, "デバッグボタン On", 0, dmb => dmb.DebugButtonOnOff );

		// フラグ (1 から)
		ListPage<DebugScrollFlag>( debug, DebugController.FLAG_PATH, dmb => dmb.ChangeFlag );

		// フィールド: マップ・エンカウントのページ、切り替え、カメラ・移動、エンカウントまでの歩数
		Transform field = Page( debug, DebugController.FIELD_PATH );
		Method( "Map", field, "Map", 0, dmb => dmb.GoMap );
		Method( "Enc", field, "Encount", 0, dmb => dmb.GoEnc );
		Method( "Coll", field, "プレイヤー衝突判定 On", 0, dmb => dmb.MainPlayerCollOnOff );
		Method( "EncCancel", field, "エンカウントあり", 0, dmb => dmb.EncountCanselOnOff );
		Method( "AutoSkip", field, "メッセージ AutoSkip Off", 0, dmb => dmb.MessageAutoSkipOnOff );
		// The four encounter sliders all bind EncountRate and differ only in SelfNumber 0 to 3 and
		// range: minimums 10 to 60, maximums 20 to 100, all whole steps.
		Slider( "EncLowMin", field, 0, 10f, 60f, true, 30f, " 歩", sl => sl.EncountRate );
		Slider( "EncLowMax", field, 1, 20f, 100f, true, 50f, " 歩", sl => sl.EncountRate );
		Slider( "EncMiddleMin", field, 2, 10f, 60f, true, 25f, " 歩", sl => sl.EncountRate );
		Slider( "EncMiddleMax", field, 3, 20f, 100f, true, 40f, " 歩", sl => sl.EncountRate );
		// The sliders that don't share a method pass SelfNumber -1.
		Slider( "CameraZoom", field, -1, 1f, 4f, false, 2f, "", sl => sl.ChangeCameraZoom );
		Slider( "CameraLateSpeed", field, -1, 0f, 1f, false, 0f, " 秒", sl => sl.ChangeCameraLateSpeed );
		Slider( "DirectionFastInput", field, -1, 0f, 100f, true, 20f, " %", sl => sl.ChangeDirectionFastInput );
		Slider( "FrontCollCount", field, -1, 1f, 20f, true, 20f, " 回", sl => sl.FrontCollChangeDirCount );
		Slider( "MoveSpeed", field, -1, 0f, 4f, false, 1.2f, "", sl => sl.MainPlayerMoveSpeed );
		Slider( "MapChipCorrect", field, -1, 0f, 0.001f, false, 0.0001f, "", sl => sl.MapChipCorrect );
		ListPage<DebugScrollMap>( debug, DebugController.MAP_PATH, dmb => dmb.ChangeMap );
		ListPage<DebugScrollEncount>( debug, DebugController.ENC_PATH, dmb => dmb.RunEncount );

		// アイテム: 足す個数を選んでから、アイテムを押す
		Transform item = ListPage<DebugScrollItem>( debug, DebugController.ITEM_PATH, dmb => dmb.ItemButton );
		// These go on the page itself after Back and MainView, so Plus1, Plus10, Minus1 and All
		// stack at -120, -180, -240 and -300. All shares ItemButton with the list nodes but passes
		// -1 instead of 0.
		Method( "Plus1", item, "+1", 1, dmb => dmb.ItemPlus );
		Method( "Plus10", item, "+10", 10, dmb => dmb.ItemPlus );
		Method( "Minus1", item, "-1", 1, dmb => dmb.ItemMinus );
		Method( "All", item, "All", -1, dmb => dmb.ItemButton );

		// データ: ★、主人公のレベル (SelfNumber はキャラ番号 << 8 + 増減)、戦闘の獲得倍率
		Transform data = Page( debug, DebugController.DATA_PATH );
		Method( "HeroPoint", data, "★ +1", 1, dmb => dmb.AddHeroPoint );
		Transform level = SceneContents.UI( "Level", data ).transform;
		SceneContents.Text( "Text", level );
		// Up and Down sit inside Level after its Text, at -60 and -120. With character 0 their
		// SelfNumber is just +1 or -1.
		Method( "Up", level, "Lv +1", 1, dmb => dmb.ChangeCharaLevel );
		Method( "Down", level, "Lv -1", -1, dmb => dmb.ChangeCharaLevel );
		Slider( "GoldRate", data, -1, 0f, 4f, false, 1f, " 倍", sl => sl.GetGoldRate );
		Slider( "ExpRate", data, -1, 0f, 4f, false, 1f, " 倍", sl => sl.GetExpRate );
		// AddGold はプレイ時間 (秒) を足す
		Method( "PlayTime", data, "プレイ時間 +1時間", 3600, dmb => dmb.AddGold );

		// 戦闘: 切り替え、敵の次のアクション (GoEnemyAction が番号を振る)、ステート、待ち時間と速さ
		Transform battle = Page( debug, DebugController.BATTLE_PATH );
		Method( "EffectSpeed", battle, "BattleSpeed エフェクト反映 Off", 0, dmb => dmb.EffectSpeedOnOff );
		Method( "DamageSpeed", battle, "BattleSpeed ダメージ数値反映 Off", 0, dmb => dmb.DamageSpeedOnOff );
		Method( "PlayerInvincible", battle, "味方無敵 Off", 0, dmb => dmb.PlayerInvincible );
		Method( "EnemyInvincible", battle, "敵無敵 Off", 0, dmb => dmb.EnemyInvincible );
		Method( "PlayerDeath", battle, "味方一撃死 Off", 0, dmb => dmb.PlayerDeath );
		Method( "EnemyDeath", battle, "敵一撃死 Off", 0, dmb => dmb.EnemyDeath );
		Method( "EnemyAction", battle, "敵アクション指定", 0, dmb => dmb.GoEnemyAction );
		Method( "State", battle, "State", 0, dmb => dmb.GoState );
		Slider( "WaitRate", battle, -1, 0f, 4f, false, 0f, " 倍", sl => sl.ChangeBattleWaitRate );
		Slider( "Speed", battle, -1, 1f, 4f, false, 1f, " 倍", sl => sl.ChangeBattleSpeed );
		// The action page has Back and MainView/Viewport/Content but no ScrollController.
		// ENEMY_ACTION_LENGTH blank buttons with SelfNumber 0 go directly into Content, stacked
		// from 0.
		Transform action = Content( Page( debug, DebugController.ENEMY_ACTION_PATH ) );
		for( int i = 0; i < EncountTable.ENEMY_ACTION_LENGTH; i++ ){
			Method( "Action" + i, action, "", 0, dmb => dmb.SetEnemyAction );
		}

		// ステート: 表示、付与する側、付与するステート (17 未満) とバフ (19 から、24 からは下げる)
		Transform state = Page( debug, DebugController.STATE_PATH );
		Method( "View", state, "ステート表示", 0, dmb => dmb.StateOnOff );
		Method( "Player", state, "ステート 味方", 0, dmb => dmb.StatePlayerButton );
		Method( "Enemy", state, "ステート 敵", 0, dmb => dmb.StateEnemyButton );
		// Buttons exist for i from 0 to 16 and from 19 to 28, 27 in all. Each is named StateOn
		// plus i, labelled with i and passes i as SelfNumber; 17 and 18 get none.
		for( int i = 0; i < 29; i++ ){
			if( i < 17 || i >= 19 ){
				Method( "StateOn" + i, state, i.ToString(), i, dmb => dmb.StateOn );
			}
		}

		// パッド
		Transform pad = Page( debug, DebugController.PAD_PATH );
		Slider( "ConfirmRange", pad, -1, 0.1f, 50f, false, 0.1f, "", sl => sl.ChangePadConfirmRange );
		Slider( "LimitDistance", pad, -1, 0f, 100f, true, 50f, "", sl => sl.ChangePadLimitDistance );
		Slider( "FadeIn", pad, -1, 0f, 5f, false, 0f, " 秒", sl => sl.ChangePadFadeIn );
		Slider( "FadeOut", pad, -1, 0f, 5f, false, 0f, " 秒", sl => sl.ChangePadFadeOut );

		// エフェクト (画面の中央で一回)、β テスト用
		ListPage<DebugScrollEffect>( debug, DebugController.EFFECT_PATH, dmb => dmb.OnEffect );
		Transform beta = Page( debug, DebugController.BETA_PATH );
		Method( "HRP_Critical", beta, "HRP_Critical", 0, dmb => dmb.HRP_Critical );
		Method( "HRP_SkillReset", beta, "HRP_SkillReset", 0, dmb => dmb.HRP_SkillReset );
		Method( "HRP_SetBuf", beta, "HRP_SetBuf", 0, dmb => dmb.HRP_SetBuf );

		// セーブ・ロード (スロット 1 + 番号)、イベント (ev_debug)
		ListPage<DebugScrollSave>( debug, DebugController.SAVE_PATH, dmb => dmb.SaveButton );
		ListPage<DebugScrollLoad>( debug, DebugController.LOAD_PATH, dmb => dmb.LoadButton );
		ListPage<DebugScrollEvent>( debug, DebugController.EVENT_PATH, dmb => dmb.SetEvent );

		// Empty pages get only a Back button.
		foreach( string page in EMPTY_PAGES ){
			Page( debug, page );
		}

		// Built after every page, as a sibling of Canvas_Debug under the root rather than inside
		// the canvas.
		GameObject go = new GameObject( "DebugController" );
		go.transform.SetParent( _root, false );
		Engine.Set( go.AddComponent<DebugController>(), "DebugObject", debug.gameObject );
	}

	/// <summary>
	/// ページ (戻るボタン付き、メニュー以外)
	/// </summary>
	static Transform Page( Transform _debug, string _path, bool _isBack = true ){
		// Every page is created with the false flag, and Back, when added, is its child 0.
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
		// The new object already counts in childCount, so each direct child is one slot: the first
		// sits at 0 and the nth at -60 × (n - 1). Children that aren't Method buttons, such as
		// slider groups or Level, still take a slot.
		go.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0, -BUTTON_HEIGHT * ( _parent.childCount - 1 ) );
		go.AddComponent<Image>();
		DebugMethodButton dmb = go.AddComponent<DebugMethodButton>();
		dmb.SelfNumber = _selfNumber;
		// _method picks a method of this button's own DebugMethodButton, the one whose SelfNumber
		// was just set.
		UnityEventTools.AddPersistentListener( go.AddComponent<Button>().onClick, _method( dmb ) );
		SceneContents.Text( "Text", go.transform, _text );
		return dmb;
	}

	/// <summary>
	/// リストのページ: MainView/Viewport/Content の ScrollController と、ノードのテンプレート (押すと _method)
	/// </summary>
	static Transform ListPage<T>( Transform _debug, string _path, System.Func<DebugMethodButton, UnityAction> _method ) where T : ScrollController {
		Transform page = Page( _debug, _path );
		Transform content = Content( page );
		// The Node is Content's first child, so it sits at 0. It is resized to 400 x 60 and made a
		// template only after its Text and listener exist.
		GameObject node = Method( "Node", content, "", 0, _method ).gameObject;
		node.GetComponent<RectTransform>().sizeDelta = new Vector2( 400, BUTTON_HEIGHT );
		Engine.Set( content.gameObject.AddComponent<T>(), "nodeObject", Engine.Prefab( node ) );
		// The page is returned so that callers can add buttons beside the list.
		return page;
	}

	/// <summary>
	/// ページの MainView/Viewport/Content (DebugController.GetChild が引く)
	/// </summary>
	static Transform Content( Transform _page ){
		Transform viewport = SceneContents.UI( "Viewport", SceneContents.UI( "MainView", _page ).transform ).transform;
		return SceneContents.UI( "Content", viewport ).transform;
	}

	/// <summary>
	/// DebugMethodSlider の付いたスライダーと、値を出す兄弟の Value
	/// </summary>
	static void Slider( string _name, Transform _parent, int _selfNumber, float _min, float _max, bool _isWhole, float _value, string _unit,
			System.Func<DebugMethodSlider, UnityAction<float>> _method ){
		Transform group = SceneContents.UI( _name, _parent ).transform;
		// Value is child 0 of the group and Slider child 1. The label joins the start value and
		// the unit, so 30 with " 歩" reads "30 歩".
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
