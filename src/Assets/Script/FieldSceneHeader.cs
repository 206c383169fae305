/*
 * Shared constants for the field scene: integer turn states, shop input modes, default shop
 * counts, and slash-separated relative paths naming child objects under UI roots, plus a font size
 * and a display prefix. A second namespace holds the two turn states of the init scene, which
 * `InitScene.Update` switches on. The path strings must match the object hierarchy names exactly,
 * including case and spaces. Nothing here holds state; every member is a compile-time constant.
 */
namespace FieldSceneHeader {
	public class FSH {

		// 初期化時に作る
		public const int MAP_ID_INIT					= 2;

		// ターン制御
		public const int TURN_FIELD						= 0;
		/// <summary>
		/// The turn values 0 to 4 are distinct, so one int can hold the current turn and be
		/// switched on.
		/// </summary>
		public const int TURN_ITEM						= 1;
		public const int TURN_SHOP						= 2;
		public const int TURN_BIG_MAP					= 3;
		public const int TURN_REVIEW					= 4;

		// ショップ挙動用
		public const int HK_SHOP_COUNT					= 0;
		/// <summary>
		/// Shop modes are separate from the turn values above, so 0 and 1 are reused without
		/// clashing.
		/// </summary>
		public const int HK_SHOP_CONFIRM				= 1;

		// ショップ汎用
		public const int SHOP_INIT_COUNT				= 1;
		/// <summary>
		/// The minimum equals the initial count, so a purchase quantity starts at the lowest value
		/// it may take.
		/// </summary>
		public const int SHOP_MIN_COUNT					= 1;

		// 共通パース
		public const string FIELD_CHAPTER_PATH			= "Chapter";
		public const string FIELD_MINIMAP_PATH			= "MiniMap";

		// ショップ部屋
		public const string SHOP_CHECK_PATH				= "Check";
		/// <summary>
		/// These paths all sit under the "Check" node, so renaming that node means updating every
		/// path with that prefix.
		/// </summary>
		public const string SHOP_CHECK_ITEM_NAME_PATH	= "Check/Item/Name";
		public const string SHOP_CHECK_ITEM_IMAGE_PATH	= "Check/Item/Image";
		public const string SHOP_CHECK_COUNT_PATH		= "Check/Count/Number";

		public const string SHOP_BUTTON_PATH			= "Button";

		public const string SHOP_SCROLL_PATH			= "ScrollView";
		public const string SHOP_SCROLL_CONTENT_PATH	= "ScrollView/Content";
		public const string SHOP_SCROLL_BAR_PATH		= "ScrollView/Scrollbar";
		/// <summary>
		/// The space in "Sliding Area" is part of the object name and must stay as written.
		/// </summary>
		public const string SHOP_SCROLL_HANDLE_PATH		= "ScrollView/Scrollbar/Sliding Area/Handle";

		public const string SHOP_HAVE_GOLD_PATH			= "Frame/Gold";
		/// <summary>
		/// Two separate children under "Frame" are named for the gold display.
		/// </summary>
		public const string SHOP_HAVE_GOLD_PATH_2		= "Frame/Text";

		public const string SHOP_WINDOW_PATH			= "Window";
		public const string SHOP_WINDOW_NAME_PATH		= "Window/Name";
		public const string SHOP_WINDOW_TEXT_PATH		= "Window/Text";
		public const string SHOP_WINDOW_HAVE_PATH		= "Window/Have";
		public const string SHOP_WINDOW_COUNT_PATH		= "Window/Count";

		// フィールド部屋
		public const string FRONT_CHECK_BUTTON_PATH		= "FrontCheckButton";
		public const string PAD_CHANGE_BUTTON_PATH		= "PadChangeButton";
		public const string GUIDE_BUTTON_PATH			= "GuideButton";
		public const string ITEM_BUTOTN_PATH			= "ItemButton/Item";
		public const string MENU_BUTTON_PATH			= "ItemMenu";

		public const string CHAPTER_SCROLL_TEXT_PATH	= "Window/Down/ScrollText";
		public const string CHAPTER_TEXT_PATH			= "Window/Up/Chapter";
		public const string CHAPTER_GAUGE_PATH			= "Window/Up/GaugeBack/GaugeFront";

		public const string MINIMAP_SPRITE_PATH			= "Minimap";
		public const string MINIMAP_PATH				= "Frame/Mask/MiniMap";
		public const string MINIMAP_PLAYER_PATH			= "Frame/Mask/MiniMap/Player";

		public const string MINIMAP_TOP_FRAME_PATH		= "TopFrame";

		public const string WORLD_GET_ITEM_PATH			= "GetItem";

		public const string STAR_TIMER_PATH				= "TimerIcon";
		public const string STAR_SECOND_PATH			= "TimerIcon/SecondIcon";

		public const string STAR_COUNT_PATH				= "StarCount/Text";

		public const string ADS_BUTTON_PATH				= "AdsButton";

		/// <summary>
		/// The trailing slash lets a file name be appended directly, for example "MapData/" plus a
		/// name.
		/// </summary>
		public const string MAP_DATA_PATH				= "MapData/";
		public const string SHADOW_PATH					= "Sprite/Shadow";

		// ガイド座標用定数
		public const int GUIDE_MES_FONT_SIZE			= 36;

		// 獲得★演出用
		public const string STAR_TIMER_GET_TEXT			= "★ + ";

		// レビュー用
		public const string REVIEW_WINDOW_PATH			= "Window";
		/// <summary>
		/// The iOS review window is its own node, and its buttons live under "ButtonSpace".
		/// </summary>
		public const string REVIEW_WINDOW_IOS_PATH		= "WindowiOS";
		public const string REVIEW_WINDOW_IOS_BUTTON_PATH= "WindowiOS/ButtonSpace";
		public const string REVIEW_TITLE_PATH			= "CheckWindow";
	}
}

namespace InitSceneHeader {
	/// <summary>
	/// `TURN_START` is 0, which is the value `InitScene.Init` writes, so the scene always begins in
	/// that turn.
	/// </summary>
	public class ISH {
		public const int TURN_START					= 0;
		public const int TURN_LOAD_NOW				= 1;
	}
}
