// Scene content in code for LogoScene (the first scene): the logo and the persistent managers.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserLibrary;
using UserUI;

/// <summary>
/// Builds the first scene in two halves. The first is a logo canvas wired into LogoScene. The
/// second is one DontDestroyObject root that holds the persistent canvases, managers and library
/// components under three child groups named Canvas, Manager and Library.
/// </summary>
public static class LogoSceneContent {
	/// <summary>
	/// エフェクトデータの数 (コードが番号で出すエフェクトの最大 130 まで)
	/// </summary>
	const int EFFECT_DATA_LENGTH = 131;

	public static void Build(){
		// ロゴ
		GameObject canvas = SceneContents.UI( "Canvas", null );
		// Back is created before the two logos, so as the earlier sibling it is drawn beneath
		// them.
		Image back = SceneContents.UI( "Back", canvas.transform ).AddComponent<Image>();
		back.color = Color.white;
		// Both logo images start inactive; nothing here turns them on.
		Image priritec = SceneContents.UI( "PriritecLogo", canvas.transform, false ).AddComponent<Image>();
		Image hitpoint = SceneContents.UI( "HitpointLogo", canvas.transform, false ).AddComponent<Image>();

		LogoScene logo = new GameObject( "LogoScene" ).AddComponent<LogoScene>();
		Engine.Set( logo, "Back", back );
		Engine.Set( logo, "PriritecLogo", priritec );
		Engine.Set( logo, "HitpointLogo", hitpoint );
		// Normalized alpha over time: it rises from 0 to 1 by 0.25, holds at 1 until 0.75, then
		// falls back to 0 at 1.
		Engine.Set( logo, "LogoAlphaMotion", new AnimationCurve( new Keyframe( 0, 0 ), new Keyframe( 0.25f, 1 ), new Keyframe( 0.75f, 1 ), new Keyframe( 1, 0 ) ) );

		// 常駐マネージャー
		GameObject root = new GameObject( "DontDestroyObject" );
		root.AddComponent<DontDestroyObject>();
		// These three groups are the parents that DontDestoryCreator receives below, and the
		// canvas, manager and library builders below also place their objects under them.
		Transform canvasParent = Child( "Canvas", root.transform );
		Transform managerParent = Child( "Manager", root.transform );
		Transform libraryParent = Child( "Library", root.transform );

		DontDestoryCreator creator = Add<DontDestoryCreator>( root.transform );
		Engine.Set( creator, "_canvasParent", canvasParent );
		Engine.Set( creator, "_managerParent", managerParent );
		Engine.Set( creator, "_libraryParent", libraryParent );

		UIManager ui = Add<UIManager>( managerParent );
		// The array order follows the call order here, so CanvasList[0] is the fade canvas and
		// CanvasList[9] is the result canvas.
		Engine.Set( ui, "CanvasList", new GameObject[] {
			FadeCanvas( canvasParent ),
			FlashCanvas( canvasParent ),
			SaveIconCanvas( canvasParent ),
			SystemMessageCanvas( canvasParent ),
			TelopCanvas( canvasParent ),
			TalkCanvas( canvasParent ),
			SelectCanvas( canvasParent ),
			HeroPointCanvas( canvasParent ),
			ItemListCanvas( canvasParent ),
			ResultCanvas( canvasParent ),
		} );
		// The EventSystem is a direct child of the root, not of the Manager group, and is also
		// handed to UIManager.
		Engine.Set( ui, "UIEventSystem", Add<EventSystem>( root.transform ) );

		Add<LoadingManager>( managerParent );
		Add<SceneChangeManager>( managerParent );
		Add<SceneManager>( managerParent );
		Add<LocaleManager>( managerParent );
		Add<HardKeyManager>( managerParent );
		Add<TouchManager>( managerParent );
		Add<OriginalGameData>( managerParent );
		Add<CaptureManager>( managerParent );
		Add<PlatformControl>( managerParent );
		Add<SeList>( managerParent );
		Add<BgmList>( managerParent );
		Add<ButtonFlashManager>( managerParent );
		// The FPS counter gets its own canvas, Canvas_FPS, under the Canvas group, and its Text is
		// passed to FPSManager as FpsText.
		Engine.Set( Add<FPSManager>( managerParent ), "FpsText", SceneContents.Text( "FpsText", SceneContents.UI( "Canvas_FPS", canvasParent ).transform ) );
		Effect( managerParent );
		DebugMenuContent.Build( root.transform );

		Add<HpLib_GSystem>( libraryParent );
		// A two-slot sprite array is given to GEvent with both slots left empty.
		Engine.Set( Add<GEvent>( libraryParent ), "SystemMessageSprite", new Sprite[ 2 ] );
		Add<GMessage>( libraryParent );
	}

	/// <summary>
	/// SetParent with false keeps the new object's default local position, rotation and scale under
	/// the parent.
	/// </summary>
	static Transform Child( string _name, Transform _parent ){
		GameObject go = new GameObject( _name );
		go.transform.SetParent( _parent, false );
		return go.transform;
	}

	/// <summary>
	/// 型名の GameObject にコンポーネントを付ける
	/// </summary>
	static T Add<T>( Transform _parent ) where T : Component {
		// The child is named after the component type, so Add<SeList>( managerParent ) makes
		// Manager/SeList holding a SeList.
		return Child( typeof( T ).Name, _parent ).gameObject.AddComponent<T>();
	}

	// ---------------------------------------- 常駐キャンバス

	/// <summary> 画面のフェード (明けた状態) </summary>
	static GameObject FadeCanvas( Transform _parent ){
		// The fade canvas stays active but starts as fully transparent black (alpha 0), so the
		// screen shows through until something raises the alpha.
		GameObject go = SceneContents.Canvas( eUIKind.Canvas_Fade, _parent );
		go.AddComponent<Image>().color = new Color( 0, 0, 0, 0 );
		go.AddComponent<FadeController>();
		return go;
	}

	/// <summary> フラッシュ (キャンバスの Image) </summary>
	static GameObject FlashCanvas( Transform _parent ){
		GameObject go = SceneContents.Canvas( eUIKind.Canvas_Flash, _parent, false );
		go.AddComponent<Image>();
		return go;
	}

	static GameObject SaveIconCanvas( Transform _parent ){
		GameObject go = SceneContents.Canvas( eUIKind.Canvas_SaveIcon, _parent );
		// The icon Image starts inactive and is passed to SaveIconController as IconImage.
		Engine.Set( go.AddComponent<SaveIconController>(), "IconImage", SceneContents.Image( "Icon", go.transform, false ) );
		return go;
	}

	/// <summary> ウィンドウ、その Text と TapWait のキャンバス (システムメッセージ・テロップ) </summary>
	static GameObject WindowCanvas( eUIKind _kind, Transform _parent ){
		// The canvas and its TapWait start inactive, while Window and Text start active; the
		// system message and telop canvases share this layout.
		GameObject go = SceneContents.Canvas( _kind, _parent, false );
		Image window = SceneContents.Image( "Window", go.transform );
		SceneContents.Text( "Text", window.transform );
		SceneContents.Image( "TapWait", window.transform, false );
		return go;
	}

	static GameObject SystemMessageCanvas( Transform _parent ){
		return WindowCanvas( eUIKind.Canvas_SystemMessage, _parent );
	}

	static GameObject TelopCanvas( Transform _parent ){
		return WindowCanvas( eUIKind.Canvas_Telop, _parent );
	}

	/// <summary> 会話ウィンドウ (GMessage) </summary>
	static GameObject TalkCanvas( Transform _parent ){
		GameObject go = SceneContents.Canvas( eUIKind.Canvas_Talk, _parent, false );
		// The window's name comes from GMessage.WINDOW_PATH, so the object sits where GMessage's
		// path points.
		Image window = SceneContents.Image( GMessage.WINDOW_PATH, go.transform, false );
		SceneContents.Text( "Title", window.transform );
		SceneContents.Text( "Text", window.transform );
		SceneContents.Image( "TapWait", window.transform, false );
		SceneContents.Image( "Image", window.transform, false );
		return go;
	}

	/// <summary> 選択肢 (SelectController) </summary>
	static GameObject SelectCanvas( Transform _parent ){
		GameObject go = SceneContents.Canvas( eUIKind.Canvas_Select, _parent, false );
		// One button per slot, named by index; for example, a SELECT_MAX of 4 gives Select_0 to
		// Select_3, each with its own Text and an inactive Cursor.
		for( int i = 0; i < SelectController.SELECT_MAX; i++ ){
			Image select = SceneContents.Image( "Select_" + i, go.transform );
			select.gameObject.AddComponent<Button>();
			SceneContents.Text( "Text", select.transform );
			SceneContents.Image( "Cursor", select.transform, false );
		}
		return go;
	}

	/// <summary> ★・金貨を使うかの確認 (ConsumeCheckUI) </summary>
	static GameObject HeroPointCanvas( Transform _parent ){
		GameObject go = SceneContents.Canvas( eUIKind.Canvas_HeroPoint, _parent, false );
		go.AddComponent<ConsumeCheckUI>();
		Image window = SceneContents.Image( "Window", go.transform );
		SceneContents.Text( "Text", window.transform );
		// ボタンの文字は言語ごと (LocaleText)、はいは広告動画も頼む (ButtonAnimation.AdsStarButton、ConsumeCheckUI の広告)
		ButtonController yes = SceneContents.Button( "Yes", window.transform, eButtonUniquType.None, -1, eButtonType.Yes, true );
		// The animated Yes button skips the entry flash.
		Engine.Set( yes, "IsEntryFlash", false );
		// The four entries follow the same index order that SceneContents.LocaleText uses for
		// eLocaleLanguage.
		SceneContents.Text( "Text", yes.transform ).gameObject.AddComponent<LocaleText>().LocaleTextList = new[] { "はい", "Yes", "是", "是" };
		Transform no = SceneContents.Button( "No", window.transform, eButtonUniquType.None, -1, eButtonType.No ).transform;
		SceneContents.Text( "Text", no ).gameObject.AddComponent<LocaleText>().LocaleTextList = new[] { "いいえ", "No", "否", "否" };
		return go;
	}

	/// <summary> アイテムリスト (BaseScene.OnItemList など、フィールドと戦闘) </summary>
	static GameObject ItemListCanvas( Transform _parent ){
		GameObject go = SceneContents.Canvas( eUIKind.Canvas_List_Item, _parent, false );
		// リストの外のタッチで閉じる領域 (画面のピクセル座標): 上にリスト、下に説明
		RectTransform backWindow = SceneContents.Image( "BackWindow", go.transform ).rectTransform;
		// With a centred pivot, BackWindow covers x 20–620 and y 240–880. The description Window
		// below covers x 20–620 and y 20–260.
		backWindow.anchoredPosition = new Vector2( 320, 560 );
		backWindow.sizeDelta = new Vector2( 600, 640 );
		Image window = SceneContents.Image( "Window", go.transform );
		window.rectTransform.anchoredPosition = new Vector2( 320, 140 );
		window.rectTransform.sizeDelta = new Vector2( 600, 240 );
		SceneContents.Text( "Name", window.transform );
		SceneContents.Text( "Text", window.transform );
		SceneContents.Text( "Count", window.transform );
		SceneContents.Text( "Have", window.transform );

		// リストは BackWindow の上端から下へ並ぶ (ノードを押したタッチがリストの外にならない)
		Image scrollView = SceneContents.Image( "ScrollView", go.transform );
		// The scroll view's anchor at y 840 is 40 below BackWindow's top edge at 880.
		scrollView.rectTransform.anchoredPosition = new Vector2( 320, 840 );
		GameObject content = SceneContents.UI( "Content", scrollView.transform );
		GameObject node = SceneContents.Button( "Node", content.transform, eButtonUniquType.None, -1, eButtonType.Normal, true ).gameObject;
		// Each list node is 560 by 80, narrower than the 600-wide windows.
		node.GetComponent<RectTransform>().sizeDelta = new Vector2( 560, 80 );
		ButtonAnimation nodeAnim = node.GetComponent<ButtonAnimation>();
		nodeAnim.HardKeyGroup = eHardKeyButtonKind.Common_Item_List;
		Engine.Set( nodeAnim, "IsEntryFlash", false );
		SceneContents.Text( "Name", node.transform );
		SceneContents.Text( "Count", node.transform );
		// The node built above goes through Engine.Prefab and becomes ScrollItemList's nodeObject,
		// the template for list rows.
		Engine.Set( content.AddComponent<ScrollItemList>(), "nodeObject", Engine.Prefab( node ) );

		// 戦闘で使う時の はい・いいえ
		GameObject button = SceneContents.UI( "Button", go.transform, false );
		// Yes is index 0 and No is index 1 in the Common_Item_Sel hard-key group.
		ItemSelectButton( "Yes", button.transform, eButtonType.Yes, 0 );
		ItemSelectButton( "No", button.transform, eButtonType.No, 1 );

		SceneContents.Button( "Back", go.transform, eButtonUniquType.Back );
		return go;
	}

	static void ItemSelectButton( string _name, Transform _parent, eButtonType _type, int _index ){
		// AnimButton creates a ButtonAnimation, which joins the hard-key group at the given index.
		ButtonAnimation button = SceneContents.AnimButton( _name, _parent, eButtonUniquType.None, _type, eHardKeyButtonKind.Common_Item_Sel, _index );
		Engine.Set( button, "IsEntryFlash", false );
	}

	/// <summary> 戦闘・調査の結果 (ResultUIController、GEvent 6031/6032 はフィールドで使う) </summary>
	static GameObject ResultCanvas( Transform _parent ){
		GameObject go = SceneContents.Canvas( eUIKind.Canvas_Battle_Result, _parent, false );
		// TitleSprite gets two empty slots.
		Engine.Set( go.AddComponent<ResultUIController>(), "TitleSprite", new Sprite[ 2 ] );
		SceneContents.Image( "Back", go.transform, false );
		GameObject window = SceneContents.UI( "Window", go.transform );
		SceneContents.Image( "Title", window.transform );
		SceneContents.Image( "TapWait", window.transform );

		GameObject players = SceneContents.UI( "PlayerSpace", window.transform );
		// The loop runs 1 to PARTY_LENGTH inclusive, so names start at Player1; for example, a
		// PARTY_LENGTH of 3 gives Player1, Player2 and Player3.
		for( int i = 1; i <= OriginalGameData.PARTY_LENGTH; i++ ){
			GameObject player = SceneContents.UI( "Player" + i, players.transform );
			SceneContents.Image( "Character", player.transform );
			SceneContents.Text( "Level", player.transform );
			Image barBack = SceneContents.Image( "BarBack", SceneContents.UI( "BarFrame", player.transform ).transform );
			barBack.rectTransform.sizeDelta = new Vector2( 200, 16 );
			// The bar starts at width 0 inside its 200-wide BarBack, so 200 is its full length.
			SceneContents.Image( "Bar", barBack.transform ).rectTransform.sizeDelta = new Vector2( 0, 16 );
		}

		GameObject get = SceneContents.UI( "GetSpace", window.transform );
		SceneContents.Text( "Gold", get.transform );
		SceneContents.Text( "EXP", get.transform );
		// The item rows sit in the chain ScrollView/Viewport/Content under GetSpace.
		GameObject content = SceneContents.UI( "Content", SceneContents.UI( "Viewport", SceneContents.UI( "ScrollView", get.transform ).transform ).transform );
		SceneContents.Text( "ItemName", content.transform );
		SceneContents.Text( "ItemNumber", content.transform );

		SceneContents.Button( "Hero", window.transform, eButtonUniquType.Result_Hero );
		GameObject rect = SceneContents.UI( "Rect", SceneContents.UI( "Tips", window.transform ).transform );
		// A 560 by 40 rect holds the ScrollText line under Tips.
		rect.GetComponent<RectTransform>().sizeDelta = new Vector2( 560, 40 );
		SceneContents.Text( "ScrollText", rect.transform ).gameObject.AddComponent<ScrollText>();

		// 広告で結果を倍にするボタン (その知らせ SDKBattleRewardCallBack が panel/Window/adsButton を探す)
		Transform adsWindow = SceneContents.UI( "Window", SceneContents.UI( "panel", go.transform ).transform ).transform;
		// The cast holds because passing true makes Button attach a ButtonAnimation.
		ButtonAnimation ads = (ButtonAnimation)SceneContents.Button( "adsButton", adsWindow, eButtonUniquType.None, -1, eButtonType.Normal, true );
		// A click calls ads.AdsBattleRewardButton through the Button's onClick.
		ads.GetComponent<Button>().onClick.AddListener( ads.AdsBattleRewardButton );
		return go;
	}

	// ---------------------------------------- エフェクト

	/// <summary>
	/// EffectManager とエフェクトデータ: どのエフェクトも一つの仮のエフェクト (一回再生して終わる) を出す
	/// </summary>
	static void Effect( Transform _parent ){
		EffectManager manager = Add<EffectManager>( _parent );
		// effectView is an empty "View" object passed through Engine.Prefab.
		Engine.Set( manager, "effectView", Engine.Prefab( Child( "View", manager.transform ).gameObject ) );
		// There is a single view layer, at 0.
		Engine.Set( manager, "ViewLayerList", new float[] { 0f } );

		GameObject effect = Child( "Effect", manager.transform ).gameObject;
		effect.AddComponent<Script_SpriteStudio_Root>().ListAnimation = new Script_SpriteStudio_Root.AnimationData[] {
			new Script_SpriteStudio_Root.AnimationData(),
		};
		// [0]番号 [1]アニメーション [2]速さ% [3]戦闘の大きさ‰ [4]フィールドの大きさ [5]表示レイヤー [6]奥行き [7]エフェクトの番号
		sEffectData[] data = new sEffectData[ EFFECT_DATA_LENGTH ];
		for( int i = 0; i < data.Length; i++ ){
			// Every row points at effect object 0 with speed 100% and battle size 1000‰ (×1); for
			// example, data[42] is {42,0,100,1000,10000,0,0,0}.
			data[ i ].data = new int[] { i, 0, 100, 1000, 10000, 0, 0, 0 };
		}
		EffectData effectData = ScriptableObject.CreateInstance<EffectData>();
		Engine.Set( effectData, "effectObject", new GameObject[] { Engine.Prefab( effect ) } );
		Engine.Set( effectData, "effData", data );
		// The EffectData asset is created in memory and assigned directly, not loaded.
		manager.EffectDataSC = effectData;
	}
}
