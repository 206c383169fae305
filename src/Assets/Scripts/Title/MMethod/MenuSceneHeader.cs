/*
 * Holds only compile-time constants for the menu scene: integer ids for menu states, integer ids
 * for button or slot indices on each screen, and slash-separated child path strings for UI
 * objects. Many paths are built by concatenating a shared prefix constant, so changing a prefix
 * moves every path derived from it. Some strings are fragments that start or end with a slash and
 * are meant to be joined to another string, not used alone. The integer groups are separate value
 * spaces, so the same number recurs across groups.
 */
using UnityEngine;

namespace MenuSceneHeader {
	public class MSH{


        //TurnState
        public const int TURN_TOP = 0;
		public const int TURN_CONFIG = 1;
		public const int TURN_RECOVARY = 2;
		public const int TURN_STATUS = 3;
		public const int TURN_EQUIP = 4;
		public const int TURN_SKILL = 5;
		public const int TURN_HELP_SELECT = 6;
		public const int TURN_HELP_PAGE = 7;
        public const int TURN_DEEP_CONFIG = 8;
        

        //リカバリー/////////////////////////////////
        public const int REC_ITEM_ID = 0;


        //メニュートップ///////////////////////////////////////////
        public const int HK_TOP_SEL_RIGHT = 0;
		public const int HK_TOP_SEL_LEFT  = 1;
        public const int HK_TOP_BUTTON_REC = 0;
        public const int HK_TOP_BUTTON_STA = 1;
        public const int HK_TOP_BUTTON_CON = 2;

        ///////////////////////////////////////////////////

        //コンフィグメニュー///////////////////////////////////
        public const int HK_CONFIG_BUTTON = 0;
        /// <summary>
        /// These config indices are not contiguous: the values here are 0, 2, 3 and 5.
        /// </summary>
        public const int HK_CONFIG_HELP = 2;
        public const int HK_CONFIG_DEEP = 3;
        public const int HK_CONFIG_TITLE_BACK = 5;

        //詳細コンフィグメニュー
        public const int HK_D_BGM = 0;
        public const int HK_D_SE = 1;
        public const int HK_D_MAP_ALPHA = 2;
        public const int HK_D_PAD_ALPHA = 3;
        public const int HK_D_CONFIG_BUTTON = 4;

        /// <summary>
        /// From here on, each value is 4 more than the DC_KIND constant for the same setting; for
        /// example, HK_D_FPS_MODE is 5 against DC_KIND_FPS_MODE 1, and HK_D_HK is 9 against
        /// DC_KIND_HK 5.
        /// </summary>
        public const int HK_D_PAD_SIZE = 4;
        public const int HK_D_FPS_MODE = 5;
        public const int HK_D_CHANGE_DIR = 6;
        public const int HK_D_BATTLE_TALK = 7;
        public const int HK_D_FCM = 8;
        public const int HK_D_HK = 9;
        //////////////////////////////////////////////////////////
        #region メンバー変数
        //プレイヤーの情報
        public const string PLAYER_SPACE_PATH = "PlayerSpace";//Window
         /// <summary>
         /// Resolves to "PlayerSpace/PlayerImage/Player".
         /// </summary>
         public const string PLAYER_IMAGE_PATH = PLAYER_SPACE_PATH + "/PlayerImage/Player";
        /// <summary>
        /// Starts with a slash and has no prefix, so it only forms a full path when appended to
        /// another path string.
        /// </summary>
        public const string PLAYER_LEVEL_PATH = "/Level";
        //パラメータの表示
        public const string PLYAER_STATUS_PATH = PLAYER_SPACE_PATH + "/PlayerImage/StatusSpace";
        public const string PLAYER_HIT_POINT_PATH = PLAYER_SPACE_PATH
                                 + "/PlayerImage/StatusSpace/HitPoint";
         /// <summary>
         /// Split over two lines but still one constant:
         /// "PlayerSpace/PlayerImage/StatusSpace/HpFrame/HpBack/HpMask/HpFront".
         /// </summary>
         public const string PLAYER_HP_GAUGE_FRONT_PATH = PLAYER_SPACE_PATH
                                 + "/PlayerImage/StatusSpace/HpFrame/HpBack/HpMask/HpFront";
         public const string PLAYER_GOLD_PATH   = PLAYER_SPACE_PATH + "/PlayerImage/StatusSpace/UseGold";
        public const string PLAYER_STAR_PATH   = PLAYER_SPACE_PATH + "/PlayerImage/StatusSpace/UseStar";

        //チャプタの情報
        public const string CHAPTER_SPACE_PATH = "ChapterSpace";//Window
        public const string CHAPTER_TEXT_SPACE_PATH = CHAPTER_SPACE_PATH + "/TextSpace";
        public const string CHAPTER_SCROLL_SPACE_PATH = CHAPTER_SPACE_PATH + "/ScrollSpace";

        /// <summary>
        /// Does not use CHAPTER_SPACE_PATH; this path starts from BackWindow instead.
        /// </summary>
        public const string CHAPTER_GAME_TITLE_PATH = "BackWindow/TitleFrame/GameTitle";
        public const string CHAPTER_COUNT_PATH      = CHAPTER_TEXT_SPACE_PATH + "/NowChapter/Count";
        public const string CHAPTER_SUB_GOAL_PATH   = CHAPTER_TEXT_SPACE_PATH + "/ChapterGoal";

        public const string CHAPTER_GAUGE_FRONT_PATH = CHAPTER_TEXT_SPACE_PATH + "/GaugeBack/GaugeFront";
        public const string CHAPTER_GAUGE_VALUE_PATH = CHAPTER_TEXT_SPACE_PATH + "/GaugeBack/GaugeValue";
        //チャプタスクロール
        public const string CHAPTER_SCROLL_CONTENT_PATH    =
                               CHAPTER_SCROLL_SPACE_PATH + "/ScrollView/Viewport/Content";
        /// <summary>
        /// These three are bare child names with no slash, so they are relative to whatever object
        /// they are joined to or looked up from.
        /// </summary>
        public const string CHAPTER_SCROLL_NUMBER_0_PATH = "Number_0";
        public const string CHAPTER_SCROLL_NUMBER_1_PATH = "Number_1";
        public const string CHAPTER_SCROLL_TEXT_PATH     = "Text";

        //ボタン空間
        #region
        public const string BUTTON_SPACE_PATH = "ButtonSpace";
        public const string BUTTON_REC_COUNT_PATH = BUTTON_SPACE_PATH
                                       + "/RecovaryButton/Count";
        public const string BUTTON_REC_TEXT_PATH = BUTTON_SPACE_PATH
                            + "/RecovaryButton/Text";
        public const string BUTTON_REC_ICON_PATH = BUTTON_SPACE_PATH + "/RecovaryButton/Icon";
        /// <summary>
        /// Sits outside ButtonSpace, unlike the other top buttons.
        /// </summary>
        public const string TOP_BUTTON_BACK_PATH = "BackButton";
        public const string TOP_BUTTON_RECOVARY_PATH = BUTTON_SPACE_PATH + "/RecovaryButton";
        public const string TOP_BUTTON_STATE_PATH = BUTTON_SPACE_PATH + "/StatusButton";
        public const string TOP_BUTTON_CONFIG_PATH = BUTTON_SPACE_PATH + "/ConfigButton";

        //ボタン（チャプタ変更）
        public const string TOP_BUTTON_LEFT_PATH = CHAPTER_TEXT_SPACE_PATH + "/NowChapter/Left";
        public const string TOP_BUTTON_RIGHT_PATH = CHAPTER_TEXT_SPACE_PATH + "/NowChapter/Right";


        #endregion
        //リカバリー///////////////////
        #region
        public const string REC_WINDOW_PATH = "Window";
        /// <summary>
        /// Recovery paths are written as full literals starting with "Window" instead of reusing
        /// REC_WINDOW_PATH, so renaming that object means editing each string.
        /// </summary>
        public const string REC_PLAYER_PATH = "Window/PlayerImage/Player";
        public const string REC_HIT_POINT_PATH = "Window/HpFrame/HitPoint";
         public const string REC_HP_GAUGE_FRONT_PATH =
                            "Window/HpFrame/HpBack/HpMask/HpFront";
        public const string REC_COUNT_PATH = "Window/Count";
        public const string REC_STAR_COUNT_PATH = "Window/StarCount";
        public const string REC_ICON_PATH  = "Window/Icon";
         public const string REC_SINGLE_BUTTON     = "Window/SingleButton";
        /// <summary>
        /// Resolves to "Window/SingleButton/Count".
        /// </summary>
        public const string REC_SINGLE_COUNT_PATH = REC_SINGLE_BUTTON + "/Count";
         public const string REC_SINGLE_ICON_PATH  = REC_SINGLE_BUTTON + "/Icon";
        #endregion
        //ステータス
        #region
        public const string ST_VALUE_SPACE_PATH       = "ValueSpace";
        public const string ST_HP_VALUE_PATH           = ST_VALUE_SPACE_PATH + "/HP";
        public const string ST_AT_VALUE_PATH          = ST_VALUE_SPACE_PATH + "/AT";
        public const string ST_DF_VALUE_PATH           = ST_VALUE_SPACE_PATH + "/DF";
        /// <summary>
        /// Most status constants below are fragments that start with a slash and are appended to a
        /// base path; ST_PLAYER_BACK_PATH is "/" on its own.
        /// </summary>
        public const string ST_PLAYER_SPACE_PATH      = "PlayerSpace/Player";
        public const string ST_PLAYER_BACK_PATH       = "/";
        public const string ST_PLAYER_NAME_PATH       = "/Name";
        public const string ST_PLAYER_LV_PATH         = "/Level";
        public const string ST_PLAYER_HP_PATH         = "/HP";
        public const string ST_PLAYER_AT_PATH         = "/AT";
        public const string ST_PLAYER_DF_PATH         = "/DF";
        public const string ST_PLAYER_PATH            = "/Player";
        public const string ST_PLAYER_AT_TEXT_PATH     = "/ButtonSpace/ATButton/Text";
        public const string ST_PLAYER_DF_TEXT_PATH     = "/ButtonSpace/DFButton/Text";
        public const string ST_PLAYER_AT_ICON_PATH    = "/ButtonSpace/ATButton/Icon";
 	    public const string ST_PLAYER_DF_ICON_PATH    = "/ButtonSpace/DFButton/Icon";
        public const string ST_PLAYER_HP_CHANGE_PATH   = "/HPChange";
        public const string ST_PLAYER_AT_CHANGE_PATH  = "/ATChange";
        public const string ST_PLAYER_DF_CHANGE_PATH  = "/DFChange";
        public const string ST_ARROW_PATH             = "/Arrow";

        //プレイヤー装備
        public const string ST_PLAYER_PRE_EQU_PATH    = "PlayerSpace/Player1/PreEquip/";
        public const string ST_PLAYER_NEX_EQU_PATH    = "PlayerSpace/Player1/NexEquip/";
        public const string ST_PLATER_EQ_NAME_PATH    = "Name";
        public const string ST_PLATER_ICON_PATH       = "Icon";
        public const string ST_PLATER_AT_ICON_PATH    = "ATIcon";
        public const string ST_PLATER_DF_ICON_PATH    = "DFIcon";
        public const string ST_PLATER_EQ_VALUE_PATH   = "Value";
        public const string ST_PLATER_EQ_EFF_PATH      = "Effect";
        public const string ST_BACK_CHECK_PATH        = "BackCheck";

        #endregion
        //ステータスプレイヤー戦歴
        #region
        public const string ST_PLAYER_SCROLL_VIEW_PATH    = "PlayerSpace/Scroll/ScrollView";
        /// <summary>
        /// This is ST_PLAYER_SCROLL_VIEW_PATH with "/Content" added, but written out in full, so
        /// the two must be edited together.
        /// </summary>
        public const string ST_PLAYER_SCROLL_CONTENT_PATH = "PlayerSpace/Scroll/ScrollView/Content";
      #endregion
        //ヘルプ
        #region
        public const string HELP_SEL_PERMIT_PATH = "Window/Content/HelpSelPermit";
        public const string HELP_PAGE_TITLE_PATH = "Window/Title";
        public const string HELP_PAGE_PATH = "Window/ScrollView/Viewport";
        public const string HELP_PAGE_SCROLL_PATH = "Window/ScrollView";
        public const string HELP_FIELD_CAMERA = "camera_text";

        //バージョン番号
        public const string VERSION_PATH = "Window/Version/Text";
        #endregion
        //コンフィグページ
        #region  
        public const string CHECK_TITLE_PATH = "CheckTitleBack";

        public const string OTOIAWASE_PATH = "Window/ButtonSpace/Otoiawase";
        public const string HELP_LANGUAGE_PATH = "Window/ButtonSpace/Language";
        public const string EULA_TEXT_PATH = "Window/ButtonSpace/Eula/Text";

        public const string CONFIG_BGM_SLIDER_PATH = "Window/ScrollView/Viewport/Content/BgmVol/Slider";
        public const string CONFIG_SE_SLIDER_PATH = "Window/ScrollView/Viewport/Content/SeVol/Slider";
        #endregion

        //詳細コンフィグページ
        #region
        public const string DC_MAP_ALPHA = DEEP_CONFIG_PATH + "/MapAlpha/Slider";
        public const string DC_PAD_ALPHA = DEEP_CONFIG_PATH + "/PadAlpha/Slider";
        public const string DEEP_CONFIG_PATH = "Window/ScrollView/Viewport/Content";
        public const string DC_SCROLL_VIEW_PATH = "Window/ScrollView";
        /// <summary>
        /// Holds the same string as DEEP_CONFIG_PATH.
        /// </summary>
        public const string DC_CONTENT_PATH     = "Window/ScrollView/Viewport/Content";
        #endregion

        /// <summary>
        /// Zero-based ids for the deep-config settings, in the same order as HK_D_PAD_SIZE through
        /// HK_D_HK.
        /// </summary>
        public const int DC_KIND_PAD_SIZE  = 0;
        public const int DC_KIND_FPS_MODE  = 1;
        public const int DC_KIND_CHANGE_DIR = 2;
        public const int DC_KIND_BT_TALK   = 3;
        public const int DC_KIND_FCM        = 4;
        public const int DC_KIND_HK         = 5;

        /// <summary>
        /// The check-window paths repeat the "LanguageSelect" prefix as literals instead of
        /// building on LANGUAGE_SELECT_PATH.
        /// </summary>
        public const string LANGUAGE_SELECT_PATH = "LanguageSelect";
        public const string LANGUAGE_CHECK_PATH = "LanguageSelect/CheckWindow";
        public const string LANGUAGE_CHECK_TEXT_PATH = "LanguageSelect/CheckWindow/Window/Text";

        //レベル
        public const string LEVEL_TEXT = "等级.";
        //バージョン
        public const string VERSION_TEXT = "版本 ";
        #endregion//メンバー変数

    }
}
