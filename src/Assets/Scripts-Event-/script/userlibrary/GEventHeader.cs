/*
 * Holds only compile-time constants, with no methods or state: seven lost-action kinds,
 * slash-separated child paths for a hero point window and shop, and integer event codes split into
 * three blocks of a thousand. The blocks are 5000 for character events, 6000 for game data and
 * places, and 7000 for lists. Other code reads these values to pick a case, so renumbering a
 * constant changes what every comparison against it matches. Codes must stay unique within and
 * across blocks, or two events would become indistinguishable.
 */
using UserLibrary;
using UnityEngine;

namespace UserLibraryEvent
{
	/// <summary>
	/// The class has no instance members, so its values are read through the type name, as in
	/// GEventHeader.EV_GD_SET.
	/// </summary>
	public class GEventHeader
	{
		public const int EVENT_EFF_INDEX_MAX_LENGTH = 30;

		/// <summary>
		/// The kinds run contiguously from 0 to 6, one apart, giving seven kinds in total; a new
		/// kind taking 7 keeps that run unbroken.
		/// </summary>
		public const int LOST_AC_KIND_TREASURE = 0;
		public const int LOST_AC_KIND_GATE = 1;
		public const int LOST_AC_KIND_REC = 2;
		public const int LOST_AC_KIND_BT = 3;
		public const int LOST_AC_KIND_REVIVAL = 4;
		public const int LOST_AC_KIND_EXP = 5;
		public const int LOST_AC_KIND_SHOW_ONLY = 6;

		/// <summary>
		/// Each path uses '/' as separator, the nested-child form Unity's Transform.Find accepts.
		/// An entry containing a slash sits under the entry named by its prefix, such as Window/Yes
		/// under Window and Shop/Charge under Shop, so renaming a parent path means renaming its
		/// children too.
		/// </summary>
		public const string HERO_POINT_WINDOW_PATH          = "Window";
		public const string HERO_POINT_TEXT_PATH            = "Window/Text";
		public const string HERO_POINT_YES_PATH             = "Window/Yes";
		public const string HERO_POINT_NO_PATH              = "Window/No";
		public const string HERO_POINT_SHOW_ONLY_PATH       = "ShowOnly";
		public const string HERO_POINT_SHOP_PATH            = "Shop";
		public const string HERO_POINT_CHARGE_PATH          = "Shop/Charge";
		public const string HERO_POINT_SHOP_DIALOG_PATH     = "ShopDialog";

		// エベント関連.
		//5000〜 キャラクタのイベント.
		public const int EV_CHAR_RANGE_S = 5000;
		/// <summary>
		/// Each block's end equals the next block's start (6000 here). The blocks only stay
		/// disjoint when a test includes S and excludes E. With that reading, EV_C_MOVE at 5000
		/// counts as a character event and EV_GD_SET at 6000 does not.
		/// </summary>
		public const int EV_CHAR_RANGE_E = 6000;
		/// <summary>
		/// Character codes run from 5000 to 5040 and stay below the 6000 end, leaving room for more
		/// before the block fills.
		/// </summary>
		public const int EV_C_MOVE					=	5000;
		public const int EV_C_MOVE_HOLD_DIR			=	5001;
		public const int EV_C_MOVE_POS				=	5002;
		public const int EV_C_MOVE_POS_HOLD_DIR		=	5003;
		public const int EV_C_POS					=	5004;
		public const int EV_C_DIR					=	5005;
		public const int EV_C_DIR_MAIN_PLAYER		=	5006;
		public const int EV_C_ACTIVE				=	5007;
		public const int EV_C_ACTIVE_MULTI			=	5008;
		public const int EV_C_ACTIVE_FRAME			=	5009;
		public const int EV_C_ACTIVE_TIME			=	5010;
		public const int EV_C_MOVE_SPEED			=	5011;
		public const int EV_C_MOVING_WAIT			=	5012;
		public const int EV_C_PARTY_CALL			=	5013;
		public const int EV_C_MOVE_STOP				=	5014;
		public const int EV_ON_ENCOUNT				=	5015;
		public const int EV_C_CHANGE_ANIM			=	5016;
		public const int EV_C_CHANGE_ANIM_SET		=	5017;
		public const int EV_C_SET_SCALE				=	5018;
		public const int EV_C_INIT_SCALE			=	5019;
		public const int EV_C_SET_ROTATE			=	5020;
		public const int EV_C_INIT_ROTATE			=	5021;
		public const int EV_C_NPC_ADD_PARTY			=	5022;
		public const int EV_C_NPC_DEL_PARTY			=	5023;
		public const int EV_C_CHANGE_PARTY_NUMBER	=	5024;
		public const int EV_C_SET_SPRITE_POS		=	5025;
		public const int EV_C_ADD_SPRITE_POS		=	5026;
		/// <summary>
		/// No constant takes 5027; the numbering skips from 5026 to 5028.
		/// </summary>
		public const int EV_C_NOT_PLAY_ON			=	5028;
		public const int EV_C_NOT_PLAY_OFF			=	5029;
		public const int EV_C_PAD_ZERO_ON			=	5030;
		public const int EV_C_PAD_ZERO_OFF			=	5031;
		public const int EV_C_ALL_SUB_ON			=	5032;
		public const int EV_C_ALL_SUB_OFF			=	5033;
		public const int EV_C_COLL_ON				=	5034;
		public const int EV_C_COLL_OFF				=	5035;
		public const int EV_C_POS_TO_CHARA			=	5036;
		public const int EV_PARTY_DIR_HOLD_ON		=	5037;
		public const int EV_PARTY_DIR_HOLD_OFF		=	5038;
		public const int EV_C_PARTY_CALL_NOT_DISABLE =	5039;
		public const int EV_C_PARTY_STOP			=	5040;
		//6000〜 ゲームデータ・場所に関わる物.
		public const int EV_GAME_DATA_RANGE_S = 6000;
		/// <summary>
		/// The same boundary rule applies here: 7000 is also the list block's start and the value
		/// of EV_DATA_LIST_SKILL_DATA.
		/// </summary>
		public const int EV_GAME_DATA_RANGE_E = 7000;
		/// <summary>
		/// Game-data codes fill 6000 to 6054 without gaps, so a new code here would take 6055.
		/// </summary>
		public const int EV_GD_SET			= 6000;
		public const int EV_GD_CHECK		= 6001;
		public const int EV_GD_ADD			= 6002;
		public const int EV_GD_SUB			= 6003;
		public const int EV_GD_MUL			= 6004;
		public const int EV_GD_DIV			= 6005;
		public const int EV_GD_DEL			= 6006;
		public const int EV_SET_BT_EV		= 6007;
		public const int EV_SET_EV_FLG		= 6008;
		public const int EV_SET_EV_GD		= 6009;
		public const int EV_BT_SK			= 6010;
		public const int EV_SET_BT_TALK_PLAYER = 6011;
		public const int EV_SET_BT_TALK_ENEMY = 6012;
		public const int EV_CHANGE_MAP		= 6013;
		public const int EV_SET_EFFECT		= 6014;
		public const int EV_ADD_PARTY		= 6015;
		public const int EV_DEL_PARTY		= 6016;
		public const int EV_SET_WEATHER		= 6017;
		public const int EV_CHANGE_WEATHER	= 6018;
		public const int EV_CHECK_WEATHER	= 6019;
		public const int EV_SET_SHOP		= 6020;
		public const int EV_ON_SHOP_BUY		= 6021;
		public const int EV_ON_SHOP_SELL	= 6022;
		public const int EV_BT_OF_TALK		= 6023;
		public const int EV_BT_DF_TALK		= 6024;
		public const int EV_CHAPTER_UPDATE	= 6025;
		public const int EV_HERO_SET		= 6026;
		public const int EV_HERO_WAIT		= 6027;
		public const int EV_SET_EFF_USE_ID	= 6028;
		public const int EV_DEL_EFF_USE_ID	= 6029;
		public const int EV_WAIT_EFF_USE_ID	= 6030;
		public const int EV_ON_RESULT_WINDOW= 6031;
		public const int EV_RESULT_WAIT		= 6032;
		public const int EV_GO_TO_TITLE		= 6033;
		public const int EV_PLAY_EFF_USE_ID = 6034;
		public const int EV_SET_EFF_USE_ID_C= 6035;
		public const int EV_ITEM_REPLACE = 6036;
		public const int EV_AUTO_SAVE_DISABLE = 6037;
		public const int EV_AUTO_SAVE_ENABLE = 6038;
		public const int EV_RUN_AUTO_SAVE = 6039;
		public const int EV_CLEAR_ANALYTICS = 6040;
		public const int EV_MINIMAP_INIT = 6041;
		public const int EV_EFF_SET_TRAKING = 6042;
		public const int EV_EFF_DEL_TRAKING = 6043;
		public const int EV_CHAPTER_UPDATE_NO_SAVE = 6044;
		public const int EV_SET_TILE_SET = 6045;
		public const int EV_CHANGE_TILE_SET = 6046;
		public const int EV_FADE_TOUCH_ENABLE = 6047;
		public const int EV_SHOW_INTERSTITIAL = 6048;
		public const int EV_WAIT_INTERSTITIAL = 6049;
		public const int EV_MAP_MAIN_EVENT_END = 6050;
		public const int EV_EFF_SET_CAMERA_USE_ID = 6051;
		public const int EV_FIELD_UI_SHOW = 6052;
		public const int EV_UI_INPUT_DISABLE = 6053;
		public const int EV_UI_INPUT_ENABLE = 6054;

		//7000〜 リストに関わる物.
		public const int EV_DATA_LIST_RANGE_S = 7000;
		/// <summary>
		/// No block follows 8000, and the list codes stop at 7027.
		/// </summary>
		public const int EV_DATA_LIST_RANGE_E = 8000;
		public const int EV_DATA_LIST_SKILL_DATA		= 7000;
		public const int EV_DATA_LIST_SKILL_EF_DATA		= 7001;
		public const int EV_DATA_LIST_ITEM_DATA			= 7002;
		public const int EV_DATA_LIST_SKILL_FLG_DATA	= 7003;
		public const int EV_DATA_LIST_WEAPON_DATA		= 7004;
		public const int EV_DATA_LIST_CHARA_DATA		= 7005;
		public const int EV_DATA_LIST_EFFECT_DATA       = 7006;
		public const int EV_DATA_LIST_ENEMY_DATA		= 7007;
		public const int EV_DATA_LIST_ENC_DATA			= 7008;
		public const int EV_DATA_LIST_ENC_TABLE_DATA	= 7009;
		public const int EV_DATA_LIST_EXP_DATA			= 7010;
		public const int EV_DATA_LIST_SKILL_EX_TALK_DATA= 7011;
		public const int EV_DATA_LIST_MAP_DATA		= 7012;
		/// <summary>
		/// EV_SET_MAP_CHAR, and the later names without the DATA_LIST prefix such as
		/// EV_SET_TREASURE and EV_HELP_BODY, still lie between 7000 and 8000, so a range test
		/// groups them with the list codes.
		/// </summary>
		public const int EV_SET_MAP_CHAR		= 7013;
		public const int EV_SET_MAP_EVENT		= 7014;
		public const int EV_DATA_LIST_CHAPTER_BIG_DATA	= 7015;
		public const int EV_DATA_LIST_CHAPTER_SMALL_DATA= 7016;
		public const int EV_DATA_LIST_GROW_DATA			= 7017;
		public const int EV_SET_TREASURE		= 7018;
		public const int EV_SET_FIELD_ITEM		= 7019;
		public const int EV_SET_GATE			= 7020;
		public const int EV_TALK_CHARA_IMAGE	= 7021;
		public const int EV_HELP_SELECT			= 7022;
		public const int EV_HELP_TITLE			= 7023;
		public const int EV_HELP_BODY			= 7024;
		public const int EV_SET_PANEL_GROUP		= 7025;
		public const int EV_SET_PANEL_DATA		= 7026;
		public const int EV_DATA_LIST_TIPS_DATA	= 7027;

	}
}
