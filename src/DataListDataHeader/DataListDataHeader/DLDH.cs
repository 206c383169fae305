/*
 * Defines only integer constants, grouped by name prefix, that each give a slot position within a
 * fixed-width record. Each group counts its slots from 0 upward and ends with a MAX_LENGTH or
 * MAX_COUNT entry one past its last slot, so that entry can size an array for the group. The class
 * has no methods or fields beyond these constants, and other code reads them by name.
 */
namespace DataListDataHeader{
	/// <summary>
	/// These are C# const values, so callers compile the numbers into their own code; after
	/// changing one, rebuild every project that uses it.
	/// </summary>
	public class DLDH{
		
		/// <summary>
		/// The SK group covers slots 0 to 10, and SK_MAX_LENGTH is 11. Adding a slot in the middle
		/// means renumbering every later slot and raising the length.
		/// </summary>
		public const int SK_ID = 0;
		/// <summary>
		/// SK_EF_0 to SK_EF_4 are five consecutive slots, 1 to 5, matching SK_EF_COUNT. Slot i can
		/// be reached as SK_EF_0 + i; for example, i = 4 gives 5, which is SK_EF_4.
		/// </summary>
		public const int SK_EF_0 = 1;
		public const int SK_EF_1 = 2;
		public const int SK_EF_2 = 3;
		public const int SK_EF_3 = 4;
		public const int SK_EF_4 = 5;
		public const int SK_EFF = 6;
		public const int SK_EFF_TA = 7;
		public const int SK_FLG = 8;
		public const int SK_IMG_KIND = 9;
		public const int SK_IMG_NUM = 10;
		public const int SK_MAX_LENGTH = 11;
		
		/// <summary>
		/// The _STR_ groups number their slots separately from 0, so SK_STR_NAME and SK_ID share
		/// the value 0 but belong to different groups.
		/// </summary>
		public const int SK_STR_NAME = 0;
		public const int SK_STR_TEXT = 1;
		public const int SK_STR_LOG = 2;
		public const int SK_STR_TALK = 3;
		public const int SK_STR_MAX_LENGTH = 4;
		
		/// <summary>
		/// The _IS_ groups have their own numbering too, here slots 0 to 2 with a length of 3.
		/// </summary>
		public const int SK_IS_AV = 0;
		public const int SK_IS_AT_TALK = 1;
		public const int SK_IS_DF_TALK = 2;
		public const int SK_IS_MAX_LENGTH = 3;
		
		/// <summary>
		/// SK_EF_COUNT is a count rather than a slot. It has the same value, 5, as SK_EF_4, so it
		/// must not be mistaken for a slot index.
		/// </summary>
		public const int SK_EF_COUNT = 5;
		
		/// <summary>
		/// The SK_EF_ slots below start again at 0 and run to 15, with a length of 16. They are
		/// unrelated to the SK_EF_0 to SK_EF_4 slots of the SK group above.
		/// </summary>
		public const int SK_EF_ID = 0;
		public const int SK_EF_TA = 1;
		public const int SK_EF_CA = 2;
		public const int SK_EF_CA_ST = 3;
		public const int SK_EF_DA = 4;
		public const int SK_EF_EL = 5;
		public const int SK_EF_EL_DA = 6;
		public const int SK_EF_CR = 7;
		public const int SK_EF_ST = 8;
		public const int SK_EF_ST_RA = 9;
		public const int SK_EF_RS = 10;
		public const int SK_EF_RS_VA = 11;
		public const int SK_EF_BF = 12;
		public const int SK_EF_RE = 13;
		public const int SK_EF_SP = 14;
		public const int SK_EF_SE_DA = 15;
		public const int SK_EF_MAX_LENGTH = 16;
		
		/// <summary>
		/// The SK_FLG group covers slots 0 to 8, with a length of 9.
		/// </summary>
		public const int SK_FLG_ID = 0;
		public const int SK_FLG_A_TA = 1;
		public const int SK_FLG_A_TYPE = 2;
		public const int SK_FLG_A_NUM = 3;
		public const int SK_FLG_B_TYPE = 4;
		public const int SK_FLG_B_VA = 5;
		public const int SK_FLG_C_TYPE = 6;
		public const int SK_FLG_LIMIT = 7;
		public const int SK_FLG_LIMIT_VA = 8;
		public const int SK_FLG_MAX_LENGTH = 9;
		
		/// <summary>
		/// Each of these two groups has a single slot at 0 and a length of 1.
		/// </summary>
		public const int SK_FLG_STR_TEXT = 0;
		public const int SK_FLG_STR_MAX_LENGTH = 1;
		
		public const int SK_FLG_IS_RESET = 0;
		public const int SK_FLG_IS_MAX_LENGTH = 1;
		
		
		/// <summary>
		/// The IT group covers slots 0 to 10, with a length of 11, the same width as the SK group.
		/// </summary>
		public const int IT_ID = 0;
		public const int IT_KIND = 1;
		public const int IT_SORT_ID = 2;
		public const int IT_BUY_KIND = 3;
		public const int IT_BUY_PRICE = 4;
		public const int IT_SELL_PRICE = 5;
		public const int IT_USE_LEN = 6;
		public const int IT_SK = 7;
		public const int IT_WE = 8;
		public const int IT_IMG_KIND = 9;
		public const int IT_IMG_NUM = 10;
		public const int IT_MAX_LENGTH = 11;
		
		public const int IT_STR_NAME = 0;
		public const int IT_STR_TEXT = 1;
		public const int IT_STR_EVENT = 2;
		public const int IT_STR_TALK = 3;
		public const int IT_STR_MAX_LENGTH = 4;
		
		public const int IT_IS_SELL = 0;
		public const int IT_IS_USE_INF = 1;
		public const int IT_IS_USE_BT = 2;
		public const int IT_IS_USE_FI = 3;
		public const int IT_IS_MAX_LENGTH = 4;

		/// <summary>
		/// The WE group covers slots 0 to 7, with a length of 8. WE_ST_0 and WE_ST_VA_0 sit next to
		/// each other, as do WE_ST_1 and WE_ST_VA_1.
		/// </summary>
		public const int WE_ID = 0;
		public const int WE_ST_0 = 1;
		public const int WE_ST_VA_0 = 2;
		public const int WE_ST_1 = 3;
		public const int WE_ST_VA_1 = 4;
		public const int WE_AT_EFF = 5;
		public const int WE_AT_EFF_TA = 6;
		public const int WE_EQ_FLG = 7;
		public const int WE_MAX_LENGTH = 8;

		
		public const int CH_ID = 0;
		public const int CH_EL = 1;
		public const int CH_ST = 2;
		public const int CH_ANIM_ID = 3;
		public const int CH_INIT_LV = 4;
		public const int CH_INIT_AT = 5;
		public const int CH_INIT_DF = 6;
		public const int CH_MAX_LENGTH = 7;
		
		/// <summary>
		/// The CH_SK group is two slots wide.
		/// </summary>
		public const int CH_SK_ID = 0;
		public const int CH_SK_LV = 1;
		public const int CH_SK_MAX_LENGTH = 2;
		/// <summary>
		/// CH_SK_COUNT is a count, not a slot. Taken with the two-slot width, ten entries would
		/// span 20 values.
		/// </summary>
		public const int CH_SK_COUNT = 10;
		
		public const int CH_STR_NAME = 0;
		public const int CH_STR_EV = 1;
		public const int CH_STR_ANIM = 2;
		public const int CH_STR_MAX_LENGTH = 3;
		
		
		/// <summary>
		/// The EFF group covers slots 0 to 7, with a length of 8.
		/// </summary>
		public const int EFF_ID = 0;
		public const int EFF_AC_ID = 1;
		public const int EFF_SPPED = 2;
		public const int EFF_SCALE = 3;
		public const int EFF_SCALE_MAP = 4;
		public const int EFF_VIEW_LAYER = 5;
		public const int EFF_VIEW_LEVEL = 6;
		public const int EFF_INDEX = 7;
		public const int EFF_MAX_LENGTH = 8;

		public const int EFF_STR_PREFAB = 0;
		public const int EFF_STR_MAX_LENGTH = 1;
		
		
		/// <summary>
		/// The EN group is the widest here, with slots 0 to 35 running through to EN_EF_Y_COR.
		/// </summary>
		public const int EN_ID = 0;
		public const int EN_HP = 1;
		public const int EN_AT = 2;
		public const int EN_DF = 3;
		public const int EN_CR = 4;
		public const int EN_CO = 5;
		public const int EN_AV = 6;
		public const int EN_GR = 7;
		public const int EN_RS_PO = 8;
		public const int EN_RS_BU = 9;
		public const int EN_RS_VE = 10;
		public const int EN_RS_SLI = 11;
		public const int EN_RS_PA = 12;
		public const int EN_RS_SLE = 13;
		public const int EN_RS_FR = 14;
		public const int EN_RS_SI = 15;
		public const int EN_RS_WE = 16;
		public const int EN_RS_CU = 17;
		public const int EN_GOLD = 18;
		public const int EN_EXP = 19;
		public const int EN_DROP_ID = 20;
		public const int EN_DROP_NUM = 21;
		public const int EN_DROP_RATE = 22;
		
		/// <summary>
		/// Like SK_EF_0 to SK_EF_4, these are five consecutive slots, 23 to 27, so EN_SK_0 + i
		/// gives slot i.
		/// </summary>
		public const int EN_SK_0 = 23;
		public const int EN_SK_1 = 24;
		public const int EN_SK_2 = 25;
		public const int EN_SK_3 = 26;
		public const int EN_SK_4 = 27;
		
		public const int EN_MOVE = 28;
		public const int EN_IMG = 29;
		public const int EN_Y_COR = 30;
		
		public const int EN_SH_Y_POS = 31;
		public const int EN_SH_Y_SCA = 32;
		
		public const int EN_AT_EFF = 33;
		public const int EN_EF_X_COR = 34;
		public const int EN_EF_Y_COR = 35;
		
		/// <summary>
		/// This group's length is named EN_MAX_COUNT rather than MAX_LENGTH. At 36, it is one past
		/// EN_EF_Y_COR.
		/// </summary>
		public const int EN_MAX_COUNT = 36;
		

		/// <summary>
		/// This group also ends with MAX_COUNT, here 2.
		/// </summary>
		public const int EN_STR_NAME = 0;
		public const int EN_STR_TALK = 1;
		public const int EN_STR_MAX_COUNT = 2;
		
		
		/// <summary>
		/// The MAP group covers slots 0 to 4, with a length of 5.
		/// </summary>
		public const int MAP_ID = 0;
		public const int MAP_PLAYER_X = 1;
		public const int MAP_PLAYER_Y = 2;
		public const int MAP_PLAYER_DIR = 3;
		public const int MAP_INDEX = 4;
		public const int MAP_MAX_LENGTH = 5;
		
		public const int MAP_STR_DATA = 0;
		public const int MAP_STR_CHAR = 1;
		public const int MAP_STR_EVENT = 2;
		public const int MAP_STR_START_EVENT = 3;
		public const int MAP_STR_MAX_LENGTH = 4;
		
		public const int MAP_IS_ENCOUNT = 0;
		public const int MAP_IS_TREASURE = 1;
		public const int MAP_IS_FIELD_ITEM = 2;
		public const int MAP_IS_GATE = 3;
		public const int MAP_IS_PANEL = 4;
		public const int MAP_IS_MAX_LENGTH = 5;
		
		/// <summary>
		/// The MAP_ICON group covers slots 0 to 3, with a length of 4.
		/// </summary>
		public const int MAP_ICON_ID = 0;
		public const int MAP_ICON_FLG = 1;
		public const int MAP_ICON_X = 2;
		public const int MAP_ICON_Y = 3;
		public const int MAP_ICON_MAX_LENGTH = 4;
		
		/// <summary>
		/// The CH_B group has two slots and a one-slot _STR_ group.
		/// </summary>
		public const int CH_B_ID = 0;
		public const int CH_B_CMP_FLG = 1;
		public const int CH_B_MAX_LENGTH = 2;
		
		public const int CH_B_STR_TEXT = 0;
		public const int CH_B_STR_MAX_LENGTH = 1;
		
		/// <summary>
		/// The CH_S group covers slots 0 to 6, with a length of 7. CH_S_B_ID sits at slot 1.
		/// </summary>
		public const int CH_S_ID = 0;
		public const int CH_S_B_ID = 1;
		public const int CH_S_RE_FLG = 2;
		public const int CH_S_CMP_FLG = 3;
		public const int CH_S_MAP_ID = 4;
		public const int CH_S_X = 5;
		public const int CH_S_Y = 6;
		public const int CH_S_MAX_LENGTH = 7;
		
		public const int CH_S_STR_TEXT = 0;
		public const int CH_S_STR_MAX_LENGTH = 1;
		
		/// <summary>
		/// GR_A_MAX_LENGTH is 5, covering slots 0 through 4.
		/// </summary>
		public const int GR_A_ID = 0;
		public const int GR_A_LV_MIN = 0;
		public const int GR_A_LV_MAX = 1;
		public const int GR_A_HP = 2;
		public const int GR_A_AT = 3;
		public const int GR_A_DF = 4;
		public const int GR_A_MAX_LENGTH = 5;
		
		/// <summary>
		/// The GR_C slots come in _A and _B pairs for HP, AT and DF at 1 to 6, after ID at 0,
		/// giving a length of 7.
		/// </summary>
		public const int GR_C_ID = 0;
		public const int GR_C_HP_A = 1;
		public const int GR_C_HP_B = 2;
		public const int GR_C_AT_A = 3;
		public const int GR_C_AT_B = 4;
		public const int GR_C_DF_A = 5;
		public const int GR_C_DF_B = 6;
		public const int GR_C_MAX_LENGTH = 7;
		
		/// <summary>
		/// The TIPS group has a single slot at 0.
		/// </summary>
		public const int TIPS_KIND = 0;
		public const int TIPS_MAX_LENGTH = 1;
	}
}
