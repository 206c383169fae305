/// <summary>
/// Maps integer text IDs to display strings for a given language, or for the current one. The IDs
/// are compile-time constants named by screen or feature. The one-argument GetLocaleText reads the
/// active language from the LocaleManager singleton and passes it to the two-argument form. That
/// form runs one switch over the ID and stores the chosen text in a local that starts as
/// string.Empty. Each case chooses between two strings: one when the language is CN and one for any
/// other value. IDs with no case, such as -1 or 999, return an empty string, and bracketed tokens
/// like 【数値】 and Unity color tags are returned exactly as written.
/// </summary>
public static class LocaleTextNames
{
	//----------------------------------------------

	//--- Util開始

	
	public const int UTIL_GAME_TITLE_ID = 0; // ゲームタイトル		永夜钟塔

	/// <summary>
	/// Value 1. Constants declared with const are copied into calling code when it compiles, so
	/// changing a value here takes effect only in assemblies that are rebuilt. The case for this ID
	/// returns 'Lv 【数値】' or '等级【数値】' and leaves the bracketed token in place.
	/// </summary>
	public const int UTIL_CHARA_LEVEL_ID = 1; // キャラクターのレベル		等级【数値】

	/// <summary>
	/// Value 60 is declared in the Util group, but its case sits further down under the loading
	/// heading. Its non-CN text is 'Now Loading', with no trailing dots.
	/// </summary>
	public const int UTIL_LOADING_ID = 60; // ローディング中、読込中	读入中

	/// <summary>
	/// Value 340 lies far outside the Util group's numbers. Its case returns the two characters '.
	/// ' in both forms, so this ID gives the same text in every language.
	/// </summary>
	public const int UTIL_LOADING_2_ID = 340; // ローディング中、読込中(無駄の「...」が入りの)	读入中

	/// <summary>
	/// Value 97. Its case returns two space-separated hash tags as one string, and nothing in this
	/// class splits them.
	/// </summary>
	public const int UTIL_HASH_TAG_ID = 97; // #タグ	#短篇RPG

	/// <summary>
	/// Value 131 sits between TITLE_INPUT_NAME_ID (130) and TITLE_INPUT_CONFIRM_ID (132), so the
	/// title-screen IDs step around it. Its case returns two different names for the two forms
	/// rather than one name translated.
	/// </summary>
	public const int UTIL_DEF_PLAYER_NAME_ID = 131; // 冒険者デフォルトの名前	小番茄

	/// <summary>
	/// Value 139 fills the gap between the last TitleUI ID (138) and the first FieldUI ID (140).
	/// Its case returns 'Chapter 【数値】' or '第【数値】章'.
	/// </summary>
	public const int UTIL_CHAPTER_ID = 139; // 第【数値】章

	/// <summary>
	/// Value 318. Its case returns the side label 'Ally' or '我方'. The battle messages below carry a
	/// separate 【味方or敵】 token, and this class does not fill that token.
	/// </summary>
	public const int UTIL_PLAYER_ID = 318; // 味方側

	/// <summary>
	/// Value 319 is the enemy counterpart of UTIL_PLAYER_ID. Its case returns 'Enemy' or '敌'.
	/// </summary>
	public const int UTIL_ENEMY_ID = 319; // 敵側

	//--- Util終了


	//--- LocaleElementName開始

	public const int EL_BEAST_ID = 2; // 野獣	野兽

	/// <summary>
	/// The element and creature-type IDs run without gaps from 2 (EL_BEAST_ID) to 23 (EL_ALL_ID).
	/// The status-effect IDs continue directly at 24, so a new entry here needs a value that no
	/// other constant in the class uses.
	/// </summary>
	public const int EL_PLANT_ID = 3; // 植物	植物

	/// <summary>
	/// Value 4. Its non-CN text is 'Undead'; the CN text is 不死的.
	/// </summary>
	public const int EL_ZOMBI_ID = 4; // 不死	不死的

	public const int EL_MUSHI_ID = 5; // 昆虫	昆虫

	public const int EL_GOST_ID = 6; // 幽霊	幽灵

	/// <summary>
	/// Value 7. Its non-CN text is 'Humanoid'; the CN text is the single character 人.
	/// </summary>
	public const int EL_HUMAN_ID = 7; // 人族	人

	/// <summary>
	/// Value 8. Its case returns 'Waterside' or 水边.
	/// </summary>
	public const int EL_SUISEI_ID = 8; // 水棲	水边

	/// <summary>
	/// Value 9. Its case returns 'Jelly' or 果冻.
	/// </summary>
	public const int EL_ZERI_ID = 9; // ゼリー	果冻

	public const int EL_BIRD_ID = 10; // 鳥	鸟

	public const int EL_HEBI_ID = 11; // 蛇	蛇

	/// <summary>
	/// Value 12. Its case returns 'Dragon' or 龙. Values 2 to 12 are creature types, and 13 to 23
	/// are elements and attack kinds.
	/// </summary>
	public const int EL_DORAGON_ID = 12; // ドラゴン	龙

	/// <summary>
	/// Value 13 is the first of the elemental names, which run in order: fire, water, ice, thunder,
	/// earth, wind, light and dark, ending at 20.
	/// </summary>
	public const int EL_FIRE_ID = 13; // 火	火

	public const int EL_WATER_ID = 14; // 水	水

	public const int EL_ICE_ID = 15; // 氷	冰

	/// <summary>
	/// Value 16. Its case returns 'Thunder' or 雷.
	/// </summary>
	public const int EL_TUNDER_ID = 16; // 雷	雷

	public const int EL_EARTH_ID = 17; // 土	土

	public const int EL_WIND_ID = 18; // 風	风

	public const int EL_LIGHT_ID = 19; // 光	光

	/// <summary>
	/// Value 20. Its case returns 'Darkness' or 暗.
	/// </summary>
	public const int EL_DARK_ID = 20; // 暗	暗

	/// <summary>
	/// Value 21. Its case returns 'Healing', or the single character 疗 for CN.
	/// </summary>
	public const int EL_HEAL_ID = 21; // 回復	疗

	/// <summary>
	/// Value 22. Its case returns 'Physical' or 物理.
	/// </summary>
	public const int EL_PHYSICAL_ID = 22; // 物理	物理

	/// <summary>
	/// Value 23 ends the element block. Its case returns 'All' or 全体.
	/// </summary>
	public const int EL_ALL_ID = 23; // 全体	全体


	//--- 「状態異常」開始!

	public const int BUF_POISON_ID = 24; // 毒

	/// <summary>
	/// The status-effect name IDs run without gaps from 24 (poison) to 42 (element nullify). The
	/// resistance stat labels further down follow the first ten of these in the same order.
	/// </summary>
	public const int BUF_YAKEDO_ID = 25; // 火傷

	/// <summary>
	/// Value 26. Its case returns 'Venom' or 剧毒.
	/// </summary>
	public const int BUF_MOUDOKU_ID = 26; // 猛毒

	/// <summary>
	/// Value 27. Its case returns 'Tumble' or 摔倒.
	/// </summary>
	public const int BUF_SLIP_ID = 27; // 転倒

	public const int BUF_MAHI_ID = 28; // 麻痺

	public const int BUF_SLEEP_ID = 29; // 睡眠

	/// <summary>
	/// Value 30. Its case returns 'Freezing' or 冻结.
	/// </summary>
	public const int BUF_FREEZ_ID = 30; // 凍結

	public const int BUF_SILENCE_ID = 31; // 沈黙

	public const int BUF_WEAK_ID = 32; // 弱体

	/// <summary>
	/// Value 33 is the last effect that has a matching resistance label (ST_RS_CURSE_ID, 59).
	/// </summary>
	public const int BUF_CURSE_ID = 33; // 呪い

	/// <summary>
	/// Value 34 is the first effect with no resistance label. Its case returns 'Regeneration' or
	/// 再生.
	/// </summary>
	public const int BUF_RIJENE_ID = 34; // リジェネ

	/// <summary>
	/// Value 35. Its case returns 'Mirage' or 幻影. The help line for this effect is a separate ID,
	/// HELP_BUF_GENEI_ID (351).
	/// </summary>
	public const int BUF_MIRAGE_ID = 35; // 陽炎

	/// <summary>
	/// Value 36. Its case returns 'Rage' or 激昂.
	/// </summary>
	public const int BUF_RAGE_ID = 36; // 激昂

	/// <summary>
	/// Value 37. Its case returns 'Concentration' or 集中.
	/// </summary>
	public const int BUF_CONCENT_ID = 37; // 集中

	/// <summary>
	/// Value 38 names the barrier that blocks status effects. It is separate from BUF_BARRIER_ID
	/// (39): the two cases return 'Status Barrier' and 'Barrier', with CN forms 状态护盾 and 护盾.
	/// </summary>
	public const int BUF_BARRIER_BUF_ID = 38; // 状態遮断

	/// <summary>
	/// Value 39. Its case returns 'Barrier' or 护盾.
	/// </summary>
	public const int BUF_BARRIER_ID = 39; // 防壁

	/// <summary>
	/// Value 40. Its case returns 'Empower' or 授权.
	/// </summary>
	public const int BUF_BIKILT_ID = 40; // 備える

	/// <summary>
	/// Value 41. Its case returns 'Element Resistance'. The message BUF_MES_EL_RESIST_ID (332)
	/// carries a separate 【属性名】 token for the element's name.
	/// </summary>
	public const int BUF_EL_RESIST_ID = 41; // 属性耐性

	/// <summary>
	/// Value 42 ends the status-effect run. The next value, 43, is ST_HP_ID.
	/// </summary>
	public const int BUF_EL_MUKOU_ID = 42; // 属性無効

	//--- 「状態異常」終了!


	//--- BTL開始

	public const int BUF_MES_POISON_ID = 184; // 【味方or敵】が毒にかかった！

	/// <summary>
	/// The battle message IDs run from 184 to 216, except BUF_MES_CR_ID (331) and
	/// BUF_MES_EL_RESIST_ID (332), which lie above everything else. The switch needs each value to
	/// be unique but does not care about order.
	/// </summary>
	public const int BUF_MES_YAKEDO_ID = 185; // 【味方or敵】が火傷した！

	/// <summary>
	/// Value 186. Both forms start with the 【味方or敵】 token. The English form adds a colon after it,
	/// and the Chinese form attaches the verb directly.
	/// </summary>
	public const int BUF_MES_MOUDOKU_ID = 186; // 【味方or敵】が猛毒にかかった！

	/// <summary>
	/// Value 187. Its text is the same as BUF_RUN_SLIP_ID's (213) in both forms, so the two IDs
	/// give identical output.
	/// </summary>
	public const int BUF_MES_SLIP_ID = 187; // 【味方or敵】が転倒した！

	/// <summary>
	/// Value 188. Its English form spells 'paralysed', while BUF_RUN_MAHI_ID (214) spells
	/// 'paralyzed'.
	/// </summary>
	public const int BUF_MES_MAHI_ID = 188; // 【味方or敵】が麻痺した！

	public const int BUF_MES_SLEEP_ID = 189; // 【味方or敵】が眠りについた！

	public const int BUF_MES_FREEZ_ID = 190; // 【味方or敵】が凍結した！

	public const int BUF_MES_SILENCE_ID = 191; // 【味方or敵】が沈黙した！

	/// <summary>
	/// Value 192. Its case returns '【味方or敵】: weakened!' or '【味方or敵】虚弱了！'.
	/// </summary>
	public const int BUF_MES_WEAK_ID = 192; // 【味方or敵】が弱体化した！

	public const int BUF_MES_CURSE_ID = 193; // 【味方or敵】が呪われた！

	/// <summary>
	/// Value 194. Its case reports the auto-recovery state with the 【味方or敵】 token.
	/// </summary>
	public const int BUF_MES_REJENE_ID = 194; // 【味方or敵】が自動回復状態！

	/// <summary>
	/// Value 195. Its English form reads 'preparing to escape', and the CN form speaks of preparing
	/// to evade.
	/// </summary>
	public const int BUF_MES_AVOID_ID = 195; // 【味方or敵】が回避の構え！

	/// <summary>
	/// Value 196. The ID before it, 195, is the avoid stance, and the next value, 197, belongs to
	/// BUF_MES_BARIA_BUF_ID.
	/// </summary>
	public const int BUF_MES_COMBO_ID = 196; // 【味方or敵】が連撃の構え！

	/// <summary>
	/// Value 331 breaks the run of its neighbours. It is free only because no other constant here
	/// uses 331. Its case returns the critical-stance message with the 【味方or敵】 token.
	/// </summary>
	public const int BUF_MES_CR_ID = 331; // 【味方or敵】が必殺の構え！

	/// <summary>
	/// Value 197 continues the 184-based run right after the combo stance (196).
	/// </summary>
	public const int BUF_MES_BARIA_BUF_ID = 197; // 【味方or敵】が状態異常遮断状態！

	/// <summary>
	/// Value 198. Its case returns '【味方or敵】: put up a Barrier!' or the CN equivalent.
	/// </summary>
	public const int BUF_MES_BARIA_ID = 198; // 【味方or敵】が防壁状態！

	/// <summary>
	/// Value 199. Its English form reads 'preparing for a strong attack'.
	/// </summary>
	public const int BUF_MES_BIKILT_ID = 199; // 【味方or敵】が力を溜めている！

	/// <summary>
	/// Value 332. Both forms carry two tokens, 【味方or敵】 followed by 【属性名】, in the same order.
	/// </summary>
	public const int BUF_MES_EL_RESIST_ID = 332; // 【属性名】属性に対して【味方or敵】が耐性を身に着けた！

	/// <summary>
	/// Value 200. Like 332, both forms carry 【味方or敵】 before 【属性名】.
	/// </summary>
	public const int BUF_MES_EL_MUKOU_ID = 200; // 【味方or敵】が【属性名】属性の技を無効化している！


	/// <summary>
	/// The stat-up messages take 201 to 205 in the order attack, defence, critical rate, combo rate
	/// and evasion. The stat-down messages at 206 to 210 repeat that order.
	/// </summary>
	public const int BUF_MES_AT_UP_ID = 201; // 【味方or敵】の攻撃力が上がった！

	/// <summary>
	/// Value 202. Its case returns a defence-up line with the 【味方or敵】 token.
	/// </summary>
	public const int BUF_MES_DF_UP_ID = 202; // 【味方or敵】の防御力が上がった！

	/// <summary>
	/// Value 203. Its English form says 'Critical Rate up!', and CN uses 暴击率提高.
	/// </summary>
	public const int BUF_MES_CR_UP_ID = 203; // 【味方or敵】の会心発動率が上がった！

	/// <summary>
	/// Value 204. Its English form says 'Combo Rate up!'.
	/// </summary>
	public const int BUF_MES_COMBO_UP_ID = 204; // 【味方or敵】の連撃発動率が上がった！

	/// <summary>
	/// Value 205. Its English form says 'Evasion up!'.
	/// </summary>
	public const int BUF_MES_AVOID_UP_ID = 205; // 【味方or敵】の回避率が上がった！


	/// <summary>
	/// Each down ID is its up counterpart plus 5. For example, BUF_MES_AT_UP_ID 201 pairs with
	/// BUF_MES_AT_DOWN_ID 206, and BUF_MES_AVOID_UP_ID 205 pairs with BUF_MES_AVOID_DOWN_ID 210.
	/// </summary>
	public const int BUF_MES_AT_DOWN_ID = 206; // 【味方or敵】の攻撃力が下がった！

	/// <summary>
	/// Value 207, which is BUF_MES_DF_UP_ID (202) plus 5.
	/// </summary>
	public const int BUF_MES_DF_DOWN_ID = 207; // 【味方or敵】の防御力が下がった！

	/// <summary>
	/// Value 208, which is BUF_MES_CR_UP_ID (203) plus 5.
	/// </summary>
	public const int BUF_MES_CR_DOWN_ID = 208; // 【味方or敵】の会心発動率が下がった！

	/// <summary>
	/// Value 209, which is BUF_MES_COMBO_UP_ID (204) plus 5.
	/// </summary>
	public const int BUF_MES_COMBO_DOWN_ID = 209; // 【味方or敵】の連撃発動率が下がった！

	/// <summary>
	/// Value 210, which is BUF_MES_AVOID_UP_ID (205) plus 5. It ends the down set.
	/// </summary>
	public const int BUF_MES_AVOID_DOWN_ID = 210; // 【味方or敵】の回避率が下がった！

	/// <summary>
	/// Values 211 to 216 are the BUF_RUN_ messages. IDs 211 and 212 share the same Japanese note,
	/// but their cases return different texts, naming venom and curse as the cause.
	/// </summary>
	public const int BUF_RUN_MOUDOKU_ID = 211; // 【味方or敵】が敗北…

	/// <summary>
	/// Value 212. Its case returns '【味方or敵】: collapsed from Curse...' or '【味方or敵】因诅咒战败了…'.
	/// </summary>
	public const int BUF_RUN_CURSE_ID = 212; // 【味方or敵】が敗北…

	/// <summary>
	/// Value 213. Its case returns the same strings as BUF_MES_SLIP_ID (187), not the longer defeat
	/// wording in this note.
	/// </summary>
	public const int BUF_RUN_SLIP_ID = 213; // 【味方or敵】が機動力を生かせずに敗北…

	/// <summary>
	/// Value 214. Its case returns a short paralysis line rather than the 'cannot move' wording in
	/// this note.
	/// </summary>
	public const int BUF_RUN_MAHI_ID = 214; // 【味方or敵】は麻痺して動けなくなった…

	/// <summary>
	/// Value 215. Its case returns the same texts as BUF_MES_SLEEP_ID (189).
	/// </summary>
	public const int BUF_RUN_SLEEP_ID = 215; // 【味方or敵】気持ちよく眠っている…

	/// <summary>
	/// Value 216 ends the battle message block, and LOSE_TITLE_BACK_ID continues at 217. The
	/// returned texts leave out the bracketed damage note shown here.
	/// </summary>
	public const int BUF_RUN_FREEZ_ID = 216; // 【味方or敵】は動きを止め凍ったように固まっている（凍結中は受けるダメージが２倍になるぞ！）

	//--- BTL終了


	//--- SkillElementText開始

	public const int ST_HP_ID = 43; // HP

	/// <summary>
	/// The stat label IDs run without gaps from 43 to 59. They sit between the status-effect block,
	/// which ends at 42, and UTIL_LOADING_ID (60).
	/// </summary>
	public const int ST_AT_ID = 44; // 攻撃

	public const int ST_DF_ID = 45; // 防御

	/// <summary>
	/// Value 46. Its case returns 'Critical Rate' or 暴击率.
	/// </summary>
	public const int ST_CR_ID = 46; // 会心率

	/// <summary>
	/// Value 47. Its case returns 'Combo Rate' or 连击率.
	/// </summary>
	public const int ST_COMBO_ID = 47; // 連撃率

	/// <summary>
	/// Value 48. Its case returns 'Evasion' or 闪避率.
	/// </summary>
	public const int ST_AVOID_ID = 48; // 回避率

	/// <summary>
	/// Value 49. Its case returns 'Growth' or 成长值.
	/// </summary>
	public const int ST_GROW_ID = 49; // 成長値

	/// <summary>
	/// The resistance labels follow the effect order of BUF_POISON_ID to BUF_CURSE_ID (24 to 33),
	/// so each resistance ID equals its effect ID plus 26. For example, poison 24 maps to 50,
	/// freeze 30 maps to 56, and curse 33 maps to 59.
	/// </summary>
	public const int ST_RS_POISON_ID = 50; // 毒耐性

	/// <summary>
	/// Value 51, which is BUF_YAKEDO_ID (25) plus 26. Its case returns 'Burn Resistance'.
	/// </summary>
	public const int ST_RS_YAKEDO_ID = 51; // 火傷耐性

	/// <summary>
	/// Value 52, which is BUF_MOUDOKU_ID (26) plus 26. Its case returns 'Venom Resistance'.
	/// </summary>
	public const int ST_RS_MOUDOKU_ID = 52; // 猛毒耐性

	/// <summary>
	/// Value 53, which is BUF_SLIP_ID (27) plus 26.
	/// </summary>
	public const int ST_RS_SLIP_ID = 53; // 転倒耐性

	/// <summary>
	/// Value 54, which is BUF_MAHI_ID (28) plus 26.
	/// </summary>
	public const int ST_RS_MAHI_ID = 54; // 麻痺耐性

	/// <summary>
	/// Value 55, which is BUF_SLEEP_ID (29) plus 26.
	/// </summary>
	public const int ST_RS_SLEEP_ID = 55; // 睡眠耐性

	/// <summary>
	/// Value 56, which is BUF_FREEZ_ID (30) plus 26.
	/// </summary>
	public const int ST_RS_FREEZ_ID = 56; // 凍結耐性

	/// <summary>
	/// Value 57, which is BUF_SILENCE_ID (31) plus 26.
	/// </summary>
	public const int ST_RS_SILENCE_ID = 57; // 沈黙耐性

	/// <summary>
	/// Value 58, which is BUF_WEAK_ID (32) plus 26.
	/// </summary>
	public const int ST_RS_WEAK_ID = 58; // 弱体耐性

	/// <summary>
	/// Value 59, which is BUF_CURSE_ID (33) plus 26. It is the last stat label.
	/// </summary>
	public const int ST_RS_CURSE_ID = 59; // 呪耐性

	//--- SkillElementText終了



	//--- ITEM開始!

	public const int ITEM_USE_YES_ID = 61; // はい

	/// <summary>
	/// The item dialog IDs run from 61 to 66. ITEM_HAVE_COUNT_ID lies outside that run at 330.
	/// </summary>
	public const int ITEM_USE_NO_ID = 62; // いいえ

	/// <summary>
	/// Value 63. Its English text reads 'You don't have any items.' and the CN text is 未携带物品.
	/// </summary>
	public const int ITEM_NON_HAVE_ID = 63; // このアイテムを持っていません

	/// <summary>
	/// Value 64. Its case returns text with the token 【アイテム名】, not the plain word アイテム名 written in
	/// this note.
	/// </summary>
	public const int ITEM_USE_CHECK_ID = 64; // アイテム名を使用しますか？

	/// <summary>
	/// Value 330. Its case keeps the 【数値】 token in both forms, after 'Owned:' or 拥有数.
	/// </summary>
	public const int ITEM_HAVE_COUNT_ID = 330; // 持っている数 数値

	/// <summary>
	/// Value 65. Its case returns 'Permanent' or 永久.
	/// </summary>
	public const int ITEM_NON_BREAK_ID = 65; // 永久

	/// <summary>
	/// Value 66. Its case returns 'Please choose an item.' or 请选择物品.
	/// </summary>
	public const int ITEM_NON_SELECT_ID = 66; // セレクトされていません

	//--- ITEM終了!


	//--- リザルト画面開始!

	public const int RST_GET_GOLD_ID = 67; // 金貨 + 【数値】

	/// <summary>
	/// The result screen IDs run from 67 to 71. The gold case uses the token 【金額】 and the EXP case
	/// uses 【経験値】, not the 【数値】 written in these notes, so any code that looks for a token must
	/// match the text the switch actually returns.
	/// </summary>
	public const int RST_GET_EXP_ID = 68; // 経験値 + 【数値】

	/// <summary>
	/// Value 69. Both forms carry the two tokens 【アイテム名】 and 【個数】, separated by ×.
	/// </summary>
	public const int RST_GET_ITEM_ID = 69; // アイテム名 × 【個数】

	/// <summary>
	/// Value 70. Its case returns text for doubled experience.
	/// </summary>
	public const int RST_EXP_DOUBLE_ID = 70; // 二倍 経験値!

	/// <summary>
	/// Value 71. Both forms carry 【キャラクター名】 and then 【スキル名】. The English form puts two spaces on
	/// each side of 'has learned'.
	/// </summary>
	public const int RST_LEARN_SKILL_ID = 71; // キャラクター名がスキル名を習得しました！

	//--- リザルト画面終了!



	//--- ★関連のメッセージ開始!


	public const int BILL_USE_STAR_YES_ID = 72; // はい

	/// <summary>
	/// IDs 72 to 86 cover the star and video-ad prompts. The currency prompts continue at 106 to
	/// 111, after the skill-info IDs 98 to 105.
	/// </summary>
	public const int BILL_USE_STAR_NO_ID = 73; // いいえ

	/// <summary>
	/// Value 74. Its case adds a third line with the token 【所持数値】, which this note does not show,
	/// and wraps each ★ in a yellow color tag.
	/// </summary>
	public const int BILL_WATCH_VIDEO_ID = 74; // 広告動画を見て★を取得しますか？？\n(★が30未満で利用可能です)

	/// <summary>
	/// Value 75. Its case returns 'Yes' or 是, the same as the other yes IDs.
	/// </summary>
	public const int BILL_WATCH_VIDEO_YES_ID = 75; // はい

	/// <summary>
	/// Value 76. Its case returns 'No' or 否.
	/// </summary>
	public const int BILL_WATCH_VIDEO_NO_ID = 76; // いいえ

	/// <summary>
	/// Value 77. This is the button form of the video prompt; its case has no 【所持数値】 token, unlike
	/// BILL_WATCH_VIDEO_ID.
	/// </summary>
	public const int BILL_WATCH_VIDEO_BTN_ID = 77; // 広告動画を見て★を取得できます\n(★が30未満で利用可能です)

	/// <summary>
	/// Value 78. The CN form has a \n line break in the middle of the word.
	/// </summary>
	public const int BILL_AUTOCHARGE_ID = 78; // オートチャージャー

	/// <summary>
	/// Value 79. Its case returns 'Restore Purchases' or 恢复购买.
	/// </summary>
	public const int BILL_RESTORE_ID = 79; // 購入情報呼出

	/// <summary>
	/// Value 80. Its case returns a seven-line text split with \n, with each ★ wrapped in a yellow
	/// color tag, rather than the single paragraph in this note.
	/// </summary>
	public const int BILL_GOTO_LIB_ID = 80; // 「★」課金でオートチャージャーを購入すると広告動画を見なくても１分間に★が貯まり続けます。さらにオートチャージャーを購入すると★が３０個貯まります。オートチャージャーを購入しますか？(※「★」の回復が反映されるのはゲームを稼働し続けている時のみとなります) (※★の所持は３０個までとなります) (※★課金でオートチャージャーを購入された場合は、オートチャージャーを購入時★が30程度貯まります) 

	/// <summary>
	/// Value 81. Its case returns 'Purchase' or 购买.
	/// </summary>
	public const int BILL_GOTO_LIB_YES_ID = 81; // オートチャージャーを購入する

	/// <summary>
	/// Value 82. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int BILL_GOTO_LIB_NO_ID = 82; // やめておく

	/// <summary>
	/// Value 83. Its case returns 'Video ads cannot be watched.'
	/// </summary>
	public const int BILL_VIDEO_MES_NON_WATCH_ID = 83; // 広告動画が見れませんでした

	/// <summary>
	/// Value 84. Its case covers a video ad that was not watched to the end.
	/// </summary>
	public const int BILL_VIDEO_MES_SKIP_ID = 84; // 広告動画の見逃しにより\n報酬を取得できませんでした

	/// <summary>
	/// Value 85. Its case covers a video ad that failed to play.
	/// </summary>
	public const int BILL_VIDEO_MES_FAILED_ID = 85; // 広告動画の取得失敗により\n報酬を取得できませんでした

	/// <summary>
	/// Value 86. Both forms wrap the ★ in a yellow color tag.
	/// </summary>
	public const int BILL_VIDEO_MES_SUCCESS_ID = 86; // ★を1個獲得しました!!

	/// <summary>
	/// Values 106 to 111. Each of these six cases carries 【通貨】 twice and 【数値】 and 【所持数値】 once each,
	/// in both forms. 【通貨】 appears once in the question and once before the owned count.
	/// </summary>
	public const int BILL_USE_STAR_TREASURE_ID = 106; // 宝箱を【数値】【通貨】で開けますか？

	/// <summary>
	/// Value 107. Its case asks about opening a door, using the same three tokens as 106.
	/// </summary>
	public const int BILL_USE_STAR_GATE_ID = 107; // 門を【数値】【通貨】で開けますか？

	/// <summary>
	/// Value 108. Its English form embeds 血量 where the note says HP.
	/// </summary>
	public const int BILL_USE_STAR_RECOVARY_ID = 108; // 【数値】【通貨】で味方のＨＰを完全回復しますか？

	/// <summary>
	/// Value 109. Its case asks whether to make the next attack critical.
	/// </summary>
	public const int BILL_USE_STAR_ATTACK_ID = 109; // 【数値】【通貨】で次回の攻撃を会心の一撃にしますか？

	/// <summary>
	/// Value 110. Both forms add a line saying that used items are carried over.
	/// </summary>
	public const int BILL_USE_STAR_REVIVAL_ID = 110; // 【数値】【通貨】で復活しますか？

	/// <summary>
	/// Value 111. Its English form speaks of gaining EXP and Gold once again, and the CN form
	/// speaks of doubling them.
	/// </summary>
	public const int BILL_USE_STAR_EXP_ID = 111; // 【数値】【通貨】で獲得金や経験値を2倍にしますか？

	//--- ★関連のメッセージ終了!


	//--- セーブスロット開始

	public const int SS_SAVE_ID = 87; // セーブしました。

	/// <summary>
	/// The save-slot IDs run from 87 to 96. For 87, 88 and 91, the returned texts speak of
	/// screenshots rather than of saving.
	/// </summary>
	public const int SS_SAVE_FAILED_ID = 88; // セーブ失敗しました

	/// <summary>
	/// Value 89. Its case returns 'OK' or 确认.
	/// </summary>
	public const int SS_SAVE_BTN_ID = 89; // ＯＫ

	/// <summary>
	/// Value 90. Its case returns 'Share' or 分享.
	/// </summary>
	public const int SS_SHARE_BTN_ID = 90; // 共有

	/// <summary>
	/// Value 91. Its case returns 'Delete screenshot?' as a single line, without the \n in this
	/// note.
	/// </summary>
	public const int SS_DEL_ID = 91; // 削除して\nよろしいですか？

	/// <summary>
	/// Value 92. Its case returns 'Delete' or 删除.
	/// </summary>
	public const int SS_DEL_OK_ID = 92; // 削除する

	/// <summary>
	/// Value 93. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int SS_DEL_NO_ID = 93; // やめる

	/// <summary>
	/// Value 94. Its non-CN text is identical to that of HELP_STORAGE_ID (317). The CN texts of the
	/// two IDs are worded differently, so editing one ID changes neither form of the other.
	/// </summary>
	public const int SS_PERMIT_CHECK_ID = 94; // カメラ機能の権限確認

	/// <summary>
	/// Value 95. Its case returns 'Next' or 继续, not a plain yes.
	/// </summary>
	public const int SS_PERMIT_CHECK_YES_ID = 95; // はい

	/// <summary>
	/// Value 96. Its case returns 'Return' or 返回.
	/// </summary>
	public const int SS_PERMIT_CHECK_NO_ID = 96; // いいえ

	//--- セーブスロット終了



	//--- スキル情報開始

	public const int SKL_TITLE_ID = 98; // キャラクター名のスキル情報

	/// <summary>
	/// The skill-info IDs run from 98 to 105, directly after UTIL_HASH_TAG_ID (97).
	/// </summary>
	public const int SKL_EFF_ID = 99; // 効果

	/// <summary>
	/// Value 100. Its case returns 'Usage' or 使用条件.
	/// </summary>
	public const int SKL_FLAG_ID = 100; // 使用条件

	/// <summary>
	/// Value 101. Its case returns 'Limits' or 使用限制.
	/// </summary>
	public const int SKL_LIMIT_ID = 101; // 使用制限

	/// <summary>
	/// Value 102. Its case returns 'None' or 无.
	/// </summary>
	public const int SKL_NONE_ID = 102; // なし

	/// <summary>
	/// Value 103. The 【数値】 token stays in both forms.
	/// </summary>
	public const int SKL_COUNT_FORMT_ID = 103; // 使用条件：敵が【数値】回動くまで

	/// <summary>
	/// Value 104. Its case returns 'Cool Time: 【数値】 turns' or the CN form with 回合.
	/// </summary>
	public const int SKL_COOL_FORMT_ID = 104; // クールタイム：【数値】ターン

	/// <summary>
	/// Value 105. Its case returns 'Effective: 【数値】 turns' or the CN form with 持续时间.
	/// </summary>
	public const int SKL_TURN_FORMT_ID = 105; // 持続：【数値】ターン

	//--- スキル情報終了



	//--- TitleUI開始!

	public const int TITLE_COPYRIGHT_ID = 112; // コピーライト

	/// <summary>
	/// The title-screen IDs run from 112 to 138, except 131 (UTIL_DEF_PLAYER_NAME_ID).
	/// TITLE_TRANSFOR_CHECK_2_ID lies apart at 339.
	/// </summary>
	public const int TITLE_TOUCH_SCREEN_ID = 113; // 画面をタッチしてください

	/// <summary>
	/// Value 114. Its case returns 'Start with Data' or 继承.
	/// </summary>
	public const int TITLE_CMD_TRANSFOR_ID = 114; // 引継ぎ

	/// <summary>
	/// Value 115. Its case returns 'Continue' or 继续.
	/// </summary>
	public const int TITLE_CMD_CONTINUE_ID = 115; // 続きから

	/// <summary>
	/// Value 116. Its case returns 'New Game' or 新的开始.
	/// </summary>
	public const int TITLE_CMD_NEWGAME_ID = 116; // ゲームを新規に始める

	/// <summary>
	/// Value 117. Its case returns a longer multi-line text about in-app purchases and the
	/// agreement, not just this sentence.
	/// </summary>
	public const int TITLE_EULA_CHECK_ID = 117; // To play this game, you must accept the End-User License Agreement (EULA).

	/// <summary>
	/// Value 118. Its case returns 'Accept' or 同意.
	/// </summary>
	public const int TITLE_EULA_CHECK_YES_ID = 118; // 同意

	/// <summary>
	/// Value 119. Its case returns 'Don't Accept' or 不同意.
	/// </summary>
	public const int TITLE_EULA_CHECK_NO_ID = 119; // 不同意

	/// <summary>
	/// Value 120. Both forms carry the 【バージョン】 token; the English form puts it in parentheses after
	/// 'Ver.'.
	/// </summary>
	public const int TITLE_EULA_VERSION_ID = 120; // ■EULAとプライバシーポリシー.【バージョン】

	/// <summary>
	/// Value 121 is the first of two new-game confirmations. TITLE_NEWGAME_CHECK_2_ID (124) is the
	/// second, each with its own yes and no IDs.
	/// </summary>
	public const int TITLE_NEWGAME_CHECK_ID = 121; // 現在のセーブデータを削除して\nゲームを新規に始めます。よろしいですか？

	/// <summary>
	/// Value 122. Its case returns 'Yes' or 是.
	/// </summary>
	public const int TITLE_NEWGAME_CHECK_YES_ID = 122; // はい

	/// <summary>
	/// Value 123. Its case returns 'No' or 否.
	/// </summary>
	public const int TITLE_NEWGAME_CHECK_NO_ID = 123; // いいえ

	/// <summary>
	/// Value 124. Its case asks a second time whether deleting the saved data is really okay.
	/// </summary>
	public const int TITLE_NEWGAME_CHECK_2_ID = 124; // 本当にセーブデータを削除してしまっても良いのですか？

	/// <summary>
	/// Value 125. Its case returns 'Yes' or 是.
	/// </summary>
	public const int TITLE_NEWGAME_CHECK_2_YES_ID = 125; // はい

	/// <summary>
	/// Value 126. Its case returns 'No' or 否.
	/// </summary>
	public const int TITLE_NEWGAME_CHECK_2_NO_ID = 126; // いいえ

	/// <summary>
	/// Value 127. Its case asks whether to start a new game that keeps the listed data.
	/// </summary>
	public const int TITLE_TRANSFOR_CHECK_ID = 127; // 以下のデータを引き継いで\nゲームを開始しますか？

	/// <summary>
	/// Value 339. Its case returns three bullet lines, joined by \n, for level, gold and ★.
	/// </summary>
	public const int TITLE_TRANSFOR_CHECK_2_ID = 339; // ・レベル\n・金貨\n・★

	/// <summary>
	/// Value 128. Its case returns 'Yes' or 是.
	/// </summary>
	public const int TITLE_TRANSFOR_CHECK_YES_ID = 128; // はい

	/// <summary>
	/// Value 129. Its case returns 'No' or 否.
	/// </summary>
	public const int TITLE_TRANSFOR_CHECK_NO_ID = 129; // いいえ

	/// <summary>
	/// Value 130. The non-CN text states a five-character limit; this class only returns the text
	/// and checks no length.
	/// </summary>
	public const int TITLE_INPUT_NAME_ID = 130; // 名前を決めて　ゲームを開始しよう！\n(5文字以下)

	/// <summary>
	/// Value 132. Its case returns 'Confirm' or 确定.
	/// </summary>
	public const int TITLE_INPUT_CONFIRM_ID = 132; // 決定

	/// <summary>
	/// Value 133. Both forms carry the 【名前】 token; only the non-CN form adds the line saying the
	/// name cannot be changed later.
	/// </summary>
	public const int TITLE_INPUT_CHECK_ID = 133; // 名前は【名前】でゲームを開始します。よろしいですか？\n※名前は開始後に変更できません。

	/// <summary>
	/// Value 134. Its case returns 'Start' or 开始.
	/// </summary>
	public const int TITLE_INPUT_CHECK_YES_ID = 134; // はい

	/// <summary>
	/// Value 135. Its case returns 'Change' or 更改.
	/// </summary>
	public const int TITLE_INPUT_CHECK_NO_ID = 135; // いいえ

	/// <summary>
	/// Value 136. Its case returns 'Quit the app?' or 退出游戏？.
	/// </summary>
	public const int TITLE_QUIT_CHECK_ID = 136; // ゲームを終了しますか？

	/// <summary>
	/// Value 137. Its case returns 'Yes' or 是.
	/// </summary>
	public const int TITLE_QUIT_CHECK_YES_ID = 137; // はい

	/// <summary>
	/// Value 138. Its case returns 'No' or 否.
	/// </summary>
	public const int TITLE_QUIT_CHECK_NO_ID = 138; // いいえ

	//--- TitleUI終了!



	//--- FieldUI開始!

	public const int FIELD_GUIDE_NON_1_ID = 140; // 現在の目的地は画面端から現在の場所を確認してね

	/// <summary>
	/// The field IDs run from 140 to 146 and resume at 158 to 160, after the shop IDs 147 to 157.
	/// </summary>
	public const int FIELD_GUIDE_NON_2_ID = 141; // 現在の目的地は案内できません

	/// <summary>
	/// Value 142. Both forms return the same text, '★ + 【獲得量】'.
	/// </summary>
	public const int FIELD_GET_STAR_ID = 142; // ★ + 【獲得量】

	/// <summary>
	/// Value 143. Its case returns 'It doesn't look like this door will open.'
	/// </summary>
	public const int FIELD_GATE_NON_OPEN_ID = 143; // ドアが開きそうにない…

	/// <summary>
	/// Value 144. Its case returns the same sentence for a treasure chest.
	/// </summary>
	public const int FIELD_TREASURE_NON_OPEN_ID = 144; // 宝箱が開きそうにない…

	/// <summary>
	/// Value 145. Both forms use the token 【GOLD or EXP or ★】 and then 【数値】, not the Japanese
	/// wording in this note.
	/// </summary>
	public const int FIELD_TREASURE_GET_ITEM_ID = 145; // ゲット！【金貨or経験値or★】＋【数値】

	/// <summary>
	/// Value 146. Its case returns 'The treasure chest was empty...'
	/// </summary>
	public const int FIELD_TREASURE_GET_EMPTY_ID = 146; // 宝箱の中身は空っぽだった・・・

	/// <summary>
	/// Value 158. This note shows \r\n, but both returned forms use only \n between the two lines.
	/// </summary>
	public const int FIELD_TITLE_BACK_ID = 158; // タイトルへ戻りますか？\r\nデータは保存されません。

	/// <summary>
	/// Value 159. Its case returns 'Return to the Title' or 返回标题.
	/// </summary>
	public const int FIELD_TITLE_BACK_YES_ID = 159; // タイトルへ戻る

	/// <summary>
	/// Value 160. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int FIELD_TITLE_BACK_NO_ID = 160; // キャンセル

	//--- FieldUI終了!



	//--- SHOP開始!

	public const int SHOP_HAVE_GOLD_ID = 147; // 所持金額【所持金額】ゴールド

	/// <summary>
	/// The shop IDs run from 147 to 157 without gaps.
	/// </summary>
	public const int SHOP_BUY_YSE_ID = 148; // はい

	public const int SHOP_BUY_NO_ID = 149; // いいえ

	/// <summary>
	/// Value 150. Its case returns a prompt to pick an item to buy.
	/// </summary>
	public const int SHOP_BUY_SELECT_ID = 150; // 買い物したいアイテムを選択してください

	/// <summary>
	/// Value 151. Its case returns a prompt to pick an item to sell.
	/// </summary>
	public const int SHOP_SELL_SELECT_ID = 151; // 売却したいアイテムを選択してください

	/// <summary>
	/// Value 152. Its English text reads 'You can't carry any more.'
	/// </summary>
	public const int SHOP_NON_HAVE_ID = 152; // もう買われない

	/// <summary>
	/// Value 153. Its English text reads 'You can't sell any more.'
	/// </summary>
	public const int SHOP_NON_SELL_ID = 153; // もう売りません

	/// <summary>
	/// Value 154. Its case returns 'You don't have enough Gold.'
	/// </summary>
	public const int SHOP_NON_GOLD_ID = 154; // 所持金が足りない

	/// <summary>
	/// Value 155. Both forms carry 【個数】 and then 【金額】.
	/// </summary>
	public const int SHOP_BUY_CHECK_ID = 155; // 【個数】個を【金額】ゴールドで購入しますか？

	/// <summary>
	/// Value 156. It uses the same two tokens, in the same order, as the buy check.
	/// </summary>
	public const int SHOP_SELL_CHECK_ID = 156; // 【個数】個を【金額】ゴールドで売却しますか？

	/// <summary>
	/// Value 157. Its case returns 'Owned: 【個数】' or '拥有个数 【個数】'.
	/// </summary>
	public const int SHOP_HAVE_COUNT_ID = 157; // 所持数【個数】

	//--- SHOP終了!



	//--- 批評してね!開始!
	
	public const int REVIEW_TEXT_ID = 161; // ゲームクリアおめでとう！\nよかったらゲームを批評してね！
	
	/// <summary>
	/// The review IDs run from 161 to 166. A second set at 341 to 343 has its own cases.
	/// </summary>
	public const int REVIEW_YSE_ID = 162; // アプリストアへ
	
	/// <summary>
	/// Value 163. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int REVIEW_NO_ID = 163; // キャンセル
	
	/// <summary>
	/// Value 164. Its case returns 'Return to the Title?' or 返回标题吗.
	/// </summary>
	public const int REVIEW_TITLE_BACK_ID = 164; // タイトルへ戻りますか？
	
	/// <summary>
	/// Value 165. Its case returns 'Return to the Title' or 返回标题.
	/// </summary>
	public const int REVIEW_TITLE_BACK_YES_ID = 165; // タイトルへ戻る
	
	/// <summary>
	/// Value 166. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int REVIEW_TITLE_BACK_NO_ID = 166; // キャンセル

	/// <summary>
	/// Value 341. Its non-CN text matches REVIEW_TEXT_ID's, but its CN text keeps only the two
	/// congratulation lines.
	/// </summary>
	public const int REVIEW_TEXT_iOS_ID = 341; // ゲームクリアおめでとう！\nよかったらゲームを批評してね！
	
	/// <summary>
	/// Value 342. Its CN form is 去应用商店, while REVIEW_YSE_ID's CN form is 去商店.
	/// </summary>
	public const int REVIEW_YES_iOS_ID = 342; // アプリストアへ
	
	/// <summary>
	/// Value 343. Its case returns 'Cancel' for non-CN and 返回标题 for CN.
	/// </summary>
	public const int REVIEW_NO_iOS_ID = 343; // タイトルへ戻る
	
	//--- 批評してね!終了!



	//--- BattleUI開始

	public const int BTL_CMD_ATTACK_ID = 167; // 攻撃

	/// <summary>
	/// The battle command and result IDs run from 167 to 183, just below the battle message block
	/// that starts at 184.
	/// </summary>
	public const int BTL_CMD_GUARD_ID = 168; // 防御

	/// <summary>
	/// Value 169. Its case returns 'Auto' or 自动.
	/// </summary>
	public const int BTL_CMD_AUTO_ON_ID = 169; // AUTO

	/// <summary>
	/// Value 170. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int BTL_CMD_AUTO_OFF_ID = 170; // CANCEL

	/// <summary>
	/// Value 171. Its case returns 'Items' or 道具.
	/// </summary>
	public const int BTL_CMD_ITEM_ID = 171; // アイテム

	/// <summary>
	/// Value 172. Its case returns 'Escape' or 逃跑.
	/// </summary>
	public const int BTL_CMD_ESCAPE_ID = 172; // 逃げる

	/// <summary>
	/// Value 173. Its case returns 'Critical Attack' or 暴击.
	/// </summary>
	public const int BTL_CMD_STAR_ID = 173; // 会心

	/// <summary>
	/// Value 174. Both forms carry the 【アイテム名】 token.
	/// </summary>
	public const int BTL_USE_ITEM_ID = 174; // アイテム名使った!

	/// <summary>
	/// Value 175. Both forms carry 【アイテム名】 and 【個数】 on a single line, without the \n in this note.
	/// </summary>
	public const int BTL_STEAL_SUCCESS_ID = 175; // アイテム名 × 【個数】\n手に入れたぁあああ!!!!!!

	/// <summary>
	/// Value 176. Its case returns 'No item could be stolen!'
	/// </summary>
	public const int BTL_STEAL_FAILED_ID = 176; // アイテムを盗ることができませんでした！

	/// <summary>
	/// Value 177. Its case returns the line saying skills cannot be used while silenced.
	/// </summary>
	public const int BTL_SKILL_SILENCE_ID = 177; // 沈黙状態ではスキルを使用できません！

	/// <summary>
	/// Value 178 is the escape confirmation. Its answers are 179 and 180.
	/// </summary>
	public const int BTL_ESC_CHECK_ID = 178; // 逃走しますか？

	public const int BTL_ESC_CHECK_YES_ID = 179; // はい

	public const int BTL_ESC_CHECK_NO_ID = 180; // いいえ

	/// <summary>
	/// Value 181. Its case returns 'You can't escape from this battle!'
	/// </summary>
	public const int BTL_ESC_NON_ID = 181; // この戦闘から逃れることはできません！

	/// <summary>
	/// Value 182. Its case returns 'You escaped!'
	/// </summary>
	public const int BTL_ESC_SUCCESS_ID = 182; // 逃走できました！

	/// <summary>
	/// Value 183 ends the battle UI range. Its case returns 'You couldn't escape!'
	/// </summary>
	public const int BTL_ESC_FAILED_ID = 183; // 敵に阻まれて逃げられませんでした！

	//--- BattleUI終了


	//--- LoseUI開始

	public const int LOSE_TITLE_BACK_ID = 217; // タイトルへ戻る

	/// <summary>
	/// The lose-screen IDs run from 217 to 228, directly after BUF_RUN_FREEZ_ID (216).
	/// </summary>
	public const int LOSE_RETRY_ID = 218; // やり直す

	/// <summary>
	/// Value 219. Its case returns 'Recover' or 复活.
	/// </summary>
	public const int LOSE_REVIVAL_ID = 219; // 回復する

	/// <summary>
	/// Value 220. Its case returns 'Return to the Title?' or 返回标题吗？.
	/// </summary>
	public const int LOSE_TITLE_BACK_CHECK_ID = 220; // タイトルへ戻りますか？

	/// <summary>
	/// Value 221. Its case returns 'Title' or 标题.
	/// </summary>
	public const int LOSE_TITLE_BACK_CHECK_YES_ID = 221; // タイトル

	/// <summary>
	/// Value 222. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int LOSE_TITLE_BACK_CHECK_NO_ID = 222; // キャンセル

	/// <summary>
	/// Value 223. This note shows \r\n, but both returned forms use \n.
	/// </summary>
	public const int LOSE_RETRY_CHECK_ID = 223; // 戦闘をやり直しますか？\r\n使用したアイテム等もリセットされます

	/// <summary>
	/// Value 224. Its case returns 'Restart' or 重新开始.
	/// </summary>
	public const int LOSE_RETRY_CHECK_YES_ID = 224; // やり直す

	/// <summary>
	/// Value 225. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int LOSE_RETRY_CHECK_NO_ID = 225; // キャンセル

	/// <summary>
	/// Value 226. Its case adds a line saying that used items are carried over.
	/// </summary>
	public const int LOSE_REVIVAL_CHECK_ID = 226; // ★を使用して回復しますか？\n使用したアイテム等を引き継ぎます

	/// <summary>
	/// Value 227. Its case returns 'Recover' or 复活.
	/// </summary>
	public const int LOSE_REVIVAL_CHECK_YES_ID = 227; // 回復する

	/// <summary>
	/// Value 228. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int LOSE_REVIVAL_CHECK_NO_ID = 228; // キャンセル

	//--- LoseUI終了



	//--- MenuUI開始

	public const int MENU_PLAY_TIME_ID = 229; // 【時間】:【分】:【秒】

	/// <summary>
	/// The menu IDs run from 229 to 286. MENU_AUTO_MES_ID (333), MENU_RECOVARY_20_BTN_2_ID (334)
	/// and MENU_SUGOTOKU_PP_ID (357) lie outside that run. The CN form of this case drops the G
	/// unit.
	/// </summary>
	public const int MENU_USE_GOLD_ID = 230; // 【所持金額】	G

	/// <summary>
	/// Value 231. The CN form drops the trailing ★ and keeps only the token.
	/// </summary>
	public const int MENU_USE_STAR_ID = 231; // 【所持★】	★

	/// <summary>
	/// Value 232. Both forms carry 【回復アイテムの個数】 after ×.
	/// </summary>
	public const int MENU_RECOVARY_BTN_ID = 232; // 回復 × 【回復アイテムの個数】

	/// <summary>
	/// Value 233. Its case returns 'Status' or 状态.
	/// </summary>
	public const int MENU_STATUS_BTN_ID = 233; // ステータス

	/// <summary>
	/// Value 234. Its case returns 'Settings' or 设置.
	/// </summary>
	public const int MENU_CONFIG_BTN_ID = 234; // 設定

	/// <summary>
	/// Value 235. Both forms carry 【現在のチャプター】 and 【チャプターの最大数】 separated by '/'; the English form
	/// puts 'Chapter' in front.
	/// </summary>
	public const int MENU_CHAPTER_ID = 235; // 第【現在のチャプター】/【チャプターの最大数】章

	/// <summary>
	/// Value 236. Both forms return '【進行度】%' with an ASCII percent sign.
	/// </summary>
	public const int MENU_CHAPTER_PROGRESS_ID = 236; // 【進行度】％

	/// <summary>
	/// Value 237. Its case returns 'Unopened Chapter' or 未开放的章节。.
	/// </summary>
	public const int MENU_CHAPTER_NON_RELEASE_ID = 237; // 未開放のチャプターです。

	/// <summary>
	/// Value 238. Its English form uses ASCII question marks, and CN uses full-width ones.
	/// </summary>
	public const int MENU_CHAPTER_HUMEI_ID = 238; // ？？？？？？

	/// <summary>
	/// Value 239. Its case returns the same 'Settings' or 设置 as MENU_CONFIG_BTN_ID (234).
	/// </summary>
	public const int MENU_CONFIG_ID = 239; // 設定

	/// <summary>
	/// Value 240. Its case returns 'BGM Volume' or 背景音乐音量.
	/// </summary>
	public const int MENU_BGM_VOL_ID = 240; // BGM音量

	/// <summary>
	/// Value 241. Its case returns 'SE Volume' or 音效音量.
	/// </summary>
	public const int MENU_SE_VOL_ID = 241; // SE音量

	/// <summary>
	/// Value 242. Its case returns 'EULA and Privacy Policy'.
	/// </summary>
	public const int MENU_EULA_ID = 242; // EULAとプライバシーポリシー

	/// <summary>
	/// Value 243. Its case returns 'Help' or 帮助.
	/// </summary>
	public const int MENU_HELP_ID = 243; // ヘルプ

	/// <summary>
	/// Value 244. Its case returns 'Detailed Settings'. The CN form is 详细设置, while
	/// MENU_DEEP_CONFIG_TITILE_ID (250) uses 详细设定.
	/// </summary>
	public const int MENU_DEEP_CONFIG_ID = 244; // 詳細設定

	/// <summary>
	/// Value 245. Its case returns 'Contact' or 客服.
	/// </summary>
	public const int MENU_OTOIAWASE_ID = 245; // お問合せ

	/// <summary>
	/// Value 246. Its case returns 'Quit the Game' or 返回标题.
	/// </summary>
	public const int MENU_QUIT_ID = 246; // タイトルへ戻る

	/// <summary>
	/// Value 247. Its case asks whether to save and return to the title, on one line, without the
	/// \n in this note.
	/// </summary>
	public const int MENU_QUIT_CHECK_ID = 247; // 現在のゲームの進行状態を保存し、\nタイトルへ戻りますか？

	/// <summary>
	/// Value 248. Its case returns 'Return to the Title' or 回到标题.
	/// </summary>
	public const int MENU_QUIT_CHECK_YES_ID = 248; // タイトルへ戻る

	/// <summary>
	/// Value 249. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int MENU_QUIT_CHECK_NO_ID = 249; // キャンセル

	/// <summary>
	/// Value 250. Its case returns 'Detailed Settings' or 详细设定.
	/// </summary>
	public const int MENU_DEEP_CONFIG_TITILE_ID = 250; // 詳細設定

	/// <summary>
	/// Value 251. Its case returns 'Map Transparency' or 小地图透明度.
	/// </summary>
	public const int MENU_MINMAP_ALPHA_ID = 251; // ミニマップの透明度

	/// <summary>
	/// Value 252. Its case returns 'Pad Transparency' or 模拟按键透明度.
	/// </summary>
	public const int MENU_PAD_ALPHA_ID = 252; // 擬似キーの透明度

	/// <summary>
	/// Value 253 heads the pad-size options, which are 254 to 257 in rising order.
	/// </summary>
	public const int MENU_PAD_SIZE_ID = 253; // 擬似キーのサイズ

	/// <summary>
	/// Value 254. Its case returns 'S' or 小.
	/// </summary>
	public const int MENU_PAD_SIZE_S_ID = 254; // 小

	/// <summary>
	/// Value 255. Its case returns 'M' or 中.
	/// </summary>
	public const int MENU_PAD_SIZE_M_ID = 255; // 中

	/// <summary>
	/// Value 256. Its case returns 'L' or 大.
	/// </summary>
	public const int MENU_PAD_SIZE_L_ID = 256; // 大

	/// <summary>
	/// Value 257. Its case returns 'XL' or 特大.
	/// </summary>
	public const int MENU_PAD_SIZE_XL_ID = 257; // 特大

	/// <summary>
	/// Value 258 heads the low-load setting; its on and off labels are 259 and 260.
	/// </summary>
	public const int MENU_LOWMODE_ID = 258; // 低負荷モード

	/// <summary>
	/// Value 259. Its case returns 'On' or 开.
	/// </summary>
	public const int MENU_LOWMODE_ON_ID = 259; // オン

	/// <summary>
	/// Value 260. Its case returns 'Off' or 关.
	/// </summary>
	public const int MENU_LOWMODE_OFF_ID = 260; // オフ

	/// <summary>
	/// Value 261 heads the auto-direction setting; its speed labels are 262 to 265, in the order
	/// fast, normal, slow and none.
	/// </summary>
	public const int MENU_AUTO_DIR_ID = 261; // 自動方向変換

	/// <summary>
	/// Value 262. Its case returns 'Fast' or 快.
	/// </summary>
	public const int MENU_AUTO_DIR_FAST_ID = 262; // 高速

	/// <summary>
	/// Value 263. Its case returns 'Normal' or 标准.
	/// </summary>
	public const int MENU_AUTO_DIR_DEF_ID = 263; // 標準

	/// <summary>
	/// Value 264. Its case returns 'Slow' or 慢.
	/// </summary>
	public const int MENU_AUTO_DIR_SLOW_ID = 264; // 遅い

	/// <summary>
	/// Value 265. Its case returns 'None' or 无.
	/// </summary>
	public const int MENU_AUTO_DIR_NONE_ID = 265; // なし

	/// <summary>
	/// Value 333 is the heading for the battle-message speed labels at 266 to 269. It lies outside
	/// that run, since 266 directly follows MENU_AUTO_DIR_NONE_ID (265).
	/// </summary>
	public const int MENU_AUTO_MES_ID = 333; // 戦闘メッセージ

	/// <summary>
	/// Value 266 returns the same 'Fast' or 快 as MENU_AUTO_DIR_FAST_ID (262).
	/// </summary>
	public const int MENU_AUTO_MES_FAST_ID = 266; // 高速

	/// <summary>
	/// Value 267. Its case returns 'Normal' or 标准.
	/// </summary>
	public const int MENU_AUTO_MES_DEF_ID = 267; // 標準

	/// <summary>
	/// Value 268. Its case returns 'Slow' or 慢.
	/// </summary>
	public const int MENU_AUTO_MES_SLOW_ID = 268; // 遅い

	/// <summary>
	/// Value 269. Its case returns 'None' or 无.
	/// </summary>
	public const int MENU_AUTO_MES_NONE_ID = 269; // なし

	/// <summary>
	/// Value 270 heads the notification setting; its on and off labels are 271 and 272.
	/// </summary>
	public const int MENU_NOTIFICATION_ID = 270; // システム通知

	/// <summary>
	/// Value 271. Its case returns 'On' or 开.
	/// </summary>
	public const int MENU_NOTIFICATION_ON_ID = 271; // オン

	/// <summary>
	/// Value 272. Its case returns 'Off' or 关.
	/// </summary>
	public const int MENU_NOTIFICATION_OFF_ID = 272; // オフ

	/// <summary>
	/// Value 273 heads the hard-key setting; its on and off labels are 274 and 275.
	/// </summary>
	public const int MENU_KEY_ID = 273; // ハードキー

	/// <summary>
	/// Value 274. Its case returns 'On' or 开.
	/// </summary>
	public const int MENU_KEY_ON_ID = 274; // オン

	/// <summary>
	/// Value 275. Its case returns 'Off' or 关.
	/// </summary>
	public const int MENU_KEY_OFF_ID = 275; // オフ

	public const int MENU_RECOVARY_20_BTN_ID = 276; // HP20%回復

	/// <summary>
	/// Value 334 lies outside the menu run. Its case returns 'Restore' or 恢复.
	/// </summary>
	public const int MENU_RECOVARY_20_BTN_2_ID = 334; // 回復

	/// <summary>
	/// Value 277. Its case returns 'Restore All' or 全体恢复.
	/// </summary>
	public const int MENU_RECOVARY_ALL_BTN_ID = 277; // 全体回復

	/// <summary>
	/// Value 278. Both forms carry 【Recoveryアイテム個数】 and 【所持数 ★】, each after ×.
	/// </summary>
	public const int MENU_RECOVARY_USE_ID = 278; // 所持 × 【Recoveryアイテム個数】 × 【所持数 ★】

	/// <summary>
	/// Value 279. Its case returns 'Party Status' or 队伍状态.
	/// </summary>
	public const int MENU_STATUS_TITLE_ID = 279; // チームステータス

	/// <summary>
	/// Value 280. Its case returns 'Skills' or 技能一览.
	/// </summary>
	public const int MENU_SKILL_LIST_ID = 280; // スキル一覧

	/// <summary>
	/// Value 281. Its case returns 'No changeable equipment'.
	/// </summary>
	public const int MENU_NON_EQUIP_ID = 281; // 変更できる装備なし

	/// <summary>
	/// Value 282. Its case returns 'No skills learned'.
	/// </summary>
	public const int MENU_NON_LEARN_ID = 282; // スキルを習得していません

	/// <summary>
	/// Value 283. Its case returns 'No Effects' or 无特殊效果.
	/// </summary>
	public const int MENU_ITEM_DEF_NONE_ID = 283; // 装着効果なし

	/// <summary>
	/// Value 284. Both forms return '↑【上昇値】'.
	/// </summary>
	public const int MENU_ITEM_UP_ID = 284; // ↑【上昇値】

	/// <summary>
	/// Value 285. Both forms return '↓【減少値】'.
	/// </summary>
	public const int MENU_ITEM_DOWN_ID = 285; // ↓【減少値】

	/// <summary>
	/// Value 286 ends the menu run. Both forms return '【ステータス名】 + 【数値】', with the stat name inside
	/// a token rather than as plain text.
	/// </summary>
	public const int MENU_ITEM_EFF_ID = 286; // ステータス名 + 【数値】

	public const int MENU_SUGOTOKU_PP_ID = 357; // すごトクプライバシーポリシー

	//--- MenuUI終了


	//--- HelpUI開始

	public const int HELP_TITLE_ID = 287; // ヘルプメニュー

	/// <summary>
	/// The help IDs run from 287 to 317. IDs 337, 338, 344 to 356 and 358 hold further help lines.
	/// </summary>
	public const int HELP_BTN_FIELD_ID = 288; // フィールド

	/// <summary>
	/// Value 289. Its case returns 'Menu' or 菜单.
	/// </summary>
	public const int HELP_BTN_MENU_ID = 289; // メニュー

	/// <summary>
	/// Value 290. Its case returns 'Battle' or 战斗.
	/// </summary>
	public const int HELP_BTN_BTL_ID = 290; // バトル

	/// <summary>
	/// Value 291. Both forms wrap the ★ in a yellow color tag and add a word for stars in
	/// parentheses.
	/// </summary>
	public const int HELP_BTN_STAR_ID = 291; // ★

	/// <summary>
	/// Value 292. Its case returns 'Storage Permissions' or 关于存储权限的授予.
	/// </summary>
	public const int HELP_BTN_STORAGE_ID = 292; // ストレージ

	/// <summary>
	/// The title IDs 293 to 297 repeat the button labels 288 to 292 in the same order, so each
	/// title ID equals its button ID plus 5. For example, HELP_BTN_STAR_ID 291 pairs with
	/// HELP_TITLE_STAR_ID 296.
	/// </summary>
	public const int HELP_TITLE_FIELD_ID = 293; // フィールド

	/// <summary>
	/// Value 294, which is HELP_BTN_MENU_ID (289) plus 5.
	/// </summary>
	public const int HELP_TITLE_MENU_ID = 294; // メニュー

	/// <summary>
	/// Value 295, which is HELP_BTN_BTL_ID (290) plus 5.
	/// </summary>
	public const int HELP_TITLE_BTL_ID = 295; // バトル

	/// <summary>
	/// Value 296. Its non-CN form has two spaces before '(Stars)', while HELP_BTN_STAR_ID's has
	/// one.
	/// </summary>
	public const int HELP_TITLE_STAR_ID = 296; // ★

	/// <summary>
	/// Value 297, which is HELP_BTN_STORAGE_ID (292) plus 5. It returns the same texts as 292.
	/// </summary>
	public const int HELP_TITLE_STORAGE_ID = 297; // ストレージ

	/// <summary>
	/// Value 298. Its case returns three lines, joined by \n, about the chapter and mini map.
	/// </summary>
	public const int HELP_MINMAP_ID = 298; // 《章／ミニマップ》\n現在地と目標地が分かるアイコンが表示されています。\nタッチする事でフィールド全体の地図が表示されます。

	/// <summary>
	/// Value 299. Its non-CN text keeps the note about sharing not working on every device, and its
	/// CN text leaves that out.
	/// </summary>
	public const int HELP_CAMERA_ID = 299; // 《カメラ》\nスクリーンショットを記録できます\n記録、共有する事もできます。\nアイコンをタッチしている間、画面の速度が遅くなります。\nアイコンを横にスライドする事でスクリーンショットが撮れます。\n※共有機能は端末によって機能しない場合があります。

	/// <summary>
	/// Value 300. Its case returns two lines about the guide route.
	/// </summary>
	public const int HELP_GUIDE_ID = 300; // 《案内》\n目的地がこの地図に表示されている場合、移動ルートが確認できます。

	/// <summary>
	/// Value 301. Its case returns two lines about checking owned items.
	/// </summary>
	public const int HELP_ITEM_ID = 301; // 《アイテム》\n所持しているアイテム一覧が確認できます。

	/// <summary>
	/// Value 302. Its case returns two lines about opening the menu.
	/// </summary>
	public const int HELP_MENU_ID = 302; // 《メニュー》\nメニュー画面が開きます。

	/// <summary>
	/// Value 303. Its case returns four sections separated by blank lines (chapter, recovery,
	/// status and settings).
	/// </summary>
	public const int HELP_MENU_MAIN_ID = 303; // 《章》\n現在までの進行度が分かるボタンです。\n\n《回復》\nフィールド上の状態ならいつでもＨＰが回復できます。バトル中の回復はできません。\n\n《ステータス》\nチーム全体、個別キャラ情報の確認とクラス・装備品の変更、スキル情報が確認できます。\n\n《設定》\n設定変更が行えます。

	/// <summary>
	/// Value 304. Its case returns one long text covering the battle commands, instead of the list
	/// of topics in this note.
	/// </summary>
	public const int HELP_BTL_ID = 304; // 戦闘のヘルプ（ターン、攻撃、防御、スキル、アイテム、逃走、連撃、会心、状態異常）

	/// <summary>
	/// Value 305. The effect help lines start with a full-width space followed by an ASCII space,
	/// which indents them in the help list.
	/// </summary>
	public const int HELP_BUF_POISON_ID = 305; // 　（毒）…　三ターン以内、行動後に５％のダメージ

	/// <summary>
	/// Value 344 lies outside the main help run, although it follows poison (305) in the list.
	/// </summary>
	public const int HELP_BUF_YAKEDO_ID = 344; // 　（火傷）…　三ターン以内、行動後に５％のダメージ

	/// <summary>
	/// Value 345. Its case gives venom as 30% damage per action for two turns and 100% on the
	/// third. These figures appear only in this text.
	/// </summary>
	public const int HELP_BUF_MOUDOKU_ID = 345; // 　（猛毒）…　二ターン以内、行動後に３０％のダメージ、三ターン目に１００％のダメージ

	/// <summary>
	/// Value 306. Its case returns the one-turn inability to move.
	/// </summary>
	public const int HELP_BUF_SLIP_ID = 306; // 　（転倒）…　一ターン以内、行動不能

	/// <summary>
	/// Value 346. Its case returns the two-turn paralysis line.
	/// </summary>
	public const int HELP_BUF_MAHI_ID = 346; // 　（麻痺）…　二ターン以内、行動不能

	/// <summary>
	/// Value 307. Its case returns the two-turn sleep line.
	/// </summary>
	public const int HELP_BUF_SLEEP_ID = 307; // 　（睡眠）…　二ターン以内、行動不能

	/// <summary>
	/// Value 347. The text runs onto a second line, indented with full-width spaces, about doubled
	/// physical damage.
	/// </summary>
	public const int HELP_BUF_FREEZ_ID = 347; // 　（凍結）…　一ターン以内、行動不能、物理攻撃時のダメージが２倍

	/// <summary>
	/// Value 308. The English form breaks at \n and pads the next line with full-width spaces.
	/// </summary>
	public const int HELP_BUF_SILENCE_ID = 308; // 　（沈黙）…　三ターン以内、スキル使用不能

	/// <summary>
	/// Value 348. Its case says attack and defence are halved for three turns.
	/// </summary>
	public const int HELP_BUF_WEAK_ID = 348; // 　（弱体化）…　三ターン以内、攻撃力／防御力が半分

	/// <summary>
	/// Value 349. Its case says the character cannot fight after three turns.
	/// </summary>
	public const int HELP_BUF_CURSE_ID = 349; // 　（呪い）…　三ターン経過後の戦闘不能

	/// <summary>
	/// Value 350 introduces the support icons. HELP_BUF_STATUS_TEXT_ID (356) introduces the
	/// stat-change icons.
	/// </summary>
	public const int HELP_BUF_SUPPORT_TEXT_ID = 350; // 以下が状態変化（支援向き）のアイコンです

	/// <summary>
	/// Value 337. Its case says 5% of HP is recovered before each turn, for four turns.
	/// </summary>
	public const int HELP_BUF_REJENE_ID = 337; // （自動回復）…四ターン以内、行動前にＨＰ５％回復

	/// <summary>
	/// Value 351. Its non-CN text calls this effect 'Illusion'.
	/// </summary>
	public const int HELP_BUF_GENEI_ID = 351; // （幻影）…　１ターン以内に敵の攻撃必ず回避

	/// <summary>
	/// Value 309. Its case says the combo always has three hits for one turn.
	/// </summary>
	public const int HELP_BUF_RAGE_ID = 309; // （激昂）…　１ターン以内、連撃が必ず3回攻撃

	/// <summary>
	/// Value 352. Its case says the attack is always critical for one turn.
	/// </summary>
	public const int HELP_BUF_SYUTYU_ID = 352; // （集中）…　１ターン以内、攻撃が必ず会心の一撃

	/// <summary>
	/// Value 310. Its case says one status effect is blocked within three turns.
	/// </summary>
	public const int HELP_BUF_BARIA_BUF_ID = 310; // （状態遮断）…　三ターン以内、状態異常を一度だけ跳ね返す（異常状態にならない）

	/// <summary>
	/// Value 353. Its case says damage taken on the next turn is halved.
	/// </summary>
	public const int HELP_BUF_BARIA_ID = 353; // （防壁）…　次ターン被ダメージが半分になる

	/// <summary>
	/// Value 354. Its non-CN text names this effect 'Force'.
	/// </summary>
	public const int HELP_BUF_GOURIKI_ID = 354; // （力溜め）…　次ターン攻撃のダメージが２倍

	/// <summary>
	/// Value 356 introduces the stat-change icons in the help list.
	/// </summary>
	public const int HELP_BUF_STATUS_TEXT_ID = 356; // 以下が状態変化（ステータス補正）のアイコンです

	/// <summary>
	/// Value 311. Its case gives attack +20% for three turns.
	/// </summary>
	public const int HELP_BUF_AT_UP_ID = 311; // （攻撃アップ）…　三ターン以内、攻撃力が２０％上昇

	/// <summary>
	/// Value 312. Its case gives attack −20% for three turns.
	/// </summary>
	public const int HELP_BUF_AT_DOWN_ID = 312; // （攻撃ダウン）…　三ターン以内、攻撃力が２０％減少

	/// <summary>
	/// Value 313. Its case gives defence +20% for three turns.
	/// </summary>
	public const int HELP_BUF_DF_UP_ID = 313; // （防御アップ）…　三ターン以内、防御力が２０％上昇

	/// <summary>
	/// Value 314. Its case gives defence −20% for three turns.
	/// </summary>
	public const int HELP_BUF_DF_DOWN_ID = 314; // （防御ダウン）…　三ターン以内、防御力が２０％減少

	/// <summary>
	/// Value 355. Its case gives critical rate +30 for three turns, a flat amount rather than a
	/// percent.
	/// </summary>
	public const int HELP_BUF_CR_UP_ID = 355; // （会心率アップ）…　三ターン以内、会心率が３０上昇

	/// <summary>
	/// Value 315. Its case gives combo rate +30 for three turns, also a flat amount.
	/// </summary>
	public const int HELP_BUF_COMBO_UP_ID = 315; // （連撃率アップ）…　三ターン以内、連撃率が３０上昇

	public const int HELP_BUF_AVOID_DOWN_ID = 338; // （回避率アップ）…　三ターン以内、回避率が３０上昇

	/// <summary>
	/// Value 316. Its case returns the full star explanation, with its sections separated by blank
	/// lines.
	/// </summary>
	public const int HELP_STAR_ID = 316; // 「★」の説明（用途、保存、オートチャージ）

	/// <summary>
	/// Value 317. Its non-CN text is the same string that SS_PERMIT_CHECK_ID (94) returns.
	/// </summary>
	public const int HELP_STORAGE_ID = 317; // 「カメラ」を使うとゲーム画面がゆっくりになります。\nスクリーンショットをスマートフォンに保存するには権限の許可が必要です。

	/// <summary>
	/// Value 358. Its case returns string.Empty for every non-CN language and the star help text
	/// only for CN.
	/// </summary>
	public const int HELP_STAR_PREMIUM_ID = 358; // 「★」の説明（用途、保存）

	/// <summary>
	/// The language UI IDs run from 320 to 329. LAN_CN_CHECK_ID is at 335 and LAN_BTN_ID at 336.
	/// Their cases sit at the end of the switch.
	/// </summary>
	public const int LAN_BTN_ID = 336; // 言語

	/// <summary>
	/// Value 320. Its case returns 'Language Settings' or 语言设置.
	/// </summary>
	public const int LAN_SEL_ID = 320; // 言語選択

	/// <summary>
	/// Value 321. Its case returns 'Japanese' or 日语.
	/// </summary>
	public const int LAN_JPN_ID = 321; // 日本語

	/// <summary>
	/// Value 322. Its case returns 'English' or 英语.
	/// </summary>
	public const int LAN_EN_ID = 322; // 英語

	/// <summary>
	/// Value 323. Its non-CN form is written in traditional characters, not in English.
	/// </summary>
	public const int LAN_TW_ID = 323; // 繁体中文

	/// <summary>
	/// Value 324. Both forms return the same simplified-Chinese name.
	/// </summary>
	public const int LAN_CN_ID = 324; // 简体中文

	/// <summary>
	/// Value 325. Its case asks whether to switch to Japanese and says the game will be saved.
	/// </summary>
	public const int LAN_JPN_CHECK_ID = 325; // 日本語に変更しますか？\n※現在の進行状況はセーブされます

	/// <summary>
	/// Value 326. Its case asks the same about switching to English.
	/// </summary>
	public const int LAN_EN_CHECK_ID = 326; // 英語に変更しますか？\n※現在の進行状況はセーブされます

	/// <summary>
	/// Value 327. Its case asks the same about switching to traditional Chinese.
	/// </summary>
	public const int LAN_TW_CHECK_ID = 327; // 繁体中文に変更しますか？\n※現在の進行状況はセーブされます

	/// <summary>
	/// Value 335 lies apart from the other check IDs (325 to 327).
	/// </summary>
	public const int LAN_CN_CHECK_ID = 335; // 简体中文に変更しますか？\n※現在の進行状況はセーブされます

	/// <summary>
	/// Value 328. Its case returns 'Change' or 更改.
	/// </summary>
	public const int LAN_CHANGE_YES_ID = 328; // 変更する

	/// <summary>
	/// Value 329. Its case returns 'Cancel' or 取消.
	/// </summary>
	public const int LAN_CHANGE_NO_ID = 329; // キャンセル

	//--- HelpUI終了



	//=================================================================================
	//=================================================================================
	//=================================================================================



	//====================================
	// 冒険言語情報
	//====================================
	public static string GetLocaleText( int _id )
	{
		// Reads the language from the LocaleManager singleton on every call. This class caches no
		// text, so a new m_now_language value takes effect on the next lookup.
		return GetLocaleText( _id, SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language );
	}


	//====================================
	// 冒険言語情報
	//====================================
	public static string GetLocaleText( int _id, LocaleManager.eLocaleLanguage _e )
	{
		// Starts as string.Empty, so an ID with no matching case returns an empty string rather
		// than null. An empty result does not always mean an unknown ID, because
		// HELP_STAR_PREMIUM_ID also returns empty for non-CN languages.
		string _temp = string.Empty;

		// C# requires every case label to be a distinct constant, so two IDs with the same value
		// stop this switch from compiling; nothing else here checks for duplicates. The order of
		// the cases has no effect on the result.
		switch( _id )
		{
			//--- Util開始

			//ゲームタイトル
			case LocaleTextNames.UTIL_GAME_TITLE_ID:

					// The first test catches every language other than CN, so the else-if is
					// reached only for CN and is then always true. Each case here therefore
					// chooses between exactly two strings. Because this ID is 0, an int left at
					// its default value also lands here and returns the title, not an empty
					// string.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Everdark Tower";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "永夜钟塔";

			// C# does not let a case fall through into the next one, so removing any break here
			// causes a compile error.
			break;


			//キャラクターのレベル
			case LocaleTextNames.UTIL_CHARA_LEVEL_ID:

					// The 【数値】 token is returned as part of the text; nothing in this method
					// replaces it.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Lv 【数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "等级【数値】";

			break;


			//第【数値】章
			case LocaleTextNames.UTIL_CHAPTER_ID:

					// Example: GetLocaleText(139, CN) returns '第【数値】章', and any other language
					// value returns 'Chapter 【数値】'.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Chapter 【数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "第【数値】章";

			break;


			//--- Util終了




			//--- LocaleElementName開始

			//野獣
			case LocaleTextNames.EL_BEAST_ID:

					// The creature-type cases from here to EL_HEBI_ID return one English word for
					// non-CN and a short Chinese term for CN.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Beast";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "野兽";

			break;

			//植物
			case LocaleTextNames.EL_PLANT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Plant";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "植物";

			break;

			//不死
			case LocaleTextNames.EL_ZOMBI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Undead";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "不死的";

			break;

			//昆虫
			case LocaleTextNames.EL_MUSHI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Insect";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "昆虫";

			break;

			//幽霊
			case LocaleTextNames.EL_GOST_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Ghost";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "幽灵";

			break;

			//人
			case LocaleTextNames.EL_HUMAN_ID:

					// The non-CN text is 'Humanoid', while the CN text is the single character 人.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Humanoid";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "人";

			break;

			//水辺
			case LocaleTextNames.EL_SUISEI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Waterside";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "水边";

			break;

			//ゼリー
			case LocaleTextNames.EL_ZERI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Jelly";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "果冻";

			break;

			//鳥
			case LocaleTextNames.EL_BIRD_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Bird";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "鸟";

			break;

			//蛇
			case LocaleTextNames.EL_HEBI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Serpent";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "蛇";

			break;

			//ドラゴン
			case LocaleTextNames.EL_DORAGON_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Dragon";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "龙";

			break;

			//火
			case LocaleTextNames.EL_FIRE_ID:

					// The elemental cases from here to EL_DARK_ID follow the same two-string
					// pattern.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Fire";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "火";

			break;

			//水
			case LocaleTextNames.EL_WATER_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Water";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "水";

			break;

			//氷
			case LocaleTextNames.EL_ICE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Ice";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "冰";

			break;

			//雷
			case LocaleTextNames.EL_TUNDER_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Thunder";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "雷";

			break;

			//土
			case LocaleTextNames.EL_EARTH_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Earth";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "土";

			break;

			//風
			case LocaleTextNames.EL_WIND_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Wind";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "风";

			break;

			//光
			case LocaleTextNames.EL_LIGHT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Light";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "光";

			break;

			//暗
			case LocaleTextNames.EL_DARK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Darkness";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "暗";

			break;

			//回復
			case LocaleTextNames.EL_HEAL_ID:

					// For CN, the healing element is the single character 疗.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Healing";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "疗";

			break;

			//物理
			case LocaleTextNames.EL_PHYSICAL_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Physical";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "物理";

			break;

			//全体
			case LocaleTextNames.EL_ALL_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "All";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "全体";

			break;




			//--- 「状態異常」開始!


			//毒
			case LocaleTextNames.BUF_POISON_ID:

					// The status-effect name cases return one word or short phrase for each form,
					// with no tokens.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Poison";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "毒";

			break;

			//火傷
			case LocaleTextNames.BUF_YAKEDO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Burn";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "烧伤";

			break;

			//猛毒
			case LocaleTextNames.BUF_MOUDOKU_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Venom";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "剧毒";

			break;

			//転倒
			case LocaleTextNames.BUF_SLIP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Tumble";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "摔倒";

			break;

			//麻痺
			case LocaleTextNames.BUF_MAHI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Paralysis";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "麻痹";

			break;

			//睡眠
			case LocaleTextNames.BUF_SLEEP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Sleep";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "睡眠";

			break;

			//凍結
			case LocaleTextNames.BUF_FREEZ_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Freezing";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "冻结";

			break;

			//沈黙
			case LocaleTextNames.BUF_SILENCE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Silence";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "沉默";

			break;

			//弱体
			case LocaleTextNames.BUF_WEAK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Weakness";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "虚弱";

			break;

			//呪い
			case LocaleTextNames.BUF_CURSE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Curse";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "诅咒";

			break;

			//リジェネ
			case LocaleTextNames.BUF_RIJENE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Regeneration";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "再生";

			break;

			//陽炎
			case LocaleTextNames.BUF_MIRAGE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Mirage";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "幻影";

			break;

			//激昂
			case LocaleTextNames.BUF_RAGE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Rage";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "激昂";

			break;

			//集中
			case LocaleTextNames.BUF_CONCENT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Concentration";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "集中";

			break;

			//状態遮断
			case LocaleTextNames.BUF_BARRIER_BUF_ID:

					// The CN forms of the two barrier effects differ by the prefix 状态.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Status Barrier";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "状态护盾";

			break;

			//防壁
			case LocaleTextNames.BUF_BARRIER_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Barrier";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "护盾";

			break;

			//備える
			case LocaleTextNames.BUF_BIKILT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Empower";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "授权";

			break;

			//属性耐性
			case LocaleTextNames.BUF_EL_RESIST_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Element Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "属性抵抗";

			break;

			//属性無効
			case LocaleTextNames.BUF_EL_MUKOU_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Element Ineffective";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "属性无效";

			break;



			//--- 「状態異常」終了!




			//--- BTL開始


			//【味方or敵】が毒にかかった！
			case LocaleTextNames.BUF_MES_POISON_ID:

					// In the message cases, the English form puts a colon after 【味方or敵】 and the
					// Chinese form attaches the verb directly. The token text is identical in
					// both.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: poisoned!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】中毒了！";

			break;


			//【味方or敵】が火傷した！
			case LocaleTextNames.BUF_MES_YAKEDO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: burnt!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】烧伤了！";

			break;


			//【味方or敵】が猛毒にかかった！
			case LocaleTextNames.BUF_MES_MOUDOKU_ID:

					// Example: GetLocaleText(186, CN) returns '【味方or敵】中了剧毒！' with the token
					// intact.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: succumbed to Venom!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】中了剧毒！";

			break;


			//【味方or敵】が転倒した！
			case LocaleTextNames.BUF_MES_SLIP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: tumbled!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】摔倒了！";

			break;


			//【味方or敵】が麻痺した！
			case LocaleTextNames.BUF_MES_MAHI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: paralysed!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】麻痹了！";

			break;


			//【味方or敵】が眠りについた！
			case LocaleTextNames.BUF_MES_SLEEP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: asleep!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】睡眠了！";

			break;


			//【味方or敵】が凍結した！
			case LocaleTextNames.BUF_MES_FREEZ_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: frozen!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】冻结了！";

			break;


			//【味方or敵】が沈黙した！
			case LocaleTextNames.BUF_MES_SILENCE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: silenced!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】沉默了！";

			break;


			//【味方or敵】が弱体化した！
			case LocaleTextNames.BUF_MES_WEAK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: weakened!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】虚弱了！";

			break;


			//【味方or敵】が呪われた！
			case LocaleTextNames.BUF_MES_CURSE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: under a curse!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】被诅咒了！";

			break;


			//【味方or敵】自動回復状態！
			case LocaleTextNames.BUF_MES_REJENE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: in Auto-recovery state!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】自动回复状态！";

			break;


			//【味方or敵】が回避の構え！
			case LocaleTextNames.BUF_MES_AVOID_ID:

					// The English form says 'preparing to escape', and the CN form speaks of
					// preparing to evade.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: preparing to escape!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】正在准备闪避！";

			break;


			//【味方or敵】が連撃の構え！
			case LocaleTextNames.BUF_MES_COMBO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: preparing for a Combo attack!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】正在准备进行连击！";

			break;

			//【味方or敵】が必殺の構え！
			case LocaleTextNames.BUF_MES_CR_ID:

					// This case handles value 331, although it sits among the 184-to-200 cases.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: preparing for a Critical attack!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】正在准备突击攻击！";

			break;


			//【味方or敵】が状態異常遮断状態！
			case LocaleTextNames.BUF_MES_BARIA_BUF_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: put up a Status Barrier!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】使用了状态护盾！";

			break;


			//【味方or敵】が防壁状態！
			case LocaleTextNames.BUF_MES_BARIA_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: put up a Barrier!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】使用了护盾！";

			break;


			//【味方or敵】が力を溜めている！
			case LocaleTextNames.BUF_MES_BIKILT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: preparing for a strong attack!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】正在准备强力攻击！";

			break;





			//【属性名】属性に対して【味方or敵】が耐性を身に着けた！
			case LocaleTextNames.BUF_MES_EL_RESIST_ID:

					// Both forms keep 【味方or敵】 before 【属性名】, so the two tokens appear in the same
					// order in either language.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: developed resistance to 【属性名】 element!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】有【属性名】属性抗性！";

			break;



			//【味方or敵】が【属性名】属性の技を無効化している！
			case LocaleTextNames.BUF_MES_EL_MUKOU_ID:

					// Like the resistance message, both forms carry the two tokens in the same
					// order.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: made 【属性名】 element ineffective!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】禁用了【属性名】属性攻击！";

			break;




			//【味方or敵】の攻撃力が上がった！
			case LocaleTextNames.BUF_MES_AT_UP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: 攻击 up!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】攻击提高！";

			break;


			//【味方or敵】の防御力が上がった！
			case LocaleTextNames.BUF_MES_DF_UP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: 防御 up!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】防御提高！";

			break;


			//【味方or敵】の会心発動率が上がった！
			case LocaleTextNames.BUF_MES_CR_UP_ID:

					// The stat-change messages differ only in the stat named and in up versus
					// down. The English forms end in 'up!' or 'down!', and the Chinese forms in 提高
					// or 下降.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: Critical Rate up!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】暴击率提高！";

			break;


			//【味方or敵】の連撃発動率が上がった！
			case LocaleTextNames.BUF_MES_COMBO_UP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: Combo Rate up!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】连击率提高！";

			break;


			//【味方or敵】の回避率が上がった！
			case LocaleTextNames.BUF_MES_AVOID_UP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: Evasion up!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】闪避率提高！";

			break;





			//【味方or敵】の攻撃力が下がった！
			case LocaleTextNames.BUF_MES_AT_DOWN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: 攻击 down!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】攻击下降！";

			break;


			//【味方or敵】の防御力が下がった！
			case LocaleTextNames.BUF_MES_DF_DOWN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: 防御 down!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】防御下降！";

			break;


			//【味方or敵】の会心発動率が下がった！
			case LocaleTextNames.BUF_MES_CR_DOWN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: Critical Rate down!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】暴击率下降！";

			break;


			//【味方or敵】の連撃発動率が下がった！
			case LocaleTextNames.BUF_MES_COMBO_DOWN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: Combo Rate down!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】连击率下降！";

			break;


			//【味方or敵】の回避率が下がった！
			case LocaleTextNames.BUF_MES_AVOID_DOWN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: Evasion down!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】闪避率下降！";

			break;



			//【味方or敵】が敗北…
			case LocaleTextNames.BUF_RUN_MOUDOKU_ID:

					// The venom and curse defeat messages differ only in the cause they name.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: collapsed from Venom...";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】因中毒战败了…";

			break;


			//【味方or敵】が敗北…
			case LocaleTextNames.BUF_RUN_CURSE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: collapsed from Curse...";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】因诅咒战败了…";

			break;


			//【味方or敵】が機動力を生かせずに敗北…
			case LocaleTextNames.BUF_RUN_SLIP_ID:

					// This text is the same as BUF_MES_SLIP_ID's in both forms.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: tumbled!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】摔倒了！";

			break;


			//【味方or敵】は麻痺して動けなくなった…
			case LocaleTextNames.BUF_RUN_MAHI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: paralyzed!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】麻痹了！";

			break;


			//【味方or敵】気持ちよく眠っている…
			case LocaleTextNames.BUF_RUN_SLEEP_ID:

					// This text is the same as BUF_MES_SLEEP_ID's in both forms.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: asleep!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】睡眠了！";

			break;


			//【味方or敵】は動きを止め凍ったように固まっている…
			//（凍結中は受けるダメージが２倍になるぞ！）
			case LocaleTextNames.BUF_RUN_FREEZ_ID:

					// This text is the same as BUF_MES_FREEZ_ID's in both forms.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【味方or敵】: frozen!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【味方or敵】冻结了！";

			break;


			//--- BTL終了




			//--- SkillElementText開始


			//HP
			case LocaleTextNames.ST_HP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "血量";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "血量";

			break;

			//攻撃
			case LocaleTextNames.ST_AT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "攻击";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "攻击";

			break;

			//防御
			case LocaleTextNames.ST_DF_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "防御";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "防御";

			break;

			//会心率
			case LocaleTextNames.ST_CR_ID:

					// The rate labels return plain words with no tokens or units.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Critical Rate";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "暴击率";

			break;

			//連撃率
			case LocaleTextNames.ST_COMBO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Combo Rate";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "连击率";

			break;

			//回避率
			case LocaleTextNames.ST_AVOID_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Evasion";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "闪避率";

			break;

			//成長値
			case LocaleTextNames.ST_GROW_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Growth";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "成长值";

			break;



			//毒耐性
			case LocaleTextNames.ST_RS_POISON_ID:

					// The resistance labels from here to ST_RS_CURSE_ID append 'Resistance' in
					// English and 抗性 in Chinese to the effect name.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Poison Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "毒抗性";

			break;

			//火傷耐性
			case LocaleTextNames.ST_RS_YAKEDO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Burn Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "烧伤抗性";

			break;

			//猛毒耐性
			case LocaleTextNames.ST_RS_MOUDOKU_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Venom Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "剧毒抗性";

			break;

			//転倒耐性
			case LocaleTextNames.ST_RS_SLIP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Tumble Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "摔倒抗性";

			break;

			//麻痺耐性
			case LocaleTextNames.ST_RS_MAHI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Paralysis Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "麻痹抗性";

			break;

			//睡眠耐性
			case LocaleTextNames.ST_RS_SLEEP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Sleep Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "睡眠抗性";

			break;

			//凍結耐性
			case LocaleTextNames.ST_RS_FREEZ_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Freezing Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "冻结抗性";

			break;

			//沈黙耐性
			case LocaleTextNames.ST_RS_SILENCE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Silence Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "沉默抗性";

			break;

			//弱体耐性
			case LocaleTextNames.ST_RS_WEAK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Weakness Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "虚弱抗性";

			break;

			//呪耐性
			case LocaleTextNames.ST_RS_CURSE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Curse Resistance";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "诅咒抗性";

			break;




			//--- SkillElementText終了




			//--- ローディング開始!

			//ローディング中、読込中
			case LocaleTextNames.UTIL_LOADING_ID:

					// This is the only case under the loading heading. UTIL_LOADING_2_ID's case is
					// further down.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Now Loading";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "加载中";

			break;

			//--- ローディング終了!




			//--- ITEM開始!


			//はい
			case LocaleTextNames.ITEM_USE_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Yes";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是";

			break;


			//いいえ
			case LocaleTextNames.ITEM_USE_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "否";

			break;


			//このアイテムを持っていません
			case LocaleTextNames.ITEM_NON_HAVE_ID:

					// The English text speaks of having no items at all, and the CN text reads
					// 未携带物品.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "You don't have any items.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "未携带物品";

			break;


			//アイテム名を使用しますか？
			case LocaleTextNames.ITEM_USE_CHECK_ID:

					// The English form puts the token in a question, and the CN form in '是否使用…？'.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Use 【アイテム名】?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是否使用【アイテム名】？";

			break;


			//持っている数
			case LocaleTextNames.ITEM_HAVE_COUNT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Owned: 【数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "拥有数 【数値】";

			break;


			//永久
			case LocaleTextNames.ITEM_NON_BREAK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Permanent";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "永久";

			break;


			//セレクトされていません
			case LocaleTextNames.ITEM_NON_SELECT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Please choose an item.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "请选择物品";

			break;


			//--- ITEM終了!




			//--- リザルト画面開始!

			//金貨
			case LocaleTextNames.RST_GET_GOLD_ID:

					// The English form adds both 'GOLD' in front and a 'G' after the 【金額】 token,
					// and the CN form adds no unit.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "GOLD + 【金額】 G";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "金币 +【金額】";

			break;


			//経験値
			case LocaleTextNames.RST_GET_EXP_ID:

					// The English form likewise puts 'EXP' on both sides of the 【経験値】 token.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "EXP + 【経験値】 EXP";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "经验 +【経験値】";

			break;


			//アイテム
			case LocaleTextNames.RST_GET_ITEM_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【アイテム名】 × 【個数】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【アイテム名】 ×【個数】";

			break;


			//二倍 経験値!
			case LocaleTextNames.RST_EXP_DOUBLE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "双倍 经验!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "双倍 经验！";

			break;


			//キャラクター名がスキル名を習得しました！
			case LocaleTextNames.RST_LEARN_SKILL_ID:

					// The English form has two spaces on each side of 'has learned' between the
					// two tokens.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【キャラクター名】  has learned  【スキル名】!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【キャラクター名】学会了【スキル名】！";

			break;


			//--- リザルト画面終了!




			//--- ★関連のメッセージ開始!


			//はい
			case LocaleTextNames.BILL_USE_STAR_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Yes";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是";

			break;


			//いいえ
			case LocaleTextNames.BILL_USE_STAR_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "否";

			break;


			//'広告動画を見て★を取得しますか？\n(★が30未満で利用可能です)'
			case LocaleTextNames.BILL_WATCH_VIDEO_ID:

					// Each \n starts a new line. Each <color=#FFFF00>…</color> pair is a Unity
					// rich-text tag that tints the ★ yellow when the text component has rich text
					// enabled. The final line carries the 【所持数値】 owned-count token.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Get <color=#FFFF00>★</color> by watching a video ad?\n(Available when less than 30 <color=#FFFF00>★</color> owned.)\n<color=#FFFF00>★</color> owned: 【所持数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是否观看视频广告来获得<color=#FFFF00>★</color>？\n（<color=#FFFF00>★</color> 不足30时可以进行）\n拥有 <color=#FFFF00>★</color>：【所持数値】";

			break;


			//はい
			case LocaleTextNames.BILL_WATCH_VIDEO_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Yes";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是";

			break;


			//いいえ
			case LocaleTextNames.BILL_WATCH_VIDEO_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "否";

			break;


			//'広告動画を見て★を取得できます\n(★が30未満で利用可能です)'
			case LocaleTextNames.BILL_WATCH_VIDEO_BTN_ID:

					// This text has no owned-count token, unlike BILL_WATCH_VIDEO_ID's.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Watch videos and get <color=#FFFF00>★</color>!\n(Available when less than 30 <color=#FFFF00>★</color> owned.)";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "观看视频广告获得 <color=#FFFF00>★</color> \n（<color=#FFFF00>★</color> 不足30时可以进行）";

			break;


			//オートチャージャー
			case LocaleTextNames.BILL_AUTOCHARGE_ID:

					// The CN form splits the word across two lines with \n.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Autocharger";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "自动\n转换器";

			break;


			//購入情報呼出
			case LocaleTextNames.BILL_RESTORE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Restore Purchases";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "恢复购买";

			break;


			//'オートチャージャーを購入しますか？'
			case LocaleTextNames.BILL_GOTO_LIB_ID:

					// Every ★ in both forms is wrapped in the same yellow tag. When editing, keep
					// each opening tag matched with its </color>.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "By purchasing a <color=#FFFF00>★</color> Autocharger, you can\ngain an extra <color=#FFFF00>★</color> every minute, without watching video ads!\nPurchase a <color=#FFFF00>★</color> Autocharger?\n※ <color=#FFFF00>★</color> will be gained while the game is running.\n※ Limit for <color=#FFFF00>★</color> is 30.\n※ Immediately after purchasing a <color=#FFFF00>★</color> Autocharger,\n30 <color=#FFFF00>★</color> will be added, over the limit.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "<color=#FFFF00>★</color>购买自动转换器\n不观看广告也可以每分钟获得一个<color=#FFFF00>★</color>！\n<color=#FFFF00>★</color>要购买自动转换器吗？\n※只有游戏运行时<color=#FFFF00>★</color>才会恢复。\n※<color=#FFFF00>★</color>的上限为30。\n※<color=#FFFF00>★</color>购买后自动转换器\n将立即获得无视上限的30个<color=#FFFF00>★</color>。";

			break;


			//'オートチャージャーを購入する'
			case LocaleTextNames.BILL_GOTO_LIB_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Purchase";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "购买";

			break;


			//'やめておく'
			case LocaleTextNames.BILL_GOTO_LIB_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";

			break;


			//'広告動画が見れませんでした'
			case LocaleTextNames.BILL_VIDEO_MES_NON_WATCH_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Video ads cannot be watched.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "无法观看视频广告";

			break;


			//'広告動画の見逃しにより\n報酬を取得できませんでした'
			case LocaleTextNames.BILL_VIDEO_MES_SKIP_ID:

					// Both forms use \n to put the reward line on a line of its own.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "You didn't watch the video ad to the end.\nYou cannot receive the reward.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "视频广告没有观看完\n无法获得奖励";

			break;


			//'広告動画の取得失敗により\n報酬を取得できませんでした'
			case LocaleTextNames.BILL_VIDEO_MES_FAILED_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "The video ad couldn't be played.\nYou cannot receive the reward.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "视频广告播放失败\n无法获得奖励";

			break;


			//★を1個獲得しました!!
			case LocaleTextNames.BILL_VIDEO_MES_SUCCESS_ID:

					// Both forms wrap the single ★ in the yellow tag.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "1 <color=#FFFF00>★</color> gained!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "获得一个<color=#FFFF00>★</color>！";

			break;


			//--- ★関連のメッセージ終了!




			//--- セーブスロット開始

			//'セーブしました。'
			case LocaleTextNames.SS_SAVE_ID:

					// Both forms report a screenshot being saved.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Screenshot saved.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "截图已保存";

			break;


			//'セーブ失敗しました'
			case LocaleTextNames.SS_SAVE_FAILED_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Screenshot couldn't be taken.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "截图保存失败";

			break;


			//'ＯＫ'
			case LocaleTextNames.SS_SAVE_BTN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "OK";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "确认";

			break;


			//'共有'
			case LocaleTextNames.SS_SHARE_BTN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Share";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "分享";

			break;


			//'削除して\nよろしいですか？'
			case LocaleTextNames.SS_DEL_ID:

					// Both forms are a single question about deleting a screenshot.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Delete screenshot?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "删除截图？";

			break;


			//'削除する'
			case LocaleTextNames.SS_DEL_OK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Delete";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "删除";

			break;


			//'やめる'
			case LocaleTextNames.SS_DEL_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";

			break;


			//'カメラ機能の権限確認'
			case LocaleTextNames.SS_PERMIT_CHECK_ID:

					// Blank lines (\n\n) separate the paragraphs of this permission text. The
					// non-CN string matches HELP_STORAGE_ID's exactly.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "By using the Camera Button, you can slow the game screen,\nand take a screenshot at just the right time.\nIt's simple to share the screenshot on social media.\n\nIn order to be able to save screenshots to your device,\nplease select 'Allow' on the next screen, to allow access to files.\n\n※ If you don't allow this, you will not be able to use the Camera Button.\n\n※ This will not be used for any purpose other than saving images.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "使用「照相机」可以降低游戏画面的速度\n方便你抓拍合适的截图。\n\n为了将截图保存至手机中\n请允许下面的授权。\n\n※拒绝的话将无法使用「照相机」功能\n\n※授权仅用于保存截图";

			break;


			//'はい'
			case LocaleTextNames.SS_PERMIT_CHECK_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Next";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "继续";

			break;


			//'いいえ'
			case LocaleTextNames.SS_PERMIT_CHECK_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Return";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "返回";

			break;


			//#タグ
			case LocaleTextNames.UTIL_HASH_TAG_ID:

					// Both forms return two hash tags separated by one space.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "#PocketsizedRPG #EverdarkTower";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "#短篇RPG #永夜钟塔";

			break;


			//--- セーブスロット終了




			//--- スキル情報開始

			//'キャラクター名のスキル'
			case LocaleTextNames.SKL_TITLE_ID:

					// Both forms carry the 【キャラ名】 token; the English form adds an apostrophe s.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【キャラ名】's Skills";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【キャラ名】的技能";

			break;


			//'効果'
			case LocaleTextNames.SKL_EFF_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Effect";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "效果";

			break;


			//'使用条件'
			case LocaleTextNames.SKL_FLAG_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Usage";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "使用条件";

			break;


			//'使用制限'
			case LocaleTextNames.SKL_LIMIT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Limits";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "使用限制";

			break;


			//'なし'
			case LocaleTextNames.SKL_NONE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "None";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "无";

			break;


			//'使用条件：敵が【数値】回動くまで'
			case LocaleTextNames.SKL_COUNT_FORMT_ID:

					// The 【数値】 token stays in both forms; the CN form counts turns with 回合.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Used: 【数値】 times";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "使用条件：经过【数値】回合";

			break;


			//'クールタイム：【数値】ターン'
			case LocaleTextNames.SKL_COOL_FORMT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cool Time: 【数値】 turns";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "冷却时间：【数値】回合";

			break;


			//'持続：【数値】ターン'
			case LocaleTextNames.SKL_TURN_FORMT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Effective: 【数値】 turns";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "持续时间：【数値】回合";

			break;


			//--- スキル情報終了




			//--- ★課金用メッセージ開始

			//'宝箱を【数値】【通貨】で開けますか？'
			case LocaleTextNames.BILL_USE_STAR_TREASURE_ID:

					// 【通貨】 appears twice in each form, once after 【数値】 and once before 【所持数値】.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Do you want to use  【数値】 【通貨】\nto open the treasure chest?\n【通貨】  owned: 【所持数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是否使用【数値】【通貨】\n来开启宝箱？\n拥有【通貨】：【所持数値】";

			break;


			//'門を【数値】【通貨】で開けますか？'
			case LocaleTextNames.BILL_USE_STAR_GATE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Do you want to use  【数値】 【通貨】\nto open the door?\n【通貨】  owned: 【所持数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是否使用【数値】【通貨】\n来开门？\n拥有【通貨】：【所持数値】";

			break;


			//'【数値】【通貨】で味方のＨＰを完全回復しますか？'
			case LocaleTextNames.BILL_USE_STAR_RECOVARY_ID:

					// The English form embeds 血量 in the sentence where the note says HP.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Do you want to use 【数値】 【通貨】\nto completely restore 血量?\n【通貨】 owned: 【所持数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是否使用【数値】【通貨】\n来恢复全体血量？\n拥有【通貨】：【所持数値】";

			break;


			//'【数値】【通貨】で次回の攻撃を会心の一撃にしますか？'
			case LocaleTextNames.BILL_USE_STAR_ATTACK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Do you want to use  【数値】 【通貨】\nto make the next attack critical?\n【通貨】  owned: 【所持数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是否使用【数値】【通貨】\n来使下次攻击必定暴击？\n拥有【通貨】：【所持数値】";

			break;


			//'【数値】【通貨】で復活しますか？\n※使用したアイテム等は引き継がれます'
			case LocaleTextNames.BILL_USE_STAR_REVIVAL_ID:

					// Both forms add a line saying that used items are carried over, so this text
					// has four lines, not three.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Do you want to use  【数値】 【通貨】\nfor recovery?\nUsed items, etc., will all be carried over.\n【通貨】  owned: 【所持数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是否使用【数値】【通貨】\n来复活？\n已经使用的道具将全部保留\n拥有【通貨】：【所持数値】";

			break;


			//'【数値】【通貨】で獲得金や経験値を2倍にしますか？'
			case LocaleTextNames.BILL_USE_STAR_EXP_ID:

					// The English form says EXP and Gold are gained once again, and the CN form
					// says they are doubled.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Do you want to use  【数値】 【通貨】\nto gain EXP and Gold once again?\n【通貨】  owned: 【所持数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是否使用【数値】【通貨】\n来使本次经验和金币翻倍？\n拥有【通貨】：【所持数値】";

			break;


			//--- ★課金用メッセージ終了




			//--- TitleUI開始!

			//'コピーライト'
			case LocaleTextNames.TITLE_COPYRIGHT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "(C)2018 Examplesoft/Samplehouse";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "(C)2018 Examplesoft/Samplehouse";

			break;


			//'画面をタッチしてください'
			case LocaleTextNames.TITLE_TOUCH_SCREEN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "点击开始";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "点击开始";

			break;


			//'引継ぎ'
			case LocaleTextNames.TITLE_CMD_TRANSFOR_ID:

					// The English form is 'Start with Data', and the CN form is 继承.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Start with Data";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "继承";

			break;


			//'続きから'
			case LocaleTextNames.TITLE_CMD_CONTINUE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Continue";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "继续";

			break;


			//'ゲームを新規に始める'
			case LocaleTextNames.TITLE_CMD_NEWGAME_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "New Game";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "新的开始";

			break;


			//'To play this game, you must accept the End-User License Agreement (EULA).'
			case LocaleTextNames.TITLE_EULA_CHECK_ID:

					// Blank lines separate the purchase note, the agreement requirement and the
					// settings reminder. Several \n in a row add vertical space.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "This app contains in-app purchases, but\nyou can play to the end of the game without making any in-app purchases.\n\nTo play this game, you must accept the\nEnd-User License (EULA).\n\n\n\n※ The EULA and the Privacy Policy can be checked at any time from the settings.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "本游戏含有额外的付费点\n即使不额外付费，也可以体验完整游戏流程。\n\n想要进行游戏，需要同意\n最终用户许可协议。\n\n\n\n※终用户许可协议以及隐私策略可以随时从设置中确认。";

			break;


			//'はい'
			case LocaleTextNames.TITLE_EULA_CHECK_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Accept";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "同意";

			break;


			//'いいえ'
			case LocaleTextNames.TITLE_EULA_CHECK_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Don't Accept";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "不同意";

			break;


			//'■EULAとプライバシーポリシー.【バージョン】'
			case LocaleTextNames.TITLE_EULA_VERSION_ID:

					// Both forms carry the 【バージョン】 token; the English form adds 'Ver.' in
					// parentheses.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "■ EULA and Privacy Policy (Ver.【バージョン】)";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "■最终用户许可协议和隐私政策.【バージョン】";

			break;


			//'現在のセーブデータを削除して\nゲームを新規に始めます。よろしいですか？'
			case LocaleTextNames.TITLE_NEWGAME_CHECK_ID:

					// The CN form ends with two question marks.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "The current saved data will be deleted.\nDo you want to play the game from the start?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "删除当前保存的数据\n你想要重新开始游戏吗？？";

			break;


			//'はい'
			case LocaleTextNames.TITLE_NEWGAME_CHECK_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Yes";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是";

			break;


			//'いいえ'
			case LocaleTextNames.TITLE_NEWGAME_CHECK_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "否";

			break;


			//'本当にセーブデータを削除してしまっても良いのですか？'
			case LocaleTextNames.TITLE_NEWGAME_CHECK_2_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Is it really okay to delete the saved data?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "真的要删除存档数据吗？";

			break;


			//'はい'
			case LocaleTextNames.TITLE_NEWGAME_CHECK_2_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Yes";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是";

			break;


			//'いいえ'
			case LocaleTextNames.TITLE_NEWGAME_CHECK_2_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "否";

			break;


			//'以下のデータを引き継いで\nゲームを開始しますか？'
			case LocaleTextNames.TITLE_TRANSFOR_CHECK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Do you want to start a new game \nusing the following data?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "你想要开始一个继承以下数据 \n的新游戏吗？";

			break;


			//'・レベル\n・金貨\n・★'
			case LocaleTextNames.TITLE_TRANSFOR_CHECK_2_ID:

					// The three items are separated by \n, with each item starting with '・'.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "・Level\n・Gold\n・★";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "・等级\n・金币\n・★";

			break;


			//'はい'
			case LocaleTextNames.TITLE_TRANSFOR_CHECK_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Yes";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是";

			break;


			//'いいえ'
			case LocaleTextNames.TITLE_TRANSFOR_CHECK_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "否";

			break;


			//'名前を決めて　ゲームを開始しよう！\n(5文字以下)'
			case LocaleTextNames.TITLE_INPUT_NAME_ID:

					// The CN form is a one-line prompt that names the default player name
					// directly; it has no length note.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Please enter the main character's name.\nMax 5 characters.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "使用“小番茄”开始新的游戏";

			break;


			//'小番茄'
			case LocaleTextNames.UTIL_DEF_PLAYER_NAME_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Albus";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "小番茄";

			break;


			//'決定'
			case LocaleTextNames.TITLE_INPUT_CONFIRM_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Confirm";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "确定";

			break;


			//'名前は【名前】でゲームを開始します。よろしいですか？\n※名前は開始後に変更できません。'
			case LocaleTextNames.TITLE_INPUT_CHECK_ID:

					// Only the non-CN form adds the line saying the name is fixed after starting.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Play with 【名前】 as the name?\n※ You cannot change the name after starting the game.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "使用【名前】开始游戏吗？";

			break;


			//'はい'
			case LocaleTextNames.TITLE_INPUT_CHECK_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Start";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "开始";

			break;


			//'いいえ'
			case LocaleTextNames.TITLE_INPUT_CHECK_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Change";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "更改";

			break;


			//'ゲームを終了しますか？'
			case LocaleTextNames.TITLE_QUIT_CHECK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Quit the app?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "退出游戏？";

			break;


			//'はい'
			case LocaleTextNames.TITLE_QUIT_CHECK_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Yes";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是";

			break;


			//'いいえ'
			case LocaleTextNames.TITLE_QUIT_CHECK_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "否";

			break;


			//--- TitleUI終了!



			//--- FieldUI開始!

			//  '現在の目的地は画面端から現在の場所を確認してね'
			case LocaleTextNames.FIELD_GUIDE_NON_1_ID:

					// The CN form has three lines, and the non-CN form has two.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Check the hints at the top-left of the screen,\nand try again when you've progressed a bit further.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "从这里看不到目的地\n参考画面左上角的提示\n稍微前进一点再试试吧";

			break;


			//'現在の目的地は案内できません'
			case LocaleTextNames.FIELD_GUIDE_NON_2_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No guide can be created for the current destination.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "现在的目的地在无法生成指引提示";

			break;


			//'★ + 【獲得量】'
			case LocaleTextNames.FIELD_GET_STAR_ID:

					// Both forms return the same text, so this ID gives the same output in every
					// language.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "★ + 【獲得量】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "★ + 【獲得量】";

			break;


			//'ドアが開きそうにない…'
			case LocaleTextNames.FIELD_GATE_NON_OPEN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "It doesn't look like this door will open.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "这扇门好像无法打开";

			break;


			//'宝箱が開きそうにない…'
			case LocaleTextNames.FIELD_TREASURE_NON_OPEN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "It doesn't look like this treasure chest will open.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "这个宝箱好像无法打开";

			break;


			//'ゲット！【金貨or経験値or★】＋【数値】'
			case LocaleTextNames.FIELD_TREASURE_GET_ITEM_ID:

					// Both forms use the English token 【GOLD or EXP or ★】 followed by 【数値】.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "You gained 【GOLD or EXP or ★】 + 【数値】!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "获得 【GOLD or EXP or ★】 + 【数値】！";

			break;


			//'宝箱の中身は空っぽだった・・・'
			case LocaleTextNames.FIELD_TREASURE_GET_EMPTY_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "The treasure chest was empty...";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "里面是空的・・・";

			break;


			//'タイトルへ戻りますか？\r\nデータは保存されません。'
			case LocaleTextNames.FIELD_TITLE_BACK_ID:

					// This case returns \n only, while the note above it shows \r\n.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Return to the Title?\nThe data will not be saved.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "返回标题画面吗？\n数据将无法保存";

			break;


			//'タイトルへ戻る'
			case LocaleTextNames.FIELD_TITLE_BACK_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Return to the Title";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "返回标题";

			break;


			//'キャンセル'
			case LocaleTextNames.FIELD_TITLE_BACK_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";

			break;


			//--- FieldUI終了!




			//--- SHOP開始!

			//'所持：【所持金額】ゴールド'
			case LocaleTextNames.SHOP_HAVE_GOLD_ID:

					// The English form puts the token first, followed by 'G owned', and the CN
					// form puts 拥有金币： before it.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【所持金額】 G owned";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "拥有金币：【所持金額】";

			break;


			//'はい'
			case LocaleTextNames.SHOP_BUY_YSE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Yes";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是";

			break;


			//'いいえ'
			case LocaleTextNames.SHOP_BUY_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "否";

			break;


			//'買い物したいアイテムを選択してください'
			case LocaleTextNames.SHOP_BUY_SELECT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Please select the item you want to purchase.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "请选择想购买的物品";

			break;


			//'売却したいアイテムを選択してください'
			case LocaleTextNames.SHOP_SELL_SELECT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Please select the item you want to sell.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "请选择想出售的物品";

			break;


			//'もう買われない'
			case LocaleTextNames.SHOP_NON_HAVE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "You can't carry any more.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "不能再买了";

			break;


			//'もう売りません'
			case LocaleTextNames.SHOP_NON_SELL_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "You can't sell any more.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "不能再卖了";

			break;


			//'所持金が足りない'
			case LocaleTextNames.SHOP_NON_GOLD_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "You don't have enough Gold.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "拥有的金币不足";

			break;


			//'【個数】個を【金額】ゴールドで購入しますか？'
			case LocaleTextNames.SHOP_BUY_CHECK_ID:

					// Both forms keep 【個数】 before 【金額】.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Buy 【個数】 for 【金額】 G?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "购买【個数】个使用【金額】 金币？";

			break;


			//'【個数】個を【金額】ゴールドで売却しますか？'
			case LocaleTextNames.SHOP_SELL_CHECK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Sell 【個数】 for 【金額】 G?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "卖出【個数】个获得【金額】 金币？";

			break;


			//'所持数【個数】'
			case LocaleTextNames.SHOP_HAVE_COUNT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Owned: 【個数】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "拥有个数 【個数】";

			break;


			//--- SHOP終了!



			//--- 批評してね!開始!

			//'ゲームクリアおめでとう！\nよかったらゲームを批評してね！'
			case LocaleTextNames.REVIEW_TEXT_ID:

					// A blank line separates the congratulation from the review request in both
					// forms.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Game Cleared\nCongratulations!\n\nPlease write a review, to help us\nmake even better games in the future!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "游戏通关\n恭喜恭喜\n\n帮助我们完善游戏\n欢迎给我们评价留言";

			break;

			//'ゲームクリアおめでとう！\nよかったらゲームを批評してね！'
			case LocaleTextNames.REVIEW_TEXT_iOS_ID:
					
				// The CN form here stops after the congratulation, while REVIEW_TEXT_ID's CN form
				// adds the request.
				if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Game Cleared\nCongratulations!\n\nPlease write a review, to help us\nmake even better games in the future!";
				else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "游戏通关\n恭喜恭喜";
					
				break;
			
			//'アプリストアへ'
			case LocaleTextNames.REVIEW_YSE_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "To the Store";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "去商店";
					
				break;

			//'アプリストアへ'
			case LocaleTextNames.REVIEW_YES_iOS_ID:
					
				if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "To the Store";
				else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "去应用商店";
					
				break;
			
			//'キャンセル'
			case LocaleTextNames.REVIEW_NO_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";
					
				break;

			//'タイトルへ戻る'
			case LocaleTextNames.REVIEW_NO_iOS_ID:
									
				if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Cancel";
				else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "返回标题";
					
				break;
			
			//'タイトルへ戻りますか'
			case LocaleTextNames.REVIEW_TITLE_BACK_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Return to the Title?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "返回标题吗";
					
				break;
			
			//'タイトルへ戻る'
			case LocaleTextNames.REVIEW_TITLE_BACK_YES_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Return to the Title";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "返回标题";
					
				break;
			
			//'キャンセル'
			case LocaleTextNames.REVIEW_TITLE_BACK_NO_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";
					
				break;
			
			//--- 批評してね!終了!


			//--- BattleUI開始

			//'攻撃'
			case LocaleTextNames.BTL_CMD_ATTACK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Attack";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "攻击";

			break;


			//'防御'
			case LocaleTextNames.BTL_CMD_GUARD_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Guard";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "防御";

			break;


			//'AUTO'
			case LocaleTextNames.BTL_CMD_AUTO_ON_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Auto";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "自动";

			break;


			//'CANCEL'
			case LocaleTextNames.BTL_CMD_AUTO_OFF_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";

			break;


			//'アイテム'
			case LocaleTextNames.BTL_CMD_ITEM_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Items";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "道具";

			break;


			//'逃げる'
			case LocaleTextNames.BTL_CMD_ESCAPE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Escape";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "逃跑";

			break;


			//'会心'
			case LocaleTextNames.BTL_CMD_STAR_ID:

					// The English form is 'Critical Attack', and the CN form is 暴击.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Critical Attack";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "暴击";

			break;


			//'アイテム名使った!'
			case LocaleTextNames.BTL_USE_ITEM_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【アイテム名】  used!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "使用【アイテム名】！";

			break;


			//'アイテム名 × 【個数】\n手に入れたぁあああ!!!!!!'
			case LocaleTextNames.BTL_STEAL_SUCCESS_ID:

					// Both forms keep the two tokens, 【アイテム名】 and then 【個数】, on a single line.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【アイテム名】 × 【個数】 stolen!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "偷到【アイテム名】 × 【個数】！！！";

			break;


			//'アイテムを盗ることができませんでした！'
			case LocaleTextNames.BTL_STEAL_FAILED_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No item could be stolen!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "无法盗取物品！！";

			break;


			//'沈黙状態ではスキルを使用できません！'
			case LocaleTextNames.BTL_SKILL_SILENCE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "In a Silence state: can't use skills!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "沉默状态时无法使用技能！";

			break;


			//'逃走しますか？'
			case LocaleTextNames.BTL_ESC_CHECK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Escape from the enemy?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "确定要逃跑吗？";

			break;


			//'はい'
			case LocaleTextNames.BTL_ESC_CHECK_YES_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Yes";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是";

			break;


			//'いいえ'
			case LocaleTextNames.BTL_ESC_CHECK_NO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "否";

			break;


			//'この戦闘から逃れることはできません！'
			case LocaleTextNames.BTL_ESC_NON_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "You can't escape from this battle!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "无法从这场战斗中逃跑！";

			break;


			//'逃走できました！'
			case LocaleTextNames.BTL_ESC_SUCCESS_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "You escaped!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "逃跑成功！";

			break;


			//'敵に阻まれて逃げられませんでした！'
			case LocaleTextNames.BTL_ESC_FAILED_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "You couldn't escape!";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "逃跑失败！";

			break;


			//--- BattleUI終了



			//--- LoseUI開始
			
			//'タイトルへ戻る'
			case LocaleTextNames.LOSE_TITLE_BACK_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Return to the Title";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "返回标题";
					
				break;
			
			//'やり直す'
			case LocaleTextNames.LOSE_RETRY_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Retry";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "再次尝试";
					
				break;
			
			//'回復する'
			case LocaleTextNames.LOSE_REVIVAL_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Recover";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "复活";
					
				break;
			
			//'タイトルへ戻りますか？'
			case LocaleTextNames.LOSE_TITLE_BACK_CHECK_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Return to the Title?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "返回标题吗？";
					
				break;
			
			//'タイトル'
			case LocaleTextNames.LOSE_TITLE_BACK_CHECK_YES_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Title";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "标题";
					
				break;
			
			//'キャンセル'
			case LocaleTextNames.LOSE_TITLE_BACK_CHECK_NO_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";
					
				break;
			
			//'戦闘をやり直しますか？\r\n使用したアイテム等もリセットされます'
			case LocaleTextNames.LOSE_RETRY_CHECK_ID:
				
					// This case returns \n only, while the note shows \r\n.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Restart this battle?\nItems used, etc., will be reset.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "是否重新战斗？\n使用过的道具等也会被重置";
					
				break;
			
			//'やり直す'
			case LocaleTextNames.LOSE_RETRY_CHECK_YES_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Restart";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "重新开始";
					
				break;
			
			//'キャンセル'
			case LocaleTextNames.LOSE_RETRY_CHECK_NO_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";
					
				break;
			
			//'★を使用して回復しますか？\n使用したアイテム等を引き継ぎます'
			case LocaleTextNames.LOSE_REVIVAL_CHECK_ID:
				
					// Both forms add a line saying that used items are carried over.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Use ★ to recover?\nItems used, etc., will be carried over.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "使用★ 复活吗？\n使用的道具等全部继承";
					
				break;
			
			//'回復する'
			case LocaleTextNames.LOSE_REVIVAL_CHECK_YES_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Recover";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "复活";
					
				break;
			
			//'キャンセル'
			case LocaleTextNames.LOSE_REVIVAL_CHECK_NO_ID:
				
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";
					
				break;
			
			//--- LoseUI終了



			//--- MenuUI開始

			//'【時間】:【分】:【秒】'
			case LocaleTextNames.MENU_PLAY_TIME_ID:
					
					// Both forms return the same three tokens joined by colons.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【時間】:【分】:【秒】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【時間】:【分】:【秒】";
					
				break;

		
			//'【所持金額】			G'
			case LocaleTextNames.MENU_USE_GOLD_ID:
				
					// The CN form keeps a trailing space after the token and drops the G unit.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【所持金額】 G";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【所持金額】 ";
					
				break;


			//'【所持★】			★'
			case LocaleTextNames.MENU_USE_STAR_ID:
					
					// The CN form returns the bare token with no trailing ★.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【所持★】 ★";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【所持★】";
					
				break;


			//'回復 × 【回復アイテムの個数】'
			case LocaleTextNames.MENU_RECOVARY_BTN_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Recovery × 【回復アイテムの個数】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "回复 × 【回復アイテムの個数】";
					
				break;


			//'ステータス'
			case LocaleTextNames.MENU_STATUS_BTN_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Status";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "状态";
					
				break;


			//'設定'
			case LocaleTextNames.MENU_CONFIG_BTN_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Settings";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "设置";
					
				break;


			//'第【現在のチャプター】/【チャプターの最大数】章'
			case LocaleTextNames.MENU_CHAPTER_ID:
					
					// The English form leaves out the trailing 章 and puts 'Chapter' in front.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Chapter 【現在のチャプター】/【チャプターの最大数】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "第【現在のチャプター】/【チャプターの最大数】章";
					
				break;


			//'【進行度】％'
			case LocaleTextNames.MENU_CHAPTER_PROGRESS_ID:
					
					// Both forms use the ASCII percent sign.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【進行度】%";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【進行度】%";
					
				break;


			//'未開放のチャプターです。'
			case LocaleTextNames.MENU_CHAPTER_NON_RELEASE_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Unopened Chapter";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "未开放的章节。";
					
				break;


			//'？？？？？？'
			case LocaleTextNames.MENU_CHAPTER_HUMEI_ID:
					
					// The English form uses six ASCII question marks, and CN uses six full-width
					// ones.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "??????";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "？？？？？？";
					
				break;


			//'設定'
			case LocaleTextNames.MENU_CONFIG_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Settings";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "设置";
					
				break;


			//'BGM音量'
			case LocaleTextNames.MENU_BGM_VOL_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "BGM Volume";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "背景音乐音量";
					
				break;


			//'SE音量'
			case LocaleTextNames.MENU_SE_VOL_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "SE Volume";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "音效音量";
					
				break;


			//'EULAとプライバシーポリシー'
			case LocaleTextNames.MENU_EULA_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "EULA and Privacy Policy";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "最终用户许可协议和隐私政策";
				break;


			//'ヘルプ'
			case LocaleTextNames.MENU_HELP_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Help";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "帮助";
					
				break;


			//'詳細設定'
			case LocaleTextNames.MENU_DEEP_CONFIG_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Detailed Settings";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "详细设置";
					
				break;


			//'お問合せ'
			case LocaleTextNames.MENU_OTOIAWASE_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Contact";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "客服";
					
				break;


			//'タイトルへ戻る'
			case LocaleTextNames.MENU_QUIT_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Quit the Game";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "返回标题";
					
				break;


			//'現在のゲームの進行状態を保存し、\nタイトルへ戻りますか？'
			case LocaleTextNames.MENU_QUIT_CHECK_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Save the Current State and Return to the Title?";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "保存现在的进度并回到标题界面？";
					
				break;


			//'タイトルへ戻る'
			case LocaleTextNames.MENU_QUIT_CHECK_YES_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Return to the Title";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "回到标题";
					
				break;


			//'キャンセル'
			case LocaleTextNames.MENU_QUIT_CHECK_NO_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";
					
				break;


			//'詳細設定'
			case LocaleTextNames.MENU_DEEP_CONFIG_TITILE_ID:
					
					// The CN form is 详细设定 here, while MENU_DEEP_CONFIG_ID's case returns 详细设置.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Detailed Settings";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "详细设定";
					
				break;


			//'ミニマップの透明度'
			case LocaleTextNames.MENU_MINMAP_ALPHA_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Map Transparency";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "小地图透明度";
					
				break;


			//'擬似キーの透明度'
			case LocaleTextNames.MENU_PAD_ALPHA_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Pad Transparency";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "模拟按键透明度";
					
				break;


			//'擬似キーのサイズ'
			case LocaleTextNames.MENU_PAD_SIZE_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Pad Size";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "模拟按键大小";
					
				break;


			//'小'
			case LocaleTextNames.MENU_PAD_SIZE_S_ID:
					
					// The pad-size cases return single letters S, M, L and XL for non-CN.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "S";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "小";
					
				break;


			//'中'
			case LocaleTextNames.MENU_PAD_SIZE_M_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "M";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "中";
					
				break;


			//'大'
			case LocaleTextNames.MENU_PAD_SIZE_L_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "L";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "大";
					
				break;


			//'特大'
			case LocaleTextNames.MENU_PAD_SIZE_XL_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "XL";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "特大";
					
				break;


			//'低負荷モード'
			case LocaleTextNames.MENU_LOWMODE_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Low Stress Mode";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "低能耗模式";
					
				break;


			//'オン'
			case LocaleTextNames.MENU_LOWMODE_ON_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "On";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "开";
					
				break;


			//'オフ'
			case LocaleTextNames.MENU_LOWMODE_OFF_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Off";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "关";
					
				break;


			//'自動方向変換'
			case LocaleTextNames.MENU_AUTO_DIR_ID:
					
					// The English form is 'Auto-rotate'.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Auto-rotate";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "自动方向转换";
					
				break;


			//'高速'
			case LocaleTextNames.MENU_AUTO_DIR_FAST_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Fast";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "快";
					
				break;


			//'標準'
			case LocaleTextNames.MENU_AUTO_DIR_DEF_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Normal";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "标准";
					
				break;


			//'遅い'
			case LocaleTextNames.MENU_AUTO_DIR_SLOW_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Slow";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "慢";
					
				break;


			//'なし'
			case LocaleTextNames.MENU_AUTO_DIR_NONE_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "None";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "无";
					
				break;


			//'戦闘メッセージ'
			case LocaleTextNames.MENU_AUTO_MES_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Battle Messages";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "战斗信息";
					
				break;


			//'高速'
			case LocaleTextNames.MENU_AUTO_MES_FAST_ID:
					
					// The speed labels repeat the texts of the auto-direction set (262 to 265).
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Fast";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "快";
					
				break;


			//'標準'
			case LocaleTextNames.MENU_AUTO_MES_DEF_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Normal";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "标准";
					
				break;


			//'遅い'
			case LocaleTextNames.MENU_AUTO_MES_SLOW_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Slow";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "慢";
					
				break;


			//'なし'
			case LocaleTextNames.MENU_AUTO_MES_NONE_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "None";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "无";
					
				break;


			//'システム通知'
			case LocaleTextNames.MENU_NOTIFICATION_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Notifications";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "系统通知";
					
				break;


			//'オン'
			case LocaleTextNames.MENU_NOTIFICATION_ON_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "On";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "开";
					
				break;


			//'オフ'
			case LocaleTextNames.MENU_NOTIFICATION_OFF_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Off";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "关";
					
				break;


			//'ハードキー'
			case LocaleTextNames.MENU_KEY_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Hard Keys";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "硬件";
					
				break;


			//'オン'
			case LocaleTextNames.MENU_KEY_ON_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "On";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "开";
					
				break;


			//'オフ'
			case LocaleTextNames.MENU_KEY_OFF_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Off";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "关";
					
				break;


			//'HP20%回復'
			case LocaleTextNames.MENU_RECOVARY_20_BTN_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "血量20%";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "血量20%";
					
				break;

			//回復
			case LocaleTextNames.MENU_RECOVARY_20_BTN_2_ID:
					
				if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Restore";
				else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "恢复";
					
				break;
			
			//'全体回復'
			case LocaleTextNames.MENU_RECOVARY_ALL_BTN_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Restore All";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "全体恢复";
					
				break;


			//'所持 × 【Recoveryアイテム個数】 × 【所持数 ★】'
			case LocaleTextNames.MENU_RECOVARY_USE_ID:
					
					// Both forms keep the two tokens, each after ×.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Owned × 【Recoveryアイテム個数】 × 【所持数 ★】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "拥有 ×【Recoveryアイテム個数】 ×【所持数 ★】";
					
				break;


			//'チームステータス'
			case LocaleTextNames.MENU_STATUS_TITLE_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Party Status";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "队伍状态";
					
				break;


			//'スキル一覧'
			case LocaleTextNames.MENU_SKILL_LIST_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Skills";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "技能一览";
					
				break;


			//'変更できる装備なし'
			case LocaleTextNames.MENU_NON_EQUIP_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No changeable equipment";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "没有可以更换的装备";
					
				break;


			//'スキルを習得していません'
			case LocaleTextNames.MENU_NON_LEARN_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No skills learned";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "没有学习到技能";
					
				break;


			//'装着効果なし'
			case LocaleTextNames.MENU_ITEM_DEF_NONE_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "No Effects";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "无特殊效果";
					
				break;


			//'↑【上昇値】'
			case LocaleTextNames.MENU_ITEM_UP_ID:
					
					// The arrow and the token are identical in both forms.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "↑【上昇値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "↑【上昇値】";
					
				break;


			//'↓【減少値】'
			case LocaleTextNames.MENU_ITEM_DOWN_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "↓【減少値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "↓【減少値】";
					
				break;


			//'ステータス名 + 【数値】'
			case LocaleTextNames.MENU_ITEM_EFF_ID:
					
					// Both forms return the same token pair joined by ' + '.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "【ステータス名】 + 【数値】";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "【ステータス名】 + 【数値】";
					
				break;


			//アプリプライバシーポリシー
			case LocaleTextNames.MENU_SUGOTOKU_PP_ID:
					
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "アプリプライバシーポリシー";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "应用程序隐私策略";
					
				break;


			//--- MenuUI終了



			//--- HelpUI開始

			//'ヘルプメニュー'
			case LocaleTextNames.HELP_TITLE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Help Menu";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "帮助菜单";

			break;


			//'フィールド'
			case LocaleTextNames.HELP_BTN_FIELD_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Field";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "常用";

			break;


			//'メニュー'
			case LocaleTextNames.HELP_BTN_MENU_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Menu";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "菜单";

			break;


			//'バトル'
			case LocaleTextNames.HELP_BTN_BTL_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Battle";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "战斗";

			break;


			//'★'
			case LocaleTextNames.HELP_BTN_STAR_ID:

					// The ★ is wrapped in a yellow color tag and followed by a word for stars in
					// parentheses.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "<color=#FFFF00>★</color> (Stars)";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "<color=#FFFF00>★</color>(星星)";

			break;


			//'ストレージ'
			case LocaleTextNames.HELP_BTN_STORAGE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Storage Permissions";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "关于存储权限的授予";
			break;


			//'フィールド'
			case LocaleTextNames.HELP_TITLE_FIELD_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Field";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "常用";

			break;


			//'メニュー'
			case LocaleTextNames.HELP_TITLE_MENU_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Menu";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "菜单";

			break;


			//'バトル'
			case LocaleTextNames.HELP_TITLE_BTL_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Battle";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "战斗";

			break;


			//'★'
			case LocaleTextNames.HELP_TITLE_STAR_ID:

					// This text is the title form of HELP_BTN_STAR_ID's; the non-CN string has two
					// spaces before the parenthesis.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "<color=#FFFF00>★</color>  (Stars)";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "<color=#FFFF00>★</color>(星星)";

			break;


			//'ストレージ'
			case LocaleTextNames.HELP_TITLE_STORAGE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Storage Permissions";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "关于存储权限的授予";

			break;


			//'《章／ミニマップ》\n現...
			case LocaleTextNames.HELP_MINMAP_ID:

					// Three lines joined by \n cover the location, the goal and the whole-map tap.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "《Chapter/Mini Map》\nShow the current location and the current goal.\nTap to show the whole map.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "《章节/小地图》\n显示目前所处的地点和当前目标所在位置。\n点击可查看整个地图。";
			break;


			//'《カメラ》\nスクリーンショ...
			case LocaleTextNames.HELP_CAMERA_ID:

					// The non-CN form keeps the device note on sharing, and the CN form ends after
					// the slide-to-capture line.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　《Camera》\nTake a screenshot. You can also save and share the \nscreenshot.\nWhile you are tapping the icon, the game speed will be slowed,\nand by sliding the icon to the right, you can take a screenshot.\nThe share function might not work properly depending on the device\nyou are using.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　《照相机》\n可以用来截图。\n也可以保存和分享截图。\n在按住按钮的期间，游戏画面的速度会变慢、\n将按钮拖到右边，就可以截图。";
			break;


			//'《案内》\n目的地がこの地図に表示され...
			case LocaleTextNames.HELP_GUIDE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　《Guide》\nIf your destination is on the map, the route there can be shown.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　《指引》\n当目的地在本地图范围内时，显示触发剧情的路径。";
			break;


			//'《アイテム》\n所持しているアイテ...
			case LocaleTextNames.HELP_ITEM_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　《Items》\nCheck owned items.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　《道具》\n可查看拥有的道具。";
			break;


			//'《メニュー》\nメニュー画面が開きま...
			case LocaleTextNames.HELP_MENU_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　《Menu》\nOpen the Menu.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　《菜单》\n打开菜单。";
			break;


			//'《章》\n現在までの進行度が分かり...
			case LocaleTextNames.HELP_MENU_MAIN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "《Chapter》\nCheck the goals so far.\n\n《Recovery》\nAt any time while in the field, use recovery items to restore 血量.\nHerbs cannot be used in battle.\n\n《Status》\nCheck the status of the whole party and of individual members.\nYou can also change equipment and check learned skills.\n\n《Settings》\nAdjust various settings.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "《章节》\n可以确认目前为止的目标。\n\n《恢复》\n非战斗时可以随时消耗草药恢复血量。\n战斗中无法使用草药。\n\n《能力值》\n确认全队及队中每个角色的能力值。\n还能更换装备、确认已学会的技能。\n\n《设置》\n进行各种设置。";
			break;


			//'戦闘のターンは「味方→敵...'
			case LocaleTextNames.HELP_BTL_ID:

					// The sections are separated by blank lines, and each heading uses 《》
					// brackets. Both forms end with a heading line ending in a colon, with nothing
					// after it.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Battles take place in turn, in the order allies → enemies.\nIf allies' 血量 drops to 0 you lose. If enemies' 血量 drops to 0 you win.\n\n《Attack》\nMount a normal attack with all allies.\nIn a normal attack, there is the possibility of a Combo attack.\n\n《Guard》\nThe whole party is poised to defend. This reduces damage from enemies.\n\n《Skills》\nTap a character (at the bottom of the screen) to use a skill.\nThere are conditions regarding usage, so skills cannot be used all the time.\nTap a character anytime to check that character's skills and conditions.\n\n《Items》\nUse items.\n\n《Auto》\nMount a normal attack each turn automatically.\n\n《Escape》\nThere is a certain probability of being able to escape from battle.\nWith some enemies, escape is not possible.\n\n《Combos》\nOnly with a normal attack, there is a possibility of a Combo attack.\nIn a Combo attack, there are consecutive hits, and damage is increased.\nUp to three consecutive hits can occur.\nThe probability of a Combo attack can be raised by equipment.\n\n《Critical》\nCan occur with a normal attack, or with a skill.\nIf Critical occurs, damage increases.\nThe probability of Critical occurring can be raised by equipment.\nAlso, the lower the enemy 血量, the more likely Critical is to occur.\n\n《Status Icons》\nIcons for various abnormal states:";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "战斗是我方→敌方的回合制。\n我方角色血量降为0时战败，敌方血量降为0时战胜。\n\n《攻击》\n我方全员进行普通攻击。\n普通攻击有几率触发联击。\n\n《防御》\n队伍全员变为防御状态，减少受到的伤害。\n\n《技能》\n点击画面下方某个角色。\n可以选择使用该角色的技能。\n使用技能需要满足条件，并不是随时都可以使用。\n\n《道具》\n可以使用道具。\n\n《自动》\n自动战斗时，每回合都使用普通攻击。\n\n《逃跑》\n有一定几率可以成功逃跑。\n特定战斗不允许逃跑。\n\n《连击》\n只有在发动普通攻击时才有几率触发连击。\n当触发连击时，普通攻击变为连击，造成的伤害增加。\n最多3连击。\n有些装备能提高连击概率。\n\n《暴击》\n普通攻击和技能攻击时都有可能触发。\n暴击时，造成的伤害会增加。\n暴击率可以通过穿戴某些装备提升\n同时敌人的血量越低越容易被暴击。\n\n《状态图标》\n以下为各种异常状态图标的说明。";
			break;


			//'　（毒）…　三ターン以内、行動...
			case LocaleTextNames.HELP_BUF_POISON_ID:

					// Each effect line starts with a full-width space and an ASCII space, which
					// indent it in the help list.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Poison)... for 3 turns, after an action, damage (5％ of 血量) sustained.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (毒)…3回合内，行动后受到5%血量的伤害";
			break;


			//'　（火傷）…　三ターン以内、行動...
			case LocaleTextNames.HELP_BUF_YAKEDO_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Burn)... For 3 turns, damage (5％ of 血量) sustained after each action.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (烧伤)…3回合内、行动后受到5%血量的伤害";
			break;


			//'　（猛毒）…　二ターン以内、行動...
			case LocaleTextNames.HELP_BUF_MOUDOKU_ID:

					// A \n plus runs of full-width spaces line the continuation lines up under the
					// first. Changing the wording means adjusting this padding by hand.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Venom)... For 2 turns, damage (30％ of 血量) sustained after each\n　            　action. 3rd turn, damage (100% of 血量) sustained,\n　            　so unable to fight.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (剧毒)…2回合内、行动后受到30%血量的伤害、\n　 在第3回合受到100%血量的伤害，无法继续战斗";
			break;


			//'　（転倒）…　一ターン以内、行動不能'
			case LocaleTextNames.HELP_BUF_SLIP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Tumble)... unable to move for 1 turn.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (摔倒)…1回合内，无法行动";
			break;


			//'　（麻痺）…　二ターン以内、行動不能'
			case LocaleTextNames.HELP_BUF_MAHI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Paralysis)... For 2 turns, unable to move.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (麻痹)…2回合内、无法行动";
			break;


			//'　（睡眠）…　二ターン以内、行動不能'
			case LocaleTextNames.HELP_BUF_SLEEP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Sleep)... unable to move for 2 turns.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (睡眠)…2回合内，无法行动";
			break;


			//'　（凍結）…　一ターン以内、行動...
			case LocaleTextNames.HELP_BUF_FREEZ_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Freezing)... For 1 turn, unable to move.\n　               　If a physical attack is sustained, damage is doubled.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (冰冻)…1回合内、无法行动\n　 受到物理攻击时伤害翻倍";
			break;


			//'　（沈黙）…　三ターン以内、スキル...'
			case LocaleTextNames.HELP_BUF_SILENCE_ID:

					// The second English line is padded with full-width spaces to line up under
					// the first.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Silence)... for 3 turns, skills unusable, no matter whether the\n　　　　　　　usage conditions have been met.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (沉默)…3回合内，无论是否满足技能使用条件\n　 都无法使用技能";
			break;


			//'　（弱体化）…　三ターン以内、攻撃...'
			case LocaleTextNames.HELP_BUF_WEAK_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Weakness)... For 3 turns, 攻击/防御 halved.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (虚弱)…3回合内、攻击/防御减半";
			break;


			//'　（呪い）…　三ターン経過後の...'
			case LocaleTextNames.HELP_BUF_CURSE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Curse)... After 3 turns, unable to fight.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (诅咒)…3回合后将无法战斗";
			break;


			//'以下が状態変化（支援向き）...'
			case LocaleTextNames.HELP_BUF_SUPPORT_TEXT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Icons for various state assistances:";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "以下为各种增益状态图标的说明。";
			break;


			//'（自動回復）…四ターン以内、行動...
			case LocaleTextNames.HELP_BUF_REJENE_ID:

					// Its case says 5% of HP is recovered before each turn, for four turns.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Auto-Recovery)... For 4 turns, 血量 recovers by 5％ before each turn.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (自动恢复)…4回合内、行行动前恢复5%血量";
			break;


			//'　（幻影）…　１ターン以内に敵の...'
			case LocaleTextNames.HELP_BUF_GENEI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Illusion)... For 1 turn, enemy attack will be avoided without doubt.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (幻影)…1回合内、必定闪避敌人攻击";
			break;


			//'　（激昂）…　１ターン以内、連撃...'
			case LocaleTextNames.HELP_BUF_RAGE_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Rage)... for 1 turn, a 3-hit Combo will be launched.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (激昂)…1回合内，连击必定是3连击";
			break;


			//'　（集中）…　１ターン以内、攻撃...'
			case LocaleTextNames.HELP_BUF_SYUTYU_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Concentration)... For 1 turn, attack will always be Critical.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (集中)…1回合内、攻击必定暴击";
			break;


			//'　（状態遮断）…　三ターン以内、...'
			case LocaleTextNames.HELP_BUF_BARIA_BUF_ID:

					// The English form wraps onto a second line padded with full-width spaces, and
					// the CN form fits on one line.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Status Barrier)... for 3 turns, erects a barrier to make\n　　　　　　　abnormal states unable to be sustained (1 time only).";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (状态护盾)…3回合内、免疫1次受到的异常状态";
			break;


			//'　（防壁）…　次ターン被ダメージが...'
			case LocaleTextNames.HELP_BUF_BARIA_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Barrier)... Damage sustained on the next turn halved.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (护盾)…下个回合内受到的伤害减半";
			break;


			//'　（力溜め）…　次ターン攻撃のダ...'
			case LocaleTextNames.HELP_BUF_GOURIKI_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Force)... Damage inflicted on the next turn doubled.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (蓄力)…下个回合内攻击造成双倍伤害";
			break;


			//'以下が状態変化（ステータス補正）...'
			case LocaleTextNames.HELP_BUF_STATUS_TEXT_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Icons for various abnormal states:";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "以下为各种能力值变化图标的说明。";
			break;


			//'　（攻撃アップ）…　三ターン以内、...'
			case LocaleTextNames.HELP_BUF_AT_UP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (攻击 Up)... for 3 turns, 攻击 20％ up.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (攻击提高)…3回合内、攻击提高20%";
			break;


			//'　（攻撃ダウン）…　三ターン以内...'
			case LocaleTextNames.HELP_BUF_AT_DOWN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (攻击 Down)... for 3 turns, 攻击 20％ down.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (攻击下降)…3回合内、攻击下降20%";
			break;


			//'　（防御アップ）…　三ターン以内...'
			case LocaleTextNames.HELP_BUF_DF_UP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (防御 Up)... for 3 turns, 防御 20％ up.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (防御提高)…3回合内、防御提高20%";
			break;


			//'　（防御ダウン）…　三ターン以内...'
			case LocaleTextNames.HELP_BUF_DF_DOWN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (防御 Down)... for 3 turns, 防御 20％ down.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (防御下降)…3回合内、防御下降20%";
			break;


			//'　（会心率アップ）…　三ターン以...'
			case LocaleTextNames.HELP_BUF_CR_UP_ID:

					// The critical, combo and evasion boosts add a flat 30, while the attack and
					// defence changes are 20%.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Critical Rate Up)... For 3 turns, Critical Rate 30 up.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (暴击率提高)…3回合内、暴击率提高30";
			break;


			//'　（連撃率アップ）…　三ターン以...'
			case LocaleTextNames.HELP_BUF_COMBO_UP_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Combo Rate Up)... for 3 turns, Combo Rate 30 up.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (连击率)…3回合内、连击率提高30";
			break;

			//'　（回避率アップ）…　三ターン以...'
			case LocaleTextNames.HELP_BUF_AVOID_DOWN_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "　 (Evasion Rate Up)... For 3 turns, Evasion Rate 30 up.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "　 (闪避率提高)…3回合内、闪避率提高30";
					
			break;


			//'「★」の説明'
			case LocaleTextNames.HELP_STAR_ID:

					// The non-CN text has four sections: uses, saving and the autocharger, plus an
					// opening. The CN text ends after the saving section.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Currency that can be used in various parts of the game.\nIt can be collected on the map, or by watching video ads.\n\n《Uses for Stars》\n・Open special doors, and take the story forward.\n・Open special treasure chests, and obtain items.\n・On the results screen, double the EXP and Gold gained after battles.\n・Fully restore 血量 from the Menu.\n・When defeated in battle, fully restore HP, and continue the battle.\n・In battle, make the next attack Critical.\n\n《Star Save》\nStars are saved regularly when gained or used,\nirrespective of the state of the game data save.\n\n《Star Autocharger》\nStars will be collected automatically, even without watching video ads.\n・When the game is running, and fewer than 30 stars are owned,\n　1 star will be gained each minute.\n・When the Autocharger is purchased, 30 stars are gained.\n※ Stars gained other than by Autocharger (1 star per minute)\n　will be gained even if the total is over 30.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "可以在游戏内各种场合使用的通货。\n可以在地图上拾取，也可以通过观看广告获得。\n\n《星星的用途》\n・打开特殊的门，推进剧情\n・打开特殊的宝箱，获得道具\n・战斗后，在结算界面获得2倍经验和金钱\n・在菜单界面中回满血量\n・战败时复活并回满血量继续战斗\n・战斗中，使下一击必定暴击\n\n《星星的保存》\n与其他类型的存档不冲突\n在获得或消耗星星时自动存档。";
			break;


			//'「カメラ」を使うとゲーム画面がゆっく...'
			case LocaleTextNames.HELP_STORAGE_ID:

					// This non-CN text is identical to SS_PERMIT_CHECK_ID's. The CN wording
					// differs between the two IDs.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "By using the Camera Button, you can slow the game screen,\nand take a screenshot at just the right time.\nIt's simple to share the screenshot on social media.\n\nIn order to be able to save screenshots to your device,\nplease select 'Allow' on the next screen, to allow access to files.\n\n※ If you don't allow this, you will not be able to use the Camera Button.\n\n※ This will not be used for any purpose other than saving images.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "使用「照相机」可以慢放游戏画面、\n可以根据玩家的喜好自由截图。\n\n为了将截图保存在手机中、\n请允许下面的授权。\n\n※拒绝的话，将无法使用「照相机」功能\n\n※授权仅用于保存截图";
			break;


			//'「★」の説明（用途、保存）'
			case LocaleTextNames.HELP_STAR_PREMIUM_ID:

					// Every non-CN language gets string.Empty here, so this ID has text only for
					// CN.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = string.Empty;
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "可以在游戏内各种场合使用的通货。\n可以在地图上拾取，也可以通过观看广告获得。\n\n《《星星的用途》\n・打开特殊的门，推进剧情\n・打开特殊的宝箱，获得道具\n・战斗后，在结算界面获得2倍经验和金钱\n・在菜单界面中回满血量\n・战败时复活并回满血量继续战斗\n・战斗中，使下一击必定暴击\n\n《星星的保存》\n与其他类型的存档不冲突\n在获得或消耗星星时自动存档。";
			break;


			//'味方'
			case LocaleTextNames.UTIL_PLAYER_ID:

					// The side label for one party; the enemy label follows at 319.
					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Ally";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "我方";

			break;


			//'敵'
			case LocaleTextNames.UTIL_ENEMY_ID:

					if(_e != LocaleManager.eLocaleLanguage.CN) _temp = "Enemy";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "敌";

			break;






			//--- HelpUI終了




			//=================================================================================
			//=================================================================================
			//=================================================================================





			//=======================
			// 言語選択
			//=======================
			case LAN_SEL_ID:

					// These cases name the LAN_ constants without the LocaleTextNames prefix.
					// Inside the class, both spellings refer to the same constant.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Language Settings";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "语言设置";

			break;


			//=======================
			// 日本語
			//=======================
			case LAN_JPN_ID:

					// The language names are English words for non-CN and Chinese words for CN.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Japanese";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "日语";

			break;


			//=======================
			// 英語
			//=======================
			case LAN_EN_ID:

					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "English";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "英语";

			break;


			//=======================
			// 繁体中文
			//=======================
			case LAN_TW_ID:

					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "繁體中文";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "繁体中午";

			break;

			//=======================
			// 简体中文
			//=======================
			case LAN_CN_ID:
					
					// Both forms return the simplified-Chinese name.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "简体中文";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "简体中文";
					
					break;
			//=======================
			// 日本語に変更しますか？\n現在の進行状況はセーブされます
			//=======================
			case LAN_JPN_CHECK_ID:

					// Each language-check case gives a question and, after \n, a line saying the
					// game will be saved.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Change to Japanese?\n* The game will be saved.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "更改为日语？\n※ 现在的进度将被保存";

			break;


			//=======================
			// 英語に変更しますか？\n現在の進行状況はセーブされます
			//=======================
			case LAN_EN_CHECK_ID:

					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Change to English?\n* The game will be saved.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "更改为英语？\n※ 现在的进度将被保存";

			break;


			//=======================
			// 繁体中文に変更しますか？\n現在の進行状況はセーブされます
			//=======================
			case LAN_TW_CHECK_ID:

					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Change to Traditional Chinese?\n* The game will be saved.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "更改为繁体中文？\n※ 现在的进度将被保存";

			break;

			//=======================
			// 简体中文に変更しますか？\n現在の進行状況はセーブされます
			//=======================
			case LAN_CN_CHECK_ID:
					
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Change to Simplified Chinese?\n* The game will be saved.";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "更改为简体中文？\n※ 现在的进度将被保存";
					
					break;
			case LAN_BTN_ID:
					
					// This case handles 336. It comes right after the CN check case, with no
					// separator between them.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Language";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "语言";
					
					break;

			//=======================
			// 変更する
			//=======================
			case LAN_CHANGE_YES_ID:

					// Its case returns 'Change' or 更改.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Change";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "更改";

			break;


			//=======================
			// キャンセル
			//=======================
			case LAN_CHANGE_NO_ID:

					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "Cancel";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "取消";

			break;


			//=======================
			// ". "
			//=======================
			case LocaleTextNames.UTIL_LOADING_2_ID:

					// Both forms return the same two characters, a dot and a space.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = ". ";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = ". ";

			break;


			//'免费金币'
			case 359:

					// Value 359 has no named constant, so callers must pass the number itself.
					// Both forms return the same Chinese text.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "免费金币";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "免费金币";

			break;


			//'恢复所有生命'
			case 360:

					// Value 360 also has no named constant, and both forms return the same text.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "恢复所有生命";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "恢复所有生命";

			break;


			//'三倍 经验！'
			case 361:

					// Value 361 also has no named constant. Both forms return the same text.
					if( _e != LocaleManager.eLocaleLanguage.CN ) _temp = "三倍 经验！";
					else if( _e == LocaleManager.eLocaleLanguage.CN ) _temp = "三倍 经验！";

			break;
		}

		// The method's only exit. Every case reaches it through its break, carrying either the
		// text it assigned or the initial empty string.
		return _temp;
	}

}
