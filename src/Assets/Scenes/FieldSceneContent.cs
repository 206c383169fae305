// Scene content in code for FieldScene: the FieldScene object with its serialized references (tile map, map and tile
// set data, main player, parents and prefabs of the map's objects), the camera, CharacterManager, and the field
// canvases with the child paths the scripts look up.
using System.Runtime.CompilerServices;
using CreativeSpore.RpgMapEditor;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserUI;

/// <summary>
/// Build creates the FieldScene component and hands it everything through Engine.Set. That covers
/// the AutoTileMap, the MapData built from MAP_LAYOUT and MAP_LOAD, and a tile set with one entry
/// per eTileSetKind. It also covers the main player and templates for party members, NPCs,
/// treasure, items, gates, panels, eventers, encounter data, guides and emotions. The camera tracks
/// the main player. FieldCanvas returns the encounter effect Image that becomes EncEffectImage.
/// Character gives every character a Sprite child with animation and depth components, and
/// YesNoWindow builds the localized confirm windows used by the title-back and review canvases.
/// </summary>
public static class FieldSceneContent {
	/// <summary>
	/// マップの並び: 上の行から、'#' は壁 (BLOCK)、'.' は地面 (OVERLAY)。添字がマップ番号
	/// </summary>
	static readonly string[][] MAP_LAYOUT = {
		// 0: 村 (24 x 24) 北に囲い、y=10 の壁に門 (12,10)、南に壁 (8..16,14)
		new string[] {
			"...................#....",
			"...................#....",
			"...................#....",
			"...................#....",
			"...................#####",
			"........................",
			"........................",
			"........................",
			"........................",
			"........................",
			"############.###########",
			"........................",
			"........................",
			"........................",
			"........#########.......",
			"........................",
			"........................",
			"........................",
			"........................",
			"........................",
			"........................",
			"........................",
			"........................",
			"........................",
		},
		// 1: 家 (12 x 10)
		new string[] {
			"############",
			"#..........#",
			"#..........#",
			"#..........#",
			"#..........#",
			"#..........#",
			"#..........#",
			"#..........#",
			"#..........#",
			"############",
		},
	};

	/// <summary>
	/// マップの読込データ: 名前、開始位置 X/Y・向き (0上 1下 2右 3左)、キャラ (ev_map_c)・イベンター (ev_map_e)・
	/// 開始 (ev_map_s) のイベント名、エンカウント・宝箱・物拾い・ゲート・パネルの有無
	/// </summary>
	static readonly (string name, int x, int y, int dir, string chara, string eventer, string start, bool[] check)[] MAP_LOAD = {
		( "Village", 4, 4, 1, "CHARA_0", "EVENT_0", "START_0", new bool[] { true, true, true, true, true } ),
		( "House", 5, 7, 0, "-1", "EVENT_1", "START_1", new bool[] { false, false, false, false, false } ),
	};

	/// <summary> カメラのズーム (24px のマスが 48px) </summary>
	const float CAMERA_ZOOM = 2f;

	/// <summary> 主人公の移動速度 (1秒のワールド移動量) </summary>
	const float PLAYER_SPEED = 1.2f;

	/// <summary> 切り欠きのある画面で UI を下げる量 </summary>
	const float SAFE_AREA_TOP = 88f;

	public static void Build(){
		FieldScene field = new GameObject( "FieldScene" ).AddComponent<FieldScene>();
		Engine.Set( field, "sceneKind", UserScene.eSceneKind.Field );

		// マップ (ワールドの原点に置く)
		AutoTileMap tileMap = new GameObject( "AutoTileMap" ).AddComponent<AutoTileMap>();
		MapData mapData = CreateMapData();
		// GetMapData(0) feeds the AutoTileMap. FieldScene's field named mapData holds the
		// AutoTileMap itself, and MapDataSC holds the whole MapData.
		Engine.Set( tileMap, "mapData", mapData.GetMapData( 0 ) );
		Engine.Set( field, "mapData", tileMap );
		Engine.Set( field, "tileSetSC", CreateTileSetData() );
		field.MapDataSC = mapData;

		// 主人公・パーティ
		GameObject player = Character<MainPlayerController>( "MainPlayer" );
		// 加速・減速用の移動 (デバッグの移動速度スライダーが引く): 速さは一定
		CharacterMoveCustom move = player.AddComponent<CharacterMoveCustom>();
		move.Speed = move.SpeedMax = move.SpeedMin = PLAYER_SPEED;
		Engine.Set( field, "mainPlayer", player.transform );
		Engine.Set( field, "subPlayerParent", new GameObject( "SubPlayerParent" ).transform );
		GameObject sub = Character<SubPlayerController>( "SubPlayer" );
		// Party members use the plain BaseCharacterMove at the same speed, rather than
		// CharacterMoveCustom.
		sub.AddComponent<BaseCharacterMove>().Speed = PLAYER_SPEED;
		Engine.Set( field, "subPlayerPrefab", Engine.Prefab( sub ) );

		// マップのキャラクター・物
		Engine.Set( field, "npcParent", new GameObject( "NpcParent" ).transform );
		GameObject npc = Character<NonPlayerGeneric>( "Npc" );
		Engine.Set( npc.GetComponent<NonPlayerGeneric>(), "actionKind", NonPlayerGeneric.eNonPlayerActionKind.TimeMove );
		// The shadow is a second renderer under the Sprite child that Character creates, found by
		// that name.
		SpriteRenderer shadow = SpriteChild( "Shadow", npc.transform.Find( "Sprite" ) );
		npc.GetComponent<NonPlayerGeneric>().ShadowSprite = shadow;
		Engine.Set( field, "npcPrefab", Engine.Prefab( npc ) );
		Engine.Set( field, "treasurePrefab", Engine.Prefab( Character<TreasureController>( "Treasure" ) ) );
		Engine.Set( field, "fieldItemPrefab", Engine.Prefab( Character<FieldItemController>( "FieldItem" ) ) );
		Engine.Set( field, "gatePrefab", Engine.Prefab( Character<GateController>( "Gate" ) ) );
		GameObject panel = Character<PanelController>( "Panel" );
		// IsColl is cleared on the panel before it becomes a template.
		panel.GetComponent<PanelController>().IsColl = false;
		Engine.Set( field, "panelPrefab", Engine.Prefab( panel ) );

		Engine.Set( field, "eventerParent", new GameObject( "EventerParent" ).transform );
		GameObject eventer = new GameObject( "Eventer" );
		eventer.AddComponent<FiledEventer>();
		Engine.Set( field, "eventerPrefab", Engine.Prefab( eventer ) );

		Engine.Set( field, "encParent", new GameObject( "EncParent" ).transform );
		GameObject encTable = new GameObject( "EncountTable" );
		encTable.AddComponent<EncountTable>();
		Engine.Set( field, "encountTabPre", Engine.Prefab( encTable ) );
		GameObject encData = new GameObject( "EncountData" );
		encData.AddComponent<EncountData>();
		Engine.Set( field, "encountDataPre", Engine.Prefab( encData ) );

		Engine.Set( field, "guideParent", new GameObject( "GuideParent" ).transform );
		GameObject guide = new GameObject( "Guide" );
		guide.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>( "Texture/Field/guide" );
		Engine.Set( field, "guidePregab", Engine.Prefab( guide ) );

		GameObject emotion = new GameObject( "Emotion" );
		EmotionController emoCtrl = emotion.AddComponent<EmotionController>();
		Engine.Set( emoCtrl, "iconRenderer", emotion.AddComponent<SpriteRenderer>() );
		// The icon renderer sits on the Emotion object itself, and iconSprite holds a single
		// sprite.
		Engine.Set( emoCtrl, "iconSprite", new Sprite[] { Resources.Load<Sprite>( "Texture/Field/emotion_0" ) } );
		Engine.Set( field, "emotionPrefab", Engine.Prefab( emotion ) );

		// カメラ
		GameObject cameraObj = new GameObject( "Main Camera" );
		cameraObj.tag = "MainCamera";
		// The camera sits 10 units back from the map plane, which is at the origin.
		cameraObj.transform.position = new Vector3( 0f, 0f, -10f );
		// シーンに保存された大きさ (BaseCamera がズームから決める値): 最初の Update より前にミニマップが GetCameraRect で測る
		cameraObj.AddComponent<Camera>().orthographicSize = BaseCamera.INSCRIBED_VIRTUAL_HEIGHT / ( 2f * CAMERA_ZOOM ) / BaseCamera.PIXELS_PER_UNIT;
		MoveCamera moveCamera = cameraObj.AddComponent<MoveCamera>();
		moveCamera.Zoom = CAMERA_ZOOM;
		// The camera tracks the main player's transform.
		moveCamera.TrakingSetting.TargetObject = player.transform;

		new GameObject( "CharacterManager" ).AddComponent<CharacterManager>();

		// キャンバス
		Engine.Set( field, "padCtrl", PadCanvas() );
		Engine.Set( field, "PadChangeSprite", new Sprite[] { Resources.Load<Sprite>( "Texture/Field/pad_change_0" ), Resources.Load<Sprite>( "Texture/Field/pad_change_1" ) } );
		Engine.Set( field, "ItemSpriteNonSelect", Resources.Load<Sprite>( "Texture/Field/item_non_select" ) );
		// アイテムリストで選んで決定したアイテムをアイテムボタンに持つ (UserSelectItem)
		Engine.Set( field, "IsItemCanSelect", true );
		Engine.Set( field, "EncEffectImage", FieldCanvas() );
		BigMapCanvas();
		TitleBackCanvas();
		WorldSpaceCanvas();
		ShopCanvas();
		ReviewCanvas();
	}

	// ---------------------------------------- マップデータ

	/// <summary>
	/// マップデータ: マップごとの AutoTileMapData と読込データ
	/// </summary>
	static MapData CreateMapData(){
		AutoTileMapData[] tiles = new AutoTileMapData[ MAP_LAYOUT.Length ];
		MapLoadData[] load = new MapLoadData[ MAP_LOAD.Length ];
		for( int i = 0; i < MAP_LAYOUT.Length; i++ ){
			string[] rows = MAP_LAYOUT[ i ];
			AutoTileMapData data = ScriptableObject.CreateInstance<AutoTileMapData>();
			data.name = "map_" + i;
			// Every row must be as long as row 0, which sets the width. A longer row spills into
			// the next row's cells, or past the array on the last row. A shorter row leaves cells
			// at the enum's default value.
			data.TileMapWidth = rows[ 0 ].Length;
			data.TileMapHeight = rows.Length;
			// Cells are stored row by row at x + y × width: in the 12 x 10 house, cell (11, 9) is
			// index 119, the last of 120.
			data.CollisionType = new eTileCollisionType[ data.TileMapWidth * data.TileMapHeight ];
			for( int y = 0; y < rows.Length; y++ ){
				for( int x = 0; x < rows[ y ].Length; x++ ){
					// Any character other than '#' counts as ground.
					data.CollisionType[ x + y * data.TileMapWidth ] = rows[ y ][ x ] == '#' ? eTileCollisionType.BLOCK : eTileCollisionType.OVERLAY;
				}
			}
			tiles[ i ] = data;

			// Unity の直列化と同じく、コンストラクタを通さずに作る
			var m = MAP_LOAD[ i ];
			MapLoadData loadData = (MapLoadData)RuntimeHelpers.GetUninitializedObject( typeof( MapLoadData ) );
			// The map index fills the first and last slots, with start X, Y and direction between,
			// so House gives { 1, 5, 7, 0, 1 }.
			loadData.data = new int[] { i, m.x, m.y, m.dir, i };
			// The name comes first, then the character, eventer and start event names.
			loadData.strData = new string[] { m.name, m.chara, m.eventer, m.start };
			loadData.checkData = m.check;
			// An empty icon array, not null.
			loadData.iconData = new sMapLoadIconData[ 0 ];
			load[ i ] = loadData;
		}

		MapData mapData = ScriptableObject.CreateInstance<MapData>();
		// The tile and load arrays go into MapData in the same map order.
		Engine.Set( mapData, "AutoTileData", tiles );
		Engine.Set( mapData, "LoadData", load );
		return mapData;
	}

	/// <summary>
	/// タイルセット: グループ 0 に種類 (eTileSetKind) ごとの一つ
	/// </summary>
	static TileSetData CreateTileSetData(){
		TileSetData tileSet = ScriptableObject.CreateInstance<TileSetData>();
		TileSetGroup group = new TileSetGroup();
		// Sized by TileSetData.GetKindCount(), with one fresh AutoTileset per kind.
		group.TileSetList = new AutoTileset[ TileSetData.GetKindCount() ];
		for( int i = 0; i < group.TileSetList.Length; i++ ){
			group.TileSetList[ i ] = ScriptableObject.CreateInstance<AutoTileset>();
			// Casting i to eTileSetKind names each set after its enum member, or after the number
			// when no member has that value.
			group.TileSetList[ i ].name = "tileset_" + (eTileSetKind)i;
		}
		tileSet.TileSetGroupList = new TileSetGroup[] { group };
		return tileSet;
	}

	// ---------------------------------------- キャラクター

	/// <summary>
	/// キャラクター: 制御クラス、DirectionalAnimation、奥行き、SpriteRenderer は子の "Sprite"
	/// </summary>
	static GameObject Character<T>( string _name ) where T : BaseCharacterController {
		GameObject go = new GameObject( _name );
		// The Sprite child comes first, so lookups of "Sprite" under a character, like the NPC
		// shadow above, find it.
		SpriteChild( "Sprite", go.transform );
		go.AddComponent<DirectionalAnimation>();
		go.AddComponent<IsoSpriteController>();
		go.AddComponent<T>();
		return go;
	}

	static SpriteRenderer SpriteChild( string _name, Transform _parent ){
		GameObject go = new GameObject( _name );
		// With worldPositionStays false, the child keeps its local values as created.
		go.transform.SetParent( _parent, false );
		return go.AddComponent<SpriteRenderer>();
	}

	// ---------------------------------------- キャンバス

	/// <summary>
	/// 仮想パッド (NGUIPadController は CanvasScaler の付いたキャンバスの子、向きごとの画像を子に持つ)
	/// </summary>
	static NGUIPadController PadCanvas(){
		GameObject canvas = SceneContents.Canvas( eUIKind.Canvas_Pad, null );
		canvas.AddComponent<CanvasScaler>();
		GameObject pad = SceneContents.UI( "Pad", canvas.transform );
		pad.GetComponent<RectTransform>().sizeDelta = new Vector2( 150, 150 );
		foreach( string part in new string[] { "PadCenter", "PadUp", "PadDown", "PadRight", "PadLeft" } ){
			SceneContents.Image( part, pad.transform );
		}
		// 固定のパッドは画面の左下から (位置は OriginalGameData のパッドの設定)
		NGUIPadController padCtrl = pad.AddComponent<NGUIPadController>();
		padCtrl.PadOption.FixedCenterPointX = 0f;
		return padCtrl;
	}

	/// <summary>
	/// フィールドの UI: ボタン、章、ミニマップ、★の時計、エンカウント演出。エンカウント演出の Image を返す
	/// </summary>
	static Image FieldCanvas(){
		Transform canvas = SceneContents.Canvas( eUIKind.Canvas_Field, null ).transform;

		// メニューと広告のボタンは点滅する (FieldScene.MenuButtonSetFlash)、メニューの文字は言語ごと
		Transform menu = SceneContents.Button( "ItemMenu", canvas, eButtonUniquType.Filed_Menu, -1, eButtonType.Normal, true ).transform;
		SceneContents.Text( "Text", menu ).gameObject.AddComponent<LocaleText>().LocaleTextList = new[] { "メニュー", "Menu", "菜单", "選單" };
		SceneContents.Image( "Item", SceneContents.Button( "ItemButton", canvas, eButtonUniquType.Filed_Item ).transform );
		SceneContents.Button( "PadChangeButton", canvas, eButtonUniquType.Filed_PadChange );
		// FrontCheckButton is the only field button given both trailing false flags.
		SceneContents.Button( "FrontCheckButton", canvas, eButtonUniquType.Filed_FrontCheck, -1, eButtonType.Normal, false, false );
		SceneContents.Button( "GuideButton", canvas, eButtonUniquType.Field_Guide );
		SceneContents.Button( "AdsButton", canvas, eButtonUniquType.Field_Ads, -1, eButtonType.Normal, true );
		GameObject panel = SceneContents.UI( "panel", canvas );
		// A second AdsButton under panel holds the adTime image, created with false. It is
		// separate from the canvas-level AdsButton, and panel is the rect SetCanvasBounds adjusts.
		SceneContents.Image( "adTime", SceneContents.UI( "AdsButton", panel.transform ).transform, false );
		// 端末の切り欠き: panel は安全領域に合わせ、★の数は安全領域の狭い端末で、章は iPhoneX 型の画面で下げる
		Engine.Set( canvas.gameObject.AddComponent<SetCanvasBounds>(), "m_TargetPanels", new RectTransform[] { (RectTransform)panel.transform } );

		SceneContents.Image( "SecondIcon", SceneContents.Image( "TimerIcon", canvas ).transform );
		GameObject starCount = SceneContents.UI( "StarCount", canvas );
		SceneContents.Text( "Text", starCount.transform );
		SafeAreaCorrect safeArea = starCount.AddComponent<SafeAreaCorrect>();
		Engine.Set( safeArea, "m_UseAddPosition", true );
		Engine.Set( safeArea, "m_AddPosition", new Vector2( 0, -SAFE_AREA_TOP ) );

		// 章
		GameObject chapter = SceneContents.UI( "Chapter", canvas );
		iPhoneXCorrect iPhoneX = chapter.AddComponent<iPhoneXCorrect>();
		Engine.Set( iPhoneX, "m_useAnchorPosY", true );
		// Chapter is moved by an anchored Y of -88, while StarCount uses an added position.
		Engine.Set( iPhoneX, "m_anchorPosY", -SAFE_AREA_TOP );
		chapter.AddComponent<CanvasGroup>();
		ChapterWindow( chapter.transform );

		// ミニマップ (押すと大きいマップ)
		ButtonController minimapButton = SceneContents.Button( "MiniMap", canvas, eButtonUniquType.Filed_Minimap_Chapter );
		// The minimap button and Chapter both get a CanvasGroup.
		minimapButton.gameObject.AddComponent<CanvasGroup>();
		GameObject mask = SceneContents.UI( "Mask", SceneContents.UI( "Frame", minimapButton.transform ).transform );
		mask.GetComponent<RectTransform>().sizeDelta = new Vector2( 200, 200 );
		Image minimapImage = SceneContents.Image( "MiniMap", mask.transform );
		// MinimapController sits on the inner MiniMap image under Frame/Mask. Its own Image is
		// SelfImage, with a Player marker and an Icon created with false as OtherIcon.
		MinimapController minimap = minimapImage.gameObject.AddComponent<MinimapController>();
		Engine.Set( minimap, "SelfImage", minimapImage );
		Engine.Set( minimap, "PlayerImage", SceneContents.Image( "Player", minimapImage.transform ) );
		Engine.Set( minimap, "OtherIcon", SceneContents.Image( "Icon", minimapImage.transform, false ) );

		Image encEffect = SceneContents.Image( "EncEffect", canvas, false );
		// 640 wide and 0 tall, so it starts with no height.
		encEffect.rectTransform.sizeDelta = new Vector2( 640, 0 );
		return encEffect;
	}

	/// <summary>
	/// 章の表示: Window/Up (章の名前、進み具合のゲージ) と Window/Down (流れる小章の名前)
	/// </summary>
	static void ChapterWindow( Transform _parent ){
		GameObject window = SceneContents.UI( "Window", _parent );
		GameObject up = SceneContents.UI( "Up", window.transform );
		SceneContents.Text( "Chapter", up.transform );
		Image gaugeBack = SceneContents.Image( "GaugeBack", up.transform );
		gaugeBack.rectTransform.sizeDelta = new Vector2( 200, 16 );
		// GaugeFront starts 0 wide inside the 200-wide back, so the gauge starts empty.
		SceneContents.Image( "GaugeFront", gaugeBack.transform ).rectTransform.sizeDelta = new Vector2( 0, 16 );
		GameObject down = SceneContents.UI( "Down", window.transform );
		down.GetComponent<RectTransform>().sizeDelta = new Vector2( 300, 40 );
		SceneContents.Text( "ScrollText", down.transform ).gameObject.AddComponent<ScrollText>();
	}

	/// <summary>
	/// 大きいマップ: Frame/Mask/MiniMap (主人公の印 Player)、TopFrame、章の表示、戻る
	/// </summary>
	static void BigMapCanvas(){
		Transform canvas = SceneContents.Canvas( eUIKind.Canvas_BigMap, null, false ).transform;
		GameObject mask = SceneContents.UI( "Mask", SceneContents.UI( "Frame", canvas ).transform );
		// Same Frame/Mask/MiniMap/Player path as the field minimap, but with no MinimapController
		// and no button.
		SceneContents.Image( "Player", SceneContents.Image( "MiniMap", mask.transform ).transform );
		SceneContents.UI( "TopFrame", canvas );
		ChapterWindow( canvas );
		SceneContents.Button( "Back", canvas, eButtonUniquType.Back );
	}

	/// <summary>
	/// タイトルに戻るかの確認
	/// </summary>
	static void TitleBackCanvas(){
		Transform canvas = SceneContents.Canvas( eUIKind.Canvas_Field_TitleBack, null, false ).transform;
		// With no group given, the Yes and No here are plain Buttons.
		YesNoWindow( "Window", canvas, LocaleTextNames.FIELD_TITLE_BACK_ID );
	}

	/// <summary>
	/// 文と はい・いいえ の窓: 文字は LocaleTextNames の _textID (はい・いいえはその次の ID) の各言語 (LocaleText)
	/// </summary>
	static void YesNoWindow( string _name, Transform _parent, int _textID, bool _isActive = true, eHardKeyButtonKind _group = eHardKeyButtonKind.None ){
		Transform window = SceneContents.Image( _name, _parent, _isActive ).transform;
		SceneContents.LocaleText( "Text", window, _textID );
		// Yes and No take the next two IDs, so for a text ID N they show N + 1 and N + 2. They
		// take places 0 and 1 when a group is given.
		YesNoButton( "Yes", window, eButtonType.Yes, _textID + 1, _group, 0 );
		YesNoButton( "No", window, eButtonType.No, _textID + 2, _group, 1 );
	}

	/// <summary>
	/// はい・いいえのボタン (_group があればハードキーのグループに入る)
	/// </summary>
	static void YesNoButton( string _name, Transform _window, eButtonType _type, int _textID, eHardKeyButtonKind _group, int _groupIndex ){
		// Grouped buttons use AnimButton so they join the hard key group. Without a group a plain
		// Button is made and _groupIndex goes unused.
		ButtonController button = _group != eHardKeyButtonKind.None
			? SceneContents.AnimButton( _name, _window, eButtonUniquType.None, _type, _group, _groupIndex )
			: SceneContents.Button( _name, _window, eButtonUniquType.None, -1, _type );
		SceneContents.LocaleText( "Text", button.transform, _textID );
	}

	/// <summary>
	/// フィールド上の文字 (アイテム獲得の表示)
	/// </summary>
	static void WorldSpaceCanvas(){
		Transform canvas = SceneContents.Canvas( eUIKind.Canvas_WorldSpace, null ).transform;
		GameObject getItem = SceneContents.UI( "GetItem", canvas );
		getItem.AddComponent<WorldSpaceUI>();
		SceneContents.Text( "Text", getItem.transform );
	}

	/// <summary>
	/// ショップ: 所持金、説明、陳列リスト (ScrollShopList)、個数の確認、はい・いいえ、戻る
	/// </summary>
	static void ShopCanvas(){
		Transform canvas = SceneContents.Canvas( eUIKind.Canvas_Shop, null, false ).transform;

		Transform frame = SceneContents.Image( "Frame", canvas ).transform;
		SceneContents.Text( "Gold", frame );
		SceneContents.Text( "Text", frame );

		Transform window = SceneContents.Image( "Window", canvas ).transform;
		foreach( string name in new string[] { "Name", "Have", "Count", "Text" } ){
			SceneContents.Text( name, window );
		}

		Transform scrollView = SceneContents.Image( "ScrollView", canvas ).transform;
		GameObject content = SceneContents.UI( "Content", scrollView );
		// The cast needs SceneContents.Button to return a ButtonAnimation for these arguments; any
		// other ButtonController type throws InvalidCastException here.
		ButtonAnimation node = (ButtonAnimation)SceneContents.Button( "Node", content.transform, eButtonUniquType.None, -1, eButtonType.Normal, true );
		node.GetComponent<RectTransform>().sizeDelta = new Vector2( 560, 80 );
		node.HardKeyGroup = eHardKeyButtonKind.Shop_List;
		// Shop nodes join Shop_List and turn off IsEntryFlash, and get Name and Price, before the
		// template is made.
		Engine.Set( node, "IsEntryFlash", false );
		SceneContents.Text( "Name", node.transform );
		SceneContents.Text( "Price", node.transform );
		Engine.Set( content.AddComponent<ScrollShopList>(), "nodeObject", Engine.Prefab( node.gameObject ) );
		Image scrollbar = SceneContents.Image( "Scrollbar", scrollView );
		SceneContents.Image( "Handle", SceneContents.UI( "Sliding Area", scrollbar.transform ).transform );

		// Check, created with false, holds Item (Name, Image) and Count (Number with Up and Down).
		// The Yes and No group below is also created with false.
		Transform check = SceneContents.Image( "Check", canvas, false ).transform;
		Transform item = SceneContents.UI( "Item", check ).transform;
		SceneContents.Text( "Name", item );
		SceneContents.Image( "Image", item );
		Transform count = SceneContents.UI( "Count", check ).transform;
		SceneContents.Text( "Number", count );
		SceneContents.Button( "Up", count, eButtonUniquType.Shop_Up );
		SceneContents.Button( "Down", count, eButtonUniquType.Shop_Down );

		Transform button = SceneContents.UI( "Button", canvas, false ).transform;
		SceneContents.Button( "Yes", button, eButtonUniquType.None, -1, eButtonType.Yes );
		SceneContents.Button( "No", button, eButtonUniquType.None, -1, eButtonType.No );

		SceneContents.Button( "Back", canvas, eButtonUniquType.Back );
	}

	/// <summary>
	/// ストアレビューのお願い (Window / WindowiOS) と、やめた時のタイトルに戻る確認 (CheckWindow)
	/// </summary>
	static void ReviewCanvas(){
		Transform canvas = SceneContents.Canvas( eUIKind.Canvas_Review, null, false ).transform;
		// The three windows share Field_Review places 0 and 1. Only Window is created active;
		// WindowiOS and CheckWindow pass false.
		YesNoWindow( "Window", canvas, LocaleTextNames.REVIEW_TEXT_ID, true, eHardKeyButtonKind.Field_Review );
		YesNoWindow( "WindowiOS", canvas, LocaleTextNames.REVIEW_TEXT_iOS_ID, false, eHardKeyButtonKind.Field_Review );
		YesNoWindow( "CheckWindow", canvas, LocaleTextNames.REVIEW_TITLE_BACK_ID, false, eHardKeyButtonKind.Field_Review );
	}
}
