/*
 * Runs a turn-based battle screen. It builds the party, enemy and HP widgets from the shared game
 * data, then moves every frame through a state machine whose current step is stored in
 * exData[I_TURN_STATE]. A step handler returns false after it has scheduled another step with
 * SetChangeTurnTimeWait, which makes Update dispatch again in the same frame, or returns true to
 * wait for the next frame; CheckTurnTimeWait counts down the delay and reports one ready frame so
 * handlers can do their one-time setup. A battle goes from the enemy fade-in and UI slide-in to
 * player command input, attacker talk, effects and damage, defender talk, status checks and the
 * enemy turn. It ends in a win, a loss or an escape, and then a scene change that is requested
 * through flags checked at the top of Update. Turn-local state lives in the inherited exData,
 * exDataf, isEx and exStr arrays, indexed by the I_, F_, IS_ and STR_ constants, while HP, buffs
 * and counters live in OriginalGameData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UserUI;
using AUDIO;
using UserLibrary;

/// <summary>
/// 戦闘シーンを管理するクラス
/// </summary>
public class BattleScene : BaseScene
{
	#region 定数
	/// <summary>
	/// The four lengths size the inherited Ex arrays through InitEx in Awake. Each length equals
	/// the highest index constant of its group plus one (I_SKILL_MISS_SIDE is 50,
	/// F_FLASH_IMAGE_TIME is 10, IS_LOSE is 36), so a new index constant needs its length raised as
	/// well.
	/// </summary>
	private const int EX_INT_LEN = 51;
	private const int EX_FLOAT_LEN = 11;
	private const int EX_IS_LEN = 37;
	private const int EX_STR_LEN = 2;

	// -------------------Integer-------------------
	private const int I_TURN_STATE = 0;		//ターン
	/// <summary>
	/// I_DAMAGE_0 to I_DAMAGE_2 are consecutive because SettingAttack writes hit n at I_DAMAGE_0 +
	/// n. RunDamage and TalkWaitingSetEffect read the hits back the same way, for n from 0 to
	/// exData[I_ATTACK_COUNT].
	/// </summary>
	private const int I_DAMAGE_0 = 1;		//ダメージ(0)
	private const int I_DAMAGE_1 = 2;		//ダメージ(1)
	private const int I_DAMAGE_2 = 3;		//ダメージ(2)
	private const int I_ATTACK_COUNT = 4;	//攻撃回数
	private const int I_INPUT_COMMAND_KIND = 5; //入力コマンドの種類
	private const int I_TOTAL_DAMAGE = 6;	//トータルダメージ
	/// <summary>
	/// I_PREV_HP and I_PREV_HP_EN must stay adjacent: RunSkillDamage addresses the second lane as
	/// I_PREV_HP + 1.
	/// </summary>
	private const int I_PREV_HP = 7;		//前のHP(プレイヤー)
	private const int I_PREV_HP_EN = 8;		//前のHP(敵)
	private const int I_AB_ST_COUNT = 9;		//状態異常の残りカウント

	private const int I_PLAYER_KIND = 10;		//プレイヤーか
	private const int I_DAMAGE_KIND = 11;		//ダメージの種類

	private const int I_EFFECT_COUNT = 12;	//エフェクトの残りカウント

	/// <summary>
	/// Holds 9 for attack, 10 for guard and 14 for skill, as set in EnemyAction. When the talk
	/// action is 10, the talk and effect code reads this slot in place of I_INPUT_COMMAND_KIND.
	/// </summary>
	private const int I_EN_ACTION_KIND = 13;	//敵の行動

	private const int I_PREV_EF_ACTION = 14;	//一つ前の行動を格納

	private const int I_USE_ITEM_ID = 15;	//使ったアイテムのID

	/// <summary>
	/// The four skill result slots use -1 for no value. CalcSkillDamage nets damage against healing
	/// per side, so at most one slot of each pair stays non-negative. RunSkillDamage then passes
	/// the surviving slot as the total-damage index, so UpdateHitPointUI overwrites it with the HP
	/// change actually applied.
	/// </summary>
	private const int I_SK_SELF_DA = 16;	//味方が受けるダメージ(敵攻撃)
	private const int I_SK_SELF_RE = 17;	//味方が受けるダメージ(敵回復)
	private const int I_SK_ENEMY_DA = 18;	//敵が受けるダメージ(味方攻撃)
	private const int I_SK_ENEMY_RE = 19;	//敵が受けるダメージ(味方回復)
	private const int I_USE_SKILL_ID = 20;	//使うスキルのID
	private const int I_USE_SKILL_CHARA = 21;//使うスキルの使用者のID
	private const int I_EV_BT_SK_TYPE = 22;	//イベントスキルの使用者のキャラorマスター
	private const int I_EV_BT_SK_CHAR_ID = 23;	//イベントスキルの使用者のID
	private const int I_EV_BT_SK_ID = 24;		//使うスキルのID

	private const int I_PREV_EV_TURN = 25;

	private const int I_TALK_SKILL_ID = 26;	//会話に使用するスキルのID

	/// <summary>
	/// These two slots hold the last effect list and number list created for the current action, or
	/// -1 when nothing was created. OnBattleEffect waits on both before moving on.
	/// </summary>
	private const int I_PLAY_EFF_VIEW_LIST = 27;	//再生表示エフェクトのリストのID(エフェクトとダメージ）
	private const int I_CMD_TAP_WAIT_EFF_VIEW_ID = 28;	//コマンド時のタップ待ちエフェクトの表示リストID
	private const int I_CMD_TAP_END_EFF_VIEW_ID = 29; //コマンド時のタップ待ちエフェクトの表示リストID

	/// <summary>
	/// Holds the action code that routes talk, damage and effects: 3 unable to act, 4 regen, 5
	/// player command, 8 bad state, 10 enemy action, 22 failed escape, 25 item, 29 skill. The value
	/// of I_SKILL_READY_EFF_2 (39) marks an event talk that has no skill.
	/// </summary>
	private const int I_TALK_PREV_ACTION = 30;	//会話の開始にイベントが挿入した際の事前アクション
	private const int I_TALK_CHAR_ID = 31;	//会話を行うキャラのid

	private const int I_BT_NUM_VIEW_ID = 32;	//バトルのダメージ表示リストのID

	/// <summary>
	/// Cursor into the enemy's five-entry action table; EnemyAction advances it and wraps it back
	/// to 0 at 5.
	/// </summary>
	private const int I_EN_AC_PATTRN = 33;	//敵の動きのパターン(0～2)
	private const int I_EN_AC_COUNT = 34;	//敵のアクションのカウント

	private const int I_WIN_GET_EXP = 35;	//もらった経験値

	private const int I_SKILL_SEL_NUM_CHAR = 36;	//スキルを選択した時の対象キャラ番号

	/// <summary>
	/// One effect id per party slot, with -1 meaning no effect. Init seeds all four with -1, and
	/// InputCommand creates or destroys effects to match skill readiness.
	/// </summary>
	private const int I_SKILL_READY_EFF_0 = 37;	//スキル使用可能状態のエフェクトのID
	private const int I_SKILL_READY_EFF_1 = 38;	//スキル使用可能状態のエフェクトのID
	private const int I_SKILL_READY_EFF_2 = 39;	//スキル使用可能状態のエフェクトのID
	private const int I_SKILL_READY_EFF_3 = 40;	//スキル使用可能状態のエフェクトのID

	private const int I_ITEM_LIST_ID = 41;	//アイテムリストの内部的なスキルID
	private const int I_SKILL_LIST_ID = 42;	//スキルリストの内部的なスキルID
	private const int I_STEAL_ID = 43;		//アイテム入手のアイテムID
	private const int I_STEAL_COUNT = 44;	//アイテム入手のアイテム個数

	/// <summary>
	/// Set by IsCheckSceneChange to 2 for the field, 3 for the title or 0 for reloading this
	/// battle; ChangeScene reads it.
	/// </summary>
	private const int I_CHANGE_SCENE_KIND = 45;	//シーン遷移の行き先

	private const int I_LOSE_EFF_0 = 46;	//LOSEエフェクトのID
	private const int I_LOSE_EFF_1 = 47;	//LOSEエフェクトのID

	private const int I_FLASH_IMAGE_KIND = 48;	//画像切り替えのプレイヤーか敵か

	private const int I_LOSE_CHECK_KIND = 49;	//敗北時のボタンの種類

	/// <summary>
	/// The side (0 party, 1 enemy) given to SetMissShow. OnTalkDefense compares it with the
	/// defending side to skip the defence talk after a miss.
	/// </summary>
	private const int I_SKILL_MISS_SIDE = 50;	//スキル失敗時の発信元ID(敵、味方)

	// -------------------float-------------------
	private const int F_RUN_INIT_WAIT_TIME = 0;	//実行前の待ち時間

	private const int F_EF_INTERVAL_TIME = 1;	//エフェクト発生間隔時間
	/// <summary>
	/// F_DAMAGE_TIME and F_DAMAGE_TIME_EN hold the 0-to-1 progress of each HP animation lane.
	/// RunSkillDamage uses F_DAMAGE_TIME + 1 for the opposite side, so the two must stay adjacent.
	/// </summary>
	private const int F_DAMAGE_TIME = 2;		//ダメージをプレイヤーに加算する時間
	private const int F_DAMAGE_TIME_EN = 3;	//ダメージを敵に加算する時間
	private const int F_PREV_HP_IMAGE_W = 4;	//直前のHPイメージの横幅
	private const int F_EXP_TIME = 5;			//経験値を加算していく
	private const int F_EXP_TIME_PREV = 6;		//前の経験値
	private const int F_AUTO_SKIP_TIME = 7;	//オートスキップの時間
	private const int F_TALK_SKIP_TIME = 8;	//スキップの時間
	private const int F_LOSE_EFF_WAIT_TIME = 9;		//敗北エフェクト後の挙動再開時間
	private const int F_FLASH_IMAGE_TIME = 10;		//フラッシュ時間

	// ------------------IS_Array------------------
	private const int IS_RUN_INIT = 0;		//初期化前の実行フラグ
	/// <summary>
	/// Set on the first EnemyAppear call so that the fade-in is started only once.
	/// </summary>
	private const int IS_INIT_ENEMY_APPEAR = 1;	//敵出現の初期化を行ったか
	private const int IS_COMBO = 2;				//攻撃技がコンボ攻撃化
	private const int IS_RUN_EF = 3;	//エフェクトを発生させたか
	private const int IS_SK_HIT = 4;	//スキルが命中したか
	private const int IS_TALK_MISS = 5; //スキルで受けたMISS状態のトークを再生するか
	private const int IS_AUTO_BATTLE = 6;	//オートバトルにするか
	private const int IS_EV_BT_SK = 7;	//会話時にスキル演出を行うか
	/// <summary>
	/// Raised by IsMoveBattleEvent while an event talk replaces the normal action. IsCheckPrevEvent
	/// clears it when the flow returns through state 31.
	/// </summary>
	private const int IS_PREV_EV = 8;		//会話イベント開始時の事前アクションが異なるか
	private const int IS_WIN_EXP_END_0 = 9;	//もらった経験値を表示し終わったか
	private const int IS_WIN_EXP_END_1 = 10;
	private const int IS_WIN_EXP_END_2 = 11;
	private const int IS_WIN_EXP_END_3 = 12;
	/// <summary>
	/// While either flag is set, RunChangeCommandButton keeps sliding the Group1 and Group3 command
	/// panels. Each flag drops when its panel reaches its stop point.
	/// </summary>
	private const int IS_CMD_CHANGE_AC = 13;	//コマンドボタンのアクション実行中か
	private const int IS_CMD_CHANGE_CN = 14;	//コマンドボタンのキャンセル中か
	private const int IS_DAMAGE_NUM_VIEW = 15;	//ダメージ数の表示をはじめるか
	/// <summary>
	/// Makes MoveCommandButtonPosition slide the command panels. It is set whenever a step needs
	/// the panels moved and cleared when the move finishes.
	/// </summary>
	private const int IS_TURN_END_CMD_MOVE = 16;	//ターンの終わりにコマンドウインドウが戻るフラグ

	private const int IS_EV_BT_AT_TALK = 17;	//攻撃側のトーク内容
	private const int IS_EV_BT_DF_TALK = 18;	//防御側のトークの内容

	/// <summary>
	/// Once set, the player portraits live under CanvasBattlePlayer_Front, and GetPlayerUIKind and
	/// GetPlayerPath switch to that canvas and path.
	/// </summary>
	private const int IS_CHANGE_PLAYER_PARENT = 19;	//プレイヤー用のプレハブの位置を変えるか

	private const int IS_TURN_SKIP = 20;	//アイテムでのターンスキップ

	private const int IS_STEAL = 21;	//盗む成否

	/// <summary>
	/// IsCheckSceneChange reads these flags in the order field, title, reload. IS_LOADING then
	/// keeps Update from doing anything else.
	/// </summary>
	private const int IS_CHANGE_FIELD = 22;		//フィールドへ移動させるフラグ
	private const int IS_CHANGE_TITLE = 23;		//タイトルへ移動させるフラグ
	private const int IS_LOADING = 24;		//ロード中

	private const int IS_FLASH_IMAGE_PROC = 25;		//フラッシュ画像切り替え中か
	private const int IS_LOSE_CHECK = 26;				//敗北時の確認ウインドウ表示に変更したか

	private const int IS_RELOAD_SCENE = 27;			//シーンをリロードするフラグ

	private const int IS_HERO_ON = 28;				//ヒーロー使用中フラグ

	private const int IS_ON_EFF_WIN_PREV = 29;		//状態異常前
	private const int IS_ON_EFF_WIN_AFTER = 30;		//状態異常後

	private const int IS_CAN_INPUT_AUTO = 31;		//オートボタンが押せるかどうか
	
	/// <summary>
	/// Set together with a status message when bad-state damage reports a death, and cleared once
	/// the message queue empties.
	/// </summary>
	private const int IS_BAD_STATE_DEAD = 33;		//状態異常でダメージを受けて死にそう(死ぬ)か

	private const int IS_SKILL_MISS = 34;			//スキルの失敗判定を出すか
	
	/// <summary>
	/// One skill can set IS_WIN and IS_LOSE together. OnBattleEffect checks the loss first, and the
	/// revival path turns a pending win into the win sequence.
	/// </summary>
	private const int IS_WIN = 35;					//勝利したかどうか
	private const int IS_LOSE = 36;					//敗北したかどうか


	#region 外部参照用
	/// <summary>
	/// Indexes into exStr. OnWinWindowShow fills both entries by ref from GetResultItem and passes
	/// them to the result screen; ExStr exposes the same array.
	/// </summary>
	public const int STR_GET_ITEM_0 = 0;	//バトル終了後のテロップ1
	public const int STR_GET_ITEM_1 = 1;	//バトル終了後のテロップ2
	#endregion

	// パスたち
	private const string HP_TEXT_NAME = "Group1/HitPointNumber";
	/// <summary>
	/// The rectangle whose width is the full-HP bar width; a gauge's width is this width times the
	/// HP rate.
	/// </summary>
	private const string HP_IMAGE_SIZE = "Group1/BarBack/BarRect";	//イメージのサイズ取得へのパス
	private const string HP_IMAGE_NAME = "Group1/BarBack/BarRect/BarFront";	//HPイメージへのパス
	private const string HP_DAMAGE_IMAGE_NAME = "Group1/BarBack/BarRect/BarFront/BarDamage";	//HPダメージイメージへのパス

	//待ち時間のタイプ
	private const int WAIT_KIND_WAIT = 0;
	private const int WAIT_KIND_RUN = 1;
	private const int WAIT_KIND_RUN_INIT = 2;

	/// <summary>
	/// IsCheckEscape succeeds when this value exceeds Random.Range(0, 100), so draws 0 to 79
	/// succeed, an 80 percent chance.
	/// </summary>
	private const int ESCAPE_SUCCESS_RATE = 80;	//成功させる値

	//逃亡判定用ウインドウのテキストに参照を渡すパス
	private const string ESCAPE_PATH = "Image/Text";


	//ネクストアクションのタイプ
	private const int NE_AC_WAIT_EN_AP_CO			= 0;
	/// <summary>
	/// The NE_AC values name the slots of nextActionWait in the order of its tooltip. The handlers
	/// index the array with the matching literal numbers, for example nextActionWait[25] for the
	/// attacker talk wait.
	/// </summary>
	private const int NE_AC_WAIT_IN_CMD				= 1;
	private const int NE_AC_WAIT_CMD_AFT			= 2;
	private const int NE_AC_WAIT_DA					= 3;
	private const int NE_AC_WAIT_EN_START			= 4;
	private const int NE_AC_WAIT_EN_AC				= 5;
	private const int NE_AC_WAIT_START				= 6;
	private const int NE_AC_WAIT_REGEN				= 7;
	private const int NE_AC_WAIT_NOT_AC				= 8;
	private const int NE_AC_WAIT_AB_ST				= 9;
	private const int NE_AC_WAIT_WIN_EN_HIDE		= 10;
	private const int NE_AC_WAIT_WIN_RS_UI			= 11;
	private const int NE_AC_WAIT_LOSE_SHOW			= 12;
	private const int NE_AC_WAIT_LOSE_IN			= 13;
	private const int NE_AC_WAIT_CE_ESC				= 14;
	private const int NE_AC_WAIT_ESC_SUC			= 15;
	private const int NE_AC_WAIT_ESC_FAI			= 16;
	private const int NE_AC_WAIT_IT_SET				= 17;
	private const int NE_AC_WAIT_IT_CALC			= 18;
	private const int NE_AC_WAIT_SK_SET				= 19;
	private const int NE_AC_WAIT_SK_CALC			= 20;
	private const int NE_AC_WAIT_UI_IN				= 21;
	private const int NE_AC_WAIT_CMD_TAP_WAIT		= 22;
	private const int NE_AC_WAIT_BACK_CMD_TAP		= 23;
	private const int NE_AC_WAIT_CMD_TAP_END		= 24;
	private const int NE_AC_WAIT_TALK_OF			= 25;
	private const int NE_AC_WAIT_ON_EFF				= 26;
	private const int NE_AC_WAIT_TALK_DF			= 27;
	private const int NE_AC_WAIT_EN_AT_CO			= 28;
	#endregion

	#region インスペクタ操作用
	// 予約エフェクトのプレハブ
	[SerializeField]
	private GameObject gaugeNumPrefab;
	// 状態アイコンのプレハブ
	[SerializeField]
	private GameObject stateIconPrefab;
	// ----- Number Sprite -----
	[SerializeField]
	private Sprite[] stateIconNumSprite;

	/// <summary>
	/// Each number sprite array is indexed by digit through GetNumberSprite: kind 0 is normal, 1
	/// heal, 2 critical, 3 element and 4 miss.
	/// </summary>
	[Header("-----Number Sprite -----")]
	[SerializeField]
	private Sprite[] normalNumSprite;
	[SerializeField]
	private Sprite[] healNumSprite;
	[SerializeField]
	private Sprite[] criticalNumSprite;
	[SerializeField]
	private Sprite[] elementNumSprite;
	[SerializeField]
	private Sprite[] missNumSprite;
	#endregion

	#region 参照保持用
	/// <summary>
	/// Lazy caches, filled by the PlayerHp and EnemyHp properties on first use.
	/// </summary>
	private Image playerHpImage;	//HPイメージ
	private Image playerHpDamageImage;	//HPダメージイメージ

	private Image enemyHpImage;	//HPイメージ（敵）
	private Image enemyHpDamageImage;	//HPダメージイメージ（敵）
	private Text ___autoButtonText;	//変更したいテキスト
	#endregion

	#region バトル会話用情報
	/// <summary>
	/// Column indexes into the attack talk tables. TALK_AT_CR is used under curse, TALK_AT_GU when
	/// the attacker guards and TALK_AT_ES after a failed escape. Players have four columns and
	/// enemies three, so TALK_AT_ES is read only for the party.
	/// </summary>
	private const int TALK_AT_AT = 0;	//テーブル上の識別ID
	private const int TALK_AT_CR = 1;
	private const int TALK_AT_GU = 2;
	private const int TALK_AT_ES = 3;
	private const int TALK_AT_P_LENGTH = 4;	//プレイヤーの要素数
	private const int TALK_AT_E_LENGTH = 3;	//敵の要素数

	/// <summary>
	/// Column indexes into the defence talk tables. TALK_DF_CR is used under curse, TALK_DF_GU
	/// while guarding, TALK_DF_RE for status, support and healing skills, TALK_DF_DF when the
	/// attacker guarded, and TALK_DF_ES after a failed escape. Players have six columns and enemies
	/// seven, so TALK_DF_ES exists only for enemies.
	/// </summary>
	private const int TALK_DF_AT = 0;	//テーブル上の識別ID
	private const int TALK_DF_GU = 1;
	private const int TALK_DF_CR = 2;
	private const int TALK_DF_EL = 3;
	private const int TALK_DF_RE = 4;
	private const int TALK_DF_DF = 5;
	private const int TALK_DF_ES = 6;
	private const int TALK_DF_P_LENGTH = 6;	//プレイヤーの要素数
	private const int TALK_DF_E_LENGTH = 7;	//敵の要素数

	/// <summary>
	/// Slot i holds the id of the character or enemy whose lines are in row i of the matching talk
	/// tables, or -1 while the row is free. TalkWindowShowInitProc searches these arrays to find
	/// the speaker's row.
	/// </summary>
	private int[] playerTalkID;	//会話している人物の登録id(味方)
	private int[] enemyTalkID;	//会話している人物の登録id(敵)
	private string[,] playerTalkAT;	//プレイヤーの会話データ(攻撃)
	private string[,] playerTalkDF;	//プレイヤーの会話データ(防御)
	private string[,] enemyTalkAT;	//敵の会話データ(攻撃)
	private string[,] enemyTalkDF;	//敵の会話データ(防御)

	/// <summary>
	/// Per-row index into dt.skillExTalkData, read as the last value of each talk event. It
	/// supplies the defence line for skills whose effect type is 7.
	/// </summary>
	private int[] playerExNum;		//味方スキルのEXスキルの会話情報(合体技対策)
	private int[] enemyExNum;		//敵スキルのEXスキルの会話情報(合体技対策)

	#endregion

	#region 格納用
	private UIManager ___ui;
	private OriginalGameData ___dt;
	private DebugController ___debug;
	#endregion

	#region 画像フラッシュ用
	/// <summary>
	/// Filled by FlashImageInit with the party portraits and one image per enemy child;
	/// FlashImageProcColor recolours one of the two sets at a time.
	/// </summary>
	Image[] FlashImagePlayer;
	Image[] FlashImageEnemy;
	#endregion

	#region static
	/// <summary>
	/// Set in Awake only when empty, so the first BattleScene to wake stays the static Instance.
	/// </summary>
	public static BattleScene Instance;
	#endregion

	int _______debugCount;

	#region UI参照キャッシュ
	private Text ___btTalkNameText;
	private Text ___btTalkText;
	private Image ___btTalkIconImage;
	private ShowScaleChangeUI ___btTalkWindow;
	private RectTransform ___btTalkRect;
	private Text ___commentMessage;
	private ShowScaleChangeUI ___commentWindow;
	private GaugeNumberCreator ___playerNowHpCtrl;
	private GaugeNumberCreator ___playerMaxHpCtrl;
	private GaugeNumberCreator ___enemyNowHpCtrl;
	private GaugeNumberCreator ___enemyMaxHpCtrl;
	private HardKeyManager ___hardKey;
	private Button ___heroPointButton;
	#endregion

	#region Editer
	// ----- Speed -----
	[SerializeField]
	[Range(0.0f, 5.0f)]
	[Tooltip("最初に敵がフェードインする速度を設定してください。")]
	private float enemyFadeInSpeed = 0.5f;

	/// <summary>
	/// Delay in seconds before each step runs, indexed by the numbers in the tooltip; the array has
	/// 29 entries, 0 to 28. SetChangeTurnTimeWait multiplies the delay by the debug wait rate.
	/// </summary>
	[SerializeField]
	[Tooltip("次の行動までの待機時間を設定してください。\n"
		+ "0:敵が出現した後にコメントを出すまで\n"
		+ "1:コマンド入力まで\n"
		+ "2:コマンド入力後\n"
		+ "3:ダメージ処理まで\n"
		+ "4:敵のターン開始まで\n"
		+ "5:敵のアクションまで\n"
		+ "6:プレイヤーのターン開始まで\n"
		+ "7:リジェネ処理まで\n"
		+ "8:行動不能処理まで\n"
		+ "9:状態異常ダメージ処理まで\n"
		+ "10:勝利後に敵が消えるまで\n"
		+ "11:勝利後にUIを出すまで\n"
		+ "12:敗北後にUIを出すまで\n"
		+ "13:敗北後の入力\n"
		+ "14:逃亡確認まで\n"
		+ "15:逃亡成功まで\n"
		+ "16:逃亡失敗まで\n"
		+ "17:アイテム設定まで\n"
		+ "18:アイテム計算まで\n"
		+ "19:スキル設定まで\n"
		+ "20:スキル計算まで\n"
		+ "21:UI表示まで\n"
		+ "22:コマンド後のタップ待ちまで\n"
		+ "23:コマンド後のタップ待ちからコマンド入力に戻るまで\n"
		+ "24:コマンド後のタップ待ち終了まで\n"
		+ "25:攻撃側の会話まで\n"
		+ "26:エフェクト表示まで\n"
		+ "27:防御側の会話まで\n"
		+ "28:敵反撃コメントまで"
	)]
	private float[] nextActionWait =
		new float[] {
		0.8f, 0.8f,  0.3f, 0.2f, 0.5f,
		0.8f, 0.5f,  0.5f, 0.5f, 0.5f,
		0.5f, 0.5f,  0.5f, 0.5f, 0.3f,
		0.3f, 0.3f,  0.05f,0.2f, 0.05f,
		0.2f, 0.2f,  0.2f, 0.2f, 0.2f,
		0.2f, 0.2f,  0.2f, 0.2f
	};

	/// <summary>
	/// Seconds the HP number and damage bar take to animate. UpdateHitPointUI adds Time.deltaTime /
	/// DamageTime to the progress each frame, so 1.5 gives about 90 frames at 60 fps.
	/// </summary>
	[SerializeField]
	[Range(0.0f, 3.0f)]
	[Tooltip("ダメージ処理の時間を設定してください。")]
	private float damageTime = 1.5f;

	[SerializeField]
	[Range(0.0f, 3.0f)]
	[Tooltip("勝利時に、敵がフェードアウトする時間を設定してください。")]
	private float winEnemyFadeOutTime = 0.8f;

	[SerializeField]
	[Range(0.0f, 3.0f)]
	[Tooltip("敗北時に、GameOver画面がフェードインする時間を設定してください。")]
	private float loseUIFadeInTime = 0.5f;

	/// <summary>
	/// A per-second speed; WindowInSpeed turns it into a per-frame step.
	/// </summary>
	[SerializeField]
	private float windowInSpeed = 20.0f;	//ウインドウ表示時のスピード

	/// <summary>
	/// Used as a per-frame step with no Time.deltaTime, so a slide takes a fixed number of frames:
	/// 300 units at 40 per frame takes eight frames.
	/// </summary>
	[SerializeField]
	private float commandChangeSpeed = 40.0f;	//コマンドの入れ替わりのスピード

	/// <summary>
	/// Length of the longer side of the talk icon after TalkWindowShowInitProc scales it.
	/// </summary>
	[SerializeField]
	private float talkIconSize = 64;	//会話ウインドウのアイコンサイズ(大きい辺)

	[SerializeField]
	private float DefenseTalkWindowShakeTime = 0.7f;	//防御時の会話ウインドウのシェイク時間

	[SerializeField]
	private float autoSkipTime = 0.5f;	//オートスキップの時間

	[SerializeField]
	private float talkSkipTime = 1.0f;	//スキップの時間

	[SerializeField]
	private float LoseEffectWaitTime = 1.0f;	//敗北エフェクト後の挙動再開時間

	[Header("----- Flash Image -----")]
	[SerializeField]
	private float FlashTime = 0.5f;
	[SerializeField]
	private AnimationCurve FlashCurve = new AnimationCurve();

	/// <summary>
	/// Costs passed to Evt.SetConsumeUI: the command hero button, revival after a loss and the
	/// result screen hero button.
	/// </summary>
	[Header("----- Hero -----")]
	[SerializeField]
	private int BattleHeroCount = 1;
	[SerializeField]
	private int RivivalHeroCount = 1;
	[SerializeField]
	private int ResultHeroCount = 1;

	/// <summary>
	/// A non-zero HP rate never draws a bar narrower than HPGaugeMinWidth, so a few HP stay
	/// visible; zero HP still gives width 0.
	/// </summary>
	[Header("----- Other -----")]
	[SerializeField]
	private float HPGaugeMinWidth = 3;	//HPゲージ表示サイズ(最低サイズ)

	#endregion
	#region Property
	/// <summary>
	/// 敵がフェードインする速度
	/// </summary>
	public float EnemyFadeInSpeed
	{
		get { return enemyFadeInSpeed; }
		set { enemyFadeInSpeed = value; }
	}
	/// <summary>
	/// ダメージ処理の時間
	/// </summary>
	public float DamageTime
	{
		get { return damageTime; }
		set { damageTime = value; }
	}
	/// <summary>
	/// 勝利時に、敵がフェードアウトする時間
	/// </summary>
	public float WinEnemyFadeOutTime
	{
		get { return winEnemyFadeOutTime; }
		set { winEnemyFadeOutTime = value; }
	}
	/// <summary>
	/// 敗北時に、GameOver画面がフェードインする時間
	/// </summary>
	public float LoseUIFadeInTime
	{
		get { return loseUIFadeInTime; }
		set { loseUIFadeInTime = value; }
	}
	/// <summary>
	/// ウインドウ表示時のスピード
	/// </summary>
	public float WindowInSpeed
	{
		// Returns a per-frame step. With windowInSpeed 20, battle speed 1 and a 60 fps frame of
		// about 0.0167 s, the panels move about 0.33 units per frame.
		get { return windowInSpeed * debug.DebugBattleSpeed * Time.deltaTime; }
		set { windowInSpeed = value; }
	}
	/// <summary>
	/// コマンドの入れ替わりのスピード
	/// </summary>
	public float CommandChangeSpeed
	{
		// Unlike WindowInSpeed, this has no Time.deltaTime factor, so the value is a per-frame
		// distance.
		get { return commandChangeSpeed * debug.DebugBattleSpeed; }
		set { commandChangeSpeed = value; }
	}
	/// <summary>
	/// 会話ウインドウのアイコンサイズ(大きい辺)
	/// </summary>
	public float TalkIconSize
	{
		get { return talkIconSize; }
		set { talkIconSize = value; }
	}
	/// <summary>
	/// オートスキップの時間
	/// </summary>
	float AutoSkipTime
	{
		// Both skip times come from the game settings: true selects the auto-battle delay and
		// false the plain delay that IsCheckTalkSkip uses.
		get { return dt.GetSysTalkTime(true); }
	}
	/// <summary>
	/// スキップの時間
	/// </summary>
	float TalkSkipTime
	{
		get { return dt.GetSysTalkTime(false); }
	}
	/// <summary>
	/// 予約エフェクトのプレハブ
	/// </summary>
	public GameObject GaugeNumPrefab
	{
		get { return gaugeNumPrefab; }
	}
	public GameObject StateIconPrefab
	{
		get { return stateIconPrefab; }
	}
	public Sprite[] StateIconNumSprite
	{
		get { return stateIconNumSprite; }
	}
	/// <summary>
	/// 通常数字スプライト
	/// </summary>
	public Sprite[] NormalNumSprite
	{
		get { return normalNumSprite; }
	}
	/// <summary>
	/// 回復数字スプライト
	/// </summary>
	public Sprite[] HealNumSprite
	{
		get { return healNumSprite; }
	}
	/// <summary>
	/// クリティカル数字スプライト
	/// </summary>
	public Sprite[] CriticalNumSprite
	{
		get { return criticalNumSprite; }
	}
	/// <summary>
	/// エレメント数字スプライト
	/// </summary>
	public Sprite[] ElementNumSprite
	{
		get { return elementNumSprite; }
	}
	/// <summary>
	/// ミス数字スプライト
	/// </summary>
	public Sprite[] MissNumSprite
	{
		get { return missNumSprite; }
	}
	/// <summary>
	/// HPゲージイメージのサイズ
	/// </summary>
	private Vector2 playerHpImageSize = Vector2.zero;

	/// <summary>
	/// 回復が使用可能か表示するボタン
	/// </summary>
	public Button HpAdsButton
	{
		// Looked up on every access rather than cached. PlayerTurnStart shows this button when the
		// party's HP is at or below 20 percent.
		get { return SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Button>(UserUI.eUIKind.Canvas_Battle_PlayerState, "Group1/adsButton"); }
	}
	#endregion

	#region Private Property
	/// <summary>
	/// HPゲージイメージのサイズ
	/// </summary>
	private Vector2 PlayerHpImageSize
	{
		get
		{
			// Vector2.zero marks a size not read yet, so the width is read from the layout once
			// and then reused.
			if (playerHpImageSize == Vector2.zero)
			{
				playerHpImageSize = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_PlayerState, HP_IMAGE_SIZE).sizeDelta;
			}
			return playerHpImageSize;
		}
	}
	/// <summary>
	/// HPイメージ
	/// </summary>
	private Image PlayerHpImage
	{
		get
		{
			if (playerHpImage == null)
			{
				playerHpImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_PlayerState, HP_IMAGE_NAME);
			}
			return playerHpImage;
		}
	}
	/// <summary>
	/// HPダメージイメージ
	/// </summary>
	private Image PlayerHpDamageImage
	{
		get
		{
			if (playerHpDamageImage == null)
			{
				playerHpDamageImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_PlayerState, HP_DAMAGE_IMAGE_NAME);
			}
			return playerHpDamageImage;
		}
	}

	/// <summary>
	/// The same lazy size cache as playerHpImageSize, for the enemy bar.
	/// </summary>
	private Vector2 enemyrHpImageSize = Vector2.zero;
	/// <summary>
	/// HPゲージイメージのサイズ
	/// </summary>
	private Vector2 EnemyHpImageSize
	{
		get
		{
			if (enemyrHpImageSize == Vector2.zero)
			{
				enemyrHpImageSize = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_EnemyState, HP_IMAGE_SIZE).sizeDelta;
			}
			return enemyrHpImageSize;
		}
	}
	/// <summary>
	/// HPイメージ
	/// </summary>
	private Image EnemyHpImage
	{
		get
		{
			if (enemyHpImage == null)
			{
				enemyHpImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_EnemyState, HP_IMAGE_NAME);
			}
			return enemyHpImage;
		}
	}
	/// <summary>
	/// HPダメージイメージ
	/// </summary>
	private Image EnemyHpDamageImage
	{
		get
		{
			if (enemyHpDamageImage == null)
			{
				enemyHpDamageImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_EnemyState, HP_DAMAGE_IMAGE_NAME);
			}
			return enemyHpDamageImage;
		}
	}
	/// <summary>
	/// オートボタンのテキスト
	/// </summary>
	private Text AutoButtonText
	{
		get
		{
			if(___autoButtonText == null)
			{
				___autoButtonText = ui.GetUIChild<Text>(eUIKind.Canvas_Battle_Command, "AutoButton/Text");
			}

			return ___autoButtonText;
		}
	}
	/// <summary>
	/// The id of the character or enemy whose talk event is loading. GetTalkEventData sets it
	/// before running the event so that SetTalkData can store it against the row it fills.
	/// </summary>
	private int TalkEventID { get; set; }
	#endregion

	#region リスト
	/// <summary>
	/// Effect ids that CommandTapWait destroys when the tap wait ends or is cancelled.
	/// </summary>
	private List<int> TapWaitEffIndexList = new List<int>();
	/// <summary>
	/// The six event talk lists are parallel queues. Index 0 of each holds the text, the side (0
	/// party, 1 enemy, -1 none) and the id of the next line. The BattleEventDataSet talk methods
	/// append to them and TalkWindowShowInitProc removes from the front.
	/// </summary>
	private List<string> EvTalkTextAT = new List<string>();
	private List<string> EvTalkTextDF = new List<string>();
	private List<int> EvTalkTypeAT = new List<int>();
	private List<int> EvTalkTypeDF = new List<int>();
	private List<int> EvTalkIdAT = new List<int>();
	private List<int> EvTalkIdDF = new List<int>();
	#endregion

	/// <summary>
	/// ui, dt and debug each fetch their singleton once and cache it in the backing field.
	/// </summary>
	private UIManager ui
	{
		get
		{
			if (___ui == null)
			{
				___ui = SingletonMonoBehaviour<UIManager>.Instance;
			}
			return ___ui;
		}
	}
	private OriginalGameData dt
	{
		get
		{
			if(___dt == null)
			{
				___dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
			}

			return ___dt;
		}
	}
	private DebugController debug
	{
		get
		{
			if(___debug == null)
			{
				___debug = SingletonMonoBehaviour<DebugController>.Instance;
			}
			return ___debug;
		}
	}

	/// <summary>
	/// Cache of the four player portrait rects by slot. GetRectPlayer fills an entry on first use
	/// through GetPlayerUIKind and GetPlayerPath.
	/// </summary>
	RectTransform[] RectPlayer = new RectTransform[4];
	RectTransform GetRectPlayer(int _index)
	{
		if(RectPlayer[_index] == null)
		{
			RectPlayer[_index] = ui.GetUIChild<RectTransform>(GetPlayerUIKind(), GetPlayerPath(_index));
		}
		return RectPlayer[_index];
	}

	#region 初期化関連
	/// <summary>
	/// Runs the base setup, sizes the Ex arrays and resets them before Start, so Start and every
	/// later handler can index them.
	/// </summary>
	void Awake()
	{
		//共通処理
		base.Init();

		//Ex配列の初期化
		InitEx(EX_INT_LEN, EX_FLOAT_LEN, EX_STR_LEN, EX_IS_LEN);
		// Must follow InitEx, because Init writes into the arrays that InitEx creates.
		Init();
		if(Instance == null)
		{
			Instance = this;
		}
	}

	public string[] ExStr
	{
		get { return exStr; }
	}

	/// <summary>
	/// Zeros every Ex slot, which puts the turn state at 0 (enemy appearance). It then marks the
	/// four skill-ready effect slots empty with -1 and clears the event data.
	/// </summary>
	void Init()
	{
		int i = 0;
		//配列の初期化
		for (i = 0; i < EX_INT_LEN; i++)
		{
			exData[i] = 0;
		}
		for (i = 0; i < EX_FLOAT_LEN; i++)
		{
			exDataf[i] = 0;
		}
		for (i = 0; i < EX_IS_LEN; i++)
		{
			isEx[i] = false;
		}

		//初期化状態に
		exData[I_TURN_STATE] = 0;
		exData[I_SKILL_READY_EFF_0] = -1;
		exData[I_SKILL_READY_EFF_1] = -1;
		exData[I_SKILL_READY_EFF_2] = -1;
		exData[I_SKILL_READY_EFF_3] = -1;

		BattleEventDataInit();
	}

	/// <summary>
	/// The order matters. Battle data is reset before the images and HP widgets read it, talk and
	/// event data load next, and FlashImageInit must come after the player and enemy images exist,
	/// because it collects their Image components.
	/// </summary>
	void Start()
	{
		base.Start();

		dt.SetAllBattleDataInit();

		//プレイヤーの画像設定
		SetPlayerImage();
		//敵の画像設定
		SetEnemyImage();

		//会話データの設定
		SetTalkData();

		SetBattleEventData();

		// Starts the enemy at entry 0 of its action table.
		exData[I_EN_AC_COUNT] = 0;

		SetUIInit();

		FlashImageInit();

		// Puts hardware-key focus on the battle command group.
		hardKey.SetGroup(eHardKeyButtonKind.Battle_Command, 0, false, true, true);
	}

	/// <summary>
	/// Rebuilds the HP displays: it runs SetAllBattleDataInit again, sets the background, and
	/// writes the current HP, max HP and bars for both sides.
	/// </summary>
	void SetUIInit()
	{
		dt.SetAllBattleDataInit();
		//背景画像の設定
		SetBackGround();
		//位置調整用ベクトル
		Vector2 _v = Vector2.zero;

		//My HP
		SetPlayerHPImage();

		//Enemy HP
		bool _flag = ui.IsUIActive(eUIKind.Canvas_Battle_EnemyState);
		// The enemy state canvas is activated only for the update and then returned to its
		// previous state, so a hidden canvas stays hidden until EnemyAppear shows it.
		if (!_flag)
		{
			ui.SetUIActive(eUIKind.Canvas_Battle_EnemyState, true);
		}
		// btAB[side][0] is the current HP and btAB[side][1] the max HP, as the gauge code reads
		// them.
		CreateHPNumber(1, false, dt.btAB[1][0]);
		CreateHPNumber(1, true, dt.btAB[1][1]);
		SetHPImage(1);
		SetHPDamageImage(1, 0);
		if (!_flag)
		{
			ui.SetUIActive(eUIKind.Canvas_Battle_EnemyState, false);
		}
	}
	/// <summary>
	/// 背景を設定
	/// </summary>
	void SetBackGround()
	{
		// The sprite is chosen from the battle background list by dt.TableBG.
		Image _bg = ui.GetUIChild<Image>(eUIKind.Canvas_Battle_BackGround, "BackImage");
		_bg.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.BattleBgSprite[dt.TableBG];

	}
	/// <summary>
	/// 表示しているプレイヤー全員の画像を変更する
	/// </summary>
	void SetPlayerImage()
	{
		OriginalTexture textureMg = SingletonMonoBehaviour<OriginalTexture>.Instance;

		// The slots run 1 to 4 but index as i - 1; a slot with no party sprite has its portrait
		// hidden.
		for (int i = 1; i <= 4; i++)
		{
			if (textureMg.PartySprite[i - 1] != null)
			{
				ui.GetUIChild<Image>(GetPlayerUIKind(), GetPlayerPath(i-1)).sprite = textureMg.PartySprite[i - 1];
			}
			else
			{
				ui.GetUIChild<Image>(GetPlayerUIKind(), GetPlayerPath(i - 1)).gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Uses the same temporary activation as the enemy side. This method is also called after
	/// revival to redraw the restored HP.
	/// </summary>
	void SetPlayerHPImage()
	{
		bool _isActive = ui.IsUIActive(eUIKind.Canvas_Battle_PlayerState);
		if (!_isActive)
		{
			ui.SetUIActive(eUIKind.Canvas_Battle_PlayerState, true);
		}
		CreateHPNumber(0,false,dt.btAB[0][0]);
		CreateHPNumber(0, true, dt.btAB[0][1]);
		SetHPImage(0);
		SetHPDamageImage(0, 0);
		if (!_isActive)
		{
			ui.SetUIActive(eUIKind.Canvas_Battle_PlayerState,false);
		}
	}
	/// <summary>
	/// 敵の画像を設定する
	/// </summary>
	void SetEnemyImage()
	{
		// The enemy canvas is switched on to build one image per entry of dt.TableEnemyID and
		// switched off again; EnemyAppear later shows it and fades it in.
		ui.SetUIActive(UserUI.eUIKind.Canvas_Battle_Enemy, true);
		EnemyCreator enemyCreator = ui.GetUI<EnemyCreator>(eUIKind.Canvas_Battle_Enemy);
		int enemyCount = dt.TableEnemyID.Length;
		enemyCreator.CreateEnemyCount(enemyCount);
		// TableScale is a percentage: 150 gives a scale of 1.5.
		float scale = dt.TableScale / 100f;
		for (int i = 0; i < enemyCount; i++)
		{
			enemyCreator.CreateEnemyImage(dt.TableEnemyID[i], scale);
		}

		ui.SetUIActive(UserUI.eUIKind.Canvas_Battle_Enemy, false);


	}
	/// <summary>
	/// 会話データの設定
	/// </summary>
	void SetTalkData()
	{
		//パーティメンバー数取得
		int _partyLength = dt.BattlePartyLength;
		//遭遇敵数取得
		int _enemyLength = dt.TableEnemyID.Length;

		//会話データを保持する二次元配列の作成
		CreateTalkData(_partyLength, _enemyLength);

		//味方側のデータを格納
		for (int i = 0; i < _partyLength; i++)
		{
			// Rows are filled through the public SetTalkData(type, evt), which stores them under
			// TalkEventID. The party loop passes character ids and the enemy loop enemy ids, each
			// with the event name from column 1 of its string table.
			int _id = dt.dataParty[i];
			GetTalkEventData(_id, "ev_talk_p", dt.charStr[_id,1]);
		}

		//敵側のデータを格納
		for (int i = 0; i < _enemyLength; i++)
		{
			int _id = dt.TableEnemyID[i];
			GetTalkEventData(_id, "ev_talk_e", dt.enemyStr[_id,1]);
		}

	}

	/// <summary>
	/// Resets the battle event manager, loads this battle's event file and runs it. The
	/// IsCheckEvent calls in the turn chains later query the manager by timing.
	/// </summary>
	void SetBattleEventData()
	{
		BattleEventerManager evManager = SingletonMonoBehaviour<BattleEventerManager>.Instance;
		evManager.Init();
		//戦闘イベントファイルのセット
		SetEventer(dt.TableFileName, dt.TableEvName);
		IsPlayAllEvent();
	}

	/// <summary>
	/// BGM playback starts two seconds after this hook runs.
	/// </summary>
	protected override void OnSceneChangeAfterChild()
	{
		StartCoroutine(BgmPlayLoadWait(2.0f));
	}

	/// <summary>
	/// Waits _wait seconds, then waits until the BGM named by dt.TableBGM is present in the audio
	/// dictionary before playing it.
	/// </summary>
	IEnumerator BgmPlayLoadWait(float _wait)
	{
		float m_endTime = Time.time + _wait;
		while (m_endTime > Time.time)
		{
			yield return null;
		}

		//BGMの再生
		AudioManager m_audio = SingletonMonoBehaviour<AudioManager>.Instance;

		//再生
		string m_bgmName = ((AUDIO.eBgmName)dt.TableBGM).GetName();
		//鳴らせない可能性があるためチェックする
		while(!m_audio.BgmDic.ContainsKey(m_bgmName))
		{
			yield return null;
		}
		m_audio.PlayBgm(m_bgmName, -1f, -1f);
	}

	#endregion

	//---------------------------------------------------主クラス--------------------------------------------------

	void Update()
	{
		// Always true, so the XOR below flips the auto-battle flag on each press.
		bool _isUpdateButton = true;

		// Play time keeps counting even on frames that return early below.
		dt.UpdatePlayTime();

		// Each early return below stops the battle steps for this frame. A scene change, a pending
		// scene switch, debug processing, a screen capture, the base-class pre-update and running
		// events all take priority over the state machine.
		if(IsSceneChange())
		{
			return;
		}

		// Once a flag asks for the field, the title or a reload, this check returns true on every
		// frame from then on.
		if(IsCheckSceneChange())
		{
			return;
		}

		OnSceneChangeAfter();

		// Runs before the debug and capture checks, so a hit flash still finishes while those
		// pause the battle.
		FlashImageProc();

		if (debug.IsCheckDebugProc())
		{
			return;
		}

		SingletonMonoBehaviour<CaptureManager>.Instance.ProcCapture();
		if (SingletonMonoBehaviour<CaptureManager>.Instance.IsCheckCapture())
		{
			return;
		}

		if (!UpdateBefore())
		{
			return;
		}

		if (IsPlayAllEventNowPlaying())
		{
			return;
		}

		// The auto toggle accepts the auto button or the R key only after InputCommand has run
		// once and set IS_CAN_INPUT_AUTO.
		if(isEx[IS_CAN_INPUT_AUTO])
		{
			if(ui.IsButtonEventUnique(UserUI.eButtonUniquType.Battle_Auto, false, true) || hardKey.GetInputKey(eHardKeyKind.R, eHardKeyInput.Down, true, -1))
			{
				SetAutoButton(isEx[IS_AUTO_BATTLE] ^ _isUpdateButton);
			}
		}

		// The state machine waits while hardware-key focus is being moved.
		if (hardKey.IsGroupSetWaiting())
		{
			return;
		}

		

#region Turn処理
		// A handler that returns true waits for the next frame and breaks out of the loop.
		// Returning false means it has moved exData[I_TURN_STATE] on, so the loop dispatches the
		// new state in the same frame. A handler that returned false without changing the state
		// would be dispatched again at once.
		while (true)
		{
			// The state numbers are not sequential, and the case labels show which handler each
			// value runs. A value with no case falls through to the break and does nothing.
			switch (exData[I_TURN_STATE])
			{
				// 0 and 32 run first: the enemy fade-in, then the UI slide-in. State 1 shows the
				// enemy-appear comment.
				case 0: if (!EnemyAppear()) continue; break;	//敵の出現
				case 32: if (!ShowBattleUIWindowIn()) continue; break;	//UIの登場
				case 1: if (!EnemyAppearComment()) continue; break;	//敵の出現文

				// 5 waits for a command; 33 and 34 handle the tap-wait variant.
				case 5: if (!InputCommand()) continue; break;	//コマンド入力
				case 33: if (!CommandTapWait()) continue; break;	//コマンドのタップ待ち
				case 34: if (!CommandTapWaitEnd()) continue; break;	//コマンドのタップ待ち解除

				// 35 to 38 play out one action: attacker talk, then effects and damage, then
				// defender talk, then the enemy counter comment. The acting side comes from
				// exData[I_PLAYER_KIND], which SettingTalkData sets.
				case 35: if (!OnTalkOffense(exData[I_PLAYER_KIND])) continue; break;	//攻撃側の会話
				case 36: if (!OnBattleEffect(exData[I_PLAYER_KIND])) continue; break;	//演出の設定
				case 37: if (!OnTalkDefense(exData[I_PLAYER_KIND])) continue; break;	//防御側の会話
				case 38: if (!EnemyAttackComment()) continue; break;	//敵の反撃コメント

				// 9 and 10 are the enemy turn; 11 starts the next player turn.
				case 9: if (!EnemyTurnStart()) continue; break;	//敵のターン開始
				case 10: if (!EnemyAction()) continue; break;	//敵のアクション


				case 11: if (!PlayerTurnStart()) continue; break;	//プレイヤーのアクション

				// 16 to 19 are the win and lose sequences.
				case 16: if (!OnWinEnemyHide()) continue; break;	//勝利時の敵の表示消去
				case 17: if (!OnWinWindowShow()) continue; break;	//勝利時のウインドウ表示
				case 18: if (!OnLoseWindowShow()) continue; break;	//敗北時のウインドウ表示
				case 19: if (!OnLoseInput()) continue; break;	//敗北時の入力
				
				// 20 to 22 ask whether to escape and then show the result.
				case 20: if (!CheckEscape()) continue; break;	//逃亡時の確認
				case 21: if (!OnEscapeSuccess()) continue; break;	//逃亡成功時
				case 22: if (!OnEscapeFailure()) continue; break;	//逃亡失敗時

				// 23 and 24 open and run the item list; 27 and 28 do the same for skills.
				case 23: if(!SetItem()) continue; break;	//アイテム
				case 24: if (!SelectItem()) continue; break;	//アイテム表示

				case 27: if (!SetSkill()) continue; break;	//スキル
				case 28: if (!SelectSkill()) continue; break;	//スキル表示

				// 31 resumes the normal turn chain after an event talk.
				case 31: if (!OnPrevEvent()) continue; break;	//会話用の事前アクション
			}
			break;
		}
#endregion

		// While enabled, refreshes the debug stat panel every 30 frames.
		if (debug.IsDebugViewState)
		{
			DebugStateView();
		}
	}

	#region 時間待ち関連
	/// <summary>
	/// ターン変更の時間を設定する
	/// </summary>
	void SetChangeTurnTimeWait(int _turn, float _time, bool _isUseWait = false)
	{
		// Sets the next state; the delay counts down in CheckTurnTimeWait from its next call.
		exData[I_TURN_STATE] = _turn;
		// The time is normally scaled by the debug wait rate: 0.5 s at rate 2 waits 1.0 s.
		exDataf[F_RUN_INIT_WAIT_TIME] = _time * debug.DebugBattleWaitRate;
		// With _isUseWait the raw time replaces the scaled one; only the escape success call
		// passes true.
		if (_isUseWait)
		{
			exDataf[F_RUN_INIT_WAIT_TIME] = _time;
		}
		// Clearing IS_RUN_INIT re-arms CheckTurnTimeWait, so the new state gets exactly one ready
		// frame.
		isEx[IS_RUN_INIT] = false;
	}
	/// <summary>
	/// ターンチェンジの何ターン目チェックとwaitの更新を同時に行う関数
	/// </summary>
	/// <returns>
	/// 0:waitの中
	/// 1:何かしらの状態
	/// 2:wait終了かつ設定もされた
	/// </returns>
	int CheckTurnTimeWait()
	{
		//開始時に条件処理に入り、各ステートを呼ぶ
		if (!isEx[IS_RUN_INIT])
		{
			//もし待機中なら実行しない
			exDataf[F_RUN_INIT_WAIT_TIME] -= Time.deltaTime;
			// The time drops only inside this method, so the countdown runs only while the caller
			// keeps calling. Example: a 0.3 s wait at 60 fps returns 0 for about 18 calls.
			if (exDataf[F_RUN_INIT_WAIT_TIME] > 0)
			{
				return 0;
			}

			// Setting the flag here means 2 is returned on exactly one call; later calls return 1
			// until SetChangeTurnTimeWait clears the flag again.
			isEx[IS_RUN_INIT] = true;

			// Handlers treat 2 as the state's first ready frame and do their one-time setup on it.
			return 2;
		}
		return 1;
	}
	#endregion

	#region エフェクト関連
	/// <summary>
	/// 戦闘画面に突入する前に、仮のエフェクトを読み込んでおく
	/// </summary>
	public void EffectBeforeLoad()
	{
		EffectManager effMg = SingletonMonoBehaviour<EffectManager>.Instance;

		List<int> effectList = new List<int>();
		int viewNum = -1;
		effectList.Add(8);
		// Effect 8 is the same effect that InputCommand creates as the skill-ready marker on each
		// party slot.
		viewNum = effMg.CreateEffectDataList(/*_id*/8, /*_pos*/Vector2.zero, /*_flipX*/false, /*_atkCnt*/0, /*_cnt*/0, /*_mn*/2, /*_chViewList*/true, /*_chAtCount*/false);
		effMg.RequestDestoryIndex(viewNum, 2);	//プレハブ以外消去
	}
	#endregion
	/// <summary>
	/// シーン遷移に分岐があるシーンを遷移させるか
	/// </summary>
	bool IsCheckSceneChange()
	{
		// Picks the target from the flags, field first, then title, then reload. When none is set
		// it returns false and Update carries on.
		bool _isCheck = false;

		if (isEx[IS_CHANGE_FIELD])
		{
			_isCheck = true;
			exData[I_CHANGE_SCENE_KIND] = 2;
		}
		else if (isEx[IS_CHANGE_TITLE])
		{
			_isCheck = true;
			exData[I_CHANGE_SCENE_KIND] = 3;
		}
		else if (isEx[IS_RELOAD_SCENE])
		{
			_isCheck = true;
			exData[I_CHANGE_SCENE_KIND] = 0;
		}

		if (!_isCheck)
		{
			return false;
		}

		// IS_LOADING is set on the first pass, so the loading screen starts once and later frames
		// only keep Update halted.
		if (isEx[IS_LOADING])
		{
			return true;
		}

		float _waitTime = -1;
		bool m_isViewLoadBar = false;
		// The field and the title stop the BGM, only the title shows a load bar, and a reload
		// deletes the event runners first.
		switch (exData[I_CHANGE_SCENE_KIND])
		{
			case 2:	//フィールド

				// BGM停止
				SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();

				break;
			case 3:	//タイトル
				m_isViewLoadBar = true;

				// BGM停止
				SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
				break;
			case 0:	//リロード
				AllDeleteEventer();
				break;
		}

		isEx[IS_LOADING] = true;
		// Disabling the UI event system blocks button input during the change.
		ui.EventSystemDisable();

		// ロード画面起動
		if (_waitTime < 0.0f)
		{
			// _waitTime is still -1 here, so this branch runs and starts the loading manager at
			// once, with ChangeScene as its action.
			var m_loadMng = SingletonMonoBehaviour<LoadingManager>.Instance;
			m_loadMng.InitAction(m_isViewLoadBar, false);
			m_loadMng.SetAction(ChangeScene, 1);
			m_loadMng.LoadStart(-1, -1);
		}
		else
		{
			StartCoroutine(Util.DelayMethodTime(_waitTime,
				() =>
			{
				var m_loadMng = SingletonMonoBehaviour<LoadingManager>.Instance;
				m_loadMng.InitAction(m_isViewLoadBar, false);
				m_loadMng.SetAction(ChangeScene, 1);
				m_loadMng.LoadStart(-1, -1);

				return;
			}, true));
		}

		return true;
	}
	/// <summary>
	/// Runs under the loading manager. It loads the target scene asynchronously and waits until the
	/// scene object is registered. It then hands data over to that scene, closes the result canvas
	/// and clears the scene-change flag.
	/// </summary>
	IEnumerator<float> ChangeScene()
	{
		hardKey.InitGroup();
		// The flag stays true until the end of this coroutine.
		SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = true;

		int m_kind = exData[I_CHANGE_SCENE_KIND];

		//指定シーンへ移動
		eSceneName _sceneName = eSceneName.BattleScene;
		switch (m_kind)
		{
			case 2: _sceneName = eSceneName.FieldScene; break;
			case 3:	_sceneName = eSceneName.TitleScene;	break;
			case 0:	_sceneName = eSceneName.BattleScene; break;
		}

		//非同期でシーンチェンジ
		var m_scene = SingletonMonoBehaviour<SceneChangeManager>.Instance.ChangeSceneAsync_2(_sceneName);
		// Forwards each progress value from the asynchronous load to the loading manager.
		while (m_scene.MoveNext())
		{
			yield return m_scene.Current;
		}

		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

		//シーン移動完了まで待つ
		while (!IsCheckSceneChangeEnd(m_kind))
		{
			// Yields -1f while the target scene is not yet registered with SceneManager.
			yield return -1f;
		}

		// 共通フェードの解除
		SingletonMonoBehaviour<EffectManager>.Instance.DataClear(2);

		bool m_isFadeOutSkip = false;
		switch (m_kind)
		{
			case 2:	//フィールドへ移動
				SingletonMonoBehaviour<OriginalTexture>.Instance.DeleteImageData(3);
				FieldScene _fl = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
				// The party's current battle HP is copied into dataUser[3] before the field scene
				// takes its held data.
				dt.dataUser[3] = dt.btAB[0][0];
				_fl.HoldDataAllPrev(0);
				break;
			case 3:	//タイトルへ移動
				SingletonMonoBehaviour<OriginalTexture>.Instance.DeleteImageData(3);
				TitleScene _tl = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
				// Going to the title saves the game data, clears the held scene data and skips
				// BattleAfterFadeOut.
				dt.SaveGameData(false, 1, 12);
				SingletonMonoBehaviour<SceneChangeDataHold>.Instance.AllDataClear();
				_tl.LoadAfterInitSetting(true);
				m_isFadeOutSkip = true;
				SingletonMonoBehaviour<CaptureManager>.Instance.SetActive(false);
				break;
			case 0: break;
		}

		// The result canvas is closed for every target, including a reload.
		ui.GetUI<ResultUIController>(eUIKind.Canvas_Battle_Result).EndSetting();
		ui.SetUIActive(eUIKind.Canvas_Battle_Result, false);

		//シーンチェンジ終了
		SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = false;

		if (!m_isFadeOutSkip)
		{
			BattleAfterFadeOut();
		}
	}

	/// <summary>
	/// Returns true once SceneManager holds a scene of the target kind; an unknown kind never
	/// finishes.
	/// </summary>
	bool IsCheckSceneChangeEnd(int _kind)
	{
		switch (_kind)
		{
			case 2:
				return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field) != null;
			case 3:
				return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title) != null;
			case 0:
				return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle) != null;
			default:
				return false;
		}
	}

	void BattleAfterFadeOut()
	{
		SceneChangeDataHold holdData = SingletonMonoBehaviour<SceneChangeDataHold>.Instance;
		// Fades out unless the held data asked for the post-battle fade-in, and clears that
		// request either way.
		if (!holdData.IsBattleAfterFadeIn)
		{
			Evt.FadeOut(0.1f);
		}
		holdData.IsBattleAfterFadeIn = false;
	}
	#region ゲージ設定関連
	/// <summary>
	/// 数字を生成してHPUIのみに配置
	/// </summary>
	/// <param name="_type"></param>
	/// <param name="_isMax"></param>
	/// <param name="_number"></param>
	public void CreateHPNumber(int _type,bool _isMax, int _number)
	{
		// _type 0 is the party and any other value the enemy; _isMax picks the max HP number
		// instead of the current one.
		if (_isMax)
		{
			if (_type == 0)
			{
				PlayerMaxHpCtrl.SetNumber(this, _number);
			}
			else
			{
				EnemyMaxHpCtrl.SetNumber(this, _number);
			}
		}
		else
		{
			if (_type == 0)
			{
				PlayerNowHpCtrl.SetNumber(this, _number);
			}
			else
			{
				EnemyNowHpCtrl.SetNumber(this, _number);
			}
		}
	}
	/// <summary>
	/// body自身のhpで割合を出した時のゲージを得る
	/// </summary>
	/// <param name="_type"></param>
	public void SetHPImage(int _type)
	{
		//現在のHPから割合を算出し、バーの横サイズに代入する
		float _hpRate = dt.GetHPRate(_type);
		// Keeps the bar's height and changes only its width.
		Vector2 _imageSize = GetHPImage(_type).rectTransform.sizeDelta;
		// Example: a 300-wide bar at rate 0.4 gets width 120. At rate 0.005 it gets 1.5, which the
		// next check raises to HPGaugeMinWidth.
		_imageSize.x = GetHPImageSize(_type).x * _hpRate;
		if (_imageSize.x > 0 && _imageSize.x < HPGaugeMinWidth)
		{
			_imageSize.x = HPGaugeMinWidth;	//0以上、HPGaugeMinWidth未満だったらHPGaugeMinWidthを入れる
		}
		GetHPImage(_type).rectTransform.sizeDelta = _imageSize;
	}

	/// <summary>
	/// 与えた値で割合を出した時のゲージを得る
	/// </summary>
	/// <param name="_type"></param>
	/// <param name="_value"></param>
	public void SetHPImage(int _type,int _value)
	{
		//現在のHPから割合を算出し、バーの横サイズに代入する
		float _hpRate = dt.GetHPRate(_type,_value);
		// Works like the other overload, but the rate comes from _value instead of the current HP.
		// UpdateHitPointUI uses this to grow the bar step by step during healing.
		Vector2 _imageSize = GetHPImage(_type).rectTransform.sizeDelta;
		_imageSize.x = GetHPImageSize(_type).x * _hpRate;
		if(_imageSize.x > 0 && _imageSize.x < HPGaugeMinWidth)
		{
			_imageSize.x = HPGaugeMinWidth;	//0以上、HPGaugeMinWidth未満だったらHPGaugeMinWidthを入れる
		}
		GetHPImage(_type).rectTransform.sizeDelta = _imageSize;
	}

	/// <summary>
	/// HPの損傷割合をだして、ゲージを更新する
	/// </summary>
	/// <param name="_type"></param>
	void SetHPDamageImage(int _type,float _value = 0)
	{
		// _value is an absolute width, not a rate; callers compute it from the full bar width.
		Vector2 _imageSize = GetHPDamageImage(_type).rectTransform.sizeDelta;
		_imageSize.x = _value;
		GetHPDamageImage(_type).rectTransform.sizeDelta = _imageSize;
	}

	/// <summary>
	/// 指定したものを取得出来る様に条件分岐させる
	/// </summary>
	/// <param name="_type"></param>
	/// <returns></returns>
	Image GetHPImage(int _type)
	{
		//int _type = 0 Playerのやつ
		//int _type = 1 Enemyのやつ
		if (_type == 0)
		{
			// 0 selects the party and any other value the enemy; GetHPDamageImage and
			// GetHPImageSize follow the same rule.
			return PlayerHpImage;
		}
		return EnemyHpImage;
	}

	Image GetHPDamageImage(int _type)
	{
		if (_type == 0)
		{
			return PlayerHpDamageImage;
		}
		return EnemyHpDamageImage;
	}

	Vector2 GetHPImageSize(int _type)
	{
		if (_type == 0)
		{
			return PlayerHpImageSize;
		}
		return EnemyHpImageSize;
	}
	#endregion

	/// <summary>
	/// プレイヤーのCanvasを変える
	/// </summary>
	/// <returns></returns>
	void ChangePlayerCanvas(float _y)
	{
		// Runs only once; later calls return at once.
		if(isEx[IS_CHANGE_PLAYER_PARENT])
		{
			return;
		}

		// Set before the move, so GetPlayerUIKind and GetPlayerPath already point at the new
		// parent.
		isEx[IS_CHANGE_PLAYER_PARENT] = true;

		//親となるトランスフォーム
		Transform _parent = ui.GetUI<Transform>(eUIKind.CanvasBattlePlayer_Front);

		for(int i = 0; i < 4; i++)
		{
			// Found by the old path, because the getters already point at the new canvas.
			Transform _players = ui.GetUIChild<Transform>(eUIKind.Canvas_Battle_Player, "Group1/Player" + (i + 1));
			// With worldPositionStays false the anchored position is kept, and then raised by _y.
			_players.SetParent(_parent,false);
			((RectTransform)_players).anchoredPosition += new Vector2(0, _y);
		}
	}

	/// <summary>
	/// プレイヤーのUI種別を返す
	/// </summary>
	/// <returns></returns>
	UserUI.eUIKind GetPlayerUIKind()
	{
		if (isEx[IS_CHANGE_PLAYER_PARENT])
		{
			return eUIKind.CanvasBattlePlayer_Front;
		}
		return eUIKind.Canvas_Battle_Player;
	}

	/// <summary>
	/// プレイヤーのUIパスを返す
	/// </summary>
	/// <returns></returns>
	string GetPlayerPath(int _index)
	{
		if (isEx[IS_CHANGE_PLAYER_PARENT])
		{
			return "Player" + (_index + 1);
		}
		return "Group1/Player" + (_index + 1);
	}

	/// <summary>
	/// 入力ボタンの有効・無効を更新する
	/// </summary>
	/// <param name="_isActive"></param>
	void SetInputButtonActive(bool _isActive)
	{
		// Covers the attack, guard, item and escape buttons, the hero button and the four player
		// portraits.
		ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command,"Group1/AttackButton").interactable = _isActive;
		ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command, "Group1/GuardButton").interactable = _isActive;
		ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command, "Group2/ItemButton").interactable = _isActive;
		ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command, "Group2/EscapeButton").interactable = _isActive;
		// While a hero boost is active the hero button is left alone, so it stays disabled after
		// use.
		if(!isEx[IS_HERO_ON])
		{
			HeroPointButton.interactable = _isActive;
		}

		// The portraits must be looked up through GetPlayerUIKind and GetPlayerPath, because they
		// change canvas once ChangePlayerCanvas runs.
		for(int i = 0;i < 4;i++)
		{
			ui.GetUIChild<Button>(GetPlayerUIKind(), GetPlayerPath(i)).interactable = _isActive;
		}
	}
	#region ゲージ位置関連

	/// <summary>
	/// ゲージの上にベクトルを足していき、指定できる箇所を返す
	/// </summary>
	/// <param name="_anchorY"></param>
	/// <returns></returns>
	Vector2 GetPlayerGaugePosition(float _anchorY)
	{
		// Converts a point on the party HP bar from the 1334 x 750 reference layout to screen
		// pixels; _anchorY 1 means the top edge of BarBack.
		RectTransform _transform;

		//親となるトランスフォーム
		_transform = ui.GetUIChild<RectTransform>(eUIKind.Canvas_Battle_PlayerState, "Group1/BarBack");
		//親となるベクトルを取得
		Vector2 _vector2 = _transform.anchoredPosition;
		_vector2.y += _transform.sizeDelta.y * _anchorY;	//HPバー上

		//座標値から割合化
		float x = (1334.0f / 2 + _vector2.x) / 1334.0f;
		// Example on a 1920-wide screen: x -200 gives (667 - 200) / 1334 = 0.35, so 672 pixels. y
		// is divided by 750 with no half-height offset, unlike GetEnemyUIntPosition.
		float y = _vector2.y / 750.0f;
		//割合座標化
		_vector2.x = UnityEngine.Screen.width * x;
		_vector2.y = UnityEngine.Screen.height * y;

		return _vector2;
	}

	/// <summary>
	/// ゲージの中心位置を返す
	/// </summary>
	/// <param name="_anchorY"></param>
	/// <returns></returns>
	Vector2 GetPlayetGaugePosition_Center(float _anchorY)
	{
		// Returns the centre of the party HP bar in reference units measured from the screen
		// centre. This is the space in which number creation uses Vector2.zero for the enemy side.
		RectTransform _transform;

		//親となるトランスフォーム
		_transform = ui.GetUIChild<RectTransform>(eUIKind.Canvas_Battle_PlayerState, "Group1/BarBack");
		//親となるベクトルを取得
		Vector2 _vector2 = _transform.anchoredPosition;
		// The bar's world position goes through the canvas camera to screen space, then through
		// Camera.main to viewport space, 0 to 1 on each axis.
		Vector2 center = RectTransformUtility.WorldToScreenPoint(ui.GetUI<Canvas>(eUIKind.Canvas_Battle_PlayerState).worldCamera, _transform.position);
		center = Camera.main.ScreenToViewportPoint(center);
		//座標値から割合化
		float x = center.x - 0.5f;
		float y = center.y - 0.5f;
		//割合座標化
		_vector2.x = 1334.0f * x;
		// Example: viewport (0.5, 0.2) becomes (0, -225).
		_vector2.y = 750.0f * y;

		return _vector2;
	}

	/// <summary>
	/// プレイヤーの戦闘アイコンの位置を返す
	/// </summary>
	/// <param name="_index"></param>
	/// <returns></returns>
	Vector2 GetPlayerUIPosition(int _index)
	{
		//親となるキャンバスを取得
		return Util.ConvertRectToWorldPoint(ui.GetUI<Canvas>(GetPlayerUIKind()), GetRectPlayer(_index));
	}
	#endregion
	#region バトル時処理
	/// <summary>
	/// バーの更新を行う
	/// </summary>
	/// <param name="_type"></param>
	/// <param name="_isInit"></param>
	/// <param name="_PREV_HP"></param>
	/// <returns></returns>
	bool UpdateHitPointUI(int _type, bool _isInit,bool _isDamage, int _PREV_HP = I_PREV_HP, int _TOTAL_DAMAGE = I_TOTAL_DAMAGE, int _DAMAGE_TIME = F_DAMAGE_TIME)
	{
		// The init pass applies the HP change to the game data at once and snapshots the previous
		// HP; later calls only animate the display from that snapshot.
		if (_isInit)
		{
			if (_isDamage)
			{
				if (_type == 0)
				{
					// Debug overrides. Invincibility is checked second, so it wins when both are
					// on.
					if (debug.IsDebugPlayerDeath)
					{
						exData[_TOTAL_DAMAGE] = 99999999;
					}
					if (debug.IsDebugPlayerInvincible)
					{
						exData[_TOTAL_DAMAGE] = 0;
					}
				}
				else
				{
					if (debug.IsDebugEnemyDeath)
					{
						exData[_TOTAL_DAMAGE] = 99999999;
					}
					if (debug.IsDebugEnemyInvincible)
					{
						exData[_TOTAL_DAMAGE] = 0;
					}
				}
			}

			// A hit flash starts only for damage, not for healing.
			if (_isDamage)
			{
				FlashImageSet(_type);
			}
			
			// The order matters: the old HP must be read before UpdateHitPoint changes it.
			exData[_PREV_HP] = dt.btAB[_type][0];
			dt.UpdateHitPoint(_type, exData[_TOTAL_DAMAGE], _isDamage);
			// The stored total is replaced by the HP actually lost or gained, which trims overkill
			// and overheal. Example: 30 damage at 20 HP stores 20.
			exData[_TOTAL_DAMAGE] = Mathf.Abs(exData[_PREV_HP] - dt.btAB[_type][0]);

			if (exData[_TOTAL_DAMAGE] == 0)
			{
				// Nothing changed, so the progress starts at 1 and the call finishes in this same
				// pass.
				exDataf[_DAMAGE_TIME] = 1;
			}
			else
			{
				// For damage, the main bar jumps to the new HP now and the damage bar covers the
				// lost part; the damage bar then shrinks over DamageTime.
				if (_isDamage)
				{
					//HP、HPダメージ画像へ反映
					exDataf[F_PREV_HP_IMAGE_W] = GetHPImage(_type).rectTransform.sizeDelta.x;
					//HPゲージを現在の残量に合わせる
					SetHPImage(_type);
					//ダメージ分を割合に応じた幅でダメージゲージに表示する
					SetHPDamageImage(_type, GetHPImageSize(_type).x * dt.GetHPDamageRate(_type, exData[_TOTAL_DAMAGE]));
				}
				exDataf[_DAMAGE_TIME] = 0f;
			}
		}

		bool _isEnd = false;

		//ダメージが始まっていたら実行
		if (exDataf[_DAMAGE_TIME] < 1)
		{
			//ダメージを少しずつ加算する
			exDataf[_DAMAGE_TIME] += Time.deltaTime / DamageTime;
			// Progress is clamped to 0..1. Example: 30 damage from 100 HP, half a second into 1.5
			// s, gives progress 0.333, so 10 is subtracted and 90 is shown.
			float _hp = Mathf.Clamp(exDataf[_DAMAGE_TIME], 0f, 1f);

			//終わるのに必要な減算値
			int _hpMath = (int)(exData[_TOTAL_DAMAGE] * _hp);
			// At least 1 HP is shown changing, so even a small total moves on the first frame.
			if(_hpMath == 0)
			{
				_hpMath = 1;
			}


			int _hpEnd;
			if (_isDamage)
			{
				//減算
				_hpEnd = exData[_PREV_HP] - _hpMath;
				// The displayed HP never drops below 0 here, nor rises above max in the healing
				// branch.
				if (_hpEnd < 0)
				{
					_hpEnd = 0;
				}

				//ダメージゲージへ反映
				SetHPDamageImage(_type, GetHPImageSize(_type).x
					 * dt.GetHPDamageRate(_type, exData[_TOTAL_DAMAGE])
					 * (1 - _hp));
			}
			else
			{
				//加算
				_hpEnd = exData[_PREV_HP] + _hpMath;
				if (_hpEnd > dt.btAB[_type][1])
				{
					_hpEnd = dt.btAB[_type][1];
				}

				//現在のHPゲージへ反映
				SetHPImage(_type, _hpEnd);
			}

			//数値へ反映
			CreateHPNumber(_type, /*_isMax=*/false, _hpEnd);
		}
		else
		{
			// Progress reached 1 on an earlier call, so this pass snaps the display to the real HP
			// and returns true.
			_isEnd = true;
		}

		// The final snap hides rounding left by the (int) cast during the animation.
		if (_isEnd)
		{
			//終了時に強制更新
			CreateHPNumber(_type, /*_isMax=*/false, dt.btAB[_type][0]);
			if (_isDamage)
			{
				SetHPDamageImage(_type, 0);
			}
			else
			{
				SetHPImage(_type);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// 種類に応じた数字スプライトを返す
	/// </summary>
	/// <param name="_num"></param>
	/// <param name="_kind"></param>
	public Sprite GetNumberSprite(int _num, int _kind)
	{
		// _num must be a valid digit index into the chosen array; an unknown kind returns null.
		switch (_kind)
		{
			case 0: return NormalNumSprite[_num];
			case 1: return HealNumSprite[_num];
			case 2: return CriticalNumSprite[_num];
			case 3: return ElementNumSprite[_num];
			case 4: return MissNumSprite[_num];
			default: return null;
		}
	}

	/// <summary>
	/// コマンドボタンのアクションとキャンセルの移動を開始する
	/// </summary>
	void SetChangeCommandButton()
	{
		// Starts both panel moves; RunChangeCommandButton drives them frame by frame.
		isEx[IS_CMD_CHANGE_AC] = true;
		isEx[IS_CMD_CHANGE_CN] = true;
	}
	/// <summary>
	/// コマンドボタンのアクションとキャンセルを実行する
	/// </summary>
	/// <param name="_isAction"></param>
	bool RunChangeCommandButton(bool _isAction)
	{
		// Returns true only when both panels have stopped. Otherwise it steps each panel that is
		// still moving and returns false.
		if(!isEx[IS_CMD_CHANGE_AC] && !isEx[IS_CMD_CHANGE_CN])
		{
			return true;
		}
		ChangeCommandButtonPosition(0, _isAction);
		ChangeCommandButtonPosition(1, _isAction);
		return false;
	}

	/// <summary>
	/// コマンドボタンの位置調整
	/// </summary>
	/// <returns></returns>
	bool ChangeCommandButtonPosition(int _index,bool _isAction)
	{
		// Slides one command panel along y between 0 and -300 by CommandChangeSpeed per frame.
		// Group1 goes down on action and up on cancel; Group3 goes the opposite way.
		float _x = 0.0f;
		int _dir = 1;
		string _path = string.Empty;
		switch(_index)
		{
			case 0:
				if(!isEx[IS_CMD_CHANGE_AC])
				{
					return true;
				}
				_path = "Group1";
				if (_isAction)
				{
					_dir = -1;
				}
			break;

			case 1:
				if (!isEx[IS_CMD_CHANGE_CN])
				{
					return true;
				}
				_path = "Group3";
				if (!_isAction)
				{
					_dir = -1;
				}
				break;
		}
		

		//コマンドボタン決定
		RectTransform _command = ui.GetUIChild<RectTransform>(eUIKind.Canvas_Battle_Command, _path);

		//停止ポイントの設定
		float _endMin = 0, _endMax = 0, _endStop = 0;
		// Upward moves are done only from below 0; a panel already at or above 0 is left where it
		// is.
		if (_dir == 1)
		{
			//最小値の時のみ処理
			if (_command.anchoredPosition.y < 0)
			{
				_endMin = _command.anchoredPosition.y;
				_endMax = 0;
				_endStop = 0;
			}
			else
			{
				return true;
			}
		}
		else if (_dir == -1)
		{
			//最大値の時のみ処理
			if (_command.anchoredPosition.y > -300)
			{
				// Downward moves are clamped at -300. Example: from 0 at 40 per frame the panel
				// passes -40, -80 ... -280 and is clamped to -300 on the eighth frame.
				_endMin = -300;
				_endMax = _command.anchoredPosition.y;
				_endStop = -300;
			}
			else
			{
				return true;
			}
		}

		//実際に操作する部分
		_x = Mathf.Clamp(_command.anchoredPosition.y + CommandChangeSpeed * _dir, _endMin,_endMax);

		//戻る
		_command.anchoredPosition = new Vector2(_command.anchoredPosition.x, _x);

		// Within 0.1 of the stop point the panel's flag is cleared.
		if (Mathf.Abs(_endStop - _x) < 0.1f)
		{
			switch (_index)
			{
				case 0: isEx[IS_CMD_CHANGE_AC] = false; break;
				case 1: isEx[IS_CMD_CHANGE_CN] = false; break;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// 敵の画像にベクトルを足していき、指定できる箇所を返す
	/// </summary>
	Vector2 GetEnemyUIntPosition(int m_index, float _anchorX, float _anchorY)
	{
		//親となるトランスフォーム
		RectTransform _parent = ui.GetUI<RectTransform>(eUIKind.Canvas_Battle_Enemy);
		//親となるベクトルを取得
		Vector2 _vector2 = _parent.anchoredPosition;
		//選択している対象のトランスフォーム取得
		RectTransform _target = (RectTransform)_parent.Find(m_index.ToString());
		//選択している対象のベクトルを取得
		_vector2 += _target.anchoredPosition;
		// _anchorX and _anchorY are fractions of the enemy image size added to its anchored
		// position; 0.5 on y moves the point up half the image height.
		_vector2.x += _target.sizeDelta.x * _anchorX;	//対象のX横軸
		_vector2.y += _target.sizeDelta.y * _anchorY;           //対象のY縦軸

		//座標値から割合化
		float x = (1334.0f / 2 + _vector2.x) / 1334.0f;
		// Both axes are offset by half the reference size, so (0, 0) is the screen centre: x 0 on
		// a 1920-wide screen gives 960.
		float y = (750.0f / 2 + _vector2.y) / 750.0f;
		//割合座標化
		_vector2.x = UnityEngine.Screen.width * x;
		_vector2.y = UnityEngine.Screen.height * y;
		return _vector2;
	}
	/// <summary>
	/// コマンドボタンの位置調整
	/// </summary>
	/// <returns></returns>
	bool MoveCommandButtonPosition(bool _isAction)
	{
		// Slides Group1 on y and Group2 and Group4 on x by WindowInSpeed per frame. The targets
		// are 0 when showing, and -400, +400 and -400 when hiding.
		if(!isEx[IS_TURN_END_CMD_MOVE])
		{
			return true;
		}
		RectTransform _command;
		UserUI.eUIKind _kind = eUIKind.Canvas_Battle_EnemyState;
		float _x = 0.0f;
		float _goto = 0.0f;
		float dir = WindowInSpeed;
		// Completion is judged from _x after the last group, Group4, so the flag drops when Group4
		// reaches its target.
		for (int i = 0; i < 3; i++)
		{
			switch (i)
			{
				case 0:
					_kind = eUIKind.Canvas_Battle_Command;
					if (!_isAction)
					{
						_goto = 0;
					}
					else
					{
						_goto = -(300.0f + 100.0f);	//ずらす値+初期位置の値
					}
				break;

				case 1:
					_kind = eUIKind.Canvas_Battle_Command;
					if (!_isAction)
					{
						_goto = 0;
					}
					else
					{
						_goto = (300.0f + 100.0f);	//ずらす値+初期位置の値
					}
					break;
				case 2:
					_kind = eUIKind.Canvas_Battle_Command;
					if (!_isAction)
					{
						_goto = 0;
					}
					else
					{
						_goto = -(300.0f + 100.0f); //ずらす値+初期位置の値
					}
					break;
			}

			if (i == 0)
			{
				//コマンドボタン決定
				_command = ui.GetUIChild<RectTransform>(_kind, "Group1");
				if (_command.anchoredPosition.y > _goto)
				{
					_x = Mathf.Clamp(_command.anchoredPosition.y - dir, _goto, _command.anchoredPosition.y);
				}
				else if (_command.anchoredPosition.y < _goto)
				{
					_x = Mathf.Clamp(_command.anchoredPosition.y + dir, _command.anchoredPosition.y, _goto);
				}

				//戻る
				_command.anchoredPosition = new Vector2(_command.anchoredPosition.x, _x);
			}
			else if (i == 1)
			{
				_command = ui.GetUIChild<RectTransform>(_kind, "Group2");
				if (_command.anchoredPosition.x > _goto)
				{
					_x = Mathf.Clamp(_command.anchoredPosition.x - dir, _goto, _command.anchoredPosition.x);
				}
				else if (_command.anchoredPosition.x < _goto)
				{
					_x = Mathf.Clamp(_command.anchoredPosition.x + dir, _command.anchoredPosition.x, _goto);
				}
				//戻る
				_command.anchoredPosition = new Vector2(_x, _command.anchoredPosition.y);
			}
			else if (i == 2)
			{
				_command = ui.GetUIChild<RectTransform>(_kind, "Group4");
				if (_command.anchoredPosition.x > _goto)
				{
					_x = Mathf.Clamp(_command.anchoredPosition.x - dir, _goto, _command.anchoredPosition.x);
				}
				else if (_command.anchoredPosition.x < _goto)
				{
					_x = Mathf.Clamp(_command.anchoredPosition.x + dir, _command.anchoredPosition.x, _goto);
				}
				//戻る
				_command.anchoredPosition = new Vector2(_x, _command.anchoredPosition.y);
			}
		}

		if (_x == _goto)
		{
			isEx[IS_TURN_END_CMD_MOVE] = false;
			return true;
		}
		
		return false;
	}
	#endregion

	#region 演出まわり
	/// <summary>
	/// コマンドの自動化を切り替え、テキストを切り替える
	/// </summary>
	/// <param name="_isActive"></param>
	void SetAutoButton(bool _isActive)
	{
		// Shows locale text 170 or 169 on the auto button, depending on the new state.
		isEx[IS_AUTO_BATTLE] = _isActive;
		if (isEx[IS_AUTO_BATTLE])
		{
			AutoButtonText.text = LocaleTextNames.GetLocaleText(170);
		}
		else
		{
			AutoButtonText.text = LocaleTextNames.GetLocaleText(169);
		}
	}
	/// <summary>
	/// Requests a MISS number. TalkWaitingSetEffect shows it only when no other number was created
	/// for the action.
	/// </summary>
	public void SetMissShow(int _type)
	{
		isEx[IS_SKILL_MISS] = true;
		exData[I_SKILL_MISS_SIDE] = _type;
	}
	#endregion

	#region バトル画像フラッシュまわり
	/// <summary>
	/// Resets the flash colour to grey 0.5 at full alpha and collects the images that the flash
	/// recolours.
	/// </summary>
	void FlashImageInit()
	{
		// --- 初期化 ---
		FlashImageSetColor(0.5f);
		FlashColor.a = 1;

		// --- 画像取得 ---
		int cnt = 0;
		// The count is the number of filled party slots; portraits are then taken for indices 0 to
		// count - 1.
		for (int i = 0; i < 4; i++)
		{
			if (dt.dataParty[i] == -1)
			{
				// 仲間がいない
				continue;
			}
			cnt++;
		}
		FlashImagePlayer = new Image[cnt];
		for (int i = 0; i < cnt; i++)
		{
			FlashImagePlayer[i] = ui.GetUIChild<Image>(GetPlayerUIKind(), GetPlayerPath(i));
		}

		var trans_e = ui.GetUI<Transform>(UserUI.eUIKind.Canvas_Battle_Enemy);
		// One slot per enemy id, filled in order from the children of the enemy canvas.
		FlashImageEnemy = new Image[dt.TableEnemyID.Length];
		cnt = 0;
		foreach (Transform tran in trans_e)
		{
			FlashImageEnemy[cnt] = tran.gameObject.GetComponent<Image>();
			cnt++;
		}
	}

	/// <summary>
	/// フラッシュ画像を起動開始する
	/// </summary>
	/// <param name="_kind">0:プレイヤー, 1:敵</param>
	void FlashImageSet(int _kind)
	{
		// Restarts the flash for the party (0) or the enemy (1) from time 0.
		isEx[IS_FLASH_IMAGE_PROC] = true;
		exData[I_FLASH_IMAGE_KIND] = _kind;
		exDataf[F_FLASH_IMAGE_TIME] = 0f;
		FlashImageSetColor(0.5f);
	}

	void FlashImageSetColor(float _val)
	{
		FlashColor.r = _val;
		FlashColor.g = _val;
		FlashColor.b = _val;
	}

	Color FlashColor;

	/// <summary>
	/// フラッシュ画像切り替え処理を行う
	/// </summary>
	void FlashImageProc()
	{
		if (!isEx[IS_FLASH_IMAGE_PROC])
		{
			return;
		}

		// Ends once progress passes 0.5, so only the first half of FlashCurve plays; with
		// FlashTime 0.5 that takes about 0.25 s.
		if (exDataf[F_FLASH_IMAGE_TIME] > 0.5f)
		{
			FlashImageEnd();
			return;
		}

		// The curve's output is written to r, g and b, leaving alpha at 1.
		exDataf[F_FLASH_IMAGE_TIME] += Time.deltaTime / FlashTime;
		float _par = Mathf.Clamp(exDataf[F_FLASH_IMAGE_TIME], 0f, 1f);
		FlashImageSetColor(FlashCurve.Evaluate(_par));
		FlashImageProcColor();
	}

	void FlashImageProcColor()
	{
		switch (exData[I_FLASH_IMAGE_KIND])
		{
			case 0:
				for (int i = 0, len = FlashImagePlayer.Length; i < len; i++)
				{
					FlashImagePlayer[i].color = FlashColor;
				}
				break;
			case 1:
				for (int i = 0, len = FlashImageEnemy.Length; i < len; i++)
				{
					FlashImageEnemy[i].color = FlashColor;
				}
				break;
		}
	}

	/// <summary>
	/// フラッシュ画像切り替え処理を終了する
	/// </summary>
	void FlashImageEnd()
	{
		// Resets the side that flashed to grey 0.5.
		if (!isEx[IS_FLASH_IMAGE_PROC])
		{
			return;
		}
		isEx[IS_FLASH_IMAGE_PROC] = false;

		// 画像を戻す
		FlashImageSetColor(0.5f);
		FlashImageProcColor();
	}
	#endregion

	#region　状態異常アイコン
	/// <summary>
	/// Returns the party's state icon area for 0 and the enemy's for any other value.
	/// </summary>
	StateIconCreator GetStateIconCreator(int _type)
	{
		if(_type == 0)
		{
			return ui.GetUIChild<StateIconCreator>(UserUI.eUIKind.Canvas_Battle_PlayerState, "Group1/BarBack/StateArea");
		}
		return ui.GetUIChild<StateIconCreator>(UserUI.eUIKind.Canvas_Battle_EnemyState, "Group1/BarBack/StateArea");
	}

	/// <summary>
	/// Adds an icon and queues the matching status message. Kinds below 19 map to message kind
	/// _kind + 2; kinds from 19 map to 21 + (_kind - 19), plus 5 when _turn is negative. Example:
	/// kind 20 with turn -2 gives 27.
	/// </summary>
	public void AddStateIcon(int _type,int _kind, int _turn)
	{
		//spawnとdeadは処理しない
		if (!IsCheckStateIcon(_kind))
		{
			return;
		}
		GetStateIconCreator(_type).AddState(this, _kind, _turn);

		if (_kind < 19) { AddOnEffWin(_kind + 2, _type); }
		else
		{
			AddOnEffWin(21 + (_kind - 19) + ((_turn < 0) ? 5 : 0), _type);
		}
		
	}

	/// <summary>
	/// Replaces the icon's turn count. A message is queued only when the size of the new count
	/// exceeds the previous count.
	/// </summary>
	public void OverrideStateIcon(int _type, int _kind, int _turn)
	{
		//spawnとdeadは処理しない
		if (!IsCheckStateIcon(_kind))
		{
			return;
		}

		int _prev = GetStateIconCreator(_type).GetStateNowTurn(_kind);
		GetStateIconCreator(_type).OverrideState(this, _kind, _turn);

		// Example: previous 3 and new 3 or -3 queues nothing; previous 2 and new 3 queues a
		// message.
		if (_prev >= Mathf.Abs(_turn)) return;

		if (_kind < 19) { AddOnEffWin(_kind + 2, _type); }
		else
		{
			AddOnEffWin(21 + (_kind - 19) + ((_turn < 0) ? 5 : 0), _type);
		}
	}

	public void RemoveStateIcon(int _type, int _kind)
	{
		//spawnとdeadは処理しない
		if (!IsCheckStateIcon(_kind))
		{
			return;
		}

		// Removes the icon without queuing a message.
		GetStateIconCreator(_type).RemoveState(this, _kind);
	}

	public void UpdateStateIcon(int _type)
	{
		GetStateIconCreator(_type).UpdateState(this);
	}

	public void CancelSkipStateIcon(int _type)
	{
		GetStateIconCreator(_type).CancelSkip();
	}

	/// <summary>
	/// バトル中のステートアイコン挙動確認
	/// </summary>
	bool IsCheckStateIcon(int _kind)
	{
		//状態異常＆バフとして分離させる
		if (_kind >= 17 && _kind < 19)
		{
			// Kinds 17 and 18 never get icons; the add, override and remove methods all return
			// early for them.
			return false;
		}
		return true;
	}

	#endregion
	#region イベント
	/// <summary>
	/// 戦闘イベントのデータを初期化する
	/// </summary>
	public void BattleEventDataInit()
	{
		// Clears the skill request, both talk flags and the six talk queues. It runs in Init, when
		// IsMoveBattleEvent finds no request, and when the flow returns from an event.
		isEx[IS_EV_BT_SK] = false;			//イベントスキルのフラグをoffに
		exData[I_EV_BT_SK_TYPE] = -1;		//イベントスキルのデータ、設定コードを-1に
		exData[I_EV_BT_SK_CHAR_ID] = -1;	//イベントスキルのデータ、設定IDを-1に
		exData[I_EV_BT_SK_ID] = -1;			//イベントスキルのデータ、設定IDを-1に

		isEx[IS_EV_BT_AT_TALK] = false;		//攻撃時の会話のフラグをoffに
		isEx[IS_EV_BT_DF_TALK] = false;		//防御時の会話のフラグをoffに
		EvTalkTextAT.Clear();	//攻撃時の会話のデータ、テキストを初期化
		EvTalkTextDF.Clear();	//防御時の会話のデータ、テキストを初期化
		EvTalkTypeAT.Clear();	//攻撃時の会話のデータ、キャラ/敵を初期化
		EvTalkTypeDF.Clear();	//防御時の会話のデータ、キャラ/敵を初期化
		EvTalkIdAT.Clear();	//攻撃時の会話のデータ、キャラ/敵idを初期化
		EvTalkIdDF.Clear();	//防御時の会話のデータ、キャラ/敵idを初期化
	}
	/// <summary>
	/// 発動スキルのデータを設定する
	/// </summary>
	/// <param name="_type">0:キャラ 1: 敵</param>
	/// <param name="_charID">キャラテーブル上のID or 敵テーブル上のID</param>
	/// <param name="_skID">スキルテーブル上のID</param>
	public void BattleEventDataSetSkill(int _type, int _charID, int _skID)
	{
		// Makes the next IsMoveBattleEvent run the given skill through the talk flow as action 29.
		isEx[IS_EV_BT_SK] = true;
		exData[I_EV_BT_SK_TYPE] = _type;
		exData[I_EV_BT_SK_CHAR_ID] = _charID;
		exData[I_EV_BT_SK_ID] = _skID;
	}

	/// <summary>
	/// 攻撃側の会話イベントを呼ぶ
	/// </summary>
	/// <param name="_type">0:キャラ 1: 敵</param>
	/// <param name="_id">ID</param>
	/// <param name="_text">会話文</param>
	public void BattleEventDataSetATTalk(int _type, int _id, string _text)
	{
		// Each call appends one line, so several calls queue several lines that are shown in
		// order.
		isEx[IS_EV_BT_AT_TALK] = true;
		EvTalkTextAT.Add(_text);
		EvTalkTypeAT.Add(_type);
		EvTalkIdAT.Add(_id);
	}
	/// <summary>
	/// 防御側の会話イベントを呼ぶ
	/// </summary>
	/// <param name="_type">0:キャラ 1: 敵</param>
	/// <param name="_id">ID</param>
	/// <param name="_text">会話文</param>
	public void BattleEventDataSetDFTalk(int _type, int _id, string _text)
	{
		isEx[IS_EV_BT_DF_TALK] = true;
		EvTalkTextDF.Add(_text);
		EvTalkTypeDF.Add(_type);
		EvTalkIdDF.Add(_id);
	}

	/// <summary>
	/// Callers pass timing 0 at the party turn start, 1 after the party's action and 2 before the
	/// enemy acts.
	/// </summary>
	bool IsCheckEvent(int _type,int _timing)
	{
		return SingletonMonoBehaviour<BattleEventerManager>.Instance.CheckEventer(_timing);
	}

	/// <summary>
	/// イベントを開始する
	/// </summary>
	/// <param name="_turn"></param>
	bool IsMoveBattleEvent(int _turn)
	{
		// Without any skill or talk request the event data is cleared and the caller carries on
		// along its chain.
		if (!isEx[IS_EV_BT_SK] &&
			!isEx[IS_EV_BT_AT_TALK] && !isEx[IS_EV_BT_DF_TALK])
		{
			BattleEventDataInit();
			return false;
		}

		// Records where the chain was, so OnPrevEvent can resume it: 0 party turn start, 1 after
		// the party's action, 2 enemy turn.
		isEx[IS_PREV_EV] = true;
		exData[I_PREV_EV_TURN] = _turn;

		SetInputButtonActive(false);
		if (isEx[IS_EV_BT_SK])
		{
			// A requested skill runs as talk action 29 with the event's side, character and skill.
			SettingTalkData(exData[I_EV_BT_SK_TYPE], 29, exData[I_EV_BT_SK_CHAR_ID], exData[I_EV_BT_SK_ID]);
		}
		else
		{
			// Without a skill, the action code is the value of I_SKILL_READY_EFF_2 (39) with side
			// -1; TalkWaitingSetEffect returns early for that pair.
			SettingTalkData(-1, I_SKILL_READY_EFF_2);
		}
		isEx[IS_TURN_END_CMD_MOVE] = true;
		SetChangeTurnTimeWait(35, nextActionWait[25], false);

		return true;
	}
	/// <summary>
	/// アイテムなどのターンスキップフラグを立てる
	/// </summary>
	public void SetTurnSkip()
	{
		isEx[IS_TURN_SKIP] = true;
	}
	/// <summary>
	/// 盗む成功フラグ、得るアイテム情報を立てる
	/// </summary>
	public void SetSteal(bool _isSuccess, int _id, int _count)
	{
		// IS_STEAL is set even on failure; the queued message kind is 0 for success and 1 for
		// failure.
		isEx[IS_STEAL] = true;
		exData[I_STEAL_ID] = _id;
		exData[I_STEAL_COUNT] = _count;

		AddOnEffWin(_isSuccess ? 0 : 1, 0);
	}
	#endregion
	#region 会話データ
	/// <summary>
	/// バトル会話データを保持する箱を作る
	/// </summary>
	/// <param name="_playerCount">味方人数</param>
	/// <param name="_enemyCount">敵人数</param>
	void CreateTalkData(int _playerCount, int _enemyCount)
	{
		// One row per party member or enemy. The ids start at -1 so that SetTalkData can find the
		// free rows.
		playerTalkID = new int[_playerCount];
		enemyTalkID = new int[_enemyCount];
		playerExNum = new int[_playerCount];
		enemyExNum = new int[_enemyCount];
		playerTalkAT = new string[_playerCount, TALK_AT_P_LENGTH];
		playerTalkDF = new string[_playerCount, TALK_DF_P_LENGTH];
		enemyTalkAT = new string[_enemyCount, TALK_AT_E_LENGTH];
		enemyTalkDF = new string[_enemyCount, TALK_DF_E_LENGTH];

		//初期化
		for (int i = 0; i < _playerCount; i++)
		{
			playerTalkID[i] = -1;
		}
		for (int i = 0; i < _enemyCount; i++)
		{
			enemyTalkID[i] = -1;
		}
	}

	/// <summary>
	/// EVENTの文字列データを取得する
	/// </summary>
	/// <param name="_id"></param>
	/// <param name="_fileName"></param>
	/// <param name="_evtName"></param>
	void GetTalkEventData(int _id, string _fileName, string _evtName)
	{
		// TalkEventID must be set before the event runs, because SetTalkData reads it when the
		// data arrives.
		TalkEventID = _id;
		SetEventer(_fileName, _evtName);
		IsPlayAllEvent();
	}
	/// <summary>
	/// 会話データを取得した時に呼ばれる
	/// </summary>
	/// <param name="_type">キャラ：0 敵：1</param>
	/// <param name="_evt">Script_Event</param>
	public void SetTalkData(int _type, GEvent _evt)
	{
		//専用ID配列から、空いている所を参照してIDを設定する
		int m_num;
		// Rows are filled in arrival order: the first row whose id is still -1 takes TalkEventID.
		int setId = -1;
		if (_type == 0)
		{
			m_num = 0;
			for (; m_num < playerTalkID.Length; m_num++)
			{
				if (playerTalkID[m_num] == -1)
				{
					setId = TalkEventID;
					playerTalkID[m_num] = setId;
					break;
				}
			}
		}
		else
		{
			m_num = 0;
			for (; m_num < enemyTalkID.Length; m_num++)
			{
				if (enemyTalkID[m_num] == -1)
				{
					setId = TalkEventID;
					enemyTalkID[m_num] = setId;
					break;
				}
			}
		}

		//会話データを読み取る
		if (_type == 0)
		{
			// The strings are read in the event's order: four attack lines, then defence columns 0
			// to 3, then column 5 before column 4.
			playerTalkAT[m_num, 0] = _evt.ReadEventString();
			playerTalkAT[m_num, 1] = _evt.ReadEventString();
			playerTalkAT[m_num, 2] = _evt.ReadEventString();
			playerTalkAT[m_num, 3] = _evt.ReadEventString();
			playerTalkDF[m_num, 0] = _evt.ReadEventString();
			playerTalkDF[m_num, 1] = _evt.ReadEventString();
			playerTalkDF[m_num, 2] = _evt.ReadEventString();
			playerTalkDF[m_num, 3] = _evt.ReadEventString();
			playerTalkDF[m_num, 5] = _evt.ReadEventString();
			playerTalkDF[m_num, 4] = _evt.ReadEventString();

			// The short read after the strings is the EX skill talk index for this row.
			playerExNum[m_num] = (short)_evt.ReadEvent(2);
		}
		else
		{
			// Enemies have three attack lines and seven defence lines, again with column 5 read
			// before column 4.
			enemyTalkAT[m_num, 0] = _evt.ReadEventString();
			enemyTalkAT[m_num, 1] = _evt.ReadEventString();
			enemyTalkAT[m_num, 2] = _evt.ReadEventString();
			enemyTalkDF[m_num, 0] = _evt.ReadEventString();
			enemyTalkDF[m_num, 1] = _evt.ReadEventString();
			enemyTalkDF[m_num, 2] = _evt.ReadEventString();
			enemyTalkDF[m_num, 3] = _evt.ReadEventString();
			enemyTalkDF[m_num, 5] = _evt.ReadEventString();
			enemyTalkDF[m_num, 4] = _evt.ReadEventString();
			enemyTalkDF[m_num, 6] = _evt.ReadEventString();

			enemyExNum[m_num] = (short)_evt.ReadEvent(2);
		}


		setId = (short)_evt.ReadEvent(2);	//何かしら取得しないとデータの取得がずれるため
	}

	/// <summary>
	/// 会話データをセットする
	/// </summary>
	/// <param name="_type">味方: 0、敵: 1、その他: -1</param>
	/// <param name="_action">行動に対応したトーク</param>
	/// <param name="_charID">会話キャラのID</param>
	void SettingTalkData(int _type, int _action, int _charID = -1, int _skillID = -1, int _itemID = -1)
	{
		// Prepares a talk action. Party actions also start the command panels sliding away. The
		// acting side, action code, skill id and item id are stored for the talk, damage and
		// effect steps.
		if (_type == 0)
		{
			isEx[IS_TURN_END_CMD_MOVE] = true;
		}

		exData[I_PLAYER_KIND] = _type;
		exData[I_TALK_PREV_ACTION] = _action;
		// When no speaker is given, SetTalkID picks one at random from the acting side.
		if (_charID != -1)
		{
			exData[I_TALK_CHAR_ID] = _charID;
		}
		else
		{
			SetTalkID(_type);
		}
		exData[I_USE_SKILL_ID] = _skillID;
		exData[I_USE_ITEM_ID] = _itemID;
	}

	/// <summary>
	/// 会話ウインドウを初期化する
	/// </summary>
	void InitTalkWindow()
	{
		//会話ウインドウを出す
		ui.SetUIActive(eUIKind.Canvas_Battle_Talk, true);
		//名前のテキストを空に
		BTTalkNameText.text = string.Empty;
		//アイコンを透明に
		BTTalkIconImage.color = new Color(1, 1, 1, 0);
		//会話ウインドウイメージの文を空に
		BTTalkText.text = string.Empty;
		//会話ウインドウイメージの位置を初期化
		BTTalkRect.anchoredPosition = new Vector2(0f, 0f);
		//ウインドウを表示
		BTTalkWindow.SetChangeData(true);
	}

	/// <summary>
	/// 会話ウインドウが出力し終わったかチェック
	/// </summary>
	bool IsTalkWindowShow()
	{
		// True once the window's show or hide animation has finished.
		return BTTalkWindow.IsEnded;
	}
	/// <summary>
	/// 会話ウインドウ初期処理
	/// </summary>
	/// <param name="_isOffense"></param>
	/// <param name="_type"></param>
	/// <returns></returns>
	bool TalkWindowShowInitProc(bool _isOffense, int _type)
	{
		// Runs once per opened window: IsInitCheckEnded is consumed here and this call returns
		// true. Later calls return false, so the caller moves on to waiting for input.
		if (BTTalkWindow.IsInitCheckEnded)
		{
			BTTalkWindow.IsInitCheckEnded = false;

			Sprite _icon = null;
			// The text has three possible sources: the queued event talk, the fixed item-use
			// message for action 25, or the talk tables.
			if (isEx[IS_PREV_EV])
			{
				if (_isOffense)
				{
					// With no queued line for this side nothing is written, but the call still
					// counts as done.
					if (!isEx[IS_EV_BT_AT_TALK])
					{
						return true;
					}
				}
				else
				{
					if (!isEx[IS_EV_BT_DF_TALK])
					{
						return true;
					}
				}



				int _id = 0;
				string _name = string.Empty;
				string _text = string.Empty;

				// Takes the front entry of the side's queue and removes it, so the next call gets
				// the following line.
				if (_isOffense)
				{
					_type = EvTalkTypeAT[0];
					_id = EvTalkIdAT[0];
					_text = EvTalkTextAT[0];
					EvTalkTypeAT.RemoveAt(0);
					EvTalkIdAT.RemoveAt(0);
					EvTalkTextAT.RemoveAt(0);
				}
				else
				{
					_type = EvTalkTypeDF[0];
					_id = EvTalkIdDF[0];
					_text = EvTalkTextDF[0];
					EvTalkTypeDF.RemoveAt(0);
					EvTalkIdDF.RemoveAt(0);
					EvTalkTextDF.RemoveAt(0);
				}

				if (_type == 0)
				{
					_name = dt.charStr[_id, 0];
				}
				else if (_type == 1)
				{
					_name = dt.enemyStr[_id,0];
				}
				else if (_type == -1)
				{
					_name = string.Empty;
				}

				// Party icons come from the party slot that holds _id, and enemy icons from the
				// sprite listed in column 29 of the enemy table; side -1 gets no icon.
				if (_type == 0)
				{
					for (int i = 0; i < 4; i++)
					{
						if (dt.dataParty[i] == _id)
						{
							_icon = SingletonMonoBehaviour<OriginalTexture>.Instance.PartySprite[i];
							break;
						}
					}
				}
				else if (_type == 1)
				{
					_icon = SingletonMonoBehaviour<OriginalTexture>.Instance.EnemySprite[dt.enemyData[_id,29]];
				}
				else if (_type == -1)
				{
					_icon = null;
				}

				BTTalkNameText.text = _name;
				// "%r" in talk text becomes a line break.
				BTTalkText.text = Util.StringReplace(_text, "%r", "\n");
			}
			else if (exData[I_TALK_PREV_ACTION] == 25)
			{
				//アイテム使用
				BTTalkText.text = LocaleTextNames.GetLocaleText(174).Replace("【アイテム名】", dt.itemStr[exData[I_ITEM_LIST_ID], 0]);
			}
			else
			{
				//スプライト取得用準備
				OriginalTexture texture = SingletonMonoBehaviour<OriginalTexture>.Instance;
				string _name = string.Empty;
				string _text = string.Empty;

				// The defender's speaker is picked at random each time; the attacker keeps the
				// speaker set by SettingTalkData.
				if (!_isOffense)
				{
					SetTalkID(_type);
				}
				// Finds the speaker's row in the talk tables; the index stays -1 when the speaker
				// has no row.
				int _indexID = -1;
				if (_type == 0)
				{
					for (int i = 0; i < playerTalkID.Length; i++)
					{
						if (playerTalkID[i] == exData[I_TALK_CHAR_ID])
						{
							_indexID = i;
							break;
						}
					}
				}
				else
				{
					for (int i = 0; i < enemyTalkID.Length; i++)
					{
						if (enemyTalkID[i] == exData[I_TALK_CHAR_ID])
						{
							_indexID = i;
							break;
						}
					}
				}

				//キャラ名, キャラ画像の取得
				if (_type == 0)
				{
					// For party action 29 on the attacking side, I_TALK_CHAR_ID is treated as a
					// party slot index, which is what SelectSkill passes, so the name and icon are
					// found through that slot.
					if (exData[I_TALK_PREV_ACTION] == 29 && _isOffense)
					{
						_name = dt.charStr[dt.dataParty[exData[I_TALK_CHAR_ID]], 0];
					}
					else
					{
						_name = dt.charStr[exData[I_TALK_CHAR_ID], 0];
					}
				}
				else
				{
					_name = dt.enemyStr[exData[I_TALK_CHAR_ID], 0];
				}

				if (_type == 0)
				{
					if (exData[I_TALK_PREV_ACTION] == 29 && _isOffense)
					{
						_icon = texture.PartySprite[exData[I_TALK_CHAR_ID]];
					}
					else
					{
						for (int i = 0; i < 4; i++)
						{
							if (dt.dataParty[i] == exData[I_TALK_CHAR_ID])
							{
								_icon = texture.PartySprite[i];
								break;
							}
						}
					}
				}
				else
				{
					_icon = texture.EnemySprite[dt.enemyData[exData[I_TALK_CHAR_ID], 29]];
				}


				//状態の種別ごとに使うトークデータの参照を変える
				int m_stateOption = -1;
				// m_stateOption selects the talk column; actions with no case here leave the text
				// empty.
				switch (exData[I_TALK_PREV_ACTION])
				{
					// After a failed escape, the party attacker uses its escape line and the enemy
					// defender its escape line; other side combinations get no text.
					case 22:	//逃亡失敗
						if (_isOffense)
						{
							if (_type == 0)
							{
								_text = playerTalkAT[_indexID, TALK_AT_ES];
							}
						}
						else
						{
							if (_type == 1)
							{
								_text = enemyTalkDF[_indexID, TALK_DF_ES];
							}
						}
						break;
					case 5:		//コマンド入力
					case 10:	//敵行動
						// Both action kinds share the same codes: 9 is attack and 10 is guard.
						switch ((exData[I_TALK_PREV_ACTION] == 5 ? exData[I_INPUT_COMMAND_KIND] : exData[I_EN_ACTION_KIND]))
						{
							case 9:	//攻撃
								if (_isOffense)
								{
									// Under curse (btCount[side][8] == 1) the critical line is
									// used.
									if (dt.btCount[_type][8] == 1)
									{
										//カース状態はクリティカル参照
										m_stateOption = TALK_AT_CR;
									}
									else
									{
										m_stateOption = TALK_AT_AT;
									}
									if (_type == 0)
									{
										_text = playerTalkAT[_indexID, m_stateOption];
									}
									else
									{
										_text = enemyTalkAT[_indexID, m_stateOption];
									}
								}
								else
								{
									// The defender's line is chosen in this order: curse first,
									// then guarding (btGU[side][0] > 0), then the plain hit line.
									if (dt.btCount[_type][8] == 1)
									{
										//カース状態はクリティカル参照
										m_stateOption = TALK_DF_CR;
									}
									else if (dt.btGU[_type][0] > 0)	//防御中なら防御しているトークを行う
									{
										m_stateOption = TALK_DF_GU;
									}
									else
									{
										m_stateOption = TALK_DF_AT;
									}
									if (_type == 0)
									{
										_text = playerTalkDF[_indexID, m_stateOption];
									}
									else
									{
										_text = enemyTalkDF[_indexID, m_stateOption];
									}
								}
								break;
							case 10:	//防御
								if (_isOffense)
								{
									if (_type == 0)
									{
										_text = playerTalkAT[_indexID, TALK_AT_GU];
									}
									else
									{
										_text = enemyTalkAT[_indexID, TALK_AT_GU];
									}
								}
								else
								{
									if (_type == 0)
									{
										_text = playerTalkDF[_indexID, TALK_DF_DF];
									}
									else
									{
										_text = enemyTalkDF[_indexID, TALK_DF_DF];
									}
								}
								break;
						}
						break;
					// The attacker's line is column 3 of the skill or item strings.
					case 25://アイテム使用
					case 29://スキル使用
						if (_isOffense)
						{
							switch (exData[I_TALK_PREV_ACTION])
							{
								case 29: _text = dt.skillStr[exData[I_USE_SKILL_ID], 3]; break;
								case 25: _text = dt.itemStr[exData[I_USE_ITEM_ID], 3]; break;
							}
						}
						else
						{
							// The defender's line depends on the skill effect type, read through
							// skillData column 1 into skillEfData column 2.
							switch (dt.skillEfData[dt.skillData[exData[I_USE_SKILL_ID], 1], 2])
							{
								case 2:/*状態異常*/
								case 3:/*補助*/
								case 4:/*回復*/
									if (_type == 0)
									{
										_text = playerTalkDF[_indexID, TALK_DF_RE];
									}
									else
									{
										_text = enemyTalkDF[_indexID, TALK_DF_RE];
									}
									break;
								// Effect type 7 uses the row's EX talk index into
								// dt.skillExTalkData.
								case 7:/*EX専用スキル*/
									if (_type == 0)
									{
										_text = dt.skillExTalkData[playerExNum[_indexID]];
									}
									else
									{
										_text = dt.skillExTalkData[enemyExNum[_indexID]];
									}
									break;
								default:
									if (dt.btCount[_type][8] == 1) { m_stateOption = TALK_DF_CR; }	//カース状態はクリティカル参照
									else if (dt.btGU[_type][0] > 0) { m_stateOption = TALK_DF_GU; }//防御中なら防御しているトークを行う
									else { m_stateOption = TALK_DF_AT; }
									if (_type == 0) { _text = playerTalkDF[_indexID, m_stateOption]; }//キャラクター
									else { _text = enemyTalkDF[_indexID, m_stateOption]; }//敵
									break;
							}
						}
						break;
				}

				//実行
				BTTalkNameText.text = _name;
				BTTalkText.text = Util.StringReplace(_text, "%r", "\n");
			}

			//アイテム以外はアイコンを表示
			if (exData[I_TALK_PREV_ACTION] != 25)
			{
				// Item use shows no icon; any other action makes the icon opaque.
				Image _iconImg = BTTalkIconImage;
				_iconImg.color = new Color(1, 1, 1, 1);
				_iconImg.sprite = _icon;
				if (_icon != null)
				{
					// Example: with TalkIconSize 64, a 128 x 64 sprite becomes 64 x 32 and a 40 x
					// 80 sprite becomes 32 x 64.
					_iconImg.SetNativeSize();
					//最大を超えているかを探し、大きい辺に合わせる
					if (_iconImg.sprite.rect.width > _iconImg.sprite.rect.height)
					{
						//x辺基準で計算して大きさを出す
						_iconImg.rectTransform.sizeDelta = new Vector2(TalkIconSize, TalkIconSize / _iconImg.sprite.rect.width * _iconImg.sprite.rect.height);
					}
					else
					{
						//y辺基準で計算して大きさを出す
						_iconImg.rectTransform.sizeDelta = new Vector2(TalkIconSize / _iconImg.sprite.rect.height * _iconImg.sprite.rect.width, TalkIconSize);
					}
				}
				else
				{
					// With no sprite the icon is given zero size.
					_iconImg.rectTransform.sizeDelta = new Vector2(0f, 0f);
				}
			}

			RectTransform m_windowRect = BTTalkRect;

			//被攻撃側の場合はウインドウを揺らす
			if (!_isOffense)
			{
				// Only the defender's window shakes, around its current position, for
				// DefenseTalkWindowShakeTime.
				StartCoroutine(Util.ShakeProc(2, /* アニメの時間 */DefenseTalkWindowShakeTime,/* 参照の座標 */m_windowRect.anchoredPosition,
					(_x,_y) => {
						m_windowRect.anchoredPosition = new Vector2(_x, _y);
					}));
			}

			// Restarts both skip timers so the new text gets its full reading time.
			SetTalkSkipTime();

			return true;
		}
		return false;
	}
	/// <summary>
	/// 入力で会話ウインドウを消す
	/// </summary>
	/// <returns></returns>
	bool ClickTalkWindowHide(bool _isOffense)
	{
		// The skip check runs on every call, so its timers keep advancing even on frames with
		// input.
		bool _skip = IsCheckTalkSkip();
		// A tap, A, B or the skip timer closes the current line.
		if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked)
			|| hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true,-1)
			|| hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true,-1)
			|| _skip)
		{
			//処理の切り替え部分
			if (isEx[IS_PREV_EV])
			{
				// In an event, a further queued line for the same side is shown in the same window
				// instead of closing it, and the window's init flag is set back to true.
				bool _isNext = false;
				if (_isOffense)
				{
					if (EvTalkIdAT.Count > 0)
					{
						_isNext = true;
					}
				}
				else
				{
					if (EvTalkIdDF.Count > 0)
					{
						_isNext = true;
					}
				}
				if (_isNext)
				{
					TalkWindowShowInitProc(_isOffense, -1);
					SetTalkSkipTime();
					BTTalkWindow.IsInitCheckEnded = true;
					return false;
				}
			}
			//ウインドウの閉じるアニメーションに移る
			BTTalkNameText.text = string.Empty;
			//アイコンを透明に
			BTTalkIconImage.color = new Color(1, 1, 1, 0);
			//会話ウインドウイメージの文を空に
			BTTalkText.text = string.Empty;
			//ウインドウを閉じる
			BTTalkWindow.SetChangeData(false);
			// Returns true once the close animation has started; callers then move to the next
			// state.
			return true;
		}
		return false;
	}

	private void SetTalkSkipTime()
	{
		//スキップ時間の初期化
		exDataf[F_TALK_SKIP_TIME] = 0.0f;
		//オートスキップ時間も合わせて初期化する
		exDataf[F_AUTO_SKIP_TIME] = 0.0f;
	}

	/// <summary>
	/// Returns true once the auto timer passes the auto delay during auto battle, or the plain
	/// timer passes the plain delay. The plain timer runs even without auto, so text also advances
	/// by itself after TalkSkipTime.
	/// </summary>
	private bool IsCheckTalkSkip()
	{
		if (isEx[IS_AUTO_BATTLE])
		{
			exDataf[F_AUTO_SKIP_TIME] += Time.deltaTime;
			if(exDataf[F_AUTO_SKIP_TIME] > AutoSkipTime)
			{
				return true;
			}
		}

		exDataf[F_TALK_SKIP_TIME] += Time.deltaTime;
		if (exDataf[F_TALK_SKIP_TIME] > TalkSkipTime)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 会話データで保持しているidからランダムで選んでtypeに対応した値を出す
	/// </summary>
	void SetTalkID(int _type)
	{
		if (_type == 0)
		{
			//ランダムで選出
			int i = 0;
			// Example: party {3, -1, 7, 2} has three members; a draw of 1 skips the empty slot and
			// picks 7.
			int _bbtRandom = Random.Range(0, dt.GetBattlePartyLength());

			//ランダム値が出た所の時IDを入れる
			for (int m = 0; m < 4; m++)
			{
				// Empty slots (-1) are skipped without being counted.
				if (dt.dataParty[m] == -1)
				{
					continue;
				}
				if (i == _bbtRandom)
				{
					exData[I_TALK_CHAR_ID] = dt.dataParty[m];
					break;
				}
				i++;
			}
		}
		else
		{
			// The enemy speaker comes from dt.GetEnemyTableID().
			exData[I_TALK_CHAR_ID] = dt.GetEnemyTableID();
		}
	}

	/// <summary>
	/// 行動不能の状態異常があるか確認する
	/// </summary>
	/// <param name="_type"></param>
	bool IsCheckNotAction(int _type)
	{
		// CheckNotAction returns a positive kind when the side cannot act; kinds 3 to 6 select the
		// message and the effect.
		if (dt.CheckNotAction(_type) > 0) { return true; }
		return false;
	}

	/// <summary>
	/// リジェネ状態か確認する
	/// </summary>
	/// <param name="_type"></param>
	bool IsCheckRegen(int _type)
	{
		// Regen is active while btST[side][10] is positive.
		if (dt.btST[_type][10] > 0) { return true; }
		return false;
	}

	/// <summary>
	/// 状態異常か確認する
	/// </summary>
	/// <param name="_type"></param>
	bool IsCheckBadState(int _type)
	{
		// A negative result from CheckBadState means no bad state; kinds 0, 1, 2 and 9 are the
		// ones the effect code handles.
		if (dt.CheckBadState(_type) >= 0) { return true; }
		return false;
	}
	#endregion
	#region OnWinWindow

	/// <summary>
	/// 表示する状態メッセージを追加する
	/// </summary>
	/// <returns></returns>
	public void AddOnEffWin(int _kind,int _type)
	{
		//条件に合わせたフラグを立てる
		OnEffWindList.Add(_kind);
		// The two lists stay parallel: message kind, and target side (0 for the party).
		OnEffTargList.Add(_type);
		// Raising IS_ON_EFF_WIN_PREV tells OnBattleEffect to open the comment window for the
		// queue.
		isEx[IS_ON_EFF_WIN_PREV] = true;
	}

	private List<int> OnEffWindList = new List<int>();
	private List<int> OnEffTargList = new List<int>();

	/// <summary>
	/// Builds the text for the front message. Kinds 2 to 36 map to fixed locale ids with the side
	/// word filled in; 0 and 1 are the steal results and 37 is the failed escape. Any other kind
	/// gives an empty string.
	/// </summary>
	string GetOnEffWinComment()
	{
		int _kind = OnEffWindList[0];
		if (2 <= _kind && _kind <= 36)
		{
			int _id = -1;
			switch (_kind)
			{
				case 2: _id = 184; break;
				case 3: _id = 185; break;
				case 4: _id = 186; break;
				case 5: _id = 187; break;
				case 6: _id = 188; break;
				case 7: _id = 189; break;
				case 8: _id = 190; break;
				case 9: _id = 191; break;
				case 10: _id = 192; break;
				case 11: _id = 193; break;
				case 12: _id = 194; break;
				case 13: _id = 195; break;
				case 14: _id = 196; break;
				case 15: _id = 331; break;
				case 16: _id = 197; break;
				case 17: _id = 198; break;
				case 18: _id = 199; break;
				case 19: _id = 332; break;
				case 20: _id = 200; break;
				case 21: _id = 201; break;
				case 22: _id = 202; break;
				case 23: _id = 203; break;
				case 24: _id = 204; break;
				case 25: _id = 205; break;
				case 26: _id = 206; break;
				case 27: _id = 207; break;
				case 28: _id = 208; break;
				case 29: _id = 209; break;
				case 30: _id = 210; break;
				case 31: _id = 211; break;
				case 32: _id = 212; break;
				case 33: _id = 213; break;
				case 34: _id = 214; break;
				case 35: _id = 215; break;
				case 36: _id = 216; break;
			}
			// The side word is locale text 318 for the party and 319 for the enemy.
			string _forceText = (OnEffTargList[0] == 0) ? LocaleTextNames.GetLocaleText(318) : LocaleTextNames.GetLocaleText(319);
			return LocaleTextNames.GetLocaleText(_id).Replace("【味方or敵】", _forceText);
		}

		// The steal success message fills in the item name and count saved by SetSteal.
		switch (_kind)
		{
			case 0: return LocaleTextNames.GetLocaleText(175).Replace("【アイテム名】" ,dt.itemStr[exData[I_STEAL_ID], 0]).Replace("【個数】", exData[I_STEAL_COUNT].ToString());
			case 1: return LocaleTextNames.GetLocaleText(176);
			case 37: return LocaleTextNames.GetLocaleText(183);
		}
		return string.Empty;
	}
	#endregion

	#region バトル行動系
	/// <summary>
	/// 会話前のアクションに応じて行動を計算する
	/// </summary>
	void TalkWaitingSetAction(int _type)
	{
		// Applies the game-data side of the action before the effect plays: damage, guard, skill
		// or item results, the regen amount, or unable-to-act and bad-state handling. A failed
		// escape and an event-only talk change nothing.
		switch (exData[I_TALK_PREV_ACTION])
		{
			case 5:		//コマンド入力
			case 10:	//敵行動
				switch ((exData[I_TALK_PREV_ACTION] == 5 ? exData[I_INPUT_COMMAND_KIND] : exData[I_EN_ACTION_KIND]))
				{
					case 9: SettingAttack(_type); break;	//攻撃
					case 10: SettingGuard(_type); break;	//防御
				}
				break;
			case 29: SettingSkill(_type); break;		//スキル
			case 25: SettingItem(_type); break;			//アイテム
			case 4: SettingRegen(_type); break;			//リジェネ
			case 3: SettingNotAction(_type); break;		//行動不能
			case 8: SettingBadState(_type); break;		//状態異常
			case 22: break;								//逃亡失敗
		}
	}

	/// <summary>
	/// 攻撃・クリティカル計算処理
	/// </summary>
	void SettingAttack(int _type)
	{
		// Resets the per-turn counters before computing the hits.
		dt.ResetBattleCountData(_type);
		exData[I_ATTACK_COUNT] = 0;
		while (true)
		{
			// Each pass stores one hit at I_DAMAGE_0 + count. GetCalcAttackDamage sets IS_COMBO
			// when another hit follows, so the count ends as the number of hits minus one.
			exData[I_DAMAGE_0 + exData[I_ATTACK_COUNT]] = dt.GetCalcAttackDamage(_type, exData[I_ATTACK_COUNT],ref isEx[IS_COMBO]);
			if (isEx[IS_COMBO])
			{
				exData[I_ATTACK_COUNT]++;
				continue;
			}
			break;
		}
		//カース状態ならカウントを加算
		if (dt.btCount[_type][8] == 1)
		{
			// Counter 2 grows by one per cursed attack.
			dt.btCount[_type][2]++;
		}
		
	}

	//防御計算処理
	void SettingGuard(int _type)
	{
		dt.ResetBattleCountData(_type);
		exData[I_ATTACK_COUNT] = 0;
		dt.SetGuard(_type);
	}

	//スキル計算処理
	void SettingSkill(int _type)
	{
		// Inside an event, the per-turn counters are kept and the skill is not recorded as the
		// turn's action.
		bool _isPrev = isEx[IS_PREV_EV];
		if (!_isPrev)
		{
			dt.ResetBattleCountData(_type);
		}
		
		exData[I_ATTACK_COUNT] = 0;
		// For a party skill, I_TALK_CHAR_ID holds the party slot that SelectSkill passed.
		CalcSkillDamage(_type, exData[I_USE_SKILL_ID], exData[I_TALK_CHAR_ID]);

		if (!_isPrev)
		{
			dt.btCount[_type][5]++;
			dt.btCount[_type][11] = exData[I_USE_SKILL_ID];
			dt.btCount[_type][10] = 5;	//ターン内アクション種類を入れる

			//使用スキルのターン数記録
			dt.UpdateBattleSkillData(_type,exData[I_USE_SKILL_CHARA],exData[I_USE_SKILL_ID]);
			// Only party skills reset the skill-use check.
			if (_type == 0)
			{
				dt.SkillUseCheckReset(exData[I_USE_SKILL_CHARA], exData[I_SKILL_LIST_ID]);
			}
		}
		

	}

	
	//アイテム処理
	void SettingItem(int _type)
	{
		// Items are always computed and recorded for the party side, whatever _type is, as action
		// 6 with the item id.
		dt.ResetBattleCountData(_type);
		exData[I_ATTACK_COUNT] = 0;
		CalcSkillDamage(0, exData[I_USE_SKILL_ID], exData[I_TALK_CHAR_ID]);
		dt.btCount[0][12]++;
		dt.btCount[0][13] = exData[I_USE_ITEM_ID];//使うアイテムのIDを入れる
		dt.btCount[0][10] = 6;//ターン内アクション種類を入れる
	}

	//リジェネ処理
	void SettingRegen(int _type)
	{
		// The regen amount goes into I_TOTAL_DAMAGE, which UpdateHitPointUI then adds as healing.
		exData[I_ATTACK_COUNT] = 0;
		exData[I_TOTAL_DAMAGE] = dt.GetRegenValue(_type);
	}

	//状態異常による行動不能時の処理
	void SettingNotAction(int _type)
	{
		//表示内容に纏わるデータリセット
		exData[I_ATTACK_COUNT] = 0;
		// No HP change here; only the message for the unable-to-act kind is queued, with kinds 3
		// to 6 becoming messages 33 to 36.
		exData[I_TOTAL_DAMAGE] = 0;

		//状態異常判定
		int _onEffKind = -1;

		//種類を入れる
		switch (dt.CheckNotAction(_type))
		{
			case 3: _onEffKind = 33; break;
			case 4: _onEffKind = 34; break;
			case 5: _onEffKind = 35; break;
			case 6: _onEffKind = 36; break;
		}

		if (_onEffKind != -1)
		{
			AddOnEffWin(_onEffKind, _type);
		}
	}

	//状態異常処理
	void SettingBadState(int _type)
	{
		//表示内容に纏わるデータリセット
		exData[I_ATTACK_COUNT] = 0;
		bool _isDead = false;
		// GetCalcBadStateDamage returns the damage and sets _isDead when that damage would kill.
		exData[I_TOTAL_DAMAGE] = dt.GetCalcBadStateDamage(_type, ref _isDead);

		//死ぬかどうか
		if (_isDead)
		{
			int _onEffKind = -1;

			//ダメージの種類を入れる
			switch (dt.CheckBadState(_type))
			{
				// Only bad-state kinds 2 and 9 have a death message; other kinds set no death
				// flag.
				case 2: _onEffKind = 31; break;
				case 9: _onEffKind = 32; break;
			}

			if (_onEffKind != -1)
			{
				isEx[IS_BAD_STATE_DEAD] = true;
				AddOnEffWin(_onEffKind, _type);
			}
		}
	}

	//スキル計算処理
	void CalcSkillDamage(int _type, int _id, int _charID)
	{
		//スキルテーブル上のID保管
		exData[I_TALK_SKILL_ID] = _id;

		//計算値の初期化
		exData[I_SK_SELF_DA] = -1;
		// dt.CalcSkillDamage writes its results through the ref slots and returns whether the
		// skill hit.
		exData[I_SK_SELF_RE] = -1;
		exData[I_SK_ENEMY_DA] = -1;
		exData[I_SK_ENEMY_RE] = -1;

		//計算し、命中したかを返す
		isEx[IS_SK_HIT] = dt.CalcSkillDamage(_type, _id,_charID, ref exData[I_SK_SELF_DA], ref exData[I_SK_SELF_RE], ref exData[I_SK_ENEMY_DA], ref exData[I_SK_ENEMY_RE]);
		//カースの場合カウントを加算
		if (dt.btCount[_type][8] == 1)
		{
			dt.btCount[_type][2]++;
		}

		//ダメージと回復が両方ある場合は差分だけを残す
		if (exData[I_SK_SELF_DA] >= 0 && exData[I_SK_SELF_RE] >= 0)
		{
			// Example: self damage 50 with self heal 20 leaves damage 30 and heal -1; equal values
			// clear both slots.
			if (exData[I_SK_SELF_DA] > exData[I_SK_SELF_RE])
			{
				exData[I_SK_SELF_DA] -= exData[I_SK_SELF_RE];
				exData[I_SK_SELF_RE] = -1;
			}
			else if (exData[I_SK_SELF_RE] > exData[I_SK_SELF_DA])
			{
				exData[I_SK_SELF_RE] -= exData[I_SK_SELF_DA];
				exData[I_SK_SELF_DA] = -1;
			}
			else
			{
				exData[I_SK_SELF_DA] = -1;
				exData[I_SK_SELF_RE] = -1;
			}
		}

		// The enemy side is netted the same way.
		if (exData[I_SK_ENEMY_DA] >= 0 && exData[I_SK_ENEMY_RE] >= 0)
		{
			if (exData[I_SK_ENEMY_DA] > exData[I_SK_ENEMY_RE])
			{
				exData[I_SK_ENEMY_DA] -= exData[I_SK_ENEMY_RE];
				exData[I_SK_ENEMY_RE] = -1;
			}
			else if (exData[I_SK_ENEMY_RE] > exData[I_SK_ENEMY_DA])
			{

				exData[I_SK_ENEMY_RE] -= exData[I_SK_ENEMY_DA];
				exData[I_SK_ENEMY_DA] = -1;
			}
			else
			{
				exData[I_SK_ENEMY_DA] = -1;
				exData[I_SK_ENEMY_RE] = -1;
			}
		}
	}

	#endregion
	#region 演出生成・加算
	/// <summary>
	/// 戦闘演出を生成する
	/// </summary>
	/// <param name="_type"></param>
	void TalkWaitingSetEffect(int _type)
	{
		// Creates the effect animations and damage numbers for the current action; OnBattleEffect
		// starts them later with its PlayWaiting calls.
		int _doChar = -1;       //表示対象
		int _effKind = -1;		//設定するエフェクトのタイプ
		int _numKind = -1;		//設定する数値のタイプ
		int _doScreen = -1;		//表示対象の数
		int _number = -1;		//表示する数値
		int _showKind = -1;		//表示形式 0:ダメージ数, 1:回復数字, 2:Critical, 3:Element, 4:MISS
		Vector2 _worldV2 = Vector2.zero;		//表示座標
		// Both ids start at -1 so OnBattleEffect can tell when nothing was created.
		exData[I_PLAY_EFF_VIEW_LIST] = -1;
		exData[I_BT_NUM_VIEW_ID] = -1;
		// An event-only talk has no effect and no numbers.
		if (isEx[IS_PREV_EV] && exData[I_TALK_PREV_ACTION] == I_SKILL_READY_EFF_2)
		{
			return;
		}
		//状態ごと分岐
		switch (exData[I_TALK_PREV_ACTION])
		{
			case 22: return;	//処理なし

			case 5:		//コマンド入力
			case 10:	//敵行動
				switch ((exData[I_TALK_PREV_ACTION] == 5 ? exData[I_INPUT_COMMAND_KIND] : exData[I_EN_ACTION_KIND]))
				{
					case 9:	//攻撃
						// The effect is placed on the side opposite the attacker.
						_doChar = dt.GetEnemyType(_type);//行動者と反対を取る
						if (_doChar == 0)	//敵が攻撃して受けるのは味方
						{
							// An enemy attack uses the effect in column 33 of the acting enemy's
							// row. A party attack uses the weapon's effect and _numKind, found
							// through column 2 of the character data and column 8 of the item
							// data.
							_effKind = dt.enemyData[exData[I_TALK_CHAR_ID], 33];//演出
						}
						else
						{
							int _weaponItemID = dt.dataChara[exData[I_TALK_CHAR_ID]][2];	//武器
							_effKind = dt.weaponData[dt.itemData[_weaponItemID, 8], 5];//演出
							_numKind = dt.weaponData[dt.itemData[_weaponItemID, 8], 6];//エレメント
						}
						break;

					case 10:	//防御
						return;
				}
			break;

			case 25:	// アイテム
			case 29:	// スキル
				// Column 1 of the skill effect data picks the side: 0 is the user's own side and
				// any other value the opposite side.
				int _sideID = dt.skillEfData[dt.skillData[exData[I_USE_SKILL_ID], 1], 1];
				_doChar = (_sideID == 0 ? _type : dt.GetEnemyType(_type));	//表示キャラ
				_effKind = dt.skillData[exData[I_USE_SKILL_ID], 6];//演出
				_numKind = dt.skillData[exData[I_USE_SKILL_ID], 7];//エレメント
			break;

			case 4:	//リジェネ
				_doChar = _type;
				_effKind = 94;
				_numKind = 5;//素手
			break;
			
			case 3:	//行動不能
				_doChar = _type;
				switch (dt.CheckNotAction(_type))
				{
					case 3: _effKind = 89; break;
					case 4: _effKind = 90; break;
					case 5: _effKind = 91; break;
					case 6: _effKind = 92; break;
				}

				 _numKind = 5;//素手
			break;

			case 8:	//状態異常
				_doChar = _type;
				switch (dt.CheckBadState(_type))
				{
					//精神(LV別々):86 ~ 88, 毒:93
					case 0: _effKind = 86; break;
					case 1: _effKind = 87; break;
					case 2: _effKind = 88; break;
					case 9:
					bool _isDead = false;
					if(dt.GetCalcBadStateDamage(_type,ref _isDead) == -1)
					{
						return;
					}
					_effKind = 93; break;
				}
				_numKind = 5;//素手
				break;
		}


		//エフェクト生成
		//味方への設定
		if (_doChar == 0)
		{
			// Party-side effects sit on the top edge of the party HP bar, one per hit, tagged with
			// the hit index.
			_worldV2 = Camera.main.ScreenToWorldPoint(GetPlayerGaugePosition(1));//味方ゲージの位置
			for (int i = 0; i <= exData[I_ATTACK_COUNT]; i++)
			{
				exData[I_PLAY_EFF_VIEW_LIST] = SingletonMonoBehaviour<EffectManager>.Instance.CreateEffectDataList(/*_id*/_effKind
					, /*_pos*/_worldV2
					, /*_flipX*/false, /*_atkCnt*/i, /*_cnt*/i, /*_mn*/2, /*_chViewList*/true, /*_chAtCount*/true);
			}
		}
		//敵への設定
		else
		{
			RectTransform _parent = ui.GetUI<RectTransform>(eUIKind.Canvas_Battle_Enemy);	//親となるトランスフォーム
			int _childLen = _parent.childCount;
			int _child = -1;
			float _X = 0.0f, _Y = 0.0f;
			// _numKind 2 and 3 cover every enemy child; any other value covers one.
			switch (_numKind)
			{
				case 2:
				case 3:
					//全体を表示する	
					_doScreen = _childLen;
					break;
				default:
					//1体を表示する
					_doScreen = 1;
					break;
			}

			for (int i = 0; i < _doScreen; i++)
			{
				switch (_numKind)
				{
					case 0:
					case 1:
					case 2:
					case 3:
						// With one target among several enemies, a random enemy is chosen;
						// otherwise the loop index selects the child.
						if (_doScreen == 1 && _childLen > 1)
						{
							//ランダムの敵が出る様にする
							_child = Random.Range(0, _childLen);
						}
						else
						{
							_child = i;
						}

						// エネミーの座標取得
						_X = 0.0f;
						_Y = 0.0f;
						// Kinds 1 and 3 aim at the image centre, offset by enemy table columns 34
						// and 35 as percentages: 20 in column 34 moves the point right by a fifth
						// of the width.
						switch (_numKind)
						{
							//中央寄りへ
							case 1:
							case 3:
								_Y = 0.5f;
								_X += dt.enemyData[dt.TableEnemyID[_child], 34] / 100f;
								_Y -= dt.enemyData[dt.TableEnemyID[_child], 35] / 100f;
								break;
						}
						//位置の修正
						_worldV2 = GetEnemyUIntPosition(_child, _X, _Y);
						break;
					//相手全体表示
					case 4:
					case 5:
						// Kinds 4 and 5 use the screen centre.
						_worldV2.x = Screen.width / 2;
						_worldV2.y = Screen.height / 2;
						break;
				}
				//エフェクトの再生
				_worldV2 = Camera.main.ScreenToWorldPoint(_worldV2);
				// Creates one effect per hit at each target, tagged with the target index and the
				// hit index.
				for (int j = 0; j <= exData[I_ATTACK_COUNT]; j++)
				{
					exData[I_PLAY_EFF_VIEW_LIST] = SingletonMonoBehaviour<EffectManager>.Instance.CreateEffectDataList(/*_id*/_effKind
						, /*_pos*/_worldV2
						, /*_flipX*/false, /*_atkCnt*/i, /*_cnt*/j, /*_mn*/2, /*_chViewList*/true, /*_chAtCount*/true);
				}
			}
		}

		//ダメージ演出
		BattleNumberCreator _numCreator = ui.GetUIChild<BattleNumberCreator>(UserUI.eUIKind.Canvas_Battle_Damage, "View");
		
		//表示対象の数字位置
		if (_doChar == 0)
		{
			// Numbers for the party go to the bar centre; Vector2.zero stands for the enemy side.
			_worldV2 = GetPlayetGaugePosition_Center(1);//味方ゲージ中心の位置
		}
		else
		{
			_worldV2 = Vector2.zero;//敵全体
		}

		// Attacks show one number per hit, while skills and items always make two passes: pass 0
		// for the user's side and pass 1 for the opposite side.
		int _max = exData[I_ATTACK_COUNT];
		bool _isExSkillMulti = false;

		//エレメント表示を除外するフラグ
		bool _flag = false;

		switch (exData[I_TALK_PREV_ACTION])
		{
			case 29:	// スキル
			case 25:	// アイテム
				_max = 1;
				_isExSkillMulti = true;
				break;
		}

		for (int i = 0; i <= _max; i++)
		{
			_flag = false;
			switch (exData[I_TALK_PREV_ACTION])
			{
				case 5:
				case 10:
					//通常攻撃・コマンド
					int _tp = (exData[I_TALK_PREV_ACTION] == 5 ? exData[I_INPUT_COMMAND_KIND] : exData[I_EN_ACTION_KIND]);
					// A guard (10) leaves _number at -1, so nothing is shown.
					if (_tp == 9)	//攻撃
					{
						_number = exData[I_DAMAGE_0 + i];
						if (dt.btCount[_type][8] == 1)
						{
							_showKind = 2;//クリティカル
						}
						else
						{
							_showKind = 0;//ダメージ数
						}
					}
				break;

				case 25://アイテム
				case 29://スキル
					// The second pass flips _doChar to the opposite side.
					if (i == 1)
					{
						_doChar = dt.GetEnemyType(_doChar);
					}

					int sideOption = 0, sideIDOption = 0;
					// The user's own side is marked so it never gets the element style.
					if (i == 0)
					{
						sideOption = I_SK_SELF_DA;
						sideIDOption = I_SK_SELF_RE;
						_flag = true;
					}
					else
					{
						sideOption = I_SK_ENEMY_DA;
						sideIDOption = I_SK_ENEMY_RE;
					}

					// A side with neither damage nor healing is skipped.
					if (exData[sideOption] < 0 && exData[sideIDOption] < 0)
					{
						continue;
					}

					if ((i == 0 ? _type : dt.GetEnemyType(_type)) == 0)
					{
						_worldV2 = GetPlayetGaugePosition_Center(1);//味方ゲージ中心の位置
					}
					else
					{
						_worldV2 = Vector2.zero;//敵全体
					}

					//ダメージなのか回復なのか
					int ik = sideOption;
					bool _isDamage = true;
					// Healing is shown only when the damage slot is empty.
					if (exData[sideOption] < 0)
					{
						ik = sideIDOption;
						_isDamage = false;
					}
					_number = exData[ik];
					if (!_isDamage)
					{
						_showKind = 1;//回復数
					}
					else if (dt.btCount[_type][8] == 1)
					{
						_showKind = 2;//クリティカル
					}
					else
					{
						_showKind = 0;//ダメージ数
					}
					break;
				
				case 4://リジェネ
					_number = exData[I_TOTAL_DAMAGE];
					_showKind = 1;
					break;

				case 8://状態異常
					_number = exData[I_TOTAL_DAMAGE];
					_showKind = 0;
					break;
			}

			// The element style applies only to the first number shown, because the flag is
			// cleared at once.
			if (dt.IsAttackElement && !_flag)
			{
				_showKind = 3;//エレメント
				dt.IsAttackElement = false;
			}

			if (_number == -1)
			{
				continue;
			}

			if (_showKind == -1)
			{
				continue;
			}


			// Each attack hit gets its own position index, while skill and item numbers all use
			// index 0.
			exData[I_BT_NUM_VIEW_ID] = _numCreator.CreateNumber(this, _number, _showKind, (_isExSkillMulti ? 0 : i), _worldV2);
		}

		dt.IsAttackElement = false;

		isEx[IS_TALK_MISS] = false;
		// MISS is shown only when a miss was requested and no number was created; IS_TALK_MISS
		// then lets OnTalkDefense skip the defender's talk.
		if (exData[I_BT_NUM_VIEW_ID] == -1 && isEx[IS_SKILL_MISS])
		{
			isEx[IS_SKILL_MISS] = false;
			isEx[IS_TALK_MISS] = true;

			// MISS appears on the side that was given to SetMissShow.
			if(exData[I_SKILL_MISS_SIDE] == 0)
			{
				_worldV2 = GetPlayetGaugePosition_Center(1);//味方ゲージ中心の位置
			}
			else
			{
				_worldV2 = Vector2.zero;//敵全体
			}
			//MISS表示
			exData[I_BT_NUM_VIEW_ID] = _numCreator.CreateNumber(this, -999, 4, 0, _worldV2);
		}

		//最後にターンデータを保存
		dt.UpdateBattleDataTurnSave();
	}

	/// <summary>
	/// ダメージ計算をしていく
	/// </summary>
	/// <returns></returns>
	bool RunDamage(int _type, bool _isInit)
	{
		//初回開放時
		if (_isInit)
		{
			//ダメージ全体を加算する
			exData[I_TOTAL_DAMAGE] = 0;
			// Negative hit slots are left out of the total: hits 12, -1 and 8 give 20.
			for (int i = 0; i < exData[I_ATTACK_COUNT] + 1; i++)
			{
				if (exData[I_DAMAGE_0 + i] >= 0)
				{
					exData[I_TOTAL_DAMAGE] += exData[I_DAMAGE_0 + i];
				}
			}
		}

		// The target side is animated through the default lanes I_PREV_HP, I_TOTAL_DAMAGE and
		// F_DAMAGE_TIME.
		if (UpdateHitPointUI(_type, _isInit,true))
		{
			// Once the animation ends, the target's death sets IS_WIN or IS_LOSE; the method
			// returns true either way.
			bool _isEnd = dt.IsDead(_type);
			if (_type == 1)
			{
				//敵の死亡判定
				if (_isEnd)
				{
					isEx[IS_WIN] = true;
					return true;
				}
				return true;
			}

			//プレイヤーの死亡判定
			if (_isEnd)
			{
				isEx[IS_LOSE] = true;
				return true;
			}

			return true;
		}
		return false;
	}
	/// <summary>
	/// スキルのダメージ計算をやっていく
	/// </summary>
	/// <returns></returns>
	bool RunSkillDamage(int _type, bool _isInit)
	{
		// Animates the user's side in lane 0 and the opposite side in lane 1 together, each lane
		// with its own previous HP and progress slot.
		int _self;
		int _see;
		int _wait;
		int _selfStateID;
		bool _dam;

		bool _isEndSelf = false;
		bool _isEndEnemy = false;

		for (int i = 0; i < 2; i++)
		{
			if (i == 0)
			{
				_self = _type;
				_see = I_SK_SELF_DA;
				_wait = I_SK_SELF_RE;
			}
			else
			{
				_self = dt.GetEnemyType(_type);
				_see = I_SK_ENEMY_DA;
				_wait = I_SK_ENEMY_RE;
			}
			
			// A side with no result counts as finished at once.
			if (exData[_see] < 0 && exData[_wait] < 0)
			{
				if (i == 0)
				{
					_isEndSelf = true;
				}
				else
				{
					_isEndEnemy = true;
				}
				continue;
			}

			_selfStateID = _see;
			_dam = true;
			if (exData[_see] < 0)
			{
				_selfStateID = _wait;
				_dam = false;
			}
			
			// The surviving result slot doubles as the total-damage index, so UpdateHitPointUI
			// replaces it with the HP change actually applied.
			if (UpdateHitPointUI(_self, _isInit, _dam ,/*_prevHp*/I_PREV_HP + i,/*_totalDamage*/_selfStateID,/*_damageTime*/F_DAMAGE_TIME + i))
			{
				if (i == 0)
				{
					_isEndSelf = true;
				}
				else
				{
					_isEndEnemy = true;
				}
			}
		}

		// Both lanes must finish before deaths are checked. Both sides are then checked, so one
		// skill can set IS_WIN and IS_LOSE together.
		if (!_isEndSelf ||
			!_isEndEnemy)
		{
			return false;
		}

		//プレイヤーの死亡判定
		bool _isEnd = dt.IsDead(0);
		if(_isEnd)
		{
			isEx[IS_LOSE] = true;
		}

		//敵の死亡判定
		_isEnd = dt.IsDead(1);
		if (_isEnd)
		{
			isEx[IS_WIN] = true;
		}

		return true;
	}
	/// <summary>
	/// リジェネの加算をやっていく
	/// </summary>
	/// <returns></returns>
	bool RunRegen(int _type, bool _isInit)
	{
		// Regen animates the acting side as healing through the default lanes.
		if (UpdateHitPointUI(_type, _isInit, false))
		{
			return true;
		}

		return false;
	}
	/// <summary>
	/// 状態異常によるダメージをやっていく
	/// </summary>
	/// <returns></returns>
	bool RunBadState(int _type, bool _isInit)
	{
		//毒で負の値の場合は0にする
		if (_isInit)
		{
			// For poison (kind 9) a negative amount is raised to 0 before it is applied as damage.
			if(dt.CheckBadState(_type) == 9)
			{
				if(exData[I_TOTAL_DAMAGE] < 0)
				{
					exData[I_TOTAL_DAMAGE] = 0;
				}
			}
		}

		if (UpdateHitPointUI(_type, _isInit, true))
		{
			bool _isEnd = dt.IsDead(_type);
			if (_type == 0)
			{
				//プレイヤーの死亡判定
				if (_isEnd)
				{
					isEx[IS_LOSE] = true;
					return true;
				}
				return true;
			}

			//敵の死亡判定
			if (_isEnd)
			{
				isEx[IS_WIN] = true;
				return true;
			}
			
			return true;
		}
		return false;
	}


	#endregion
	#region ターン関数
	#region 初期出現
	/// <summary>
	/// 敵が出現し終わったかの判定
	/// </summary>
	bool EnemyAppear()
	{
		// On the first call: shows the enemy and enemy HP canvases, starts the enemy fade-in from
		// 0 and disables the commands.
		if (!isEx[IS_INIT_ENEMY_APPEAR])
		{
			//初期出現時のターン
			isEx[IS_INIT_ENEMY_APPEAR] = true;
			ui.SetUIActive(eUIKind.Canvas_Battle_Enemy,true);
			ui.SetUIActive(eUIKind.Canvas_Battle_EnemyState, true);
			ui.SetUIAlpha(eUIKind.Canvas_Battle_EnemyParent, 0f);
			ui.SetUIFade(eUIKind.Canvas_Battle_EnemyParent, EnemyFadeInSpeed, 1f);
			SetInputButtonActive(false);
		}
		else
		{
			// Once the fade is nearly complete, the UI slide-in state 32 is scheduled.
			if (ui.GetUIAlpha(eUIKind.Canvas_Battle_EnemyParent) >= 0.999f)
			{
				SetChangeTurnTimeWait(32, nextActionWait[21], false);
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// バトルUIのウインドウ表示
	/// </summary>
	/// <returns></returns>
	bool ShowBattleUIWindowIn()
	{

		// Slides the enemy state, player, party state and command panels toward 0 each frame by
		// WindowInSpeed; the command Group2 and Group4 move along x.
		if (CheckTurnTimeWait() == 0)
		{
			return true;
		}

		RectTransform _icon;
		UserUI.eUIKind _kind = eUIKind.Canvas_Battle_EnemyState;
		float _x = 0.0f;
		float dir = WindowInSpeed;
		float _initUp = 0.0f;
		string _ha = string.Empty;
		for (int i = 0; i < 4; i++)
		{
			switch (i)
			{
				case 0: _kind = eUIKind.Canvas_Battle_EnemyState;
					_ha = string.Empty;
					_initUp = 0.0f;
				break;

				case 1: _kind = GetPlayerUIKind();
					_ha = string.Empty;
					_initUp = 0.0f;
					break;

				case 2: _kind = eUIKind.Canvas_Battle_PlayerState;
					_ha = string.Empty;
					_initUp = 0.0f;
					break;
				case 3: _kind = eUIKind.Canvas_Battle_Command;
					_ha = string.Empty;
					_initUp = 0.0f;
					break;
			}

			_icon = ui.GetUIChild<RectTransform>(_kind, _ha + "Group1");
			if (_icon.anchoredPosition.y > 0)
			{
				_x = Mathf.Clamp(_icon.anchoredPosition.y - dir, 0, _icon.anchoredPosition.y);
			}
			else if (_icon.anchoredPosition.y < 0)
			{
				_x = Mathf.Clamp(_icon.anchoredPosition.y + dir, _icon.anchoredPosition.y, 0);
			}
			//戻る
			//プレイヤーなら初期位置調整
			if (i == 2)
			{
				_icon.anchoredPosition = new Vector2(_icon.anchoredPosition.x, Mathf.Clamp(_x + _initUp, _x, _initUp));
			}
			else if (i == 1)
			{
				_icon.anchoredPosition = new Vector2(_icon.anchoredPosition.x, Mathf.Clamp(_x + _initUp, _x, _initUp));

				//フレームの位置を初期位置に合わせる
				RectTransform _cutin = ui.GetUIChild<RectTransform>(_kind, _ha + "Group1/Frame1");
				Vector2 _aap = _cutin.anchoredPosition;
				_aap.y = -_initUp;
				_cutin.anchoredPosition = _aap;
			}
			else
			{
				_icon.anchoredPosition = new Vector2(_icon.anchoredPosition.x, _x);
			}


			if (i == 3)
			{
				_icon = ui.GetUIChild<RectTransform>(_kind, _ha + "Group2");

				if (_icon.anchoredPosition.x > 0)
				{
					_x = Mathf.Clamp(_icon.anchoredPosition.x - dir, 0, _icon.anchoredPosition.x);
				}
				else if (_icon.anchoredPosition.x < 0)
				{
					_x = Mathf.Clamp(_icon.anchoredPosition.x + dir, _icon.anchoredPosition.x, 0);
				}
				//戻る
				_icon.anchoredPosition = new Vector2(_x, _icon.anchoredPosition.y);
				

				_icon = ui.GetUIChild<RectTransform>(_kind, _ha + "Group4");

				if (_icon.anchoredPosition.x > 0)
				{
					_x = Mathf.Clamp(_icon.anchoredPosition.x - dir, 0, _icon.anchoredPosition.x);
				}
				else if (_icon.anchoredPosition.x < 0)
				{
					_x = Mathf.Clamp(_icon.anchoredPosition.x + dir, _icon.anchoredPosition.x, 0);
				}
				//戻る
				_icon.anchoredPosition = new Vector2(_x, _icon.anchoredPosition.y);
			}
		}



		// Completion is judged from the last moved value, Group4's x. The auto button then moves
		// into the command canvas's "panel" child, the portraits move to the front canvas and the
		// first turn begins.
		if (_x == 0)
		{
			ui.GetUIChild<Transform>(eUIKind.Canvas_Battle_Command, "Group2/AutoButton").SetParent(ui.GetUI<Transform>(eUIKind.Canvas_Battle_Command).Find("panel"),false);
			ChangePlayerCanvas(0);
			return ToInputCommandAction(1);
		}
		return true;
	}

	/// <summary>
	/// 敵の出現コメントを出し終わったか
	/// </summary>
	bool EnemyAppearComment()
	{
		// State 1: opens the comment window on the ready frame, writes the appear text once the
		// window has opened, and starts the first turn on a tap, A or B.
		int _set = CheckTurnTimeWait();
		if (_set == 0)
		{
			return true;
		}
		if(_set == 2)
		{
			ui.SetUIActive(eUIKind.Canvas_Battle_Comment, true);
			CommentMessage.text = string.Empty;
			CommentWindow.SetChangeData(true);
			return true;
		}
		else
		{
			if (!CommentWindow.IsEnded)
			{
				return true;
			}

			if(CommentWindow.IsInitCheckEnded)
			{
				CommentWindow.IsInitCheckEnded = false;
				CommentMessage.text = "敵出現！！！";
			}

			if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked) ||
			hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1) ||
			hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
			{
				CommentMessage.text = string.Empty;
				CommentWindow.SetChangeData(false);
				return ToInputCommandAction(1);
			}

			return true;
		}
	}
	#endregion
	#region コマンド選択
	/// <summary>
	/// Runs the party's turn-start checks in order: event (1 or 11), regen (2), unable to act (4),
	/// command input (3). The first check that finds work schedules a state and returns false;
	/// otherwise the next case runs within the same call.
	/// </summary>
	bool ToInputCommandAction(int _turn)
	{
		while (true)
		{
			switch (_turn)
			{
				case 1:		//戦闘開始
				case 11:	//ターン経過
				// IsPlayAllEvent runs three times before IsMoveBattleEvent reads the requests the
				// event made.
				if (IsCheckEvent(0, 0))
				{
					IsPlayAllEvent();
					IsPlayAllEvent();
					IsPlayAllEvent();
					if (IsMoveBattleEvent(0))
					{
						return false;
					}
					else
					{
						// With no request, the loop goes back to the same case and checks the
						// event again.
						continue;
					}
				}
				else
				{
					_turn = 2;
					continue;
				}
				
				case 2://リジェネ判定
					if (IsCheckRegen(0))
					{
						SettingTalkData(0, 4);	//リジェネ開始
						SetChangeTurnTimeWait(35, nextActionWait[7], false);
						return false;
					}
					else
					{
						_turn = 4;
						continue;
					}
				case 4://行動できない状態異常処理
					if (IsCheckNotAction(0))
					{
						SettingTalkData(0, 3);	//行動不能を知らせる
						SetChangeTurnTimeWait(35, nextActionWait[8], false);
						return false;
					}
					else
					{
						_turn = 3;
						continue;
					}
				case 3:	//行動を入力する
					// A skip requested by an item jumps straight to the end-of-action checks.
					if (isEx[IS_TURN_SKIP])
					{
						isEx[IS_TURN_SKIP] = false;
						return ToBadStateAction(7);
					}
					// Schedules command input and starts the command panels sliding back into
					// view.
					SetChangeTurnTimeWait(5, nextActionWait[1], /*_isUseWait*/false);
					isEx[IS_TURN_END_CMD_MOVE] = true;	//ターンの終わりにコマンドを戻し始める
					return false;
			}
			break;
		}
		// Reached only for a _turn value that has no case.
		return true;
	}

	/// <summary>
	/// Waits for the panels to return. On the ready frame it enables the commands and refreshes the
	/// skill-ready effects; after that it reads one command per frame from buttons, hardware keys
	/// or auto battle.
	/// </summary>
	bool InputCommand()
	{
		if (!MoveCommandButtonPosition(false))
		{
			return true;
		}

		// From this point the auto toggle in Update is accepted.
		isEx[IS_CAN_INPUT_AUTO] = true;
		int m_checkTurn = CheckTurnTimeWait();
		if (m_checkTurn == 0)
		{
			return true;
		}
		
		if (m_checkTurn == 2)
		{
			exData[I_ATTACK_COUNT] = 0;
			SetInputButtonActive(true);
			ui.GetButtonEventUnique();

			EffectManager eff = SingletonMonoBehaviour<EffectManager>.Instance;
			bool _isUse;
			//使用可能スキルがあるならエフェクトを生成
			for (int i = 0; i < dt.BattlePartyLength; i++)
			{
				_isUse = false;
				// A party member gets the ready effect when the party is not silenced and that
				// member's skill is usable. The effect is created once and destroyed when the
				// skill stops being usable.
				if (!dt.IsCheckSilence(0) && dt.IsCheckPlayerUseSkill(i,ref _isUse))
				{
					if (exData[I_SKILL_READY_EFF_0 + i] == -1)
					{
						exData[I_SKILL_READY_EFF_0+i] = eff.CreateEffectDataList(8, GetPlayerUIPosition(i), true, 0, 0, 2, true, true);//生成してIDを入れる
						eff.PlayWaitingAnimetionIndex(exData[I_SKILL_READY_EFF_0 + i], 2);
					}
				}
				else
				{
					if (exData[I_SKILL_READY_EFF_0 + i] != -1)//動作中にスキルが使用不可能状態になった場合
					{
						eff.RequestDestoryIndex(exData[I_SKILL_READY_EFF_0 + i], 2);
						exData[I_SKILL_READY_EFF_0 + i] = -1;
					}
				}

				// When the check sets _isUse, a one-shot effect 130 is added on that member.
				if (_isUse)
				{
					eff.PlayWaitingAnimetionIndex(eff.CreateEffectDataList(130, GetPlayerUIPosition(i), false, 0, 0, 2, true, true), 2);
				}
			}
		}

		eButtonUniquType _btnType = ui.GetButtonEventUnique();

		// With hardware keys enabled: L uses hero only while its button is interactable, X opens
		// items, Y escapes, the stick moves focus and A confirms the focused button. Without them,
		// B means escape.
		if (hardKey.IsCheckEnable())
		{
			if (HeroPointButton.interactable && hardKey.GetInputKey(eHardKeyKind.L, eHardKeyInput.Down, true, -1))
			{
				_btnType = eButtonUniquType.Battle_Hero;
				hardKey.SetInputKeyDelay();
			}
			else if (hardKey.GetInputKey(eHardKeyKind.X, eHardKeyInput.Down, true, -1))
			{
				_btnType = eButtonUniquType.Battle_Item;
				hardKey.SetInputKeyDelay();
				Debug.Log("INPUT_X");
			}
			else if (hardKey.GetInputKey(eHardKeyKind.Y, eHardKeyInput.Down, true, -1))
			{
				_btnType = eButtonUniquType.Battle_Escape;
				hardKey.SetInputKeyDelay();
			}
			else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
			{
				hardKey.MoveGroup(-1, 0, true, true, -1);
			}
			else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
			{
				hardKey.MoveGroup(1, 0, true, true, -1);
			}
			else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1))
			{
				//決定ボタンの項目
				_btnType = hardKey.GetGroupButtonType();
				hardKey.SetInputKeyDelay();
			}
		}
		else
		{
			if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
			{
				_btnType = eButtonUniquType.Battle_Escape;
				hardKey.SetInputKeyDelay();
			}
		}


		// Auto battle forces a plain attack on every frame, overriding any input.
		if (isEx[IS_AUTO_BATTLE])
		{
			_btnType = eButtonUniquType.Battle_Attack;
		}

		//アクション
		if (_btnType !=  eButtonUniquType.None)
		{
			// Stores the enum value; the later talk and effect code compares it with 9 for attack
			// and 10 for guard.
			exData[I_INPUT_COMMAND_KIND] = (int)_btnType;
			switch (_btnType)
			{
				// Attack and guard go straight to the attacker-talk state with talk action 5.
				case eButtonUniquType.Battle_Attack:  //通常攻撃
				case eButtonUniquType.Battle_Guard:	//防御
					SetInputButtonActive(false);
					SettingTalkData(0, 5);
					SetChangeTurnTimeWait(35, nextActionWait[25], false);
					return false;
				// The auto button is handled in Update, so nothing happens here.
				case eButtonUniquType.Battle_Auto://オートバトル
					break;
				case eButtonUniquType.Battle_Item://アイテム
					Debug.Log("SET_ITEM_WAIT");
					SetChangeTurnTimeWait(23, nextActionWait[17], false);
					return false;
				// Bosses refuse escape with a message and a cancel sound, and input stays in this
				// state.
				case eButtonUniquType.Battle_Escape://逃亡
					if (dt.IsTableBoss)
					{
						//ボスは逃げれない
						Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(181), true, 0.3f, 0, -1);
						SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(SingletonMonoBehaviour<SeList>.Instance.CanselSe.GetName(), 0f);
						return true;
					}
					SetChangeTurnTimeWait(20, nextActionWait[14], false);
					return false;
				case eButtonUniquType.Battle_Hero://行動ヒーロー使用
					// The hero boost applies only in the consume window's confirm callback, which
					// reserves a critical, marks hero as on and disables the button; input stays
					// in this state.
					Evt.SetConsumeUI(false, 3, BattleHeroCount, 31, () =>
					{
						HRP_NextCritical();
						isEx[IS_HERO_ON] = true;
						HeroPointButton.interactable = false;
					}, null);
					break;
				case eButtonUniquType.Battle_Skill_1:		//スキル使用
				case eButtonUniquType.Battle_Skill_2:
				case eButtonUniquType.Battle_Skill_3:
				case eButtonUniquType.Battle_Skill_4:
					switch (_btnType)
					{
						case eButtonUniquType.Battle_Skill_1:
							// Skill buttons 1 to 4 map to party slots 0 to 3; both the slot index
							// and that slot's character id are stored.
							exData[I_USE_SKILL_CHARA] = dt.dataParty[0];
							exData[I_SKILL_SEL_NUM_CHAR] = 0;
							break;
						case eButtonUniquType.Battle_Skill_2:
							exData[I_USE_SKILL_CHARA] = dt.dataParty[1];
							exData[I_SKILL_SEL_NUM_CHAR] = 1;
							break;
						case eButtonUniquType.Battle_Skill_3:
							exData[I_USE_SKILL_CHARA] = dt.dataParty[2];
							exData[I_SKILL_SEL_NUM_CHAR] = 2;
							break;
						case eButtonUniquType.Battle_Skill_4:
							exData[I_USE_SKILL_CHARA] = dt.dataParty[3];
							exData[I_SKILL_SEL_NUM_CHAR] = 3;
							break;
					}
					// Focus is saved so SelectSkill can restore it afterwards.
					hardKey.SetGroupSave(0);
					SetChangeTurnTimeWait(27, nextActionWait[19], false);
					return false;
			}
		}
		
		return true;
	}
	#endregion
	#region コマンドタップ
	/// <summary>
	/// State 33: slides the panels first, then waits for a tap or a cancel.
	/// </summary>
	bool CommandTapWait()
	{
		if (!RunChangeCommandButton(true))
		{
			return true;
		}

		int m_num = CheckTurnTimeWait();
		if (m_num == 0)
		{
			return true;
		}
		// Cancel destroys the tap-wait effects, slides the panels back and returns to command
		// input.
		if (ui.GetButtonEventUnique() == eButtonUniquType.Battle_Command_Cansel)
		{
			for (int i = 0; i < TapWaitEffIndexList.Count; i++)
			{
				SingletonMonoBehaviour<EffectManager>.Instance.RequestDestoryIndex(TapWaitEffIndexList[i], 2);
			}

			//ボタンを戻す
			SetChangeCommandButton();

			//コマンド入力に戻す
			SetChangeTurnTimeWait(5, nextActionWait[23], false);
			return false;
		}
		// A tap counts in either of two rects: one starting at 30 percent of the screen height
		// with full width, or the left 60 percent of the width at full height. Auto battle counts
		// as a tap.
		bool _isTapTriger = false;
		//触れた瞬間
		if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked, new Rect(0,Screen.height * 0.3f, Screen.width, Screen.height))
			||
			isEx[IS_AUTO_BATTLE])
		{
			_isTapTriger = true;
		}
		if(!_isTapTriger)
		{
			if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked, new Rect(0, 0, Screen.width * 0.6f, Screen.height)))
			{
				_isTapTriger = true;
			}
		}


		if (!_isTapTriger)
		{
			return true;
		}
		//ボタンを戻す
		isEx[IS_CMD_CHANGE_AC] = true;
		// Both panels start moving back.
		isEx[IS_CMD_CHANGE_CN] = true;

		//エフェクト削除
		EffectManager eff = SingletonMonoBehaviour<EffectManager>.Instance;
		for(int i = 0; i < TapWaitEffIndexList.Count; i++)
		{
			eff.RequestDestoryIndex(TapWaitEffIndexList[i], 2);
		}

		// Attack (9) and guard (10) both use effect 10; other kinds leave -1.
		int _dataID = -1;
		switch (exData[I_INPUT_COMMAND_KIND])
		{
			case 9: _dataID = 10; break;
			case 10: _dataID = 10; break;
		}

		//タップ終了エフェクト生成
		exData[I_CMD_TAP_END_EFF_VIEW_ID] = eff.CreateEffectDataList(/*_id*/_dataID
			, /*_pos*/Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height / 2))
			, /*_flipX*/false, /*_atkCnt*/0, /*_cnt*/0, /*_mn*/2, /*_chViewList*/true, /*_chAtCount*/true);


		// State 34 plays this effect while the panels slide back.
		SetChangeTurnTimeWait(34, nextActionWait[24], false);
		eff.PlayWaitingAnimetionIndex(exData[I_CMD_TAP_END_EFF_VIEW_ID], 2);
		return false;
	}
	/// <summary>
	/// Waits for the panels, then for the tap-end effect to finish, before starting the attacker
	/// talk with action 5.
	/// </summary>
	bool CommandTapWaitEnd()
	{
		if (!RunChangeCommandButton(false))
		{
			return true;
		}

		int m_num = CheckTurnTimeWait();
		if (m_num == 0)
		{
			return true;
		}

		//エフェクトが終わった時
		if (exData[I_CMD_TAP_END_EFF_VIEW_ID] != -1)
		{
			if(!SingletonMonoBehaviour<EffectManager>.Instance.GetViewList(exData[I_CMD_TAP_END_EFF_VIEW_ID]).IsView)
			{
				SettingTalkData(0, 5);
				SetChangeTurnTimeWait(35, nextActionWait[25], false);
				return false;
			}
			
		}
		return true;
	}
	#endregion
	#region 戦闘トーク・演出
	/// <summary>
	/// Slides the panels away first. Then it either skips the talk, applying the action and effects
	/// in one step and going to 36, or opens the talk window and waits for it to close.
	/// </summary>
	bool OnTalkOffense(int _type)
	{
		if (!MoveCommandButtonPosition(true))
		{
			return true;
		}

		int _set = CheckTurnTimeWait();
		if (_set == 0)
		{
			return true;
		}

		bool _isSkip = false;
		// In an event with neither a skill nor an attack line, the flow goes straight to the
		// defence talk. With a skill but no attack line, only the talk is skipped.
		if(isEx[IS_PREV_EV])
		{
			if(!isEx[IS_EV_BT_SK] && !isEx[IS_EV_BT_AT_TALK])
			{
				SetChangeTurnTimeWait(37, nextActionWait[27], false);
				return false;
			}
			else if(isEx[IS_EV_BT_SK] && !isEx[IS_EV_BT_AT_TALK])
			{
				_isSkip = true;
			}
		}
		if (!_isSkip)
		{
			switch (exData[I_TALK_PREV_ACTION])
			{
				case 3:		//行動不能アクション
				case 4:		//リジェネ
				case 8:		//状態異常アクション
				case 22:	//逃亡失敗
					_isSkip = true;
					break;
				// A party skill's talk plays only when isSkill[id, 1] is set.
				case 29:	//自分のスキルではない場合
					if (!dt.isSkill[exData[I_USE_SKILL_ID], 1])
					{
						_isSkip = true;
					}
					break;
			}
		}

		switch (exData[I_TALK_PREV_ACTION])
		{
			case 5:
			case 10:
				int _kind = (exData[I_TALK_PREV_ACTION] == 5 ? exData[I_INPUT_COMMAND_KIND] : exData[I_EN_ACTION_KIND]);
				// A plain attack never has attacker talk.
				if (_kind == 9)	//攻撃
				{
					_isSkip = true;
				}
				break;
		}

		//会話をスキップ
		if (_isSkip)
		{
			TalkWaitingSetAction(_type);
			TalkWaitingSetEffect(_type);
			SetChangeTurnTimeWait(36, nextActionWait[26], false);
			return false;
		}

		// The ready frame opens the window and applies the action, so the damage data exists
		// before the effects are created.
		if (_set == 2)
		{
			//会話ウインドウを出す
			InitTalkWindow();
			//アクション設定
			TalkWaitingSetAction(_type);
			return true;
		}
		else
		{
			if (!IsTalkWindowShow()) { return true; }

			// The effects and numbers are created on the same frame the text is set.
			if (TalkWindowShowInitProc(true, _type))
			{
				//エフェクト描画
				TalkWaitingSetEffect(_type);
				return true;
			}

			if (ClickTalkWindowHide(true))
			{
				//演出を飛ばして防御側の会話へ進むか
				bool _isSkipFirstEvent = false;
				// After an event line without a skill, or after a failed escape, the effect step
				// is skipped and the defence talk follows.
				if (isEx[IS_PREV_EV] && !isEx[IS_EV_BT_SK])
				{
					_isSkipFirstEvent = true;
				}
				if (!_isSkipFirstEvent && exData[I_TALK_PREV_ACTION] == 22)
				{
					_isSkipFirstEvent = true;
				}
				if (_isSkipFirstEvent)
				{
					SetChangeTurnTimeWait(37, nextActionWait[27], false);
					return false;
				}

				switch (exData[I_TALK_PREV_ACTION])
				{
					case 5:
					case 10:
						int _kind = (exData[I_TALK_PREV_ACTION] == 5 ? exData[I_INPUT_COMMAND_KIND] : exData[I_EN_ACTION_KIND]);
						// A guard has no effect and goes straight to the acting side's
						// end-of-action checks.
						if (_kind == 10)	//防御
						{
							//防御の場合は演出無し
							switch (exData[I_TALK_PREV_ACTION])
							{
								case 5: return ToBadStateAction(7);
								case 10: return ToBadStateActionEnemy(7);
							}
						}
					break;
				}

				//演出へ
				SetChangeTurnTimeWait(36, nextActionWait[26], false);
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// スキルの演出
	/// </summary>
	bool OnBattleEffect(int _type)
	{
		// Waits for the talk window to finish closing, then plays the effects on the ready frame
		// and animates HP until done. It then shows the numbers after the effects end, shows any
		// queued status messages one at a time, and finally routes to the next step.
		if (!IsTalkWindowShow()) { return true; }
		int _set = CheckTurnTimeWait();
		if (_set == 0)
		{
			return true;
		}

		// _isInit is true only on the ready frame, which is when the HP changes are applied.
		bool _isInit = false;
		if (_set == 2)
		{
			SingletonMonoBehaviour<EffectManager>.Instance.PlayWaitingAllAnimetion(2);
			isEx[IS_DAMAGE_NUM_VIEW] = false;
			_isInit = true;
		}

		bool _isDamageEnd = true;


		switch (exData[I_TALK_PREV_ACTION])
		{
			case 5:
			case 10:
				//通常攻撃・コマンド
				int _kind = (exData[I_TALK_PREV_ACTION] == 5 ? exData[I_INPUT_COMMAND_KIND] : exData[I_EN_ACTION_KIND]);
				if (_kind == 9)	//攻撃
				{
					_isDamageEnd = RunDamage(dt.GetEnemyType(_type), _isInit);
				}
				break;
			case 25://アイテム
			case 29://スキル
				// Items and skills share RunSkillDamage.
				_isDamageEnd = RunSkillDamage(_type, _isInit);
				break;

			case 4://リジェネ
				_isDamageEnd = RunRegen(_type, _isInit);
				break;

			case 8://状態異常
				_isDamageEnd = RunBadState(_type, _isInit);
				break;
		}

		//計算終了しているかの確認
		if (!_isDamageEnd)
		{
			return true;
		}
		
		// The step waits while the effect list is still showing; the numbers are started once
		// after it ends.
		if (exData[I_PLAY_EFF_VIEW_LIST] != -1)
		{
			if (SingletonMonoBehaviour<EffectManager>.Instance.GetViewList(exData[I_PLAY_EFF_VIEW_LIST]).IsView)
			{
				return true;
			}
			if (!isEx[IS_DAMAGE_NUM_VIEW] && exData[I_BT_NUM_VIEW_ID] != -1)
			{
				ViewDamageNumber();
			}
		}

		// Then the step waits for the numbers to finish.
		if (exData[I_BT_NUM_VIEW_ID] != -1)
		{
			if (ui.GetUIChild<BattleNumberCreator>(eUIKind.Canvas_Battle_Damage, "View").ViewList[exData[I_BT_NUM_VIEW_ID]].IsView)
			{
				return true;
			}
		}

		//ここから先は終わった後の処理

		//状態メッセージ表示
		if (OnEffWindList.Count > 0)
		{
			// Opening phase: waits for any running comment animation, then opens the window.
			if (isEx[IS_ON_EFF_WIN_PREV])
			{
				if (!CommentWindow.IsEnded)
				{
					return true;
				}
				//条件を更新
				isEx[IS_ON_EFF_WIN_PREV] = false;
				isEx[IS_ON_EFF_WIN_AFTER] = true;

				//コメントウインドウを出す
				ui.SetUIActive(eUIKind.Canvas_Battle_Comment, true);
				// The text is set and then cleared, so the window opens empty; the real text is
				// written once the opening finishes.
				CommentMessage.text = GetOnEffWinComment();
				CommentWindow.SetChangeData(true);

				//テキスト書き換え
				CommentMessage.text = string.Empty;
			}

			if (isEx[IS_ON_EFF_WIN_AFTER])
			{
				//ウインドウが出しおわるまで待つ
				if (!CommentWindow.IsEnded)
				{
					return true;
				}

				//文章更新
				if (CommentWindow.IsInitCheckEnded)
				{
					// Writes the text once the window is open and restarts both skip timers.
					CommentWindow.IsInitCheckEnded = false;
					//テキストを確定させる
					CommentMessage.text = GetOnEffWinComment();
					SetTalkSkipTime();
					return true;
				}

			}

			//スキップ+触れた瞬間
			bool _isSkip = IsCheckTalkSkip();
			// On a tap, A, B or timeout, the front message is removed. A remaining message reopens
			// the window; when the queue empties, the steal and bad-state death flags are cleared.
			if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked)
				|| hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1)
				|| hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1)
				|| _isSkip)
			{
				//条件を戻す
				isEx[IS_ON_EFF_WIN_AFTER] = false;

				CommentMessage.text = string.Empty;
				CommentWindow.SetChangeData(false);

				//表示リストを一つ削除する(先頭から）
				OnEffWindList.RemoveAt(0);
				OnEffTargList.RemoveAt(0);

				//もし残っているならもう一度フラグを立てる
				if (OnEffWindList.Count > 0)
				{
					isEx[IS_ON_EFF_WIN_PREV] = true;
				}
				else
				{
					isEx[IS_STEAL] = false;
					isEx[IS_BAD_STATE_DEAD] = false;
				}
			}

			return true;
		}

		// The loss is checked before the win.
		if (isEx[IS_LOSE])
		{
			SetLose();
			return false;
		}
		if (isEx[IS_WIN])
		{
			SetWin();
			return false;
		}

		//ダメージ処理後に会話イベントがあるなら待つようにする
		if (isEx[IS_PREV_EV] && !isEx[IS_EV_BT_DF_TALK])
		{
			// A pending event with no defence line resumes the turn chain here through state 31.
			if (IsCheckPrevEvent())
			{
				return false;
			}
		}

		// Regen continues with the unable-to-act check. Unable-to-act runs the end-of-action
		// checks. A bad state goes straight to turn end (8), so it is not checked twice. A failed
		// escape or an item runs the party's end-of-action checks.
		switch (exData[I_TALK_PREV_ACTION])
		{
			case 4:	//リジェネ
				if (_type == 0) { return ToInputCommandAction(4); }
				return ToEnemyAction(4);
			case 3:	//行動不能アクション
				dt.ResetBattleCountData(_type);
				if (_type == 0) { return ToBadStateAction(7); }
				return ToBadStateActionEnemy(7);
			case 8:	//状態異常アクション
				if (_type == 0) { return ToBadStateAction(8); }
				return ToBadStateActionEnemy(8);
			case 29:	//スキル
				// A skill without isSkill[id, 2] ends the action with no defence talk, and so does
				// one whose target cannot act with kind 5 or 6; any other skill falls through to
				// the defence talk.
				if (!dt.isSkill[exData[I_USE_SKILL_ID], 2])
				{
					if (_type == 0) { return ToBadStateAction(7); }
					return ToBadStateActionEnemy(7);
				}
				switch (dt.CheckNotAction(dt.GetEnemyType(_type)))
				{
					case 5:
					case 6:
						if (_type == 0) { return ToBadStateAction(7); }
						return ToBadStateActionEnemy(7);
				}
				break;
			case 22:	//逃亡失敗
			case 25:	//アイテム
				return ToBadStateAction(7);
		}

		// Plain attacks end with no defence talk; anything left goes to the defence talk state 37.
		switch (exData[I_TALK_PREV_ACTION])
		{
			case 5:
				return ToBadStateAction(7);
			case 10:
				return ToBadStateActionEnemy(7);
		}
		SetChangeTurnTimeWait(37, nextActionWait[27], false);
		return false;
	}

	/// <summary>
	/// Starts all waiting number animations and marks them started, so OnBattleEffect does this
	/// only once.
	/// </summary>
	public void ViewDamageNumber()
	{
		isEx[IS_DAMAGE_NUM_VIEW] = true;
		ui.GetUIChild<BattleNumberCreator>(eUIKind.Canvas_Battle_Damage, "View").PlayWaitingAllAnimation();
	}

	/// <summary>
	/// State 37: the defending side, the opposite of _type, speaks; then the acting side's
	/// end-of-action checks run.
	/// </summary>
	bool OnTalkDefense(int _type)
	{
		if (isEx[IS_PREV_EV] && !isEx[IS_EV_BT_DF_TALK])
		{
			if (IsCheckPrevEvent())
			{
				return false;
			}
		}

		// After a MISS against the defending side, the defence talk is skipped.
		if (isEx[IS_TALK_MISS] && exData[I_SKILL_MISS_SIDE] == dt.GetEnemyType(_type))
		{
			isEx[IS_TALK_MISS] = false;

			if (_type == 0)
			{
				return ToBadStateAction(7);
			}
			else
			{
				return ToBadStateActionEnemy(7);
			}
		}

		int _set = CheckTurnTimeWait();
		if (_set == 0)
		{
			return true;
		}

		if (_set == 2)
		{
			//会話ウインドウを出す
			InitTalkWindow();
			return true;
		}
		else
		{
			if (!IsTalkWindowShow()) { return true; }

			// TalkWindowShowInitProc picks a random speaker from the defending side.
			if (TalkWindowShowInitProc(false, dt.GetEnemyType(_type)))
			{
				return true;
			}

			if (ClickTalkWindowHide(false))
			{
				// In an event, a pending return goes through state 31 instead.
				if (isEx[IS_PREV_EV])
				{
					//会話イベントで行動している場合
					if (IsCheckPrevEvent())
					{
						return false;
					}
				}

				//アクション
				if (_type == 0)
				{
					return ToBadStateAction(7);
				}
				else
				{
					return ToBadStateActionEnemy(7);
				}
			}
			return true;
		}
	}
	#endregion
	#region 戦闘行動不能ステート
	/// <summary>
	/// 行動後の状態異常の判定を行う
	/// </summary>
	/// <param name="_turn"></param>
	bool ToBadStateAction(int _turn)
	{
		// The party's end-of-action chain: 7 clears the turn save and checks events with timing 1,
		// 2 checks for bad states, and 8 schedules the enemy turn.
		while (true)
		{
			switch (_turn)
			{
				case 7: //事前行動終了
					dt.InitBattleDataTurnSave();
					if (IsCheckEvent(0, 1))
					{
						IsPlayAllEvent();
						IsPlayAllEvent();
						IsPlayAllEvent();
						if (IsMoveBattleEvent(1))
						{
							return false;
						}
						else
						{
							continue;
						}
					}
					else
					{
						_turn = 2;
						continue;
					}

				case 2:	//状態異常
					if (IsCheckBadState(0))
					{
						SettingTalkData(0, 8);	//状態異常
						SetChangeTurnTimeWait(35, nextActionWait[9], false);
						return false;
					}
					else
					{
						_turn = 8;
						continue;
					}
				case 8: //ターン終了
					SetChangeTurnTimeWait(9, nextActionWait[4], false);
					return false;
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// State 38: a fixed counter-attack comment that leads to the enemy turn start.
	/// </summary>
	bool EnemyAttackComment()
	{
		if (!IsTalkWindowShow()) { return true; }
		int _set = CheckTurnTimeWait();
		if (_set == 0)
		{
			return true;
		}
		if (_set == 2)
		{
			ui.SetUIActive(eUIKind.Canvas_Battle_Comment, true);
			CommentMessage.text = string.Empty;
			CommentWindow.SetChangeData(true);
			return true;
		}
		else
		{
			if (!CommentWindow.IsEnded)
			{
				return true;
			}

			//文章更新
			if (CommentWindow.IsInitCheckEnded)
			{
				CommentWindow.IsInitCheckEnded = false;
				CommentMessage.text = "敵の反撃だ！！";
				SetTalkSkipTime();
			}

			bool _isSkip = IsCheckTalkSkip();
			if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked)
				|| hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1)
				|| hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1)
				|| _isSkip)
			{
				CommentMessage.text = string.Empty;
				CommentWindow.SetChangeData(false);
				SetChangeTurnTimeWait(9, nextActionWait[4], false);
				return false;
			}

			return true;
		}
	}

	#endregion
	#region 敵ターン
	/// <summary>
	/// 敵のターン開始
	/// </summary>
	bool EnemyTurnStart()
	{
		// Updates the enemy side's status and the party's counter and skill turns, then starts the
		// enemy chain at its regen check; PlayerTurnStart does the mirror image.
		if (CheckTurnTimeWait() == 0) { return true; }
		dt.UpdateState(1);
		dt.btCount[0][6]++;
		dt.UpdateBattleSkillDataCT(0);
		dt.UpdateBattleSkillDataUseTurn(0);
		return ToEnemyAction(9);
	}

	/// <summary>
	/// 敵の行動不能の判定を行う
	/// </summary>
	/// <param name="_turn"></param>
	bool ToEnemyAction(int _turn)
	{
		// The enemy's turn-start chain: 9 regen, 4 unable to act, 3 event with timing 2, then 2
		// for an item skip or the action choice.
		while (true)
		{
			switch (_turn)
			{
				case 9:	//リジェネ判定
					if (IsCheckRegen(1))
					{
						SettingTalkData(1, 4);	//リジェネ開始
						SetChangeTurnTimeWait(35, nextActionWait[7], false);
						return false;
					}
					else
					{
						_turn = 4;
						continue;
					}
				case 4:	//行動不能判定
					if (IsCheckNotAction(1))
					{
						SettingTalkData(1, 3);	//行動不能を知らせる
						SetChangeTurnTimeWait(35, nextActionWait[8], false);
						return false;
					}
					else
					{
						_turn = 3;
						continue;
					}
				case 3:	//イベント判定
					if (IsCheckEvent(1, 2))
					{
						IsPlayAllEvent();
						IsPlayAllEvent();
						IsPlayAllEvent();
						if (IsMoveBattleEvent(2))
						{
							return false;
						}
						else
						{
							continue;
						}
					}
					else
					{
						_turn = 2;
						continue;
					}

				case 2:
					if (isEx[IS_TURN_SKIP])
					{
						isEx[IS_TURN_SKIP] = false;
						return ToBadStateActionEnemy(7);
					}

					SetChangeTurnTimeWait(10, nextActionWait[5], false); //行動決定
					return false;
			}
			break;
		}
		return true;
	}

	/// <summary>
	/// 敵の行動選択
	/// </summary>
	bool EnemyAction()
	{
		// Picks the enemy's action from dt.TableAction at the cursor: 0 skips to the next entry, 1
		// is attack, 2 guard and 3 skill, while 4, 5 and 6 each pick one of two actions at random.
		int m_check = CheckTurnTimeWait();
		if (m_check == 0)
		{
			return true;
		}

		int _action;
		// When a debug action is set, that index is used for the first read instead of the cursor.
		if (debug.DebugSetEnemyAction == -1)
		{
			_action = dt.TableAction[exData[I_EN_AC_COUNT]];
		}
		else
		{
			_action = dt.TableAction[debug.DebugSetEnemyAction];
		}

		// After five passes without a decision the action is forced to attack: a table of five 0
		// entries attacks on the sixth pass.
		int _loopCount = 0;
		while (true)
		{
			//行動テーブルを一巡しても決まらない場合は攻撃
			if (++_loopCount > 5)
			{
				_action = 1;
			}
			switch (_action)
			{
				//ランダム指定
				case 5://攻撃 or 防御
					if (UnityEngine.Random.Range(0, 2) == 0) { _action = 1; }
					else { _action = 2; }
				break;

				case 6://防御 or スキル
					if (UnityEngine.Random.Range(0, 2) == 0) { _action = 2; }
					else { _action = 3; }
				break;
			
				case 4://攻撃 or スキル
					if (UnityEngine.Random.Range(0, 2) == 0) { _action = 1; }
					else { _action = 3; }
				break;
			}

			switch (_action)
			{
				case 0:
					exData[I_EN_AC_COUNT]++;
					if (exData[I_EN_AC_COUNT] >= 5)
					{
						exData[I_EN_AC_COUNT] = 0;
					}
				_action = dt.TableAction[exData[I_EN_AC_COUNT]];
				continue;

				case 1:	//攻撃
					exData[I_EN_ACTION_KIND] = 9;
				break;
			
				case 2:	//防御
					exData[I_EN_ACTION_KIND] = 10;
				break;
			
				case 3://スキル
					exData[I_EN_ACTION_KIND] = 14;
					// A skill with no entry, one that cannot be used, or any skill under silence
					// moves the cursor on and tries the next entry.
					if (dt.btSK_EN[exData[I_EN_AC_COUNT], 0] == -1 || !dt.IsCheckEnemyUseSkill(exData[I_EN_AC_COUNT]) || dt.IsCheckSilence(1))
					{
						exData[I_EN_AC_COUNT]++;
						if (exData[I_EN_AC_COUNT] >= 5)
						{
							exData[I_EN_AC_COUNT] = 0;
						}
						_action = dt.TableAction[exData[I_EN_AC_COUNT]];
						continue;
					}
				break;
			}
			break;
		}

		// The skill user and skill id are read at the cursor before it advances.
		int _tp = -1, _skID = -1, _char = -1;
		if (exData[I_EN_ACTION_KIND] == 14)	//スキル
		{
			_char = dt.TableUser[exData[I_EN_AC_COUNT]];
			_skID = dt.btSK_EN[exData[I_EN_AC_COUNT], 0];
		}

		// The cursor moves on after every action, wrapping at 5.
		exData[I_EN_AC_COUNT]++;
		if (exData[I_EN_AC_COUNT] >= 5)
		{
			exData[I_EN_AC_COUNT] = 0;
		}
		// Attack and guard become talk action 10, and a skill becomes action 29.
		switch (exData[I_EN_ACTION_KIND])
		{
			case 9:		//攻撃
			case 10:	//防御
				_tp = 10;
				break;

			case 14:	//スキル
				_tp = 29;
				break;
		}


		SettingTalkData(1, _tp, _char, _skID);
		SetChangeTurnTimeWait(35, nextActionWait[25], false);
		return false;
	}

	/// <summary>
	/// 敵の行動後の状態異常の判定を行う
	/// </summary>
	/// <param name="_turn"></param>
	bool ToBadStateActionEnemy(int _turn)
	{
		// The enemy's end-of-action chain: 7 clears the turn save and checks for bad states; 8
		// schedules the party's next turn with the panels sliding back.
		while (true)
		{
			switch (_turn)
			{
				case 7:
					dt.InitBattleDataTurnSave();
					if (IsCheckBadState(1))
					{
						SettingTalkData(1, 8);	//状態異常
						SetChangeTurnTimeWait(35, nextActionWait[9], false);
						return false;
					}
					else
					{
						_turn = 8;
						continue;
					}

				case 8:
					isEx[IS_TURN_END_CMD_MOVE] = true;	//ターンの終わりにコマンドを戻し始める
					SetChangeTurnTimeWait(11, nextActionWait[6], false);	//次ターンプレイヤー
					return false;

			}
			break;
		}
		return true;
	}
	#endregion
	#region プレイヤーターン
	/// <summary>
	/// プレイヤーのターン開始
	/// </summary>
	bool PlayerTurnStart()
	{
		// Runs on every frame, before the wait check. The button is shown at 20 percent HP or
		// less, so 40 of 200 already shows it.
		float _hp = dt.btAB[0][0];
		float _maxhp = dt.btAB[0][1];
		if (_hp / _maxhp <= 0.2f)
		{
			HpAdsButton.gameObject.SetActive(true);
		}
		else
		{
			HpAdsButton.gameObject.SetActive(false);
		}

		if (CheckTurnTimeWait() == 0)
		{
			return true;
		}
		// On the ready frame: the party's status is updated, hero is cleared when no critical is
		// reserved, the enemy's counter and skill turns are updated, and the party chain starts
		// from 11.
		dt.UpdateState(0);

		//次のクリティカル予約がなければヒーローを解除
		if (!dt.HRP_NextCritical)
		{
			isEx[IS_HERO_ON] = false;
		}

		dt.btCount[1][6]++;
		dt.UpdateBattleSkillDataCT(1);
		dt.UpdateBattleSkillDataUseTurn(1);
		return ToInputCommandAction(11);
	}
	#endregion
	/// <summary>
	/// アイテムリスト選択
	/// </summary>
	bool SetItem()
	{
		// Opens the item list on the ready frame; with nothing to show, it returns to the command
		// chain at the unable-to-act check.
		int _num = CheckTurnTimeWait();
		if (_num == 0)
		{
			return true;
		}
		if (_num == 2)
		{
			exData[I_ITEM_LIST_ID] = -1;
			if (!OnItemList(I_ITEM_LIST_ID, true))
			{
				return ToInputCommandAction(4);
			}
			else
			{
				SetChangeTurnTimeWait(24, nextActionWait[18], false);
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// アイテムを使用する
	/// </summary>
	bool SelectItem()
	{

		// Runs the list, then the yes/no confirm: yes uses the item and no keeps the list open;
		// back returns to the commands.
		int _nodata = CheckTurnTimeWait();
		if (_nodata == 0)
		{
			return true;
		}
		if (SelectItemList(I_ITEM_LIST_ID, true, true))
		{
			return true;
		}

		bool _isYes = false;
		if (YesNoItemList(I_ITEM_LIST_ID, ref _isYes))
		{
			if (_isYes)
			{
				// An item without isItem[id, 1] is used up, one per use.
				if (!dt.isItem[exData[I_ITEM_LIST_ID], 1])
				{
					//減算
					dt.AddItem(exData[I_ITEM_LIST_ID], -1);
				}

				hardKey.SetGroup(eHardKeyButtonKind.Battle_Command, 0, false, true, true);
				SetInputButtonActive(false);

				//アクション設定
				int _skID = dt.itemData[exData[I_ITEM_LIST_ID], 7];
				// The item runs as talk action 25, with its skill taken from column 7 of the item
				// data.
				SettingTalkData(0, 25, -1, _skID, exData[I_ITEM_LIST_ID]);
				SetChangeTurnTimeWait(35, nextActionWait[25], false);
				return false;
			}
			return true;
		}
		if (BackItemList())
		{
			hardKey.SetGroup(eHardKeyButtonKind.Battle_Command, 0, false, true, true);
			return ToInputCommandAction(4);
		}
		return true;
	}

	/// <summary>
	/// スキルリスト選択
	/// </summary>
	bool SetSkill()
	{
		// Opens the chosen member's skill list, passing the party's silence state; an empty list
		// returns to the commands.
		int _num = CheckTurnTimeWait();
		if (_num == 0)
		{
			return true;
		}
		if (_num == 2)
		{
			exData[I_SKILL_LIST_ID] = -1;
			if (!OnSkillList(I_SKILL_LIST_ID, /*_isUse*/true, exData[I_USE_SKILL_CHARA], exData[I_SKILL_SEL_NUM_CHAR], dt.IsCheckSilence(0)))
			{
				return ToInputCommandAction(4);
			}
			else
			{
				SetChangeTurnTimeWait(28, nextActionWait[20], false);
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// スキルを使用する
	/// </summary>
	bool SelectSkill()
	{
		int _nodata = CheckTurnTimeWait();
		if (_nodata == 0)
		{
			return true;
		}

		//戻る動作
		switch (SelectSkillList(I_SKILL_LIST_ID, true, exData[I_USE_SKILL_CHARA], dt.IsCheckSilence(0), exData[I_SKILL_SEL_NUM_CHAR]))
		{
			case eButtonUniquType.Back:
				hardKey.ResotreGroupSave(0);
				return ToInputCommandAction(4);

			case eButtonUniquType.Skill_Use:
				hardKey.ResotreGroupSave(0);
				SetInputButtonActive(false);
				
				//アクション設定
				int _skID = exData[I_SKILL_LIST_ID];
				// The party slot index, not the character id, is passed as the speaker.
				SettingTalkData(0, 29, exData[I_SKILL_SEL_NUM_CHAR], _skID);
				SetChangeTurnTimeWait(35, nextActionWait[25], false);
				return false;
		}
		return true;
	}

	void SetWin()
	{
		//勝利のターン挿入
		SetChangeTurnTimeWait(16, nextActionWait[10], false);
	}

	/// <summary>
	/// 勝利時に敵を消す
	/// </summary>
	bool OnWinEnemyHide()
	{
		// On the ready frame the enemies fade out and the BGM stops; the result step follows once
		// alpha is near 0.
		int m_check = CheckTurnTimeWait();
		if (m_check == 0)
		{
			return true;
		}

		if (m_check == 2)
		{
			ui.SetUIFade(eUIKind.Canvas_Battle_EnemyParent, WinEnemyFadeOutTime, 0f);

			//BGMの停止
			SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
		}

		if (ui.GetUIAlpha(eUIKind.Canvas_Battle_EnemyParent) > 0.0001f)
		{
			return true;
		}

		SetChangeTurnTimeWait(17, nextActionWait[11], false);
		return false;
	}

	/// <summary>
	/// 勝利演出ウインドウ表示
	/// </summary>
	bool OnWinWindowShow()
	{
		int m_num = CheckTurnTimeWait();
		if (m_num == 0)
		{
			return true;
		}

		//演出クラス参照
		ResultUIController m_resultCtrl = ui.GetUI<ResultUIController>(eUIKind.Canvas_Battle_Result);

		//リザルト開始
		if (m_num == 2)
		{
			//獲得アイテム参照
			dt.GetResultItem(/*_itemName0*/ref exStr[STR_GET_ITEM_0], /*_itemName1*/ref exStr[STR_GET_ITEM_1]);
			// The last argument is false here and true when the hero button sets the result up
			// again.
			m_resultCtrl.InitSetting(/*_isWin*/true, /*_gold*/dt.GetResultGold(), /*_exp*/dt.GetResultEXP(), /*_itemName0*/exStr[STR_GET_ITEM_0], /*_itemName1*/exStr[STR_GET_ITEM_1], false);

			// The fade colour is set to black and faded in over 0 seconds.
			Evt.SetFadeColor(Color.black);
			Evt.FadeIn(0f);

			return true;
		}

		// Waits for the experience animation to finish.
		if (!m_resultCtrl.ProcExpUI())
		{
			return true;
		}
		bool b_IsCheckTapWait = m_resultCtrl.ProcTapWait();

		//HERO使用した時のウィンドウ表示中
		if (m_resultCtrl.IsCheckHeroButtonWait())
		{
			return true;
		}

		// The hero button or X offers the boost; on confirm the result window is set up again with
		// the boost flag.
		if (ui.GetButtonEventUnique() == eButtonUniquType.Result_Hero ||
			hardKey.GetInputKey(eHardKeyKind.X, eHardKeyInput.Down, true, -1))
		{
			Evt.SetConsumeUI(false, 5, ResultHeroCount, 31, () =>
			{
				//ウインドウのセットをもう一度呼ぶ
				m_resultCtrl.InitSetting(/*_isWin*/true, /*_gold*/dt.GetResultGold(), /*_exp*/dt.GetResultEXP(), /*_itemName0*/exStr[STR_GET_ITEM_0], /*_itemName1*/exStr[STR_GET_ITEM_1], true);
			}, null);
			return true;
		}

		// A finished tap wait goes to the field unless IsEx is set. Otherwise IsEx is cleared, so
		// a set IsEx delays the switch by at least one pass.
		if (b_IsCheckTapWait && !IsEx)
		{
			isEx[IS_CHANGE_FIELD] = true;
		}
		else
		{
			IsEx = false;
		}

		return true;
	}

	/// <summary>
	/// 敗北
	/// </summary>
	void SetLose()
	{
		//敗北のターン挿入
		SetChangeTurnTimeWait(18, nextActionWait[12], false);
	}

	/// <summary>
	/// 敗北演出ウインドウ表示
	/// </summary>
	bool OnLoseWindowShow()
	{
		// Builds the game-over screen on the ready frame, then waits while EnemyParent's alpha is
		// below 0.9999 before moving to the input state.
		int m_num = CheckTurnTimeWait();
		if (m_num == 0)
		{
			return true;
		}
		
		if (m_num == 2)
		{
			//GameOver画面出現
			ui.SetUIActive(eUIKind.Canvas_Battle_GameOver, true);
			//特定の配信チャンネルでは2回に1回だけ広告を出す
			if (PlatformControl.channel == "233" || PlatformControl.channel == "dt360" || PlatformControl.channel == "zte" || PlatformControl.channel == "jrtt" || PlatformControl.channel == "bilibili")
			{
				// For a fixed set of distribution channels a saved counter limits the call: it
				// goes 0, 1, 2, and the third defeat resets it and fires the callback. Other
				// channels fire the callback every time.
				int _count = PlayerPrefs.GetInt("CLEARCOUNT");
				if (_count >= 2)
				{
					PlayerPrefs.SetInt("CLEARCOUNT", 0);
					PlatformControl.Instance.sdkCallBack = PlatformControl.Instance.nullCallBack;
					PlatformControl.Instance.SDKCallBack(1);
				}
				else
				{
					_count++;
					PlayerPrefs.SetInt("CLEARCOUNT", _count);
				}
			}
			else
			{
				// The callback is set to the do-nothing callback before the call.
				PlatformControl.Instance.sdkCallBack = PlatformControl.Instance.nullCallBack;
				PlatformControl.Instance.SDKCallBack(1);
			}

			ui.SetUIAlpha(eUIKind.Canvas_Battle_GameOver, 0f);
			ScrollText textTips = ui.GetUIChild<ScrollText>(eUIKind.Canvas_Battle_GameOver, "Tips/Rect/Text");
			// Tips are shown only when dt.IsCheckTipsShow(2) allows; the panel two parents above
			// the text is toggled accordingly.
			if (dt.IsCheckTipsShow(2))
			{
				//表示
				if (!textTips.transform.parent.parent.gameObject.activeInHierarchy)
				{
					textTips.transform.parent.parent.gameObject.SetActive(true);
				}
				textTips.SetText(dt.tipsStr[dt.GetShowTips(2)]);
			}
			else
			{
				//非表示
				if (textTips.transform.parent.parent.gameObject.activeInHierarchy)
				{
					textTips.transform.parent.parent.gameObject.SetActive(false);
				}
			}
			ui.SetUIFade(eUIKind.Canvas_Battle_GameOver, LoseUIFadeInTime, 1f);


			//ロストエフェクトの生成と再生
			EffectManager eff = SingletonMonoBehaviour<EffectManager>.Instance;
			Vector2 _v = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0.5f));
			// Two effects are created at the screen centre: the first plays now and the second
			// waits for OnLoseInput.
			exData[I_LOSE_EFF_0] = eff.CreateEffectDataList(/*_id*/79
				, /*_pos*/_v
				, /*_flipX*/false, /*_atkCnt*/0, /*_cnt*/0, /*_mn*/2, /*_chViewList*/true, /*_chAtCount*/false);
			exData[I_LOSE_EFF_1] = eff.CreateEffectDataList(/*_id*/80
				, /*_pos*/_v
				, /*_flipX*/true, /*_atkCnt*/0, /*_cnt*/0, /*_mn*/2, /*_chViewList*/true, /*_chAtCount*/true);
			eff.PlayWaitingAnimetionIndex(exData[I_LOSE_EFF_0], 2);
			exDataf[F_LOSE_EFF_WAIT_TIME] = 0.0f;

			// The command canvas is hidden for the whole loss sequence.
			ui.SetUIActive(eUIKind.Canvas_Battle_Command, false);
			isEx[IS_LOSE] = false;	//もう一度入らない様にする
		}

		if (ui.GetUIAlpha(eUIKind.Canvas_Battle_EnemyParent) < 0.9999f)
		{
			return true;
		}
		SetChangeTurnTimeWait(19, nextActionWait[13], false);
		return false;
	}

	/// <summary>
	/// 敗北ウインドウ入力
	/// </summary>
	bool OnLoseInput()
	{
		// Plays the second lose effect once LoseEffectWaitTime has passed without it showing, and
		// removes the first effect.
		EffectManager eff = SingletonMonoBehaviour<EffectManager>.Instance;
		if (!eff.GetViewList(exData[I_LOSE_EFF_1]).IsView)
		{
			exDataf[F_LOSE_EFF_WAIT_TIME] += Time.deltaTime;
			if (exDataf[F_LOSE_EFF_WAIT_TIME] > LoseEffectWaitTime)
			{
				eff.PlayWaitingAnimetionIndex(exData[I_LOSE_EFF_1], 2);
				eff.RequestDestoryIndex(exData[I_LOSE_EFF_0], 2);
			}
		}

		int m_num = CheckTurnTimeWait();
		if (m_num == 0)
		{
			return true;
		}

		// The ready frame shows the buttons with the confirm window hidden and moves focus to the
		// lose buttons.
		if (m_num == 2)
		{
			isEx[IS_LOSE_CHECK] = false;
			ui.SetUIActive(eUIKind.Canvas_Battle_GameOver_Button, true);
			//子ウインドウを非表示にしておく
			ui.SetUIChildActive(eUIKind.Canvas_Battle_GameOver_Button, "Check", false);
			hardKey.SetGroup(eHardKeyButtonKind.Battle_Lose, 0, false, true, true);
			return true;
		}

		//復活・リトライ・戻る
		//確認画面を表示する

		if (!isEx[IS_LOSE_CHECK])
		{
			// Choice phase: revival goes through the consume window, while retry and back open the
			// confirm window.
			eButtonUniquType _selType = ui.GetButtonEventUnique();
			if (hardKey.IsCheckEnable())
			{
				if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
				{
					hardKey.MoveGroup(1, 0, false, true, -1);
				}
				else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
				{
					hardKey.MoveGroup(-1, 0, false, true, -1);
				}
				else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1))
				{
					_selType = hardKey.GetGroupButtonType();
				}
			}
			else
			{
				if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
				{
					_selType = eButtonUniquType.Battle_Lose_Back;
				}
			}
			switch (_selType)
			{
				case eButtonUniquType.Battle_Revial:
					// Revival takes effect only in the confirm callback. It clears the effects,
					// restores the party, redraws HP and returns to the party turn start with auto
					// off and focus on the commands. A win flag set alongside the loss starts the
					// win sequence instead.
					Evt.SetConsumeUI(false, 4, RivivalHeroCount, 31, () =>
					{
						isEx[IS_LOSE_CHECK] = true;
						exData[I_LOSE_CHECK_KIND] = (int)_selType;
						ui.SetUIActive(eUIKind.Canvas_Battle_GameOver, false);
						ui.SetUIActive(eUIKind.Canvas_Battle_GameOver_Button, false);

						//演出を消去
						if (eff.GetViewList(exData[I_LOSE_EFF_0]).IsView)
						{
							eff.RequestDestoryIndex(exData[I_LOSE_EFF_0], 2);
						}
						if (eff.GetViewList(exData[I_LOSE_EFF_1]).IsView)
						{
							eff.RequestDestoryIndex(exData[I_LOSE_EFF_1], 2);
						}

						//プレイヤー情報をリセット(味方キャラのHPを全回復させる)
						dt.RevivalDataReset();
						//ダメージゲージの再設置
						SetPlayerHPImage();
						isEx[IS_TURN_END_CMD_MOVE] = true;	//ターンの終わりにコマンドを戻し始める
						SetChangeTurnTimeWait(11, nextActionWait[6], false);
						SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(SingletonMonoBehaviour<SeList>.Instance.RecovarySe.GetName(), 0f);
						ui.SetUIActive(eUIKind.Canvas_Battle_Command, true);
						SetAutoButton(false);
						hardKey.InitGroup();
						hardKey.SetGroup(eHardKeyButtonKind.Battle_Command, 0, false, true, true);

						//もし、敗北時に勝利が入っていた場合勝利済みにする
						if (isEx[IS_WIN])
						{
							SetWin();
						}
					}, null);
					break;

				case eButtonUniquType.Battle_Retry:	//リトライ
				case eButtonUniquType.Battle_Lose_Back:	//戻る
					isEx[IS_LOSE_CHECK] = true;
					exData[I_LOSE_CHECK_KIND] = (int)_selType;
					SetLoseCheckWindow(_selType);
					return true;
			}
		}
		else
		{
			bool _isYes = false;
			bool _isSetButton = false;
			// Confirm phase: yes on retry reloads this battle after restoring the pre-battle data,
			// and yes on back goes to the title. No closes the confirm window and restores focus.
			if (hardKey.IsCheckEnable())
			{
				if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
				{
					hardKey.MoveGroup(-1, 0, false, true, -1);
				}
				else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
				{
					hardKey.MoveGroup(1, 0, false, true, -1);
				}
				else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1))
				{
					_isSetButton = hardKey.GetGroupButtonYesNo(ref _isYes);
				}
				else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
				{
					_isSetButton = true;
					_isYes = false;
				}
			}
			else
			{
				if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
				{
					_isSetButton = true;
					_isYes = false;
				}
			}

			if (_isSetButton || ui.IsButtonEventYesNo(ref _isYes))
			{
				if (_isYes)
				{
					switch ((eButtonUniquType)exData[I_LOSE_CHECK_KIND])
					{
						case eButtonUniquType.Battle_Revial://復活
							return false;

						case eButtonUniquType.Battle_Retry://リトライ
							isEx[IS_RELOAD_SCENE] = true;

							//バトルの計算結果などを戻す
							dt.BattlePrevData();

							return true;
						case eButtonUniquType.Battle_Lose_Back://戻る
							isEx[IS_CHANGE_TITLE] = true;
							return true;
						default:
							return true;
					}
				}
				isEx[IS_LOSE_CHECK] = false;
				ui.SetUIChildActive(eUIKind.Canvas_Battle_GameOver_Button, "Check", false);
				hardKey.ResotreGroupSave(0);
				return true;
			}
		}

		return true;
	}

	/// <summary>
	/// 敗北確認ウインドウの設定を行う
	/// </summary>
	/// <param name="_e"></param>
	void SetLoseCheckWindow(eButtonUniquType _e)
	{
		// Picks the message, yes and no locale ids for the chosen option; any other option leaves
		// -1.
		int _message = -1;
		int _yes = -1;
		int _no = -1;

		switch (_e)
		{
			case eButtonUniquType.Battle_Revial:	//復活テキスト
				_message = 226;
				_yes = 227;
				_no = 228;
				break;
			case eButtonUniquType.Battle_Retry:	//リトライテキスト
				_message = 223;
				_yes = 224;
				_no = 225;
				break;
			case eButtonUniquType.Battle_Lose_Back:	//戻るテキスト
				_message = 220;
				_yes = 221;
				_no = 222;
				break;
		}

		ui.SetUIChildActive(eUIKind.Canvas_Battle_GameOver_Button, "Check", true);
		ui.GetUIChild<Text>(eUIKind.Canvas_Battle_GameOver_Button, "Check/Window/Message").text = LocaleTextNames.GetLocaleText(_message);
		ui.GetUIChild<Text>(eUIKind.Canvas_Battle_GameOver_Button, "Check/Window/Yes/Text").text = LocaleTextNames.GetLocaleText(_yes);
		ui.GetUIChild<Text>(eUIKind.Canvas_Battle_GameOver_Button, "Check/Window/No/Text").text = LocaleTextNames.GetLocaleText(_no);
		// Focus is saved so that answering no can restore it.
		hardKey.SetGroupSave(0);
		hardKey.SetGroup(eHardKeyButtonKind.Battle_LoseCheck, 0, false, true, true);
	}
	/// <summary>
	/// 逃亡確認
	/// </summary>
	bool IsCheckEscape()
	{
		// Random.Range(0, 100) yields 0 to 99, and 80 of those values pass.
		if (ESCAPE_SUCCESS_RATE > Random.Range(0, 100))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// On the ready frame, shows the confirm window and focuses its buttons; yes rolls the escape
	/// and no returns to the commands.
	/// </summary>
	bool CheckEscape()
	{
		int m_num = CheckTurnTimeWait();
		if (m_num == 0)
		{
			return true;
		}

		if (m_num == 2)
		{
			ui.SetUIActive(eUIKind.Canvas_Battle_EscapeWindow, true);
			ui.SetUIActive(eUIKind.Canvas_Battle_EscapeButton, true);
			ui.GetUIChild<Text>(eUIKind.Canvas_Battle_EscapeWindow, ESCAPE_PATH).text = LocaleTextNames.GetLocaleText(178);

			//入力ボタンの挙動設定
			hardKey.SetGroupSave(0);
			hardKey.SetGroup(eHardKeyButtonKind.Battle_Escape, 0, false, true, true);
		}

		bool _isYes = false;
		bool _isSetButton = false;
		if (hardKey.IsCheckEnable())
		{
			if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
			{
				hardKey.MoveGroup(-1, 0, false, true, -1);
			}
			else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
			{
				hardKey.MoveGroup(1, 0, false, true, -1);
			}
			else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1))
			{
				_isSetButton = hardKey.GetGroupButtonYesNo(ref _isYes);
			}
			else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
			{
				_isSetButton = true;
				_isYes = false;
			}
		}
		else
		{
			if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
			{
				_isSetButton = true;
				_isYes = false;
				hardKey.SetInputKeyDelay();
			}
		}
		if (_isSetButton || ui.IsButtonEventYesNo(ref _isYes))
		{
			//入力ボタンの挙動を戻す
			hardKey.ResotreGroupSave(0);
			hardKey.SetInputKeyDelay();

			if (_isYes)
			{
				// The attempt is recorded as action 7 after the turn counters are reset.
				dt.ResetBattleCountData(0);	//初期化
				dt.btCount[0][10] = 7;	//逃亡
				bool _isSuccess = IsCheckEscape();

				ui.SetUIActive(eUIKind.Canvas_Battle_EscapeButton, false);
				if (_isSuccess)
				{
					//コメント出力
					ui.GetUIChild<Text>(eUIKind.Canvas_Battle_EscapeWindow, ESCAPE_PATH).text = LocaleTextNames.GetLocaleText(182);
					// Success uses the raw wait, not scaled by the debug rate.
					SetChangeTurnTimeWait(21, nextActionWait[15], true);
				}
				else
				{
					//コメント出力
					ui.GetUIChild<Text>(eUIKind.Canvas_Battle_EscapeWindow, ESCAPE_PATH).text = LocaleTextNames.GetLocaleText(183);
					// Failure leads on to OnEscapeFailure.
					SetChangeTurnTimeWait(22, nextActionWait[16], false);
				}
				return false;
			}

			//通常入力ボタンの挙動設定
			ui.SetUIActive(eUIKind.Canvas_Battle_EscapeWindow, false);
			ui.SetUIActive(eUIKind.Canvas_Battle_EscapeButton, false);
			// Declining returns to the command chain at the unable-to-act check.
			return ToInputCommandAction(4);
		}

		return true;
	}

	/// <summary>
	/// 逃亡成功
	/// </summary>
	bool OnEscapeSuccess()
	{
		int m_num = CheckTurnTimeWait();
		if (m_num == 0)
		{
			return true;
		}

		if (m_num == 2)
		{
			//SEの再生
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(SingletonMonoBehaviour<SeList>.Instance.EscapeSe.GetName(), 0f);
		}

		// A tap, A or B after a successful escape goes to the field.
		if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked) ||
			hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1)||
			hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
		{
			isEx[IS_CHANGE_FIELD] = true;
		}

		return true;
	}
	/// <summary>
	/// 逃亡失敗
	/// </summary>
	bool OnEscapeFailure()
	{
		int m_num = CheckTurnTimeWait();
		if (m_num == 0)
		{
			return true;
		}

		if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked) ||
			hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1) ||
			hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
		{
			ui.SetUIActive(eUIKind.Canvas_Battle_EscapeWindow, false);
			SetInputButtonActive(false);
			//アクション設定
			SettingTalkData(0, 22);
			// Failure costs the turn: the party plays talk action 22 and message 37 is queued.
			SetChangeTurnTimeWait(35, nextActionWait[25], false);
			AddOnEffWin(37, 0);
			return false;
		}

		return true;
	}

	/// <summary>
	/// 会話イベントの事前アクションに切り替える
	/// </summary>
	bool IsCheckPrevEvent()
	{
		// Leaves event mode. It sets state 31 directly, since OnPrevEvent uses no wait, slides the
		// panels, clears the turn save when a skill ran, and clears all event data.
		if (!isEx[IS_PREV_EV])
		{
			return false;
		}
		isEx[IS_PREV_EV] = false;
		exData[I_TURN_STATE] = 31;
		isEx[IS_TURN_END_CMD_MOVE] = true;
		if (isEx[IS_EV_BT_SK])
		{
			dt.InitBattleDataTurnSave();
		}
		BattleEventDataInit();
		return true;
	}

	/// <summary>
	/// 会話イベント後に元の流れへ戻す
	/// </summary>
	bool OnPrevEvent()
	{
		// Resumes at the recorded point: 0 reruns the party turn-start chain from its event check,
		// 1 reruns the end-of-action chain, and 2 continues the enemy chain at the unable-to-act
		// check.
		switch (exData[I_PREV_EV_TURN])
		{
			case 0: return ToInputCommandAction(11);
			case 1: return ToBadStateAction(7);
			case 2: return ToEnemyAction(4);
		}
		return true;
	}
	#endregion

	/// <summary>
	/// 次の攻撃をクリティカルにする
	/// </summary>
	public void HRP_NextCritical()
	{
		dt.HRP_NextCritical = true;
	}

	/// <summary>
	/// スキルCTリセット
	/// </summary>
	public void HRP_SkillCTReset()
	{
		// Zeroes the cooldown entry for every party slot and action index.
		for (int i = 0; i < 4; i++)
			for (int j = 0; j < OriginalGameData.BT_COUNT_NOW_AC; j++)
				dt.btSK_PL[i, j, OriginalGameData.BT_SK_CT] = 0;
	}

	/// <summary>
	/// 特攻を３ターン付与
	/// </summary>
	public void HRP_AddBuff()
	{
		int _turn = 3;

		// A negative buff value is reset to 0 and its icon removed before the new buff is added.
		if(dt.btBF[0][0] < 0)
		{
			dt.btBF[0][0] = 0;
			RemoveStateIcon(0, 19);
		}

		// Adds the icon when no buff is active and otherwise overrides its count; the buff then
		// lasts 3 turns.
		if (dt.btBF[0][0] == 0)
		{
			AddStateIcon(0, 19, _turn);
		}
		else
		{
			OverrideStateIcon(0, 19, _turn);
		}
		dt.btBF[0][0] = _turn;
	}
	/// <summary>
	/// 戦闘能力数値をデバッグへ表示
	/// </summary>
	void DebugStateView()
	{
		// Updates the debug panel once every 30 calls.
		_______debugCount++;
		if (_______debugCount < 30)
		{
			return;
		}
		_______debugCount = 0;
		ui.SetUIActive(eUIKind.Canvas_BattleDebug,true);

		for (int i = 0; i < 2; i++)
		{
			string _type;
			string _path;
			if (i == 0)
			{
				_type = "【味方】\n";
				_path = "Player/Text";
			}
			else
			{
				_type = "【敵】\n";
				_path = "Enemy/Text";
			}
			_type += "HP：" + dt.btAB[i][0] + " / " + dt.btAB[i][1];
			_type += "     AT：" + dt.btAB[i][2];
			_type += "     DF：" + dt.btAB[i][3];
			_type += "     ｸﾘ：" + dt.btAB[i][4];
			_type += "     ｺﾝﾎﾞ：" + dt.btAB[i][5];
			_type += "     回避：" + dt.btAB[i][6];
			_type += "     成長：" + dt.btAB[i][8];
			_type += "\n";
			_type += "攻撃力計算値：" + dt.GetCalcAttack(2, i, 0, false, false);
			_type += "     防御力計算値：" + dt.GetCalcDefense(i);
			_type += "\n";
			_type += "ｸﾘ計算値：" + dt.GetCalcCritical(i, 0);
			_type += "     ｺﾝﾎﾞ計算値：" + dt.GetCalcCombo(i,0);
			_type += "     回避計算値：" + dt.GetCalcAvoid(i);

			ui.GetUIChild<Text>(eUIKind.Canvas_BattleDebug, _path).text = _type;
		}
	}

	#region UI参照プロパティ
	/// <summary>
	/// Each UI property below looks its component up by path on first use and caches it.
	/// </summary>
	private Text BTTalkNameText
	{
		get
		{
			if (___btTalkNameText == null)
			{
				___btTalkNameText = ui.GetUIChild<Text>(eUIKind.Canvas_Battle_Talk, "Window/Name");
			}
			return ___btTalkNameText;
		}
	}
	private Text BTTalkText
	{
		get
		{
			if (___btTalkText == null)
			{
				___btTalkText = ui.GetUIChild<Text>(eUIKind.Canvas_Battle_Talk, "Window/Text");
			}
			return ___btTalkText;
		}
	}
	private Image BTTalkIconImage
	{
		get
		{
			if (___btTalkIconImage == null)
			{
				___btTalkIconImage = ui.GetUIChild<Image>(eUIKind.Canvas_Battle_Talk, "Window/Icon");
			}
			return ___btTalkIconImage;
		}
	}
	/// <summary>
	/// BTTalkWindow and BTTalkRect point at the same WindowMain object.
	/// </summary>
	private ShowScaleChangeUI BTTalkWindow
	{
		get
		{
			if (___btTalkWindow == null)
			{
				___btTalkWindow = ui.GetUIChild<ShowScaleChangeUI>(eUIKind.Canvas_Battle_Talk, "Window/WindowMain");
			}
			return ___btTalkWindow;
		}
	}
	private RectTransform BTTalkRect
	{
		get
		{
			if (___btTalkRect == null)
			{
				___btTalkRect = ui.GetUIChild<RectTransform>(eUIKind.Canvas_Battle_Talk, "Window/WindowMain");
			}
			return ___btTalkRect;
		}
	}
	private Text CommentMessage
	{
		get
		{
			if (___commentMessage == null)
			{
				___commentMessage = ui.GetUIChild<Text>(eUIKind.Canvas_Battle_Comment, "Window/Message");
			}
			return ___commentMessage;
		}
	}
	private ShowScaleChangeUI CommentWindow
	{
		get
		{
			if (___commentWindow == null)
			{
				___commentWindow = ui.GetUIChild<ShowScaleChangeUI>(eUIKind.Canvas_Battle_Comment, "Window");
			}
			return ___commentWindow;
		}
	}
	private GaugeNumberCreator PlayerNowHpCtrl
	{
		get
		{
			if (___playerNowHpCtrl == null)
			{
				___playerNowHpCtrl = ui.GetUIChild<GaugeNumberCreator>(eUIKind.Canvas_Battle_PlayerState, HP_TEXT_NAME);
			}
			return ___playerNowHpCtrl;
		}
	}
	private GaugeNumberCreator PlayerMaxHpCtrl
	{
		get
		{
			if (___playerMaxHpCtrl == null)
			{
				___playerMaxHpCtrl = ui.GetUIChild<GaugeNumberCreator>(eUIKind.Canvas_Battle_PlayerState, "Group1/HitPointNumberMax");
			}
			return ___playerMaxHpCtrl;
		}
	}
	private GaugeNumberCreator EnemyNowHpCtrl
	{
		get
		{
			if (___enemyNowHpCtrl == null)
			{
				___enemyNowHpCtrl = ui.GetUIChild<GaugeNumberCreator>(eUIKind.Canvas_Battle_EnemyState, HP_TEXT_NAME);
			}
			return ___enemyNowHpCtrl;
		}
	}
	private GaugeNumberCreator EnemyMaxHpCtrl
	{
		get
		{
			if (___enemyMaxHpCtrl == null)
			{
				___enemyMaxHpCtrl = ui.GetUIChild<GaugeNumberCreator>(eUIKind.Canvas_Battle_EnemyState, "Group1/HitPointNumberMax");
			}
			return ___enemyMaxHpCtrl;
		}
	}
	/// <summary>
	/// Cached like the other singletons; every input check in the state handlers goes through it.
	/// </summary>
	private HardKeyManager hardKey
	{
		get
		{
			if (___hardKey == null)
			{
				___hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
			}
			return ___hardKey;
		}
	}
	/// <summary>
	/// The hero button sits in Group4 of the command canvas.
	/// </summary>
	private Button HeroPointButton
	{
		get
		{
			if (___heroPointButton == null)
			{
				___heroPointButton = ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command, "Group4/Hero");
			}
			return ___heroPointButton;
		}
	}
	#endregion
}
