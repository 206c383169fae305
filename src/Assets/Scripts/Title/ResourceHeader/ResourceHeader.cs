/*
 * String constants naming data resources: short names starting with "ev_" and uppercase names of
 * lists or sets. Each group pairs one resource name with the list or set names declared under it.
 */
using UnityEngine;

namespace ResourceHedaer {
//リソースデータ
public class RH {

    /// <summary>
    /// Resource name that goes with the DATA_LIST_* names below.
    /// </summary>
    public const string DATA_LIST = "ev_data";
    //データリスト名
    public const string DATA_LIST_SKILL           = "SKILL_DATA";
    public const string DATA_LIST_SKILL_EF        = "SKILL_EF_DATA";
    public const string DATA_LIST_SKILL_FLAG      = "SKILL_FLAG_DATA";
    public const string DATA_LIST_SKILL_TALK      = "SKILL_EX_TALK_DATA";
    public const string DATA_LIST_ITEM            = "ITEM_DATA";
    public const string DATA_LIST_WEAPON          = "WEAPON_DATA";
    public const string DATA_LIST_CHARA           = "CHARA_DATA";
    public const string DATA_LIST_EFFECT          = "EFFECT_DATA";
    public const string DATA_LIST_ENEMY           = "ENEMY_DATA";
    public const string DATA_LIST_EXP             = "EXP_DATA";
    public const string DATA_LIST_MAP             = "MAP_DATA";
    public const string DATA_LIST_CHAPTER_BIG     = "CHAPTER_BIG_DATA";
    public const string DATA_LIST_CHAPTER_SMALL   = "CHAPTER_SMALL_DATA";
    public const string DATA_LIST_GROW             = "GROW_DATA";
    public const string DATA_LIST_TIPS = "TIPS_DATA";
    //マップイベント
    public const string TREASURE_DATA     = "ev_map_t";
    public const string TREASURE_DATA_00  = "SET_TREASURE_00";
    public const string FIELD_ITEM_DATA    = "ev_map_i";
    public const string FIELD_ITEM_DATA_00 = "SET_FIELD_ITEM_00";
    public const string GATE_DATA = "ev_map_g";
    public const string GATE_DATA_00 = "SET_GATE_00";
    /// <summary>
    /// The panel resource has two names under it: one for groups and one for data.
    /// </summary>
    public const string PANEL_FILE   = "ev_map_panel";
    public const string PANEL_DATA_GROUP = "SET_PANEL_GROUP";
    public const string PANEL_DATA = "SET_PANEL_DATA";
    //會話イベント
    public const string TALK_PLAYER = "ev_talk_p";
    public const string TALK_ENEMY  = "ev_talk_e";
    public const string TALK_CAHRA_IMAGE_0 = "ev_talk_c";
    public const string TALK_CHARA_IMAGE_1 = "TALK_CHARA_IMAGE";
    //ヘルプ
    public const string DATA_HELP           = "ev_help";
    public const string DATA_HELP_SEL       = "HELP_SELECT";
    /// <summary>
    /// Unlike the others, this name ends in an underscore, so a suffix joined to it follows
    /// directly; for example, adding "2" gives "HELP_PAGE_2".
    /// </summary>
    public const string DATA_HELP_PAGE      = "HELP_PAGE_";
    //デバッグイベント
    public const string DEBUG_EVENT_FILE = "ev_debug";


}//リソースデータ

}
