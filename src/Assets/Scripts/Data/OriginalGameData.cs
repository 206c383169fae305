using System.Collections.Generic;
using UserLibrary;
using UnityEngine;

/// <summary>
/// オリジナル用のゲーム内セーブデータ管理
/// </summary>
public partial class OriginalGameData : SaveDataManager<OriginalGameData>
{
    /// <summary>
    /// Seconds of play credited toward premium HeroPoint recovery. PremiumHRPRecProc adds each
    /// PlayTimePrevAdd here. Once the total reaches 60 it resets to 0 and grants one point, so any
    /// seconds past 60 in that step are dropped: 50 plus 15 gives one point and leaves 0, not 5.
    /// </summary>
    public int HRPRecCount;

    /// <summary>
    /// フィールドでプレイした時間
    /// </summary>
    public int PlayTimePrevAdd;

    //============================================================
    // ここから表示用データ
    //============================================================

    /// <summary>
    /// 通常イベント中はオートセーブをスキップする
    /// シナリオを読んでいる時
    /// ・イベントシナリオが存在時
    /// </summary>
    [System.NonSerialized]
    public bool IsEventAutoSaveSkip;

    /// <summary>
    /// ユーザー操作によって必要なイベントが発生した時はオートセーブを強制的にスキップする
    /// </summary>
    [System.NonSerialized]
    public bool IsAutoSaveNowEventSkip;

    // セーブアイコン表示
    SaveIconController ___saveIconCtrl;

    // オートセーブ実行中フラグ
    bool IsAutoSaveProc;
    // パネル情報のキャンセルをする
    bool IsPanelSaveCancel;

    //============================================================
    // ここから自由に利用できるデータ
    //============================================================

    /// <summary>
    /// スキルマスターデータ
    /// [ 0 ] スキルID
    /// [ 1 ]～[ 5 ] スキルエフェクトID(-1 == なし )
    /// [ 8 ] スキルフラグID
    /// </summary>
    public int[,] skillData;

    /// <summary>
    /// 第３インデックスは以下
    /// 0 スキル名
    /// 1 説明文
    /// 2 成功時発言
    /// 3 失敗時発言
    /// </summary>
    public string[,] skillStr;

    /// <summary>
    /// 回避判定を行うかどうか
    /// プルンスタイル時の使用可能かどうか
    /// プルンスタイル時起動時効果がある奴のフラグ
    /// </summary>
    public bool[,] isSkill;

    /// <summary>
    /// スキルエフェクトデータ
    /// [ 0 ] エフェクトID
    /// [ 1 ] 相手  ０自分 １相手
    /// [ 2 ] 効果  ０・１攻撃 ２割合回復 ３固定値回復 ４割合回復 ５固定値ダメージ ６割合ダメージ
    /// [ 3 ] 参照ステータス
    /// [ 4 ] 効果値
    /// [ 5 ] 属性
    /// [ 6 ] 属性威力倍率%
    /// [ 7 ] クリティカル増加値%
    /// [ 8 ] 付与する状態異常 19なし 20状態異常全て 21強化状態全て
    /// [ 9 ] 付与確率
    /// [ 10 ] 耐性変化の対象 20全て
    /// [ 11 ] 耐性変化値
    /// [ 12 ] バフデバフ付与 10なし 11バフ全て 12デバフ全て
    /// [ 13 ] 状態解除 19なし 20状態異常全て 21強化状態全て
    /// [ 14 ] 特殊行動 １盗む ２ターンスキップ
    /// [ 15 ] 自分への割合ダメージ%
    /// </summary>
    public int[,] skillEfData;

    /// <summary>
    /// スキルフラグデータ
    /// [ 0 ] スキルフラグID
    /// [ 1 ] 対象 0:自分 1:相手 2:条件なし
    /// [ 2 ] 左要素
    /// [ 3 ] 左要素の拡張ID
    /// [ 4 ] 右要素の種類
    /// [ 5 ] 右要素
    /// [ 6 ] 比較方法
    /// [ 7 ] 使用制限の種類 １回数制限 ２クールタイム ３持続ターン
    /// [ 8 ] 使用制限の値
    /// </summary>
    public int[,] skillFlagData;

    /// <summary>
    /// 第３インデックスは以下
    /// 0 説明文
    /// </summary>
    public string[,] skillFlagStr;

    /// <summary>
    /// スキル使用フラグ
    /// 0 使用フラグ
    /// </summary>
    public bool[,] isSkillFlag;

    /// <summary>
    /// アイテムデータ
    /// [ 0 ] ID
    /// [ 1 ] 種類         １回復アイテム２大事な物３人が持つアイテム４どうぐアイテム５武器６防具７スキル皿
    /// [ 2 ] 装飾ID
    /// [ 6 ] 最大所持数
    /// [ 8 ] 装備データID
    /// </summary>
    public int[,] itemData;

    /// <summary>
    /// [3]説明文
    /// [4]エフェクト説明文
    /// </summary>
    public string[,] itemStr;
    /// <summary>
    /// Four flags per item row. LoadItemData reads flag 0 in the middle of each record, right after
    /// columns 3 and 4, and flags 1 to 3 as the record's last three values.
    /// </summary>
    public bool[,] isItem;

    /// <summary>
    /// 装備データ
    /// [ 0 ] ID
    /// [ 1 ] ステータス種類
    ///     ０・１HP ２AT ３DF
    /// [ 2 ] 増加値
    /// [ 3 ] ステータス種類２
    /// [ 4 ] 増加値２
    /// [ 7 ] 装備できるキャラのビット
    /// </summary>
    public int[,] weaponData;

    /// <summary>
    /// キャラデータ
    /// [ 0 ] ID
    /// [ 1 ] 種族ID
    /// [ 2 ] 成長タイプ
    /// [ 4 ] 初期LEVEL
    /// [ 5 ] EQUIP AT
    /// [ 6 ] EQUIP DF
    /// </summary>
    public int[,] charData;

    /// <summary>
    /// スキルデータ
    /// [ 0 ] スキルID
    /// [ 1 ] 使用レベル
    /// </summary>
    public int[,,] charSkill;

    /// <summary>
    /// 第３インデックスは以下
    /// 0 名称
    /// 1 プロフィール
    /// 2 戦闘開始時のメッセージ
    /// </summary>
    public string[,] charStr;

    /// <summary>
    /// エネミーデータ
    /// [ 0 ] ENEMY ID
    /// [ 1 ] HP
    /// [ 2 ] AT
    /// [ 3 ] DF
    /// </summary>
    public int[,] enemyData;

    /// <summary>
    /// 第３インデックスは以下
    /// 0 名称
    /// 1 敵のプロフィール
    /// </summary>
    public string[,] enemyStr;

    /// <summary>
    /// 次のレベルに上がるために必要なEXP
    /// </summary>
    [System.NonSerialized]
    public int[] expData;

    /// <summary>
    /// バトルスキル追加説明文
    /// </summary>
    [System.NonSerialized]
    public string[] skillExTalkData;

    /// <summary>
    /// チャプター大データ
    /// </summary>
    public int[,] chBData;

    /// <summary>
    /// 第３インデックスは以下
    /// 0 タイトル
    /// </summary>
    public string[,] chBStr;

    /// <summary>
    /// チャプター小データ
    /// </summary>
    public int[,] chSData;

    /// <summary>
    /// 第３インデックスは以下
    /// 0 タイトル
    /// </summary>
    public string[,] chSStr;

    /// <summary>
    /// 成長データ
    /// type[0]
    /// [ 0 ] Lv開始
    /// [ 1 ] Lv終了
    /// [ 2 ] 成長値HP
    /// [ 3 ] 成長値AT
    /// [ 4 ] 成長値DF
    /// type[2]
    /// [ 0 ] キャラ
    /// [ 1 ] 成長値HP
    /// [ 2 ] 初期HP
    /// [ 3 ] 成長値AT
    /// [ 4 ] 初期AT
    /// [ 5 ] 成長値DF
    /// [ 6 ] 初期DF
    /// </summary>
    public int[][][] growData;//  成長データ
    /// <summary>
    /// Layout selector for growData, read by LoadGrowData. Value 0 means level bands of five ints
    /// per growth type, and value 2 means one row of seven ints per type. CalcGrowValue returns -1
    /// for any other value, including the initial -1 before loading.
    /// </summary>
    public int growType = -1;//   成長種類

    /// <summary>
    /// Tipsデータ
    /// </summary>
    public string[] tipsStr;
    /// <summary>
    /// [ 0 ] Tipsの種類
    /// </summary>
    public int[,] tipsData;
    /// <summary>
    /// Tipsフラグ
    /// </summary>
    public int[][] tipsFlag;

    // 会話中のキャラ絵データ
    public class TalkCharaImageClass
    {
        /// <summary>
        /// 動かすキャラアニメの名前
        /// </summary>
        public string CharaAnimName = string.Empty;

        /// <summary>
        /// 動かすアニメのアニメキャラ判断用の最大アニメ枚数
        /// -1 = アニメ不一致
        /// </summary>
        public int CharaAnimIndex = -1;

        /// <summary>
        /// LoadTalkCharaImageData builds one instance per record, passing the animation name and
        /// the frame count read from the stream.
        /// </summary>
        public TalkCharaImageClass(string _name, int _index)
        {
            CharaAnimName = _name;
            CharaAnimIndex = _index;
        }
    }

    /// <summary>
    /// キャラ絵データ
    /// キー:会話に出す側用IDファイル名
    /// 値 :キャラ絵データ
    /// </summary>
    public Dictionary<string, TalkCharaImageClass> talkCharaImageDic;

    //============================================================
    // ここからバトルのデータセレクト
    //============================================================

    public const int BT_ST_PLAYER = 0;
    /// <summary>
    /// Row indices for every two-row battle array (btAB, btST, btBF, btGU, btCount and the check*
    /// arrays): 0 is the player side and 1 the enemy side. GetEnemyType maps one to the other.
    /// </summary>
    public const int BT_ST_ENEMY = 1;

    /// <summary>
    /// 使用する敵のID達
    /// </summary>
    [System.NonSerialized]
    public int[] TableEnemyID;

    /// <summary>
    /// 使用する敵の行動タイプ
    /// </summary>
    [System.NonSerialized]
    public int[] TableAction;

    /// <summary>
    /// 使用する敵のスキルID
    /// </summary> 
    [System.NonSerialized]
    public int[] TableSkill;

    /// <summary>
    /// スキルを使用する敵のID
    /// </summary> 
    [System.NonSerialized]
    public int[] TableUser;

    /// <summary>
    /// テーブルが強敵かどうか
    /// </summary>
    [System.NonSerialized]
    public bool IsTableBoss;

    //------------------------------------------------------------
    // バトルのスキルエフェクト効果
    //------------------------------------------------------------

    /// <summary>
    /// バトル効果のスキルIDインデックス
    /// </summary>
    public const int BT_SK_ID = 0;

    /// <summary>
    /// バトル効果の効果実行回数のインデックス
    /// </summary>
    public const int BT_SK_CO = 1;

    /// <summary>
    /// バトル効果の使用可能フラグインデックス
    /// </summary>
    public const int BT_SK_USE = 2;

    /// <summary>
    /// バトル効果のクールタイム
    /// </summary>
    public const int BT_SK_CT = 3;

    /// <summary>
    /// バトル効果の回数制限
    /// </summary>
    public const int BT_SK_USE_TURN = 4;

    /// <summary>
    /// バトル効果の回数リセット用処理
    /// </summary>
    public const int BT_SK_RESET_COUNT = 5;
    /// <summary>
    /// Width of each skill slot record: indices BT_SK_ID through BT_SK_RESET_COUNT (0 to 5). It is
    /// the last dimension of btSK_PL and the second dimension of btSK_EN.
    /// </summary>
    public const int BT_SK_MAX_LENGTH = 6;
    /// <summary>
    /// Number of enemy skill rows in btSK_EN. SetEnemySkillData and SetTableData both work with
    /// exactly five entries, matching TableAction, TableSkill and TableUser.
    /// </summary>
    public const int BT_SK_EN_COUNT = 5;

    //------------------------------------------------------------
    // ここからダメージ処理時のみ使用するバトルデータ
    //------------------------------------------------------------

    /// <summary>
    /// 属性するかどうか
    /// </summary>
    [System.NonSerialized]
    public bool IsAttackElement;

    /// <summary>
    /// 通常攻撃回数カウント
    /// </summary>
    public const int BT_COUNT_AT = 0;

    /// <summary>
    /// 防御回数カウント
    /// </summary>
    public const int BT_COUNT_DF = 1;

    /// <summary>
    /// クリティカル回数カウント
    /// </summary>
    public const int BT_COUNT_CR = 2;

    /// <summary>
    /// コンボ回数カウント
    /// </summary>
    public const int BT_COUNT_CO = 3;

    /// <summary>
    /// 回避回数カウント
    /// </summary>
    public const int BT_COUNT_AV = 4;

    /// <summary>
    /// スキル回数カウント
    /// </summary>
    public const int BT_COUNT_SK = 5;

    /// <summary>
    /// 今ターンの回数カウント
    /// </summary>
    public const int BT_COUNT_TURN = 6;

    // *************************************
    // ここから毎ターンリセットのカウンター
    // *************************************

    /// <summary>
    /// 今ターンの回避発動フラグ
    /// </summary>
    public const int BT_COUNT_NOW_AV = 7;

    /// <summary>
    /// 今ターンのクリティカル発動フラグ
    /// </summary>
    public const int BT_COUNT_NOW_CR = 8;

    /// <summary>
    /// 今ターンのコンボ発動フラグ
    /// </summary>
    public const int BT_COUNT_NOW_CO = 9;

    /// <summary>
    /// 今ターンのコンボ発動回数
    /// </summary>
    public const int BT_COUNT_NOW_AC = 10;

    /// <summary>
    /// 今ターンのスキル発動ID
    /// </summary>
    public const int BT_COUNT_USE_SK = 11;

    /// <summary>
    /// Length of the enemy row of btCount (counters 0 to 11). The player row is BT_COUNT_MAX_LENGTH
    /// long so it can also hold the item counters 12 and 13. The value 10 of BT_COUNT_NOW_AC also
    /// serves as an array length throughout (dataChara rows, btSK_RS, skill slots per character),
    /// so changing that constant resizes all of them.
    /// </summary>
    public const int BT_EN_COUNT_MAX_LENGTH = 12;

    /// <summary>
    /// その場で爆発する使用するアイテム
    /// </summary>
    public const int BT_COUNT_IT = 12;

    /// <summary>
    /// 使用するアイテム
    /// </summary>
    public const int BT_COUNT_USE_IT = 13;
    /// <summary>
    /// Length of btCount[0]. Several counter constants also appear as bare numbers elsewhere, for
    /// example BT_COUNT_MAX_LENGTH as btAB and btST slot 14 and BT_COUNT_USE_IT as skillEfData
    /// column 13, so changing a value here moves those slots too.
    /// </summary>
    public const int BT_COUNT_MAX_LENGTH = 14;

    //------------------------------------------------------------
    // ここから保存されないバトルデータ
    //------------------------------------------------------------

    // システムデータ
    [System.NonSerialized]
    public int[] dataSys = new int[0x0f];

    // 場所
    [System.NonSerialized]
    public int[] dataLocale = new int[1];

    //============================================================
    // ここから本データ
    //============================================================
    // ユーザーデータ
    /// <summary>
    /// ユーザーデータ
    /// [ 0 ] セーブデータ初期化フラグ
    /// [ 1 ] プレイ時間
    /// [ 2 ] ゴールド
    /// [ 3 ] パーティー全体HP値
    /// [ 4 ] 選択中のアイテム
    /// [ 5 ] マップID
    /// [ 6 ] マップX
    /// [ 7 ] マップY
    /// [ 8 ] マップ画像種類
    /// [ 9 ] 章番号
    /// [ 10 ] 小章番号
    /// </summary>
    [System.NonSerialized]
    public int[] dataUser = new int[10 + 1];

    // パーティー加入者
    [System.NonSerialized]
    public short[] dataParty = new short[4];

    // キャラHP,EXPとは別で明示的に必要な情報
    [System.NonSerialized]
    public int[][] dataChara = new int[BT_COUNT_NOW_AC][];

    /// <summary>
    /// アイテムID所持数
    /// </summary>
    [System.NonSerialized]
    public short[] dataItem = new short[255];

    /// <summary>
    /// Copy of dataItem taken by SetAllBattleDataInit. BattlePrevData copies it back, discarding
    /// item changes made since the battle began.
    /// </summary>
    short[] battlePrevSaveItem = new short[255];

    /// <summary>
    /// [ 0 ] プレイヤーのなまえ
    /// </summary>
    [System.NonSerialized]
    public string[] dataName = new string[1];

    /// <summary>
    /// 宝箱獲得済みフラグ
    /// </summary>
    [System.NonSerialized]
    public int[] dataTreasure = new int[20];

    /// <summary>
    /// フィールドアイテム獲得済み
    /// </summary>
    [System.NonSerialized]
    public int[] dataFieldItem = new int[20];

    /// <summary>
    /// ギミック開閉
    /// </summary>
    [System.NonSerialized]
    public int[] dataGate = new int[20];

    /// <summary>
    /// 英雄ポイント
    /// </summary>
    [System.NonSerialized]
    public int[] dataHRP = new int[1];

    /// <summary>
    /// ゲームクリア
    /// [ 0 ] NewGamePlus
    /// </summary>
    [System.NonSerialized]
    public int[] dataGameClear = new int[1];

    /// <summary>
    /// パネル板
    /// </summary>
    [System.NonSerialized]
    public int[] dataPanel = new int[1];

    /// <summary>
    /// Pad size per setting index. GetSysPadSize reads entry SysPadSize, so the stored index must
    /// stay within 0 to 3. The default index 1 set in SaveDataInitCommon selects 20f.
    /// </summary>
    [UnityEngine.Header("----- Deep Setting -----")]
    [UnityEngine.SerializeField]
    public float[] PadSizeSetting = new float[] { 15f, 20f, 25f, 40f, };

    /// <summary>
    /// Horizontal pad offset for the same SysPadSize index; index 3 makes GetSysPadSizePositionX
    /// return 23f.
    /// </summary>
    [UnityEngine.SerializeField]
    public float[] PadPositionXSetting = new float[] { 15f, 15f, 15f, 23f, };


    /// <summary>
    /// Vertical pad offset for the same SysPadSize index, read by GetSysPadSizePositionY.
    /// </summary>
    [UnityEngine.SerializeField]
    public float[] PadPositionYSetting = new float[] { 15f, 15f, 15f, 22f, };

    /// <summary>
    /// Values selected by SysDirTime through GetSysDirTime; the default index 3 from
    /// SaveDataInitCommon selects -1f.
    /// </summary>
    [UnityEngine.SerializeField]
    public float[] ChangeDirSetting = new float[] { 0f, 0.2f, 0.6f, -1f, };

    /// <summary>
    /// Values selected by SysTalkTime through GetSysTalkTime. The default index 1 selects 1.0f, and
    /// the fast path always takes entry 0, which is 0.5f.
    /// </summary>
    [UnityEngine.SerializeField]
    public float[] BattleTalkSetting = new float[] { 0.5f, 1.0f, 2.0f, -1f, };

    /// <summary>
    /// オートセーブがオンかどうか
    /// Trueのみオートセーブ実行可能
    /// </summary>
    [System.NonSerialized]
    public bool IsAutoSave = true;
    /// <summary>
    /// オートセーブのタイミング通し番号
    /// 0 = 村から出た時
    /// 1 = 村に入った時
    /// 2 = 分岐点から出たとき
    /// 3 = 終端点から戻った時
    /// 4 = 戦闘終了時
    /// 5 = 戦闘中離脱時
    /// 6 = イベント開始時
    /// 7 = 次のチャプター遷移の時
    /// 8 = 次のチャプター終了時
    /// 9 = パネル終了時
    /// </summary>
    [System.NonSerialized]
    public bool[] IsAutoSaveTiming = new bool[(int)9 + 1];

    // プレイヤーとエネミーのバトルデータ
    public int[][] btAB = new int[][] {
        new int[19],
        new int[19],
    };

    // バトルスキルエフェクトレジスト
    public int[][] btSK_RS = new int[][] {
        new int[BT_COUNT_NOW_AC],
        new int[BT_COUNT_NOW_AC],
    };

    // バトルステートデータ
    public int[][] btST = new int[][] {
        new int[19],
        new int[19],
    };

    // バトルステートデータ
    public int[][] btBF = new int[][] {
        new int[5],
        new int[5],
    };

    // バトル特殊状態データ
    public int[][] btGU = new int[][] {
        new int[1],
        new int[1],
    };

    // バトルステートスキップ
    public bool[][] btST_skip = new bool[][] {
        new bool[19],
        new bool[19],
    };

    // バトルステートスキップ
    public bool[][] btBF_skip = new bool[][] {
        new bool[5],
        new bool[5],
    };

    // バトルスキルエフェクトレジスト一時保存データ(ダメージ計算専用)
    public int[][] checkSK_RS = new int[][] {
        new int[BT_COUNT_NOW_AC],
        new int[BT_COUNT_NOW_AC],
    };

    // ステート効果の一時保存
    public int[][] checkST = new int[][] {
        new int[19],
        new int[19],
    };

    // ステート効果の一時保存
    public int[][] checkBF = new int[][] {
        new int[5],
        new int[5],
    };


    //------------------------------------------------------------
    // 属性無効処理
    //------------------------------------------------------------

    int[] elementInvalidBit = new int[2];

    //------------------------------------------------------------
    // テーブルに乗せられる情報
    //------------------------------------------------------------

    // バトルシーンで使うエンカウントテーブルのパターンを保存しておく
    [System.NonSerialized]
    public int TablePattrn = -1;

    /// <summary>
    /// テーブルの属性を保持しておく
    /// </summary>
    [System.NonSerialized]
    public int TableElement = -1;

    /// <summary>
    /// バトルスケール
    /// </summary>
    [System.NonSerialized]
    public int TableScale = -1;

    /// <summary>
    /// バトル時描画タイプ
    /// </summary>
    [System.NonSerialized]
    public int TableDraw = -1;

    /// <summary>
    /// テーブルの背景IDを保持しておく
    /// </summary>
    [System.NonSerialized]
    public int TableBG = -1;

    /// <summary>
    /// テーブルのBGMを保持しておく
    /// </summary>
    [System.NonSerialized]
    public int TableBGM = -1;

    /// <summary>
    /// テーブルのSEを保持しておく
    /// </summary>
    [System.NonSerialized]
    public int TableSE = -1;

    /// <summary>
    /// Copied from the encounter table in SetTableData, together with TableEvName.
    /// </summary>
    [System.NonSerialized]
    public string TableFileName = string.Empty;

    [System.NonSerialized]
    public string TableEvName = string.Empty;

    /// <summary>
    /// First steal candidate. A successful steal in CalcSkillDamage sets it to -1, so it can be
    /// taken only once per battle. BattlePrevData restores it from TableStealID_Save.
    /// </summary>
    int TableStealID_0 = -1;
    /// <summary>
    /// TableStealID_Save keeps the first candidate as SetTableData set it. The second slot is not
    /// cleared after a success, so once the first item is gone, each later steal can yield the
    /// second item again.
    /// </summary>
    int TableStealID_Save = -1,
        TableStealID_1 = -1,
        TableStealCount_0 = -1,
        TableStealCount_1 = -1,
        TableStealRate_0 = -1,
        TableStealRate_1 = -1;

    /// <summary>
    /// ステータスページで使う、パーティーに含まれるキャラクターの数をキャッシュしておく
    /// </summary>
    [System.NonSerialized]
    public int BattlePartyLength = -1;

    //スキルを使用していた時の状態
    public bool[,] btSK_PL_prev = new bool[4, BT_COUNT_NOW_AC];

    /// <summary>
    /// バトルスキル情報
    /// 0 id
    /// 1 使用回数
    /// 2 使用できるかどうか
    /// 3 クールタイム
    /// 4 持続ターン
    /// 5 回数リセット用
    /// </summary>
    public int[,,] btSK_PL = new int[4, BT_COUNT_NOW_AC, 6];

    /// <summary>
    /// Enemy skill records: five rows of six slots, addressed by the BT_SK_* indices.
    /// SetEnemySkillData fills slot 0 with a skill ID or -1.
    /// </summary>
    public int[,] btSK_EN = new int[5, 6];

    /// <summary>
    /// Character ID passed to the most recent CalcSkillDamage call.
    /// </summary>
    int SkillUserCharID = -1;

    // プレイヤーエネミーバトルデータ計算用
    public int[][] btCount = new int[][] {
        new int[14],
        new int[12],
    };

    /// <summary>
    /// Snapshot of the first 20 entries of GEvent.Instance.ef, taken in SetAllBattleDataInit and
    /// written back by BattlePrevData.
    /// </summary>
    [System.NonSerialized]
    private int[] battlePrevSaveEf = new int[20];

    public OriginalGameData()
    { }

    /// <summary>
    /// Base-class initialization hook; it enables all autosave timings through AutoSaveInit.
    /// </summary>
    protected override void Init()
    {
        AutoSaveInit();
    }

    /// <summary>
    /// Unity calls this on pause and on resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // Going to the background schedules a reminder; coming back calls Notification_Resume
        // instead.
        if (pauseStatus)
        {
            CreateLocalNotification();
        }
        else
        {
            LocalNotification.Notification_Resume();
        }
    }

    void OnApplicationQuit()
    {
        Debug.Log("APPLICATION : QUIT");

        // Quitting schedules the same reminder as pausing.
        CreateLocalNotification();
    }

    void CreateLocalNotification()
    {
        // No reminder is scheduled after the game is cleared, when SysFCM is off, or when
        // UserChapterSmall is -1, which is not a valid row of chSStr.
        if (SysGameClear) return;
        if (!SysFCM) return;
        if (UserChapterSmall == -1) return;

        // DeleteNotification runs before each SetNotification, so every schedule starts from a
        // cleared state.
        LocalNotification.DeleteNotification();
        string title = LocaleTextNames.GetLocaleText(0);
        // UserChapterSmall is used directly as a row of chSStr, which LoadChapterSmallData fills
        // in read order. Each %r marker becomes a space for English and is removed for any other
        // language.
        string text = chSStr[UserChapterSmall, 0];

        if (SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language == eLocaleLanguage.EN)
            text = Util.StringReplace(text, "%r", " ");
        else
            text = Util.StringReplace(text, "%r", string.Empty);

        // A chapter title that is empty after the replacement schedules nothing.
        if (string.IsNullOrEmpty(text)) return;

        // The delay is 3600 × 23 = 82800, which is 23 hours when read as seconds.
        LocalNotification.SetNotification(new string[] { title }, new string[] { text }, new long[] { 3600 * 23 });
    }

    public bool IsPremium()
    {
        // Premium status is nothing more than the stored SysAdsDel flag.
        return SysAdsDel;
    }

    public void UpdatePremium()
    {
        // Stores the flag and writes the system block (file 0, kind 0) at once, before the UI is
        // told.
        SysAdsDel = true;
        SaveGameData(true, 0, 0);
        SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.ConsumeUI.BuyDelAds();
        
        // Adds 30 HeroPoint, subject to the property's 0 to 999 clamp. It then writes only block 9
        // (dataHRP) of file 1 and restarts the field timer if the field scene is loaded.
        HeroPoint += 30;
        SaveGameData(true, 1, 9);
        FieldScene scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
        if (scene != null)
            scene.TimerSet();
    }

    public void AddPremiumPack()
    {
        SysAdsDel = true;
        SaveGameData(true, 0, 0);

        // Unlike UpdatePremium, this sets HeroPoint to exactly 30 instead of adding to it, and it
        // does not notify the UI or the field timer.
        HeroPoint = 30;
        SaveGameData(true, 1, 9);
    }

    public void ShopEndAfterProc()
    {
        // UpdatePremium runs only while SysAdsDel is still false, so leaving the shop grants the
        // 30 points at most once through this path.
        if (IsPremium()) return;

        if (SysAdsDel) return;

        UpdatePremium();
    }

    /// <summary>
    /// HRPの自動回復
    /// </summary>
    public bool PremiumHRPRecProc(ref bool _isAdd)
    {
        // Returns false when the points are already 30 or more or the player is not premium;
        // otherwise it returns true, even when no point is added. _isAdd is only ever set to true
        // here, so the caller must reset it before each call.
        if (HeroPoint >= 30) return false;

        if (!IsPremium()) return false;

        // No new seconds since the last call, so there is nothing to credit.
        if (PlayTimePrevAdd <= 0) return true;

        HRPRecCount += PlayTimePrevAdd;
        // Zeroed so the same seconds are not counted twice; UpdatePlayTime writes a fresh value
        // later.
        PlayTimePrevAdd = 0;

        if (HRPRecCount < 60) return true;

        // Example: a count of 40 plus 25 new seconds reaches 65, so the count restarts at 0 and
        // one point is added.
        HRPRecCount = 0;
        _isAdd = true;
        HeroPoint++;

        return true;
    }

    public void SaveDataInit(bool _isSysInit)
    {
        // Allocates the ten six-int character rows. DataReadWrite kind 3, SaveDataInitOriginal and
        // every method that indexes dataChara need these rows to exist first.
        for (int i = 0; i < BT_COUNT_NOW_AC; i++)
        {
            dataChara[i] = new int[6];
        }

        // SaveDataInitOriginal zeroes HeroPoint, so a user-only reset keeps the old value here and
        // writes it back below.
        int tempPoint = HeroPoint;

        if (_isSysInit)
        {
            // A system reset also resets audio, pad and the other flags, and its HeroPoint = 0 is
            // not undone afterwards.
            SaveDataInitCommon();
        }

        SaveDataInitOriginal();

        if (!_isSysInit)
        {
            HeroPoint = tempPoint;
            // Restores the kept points and writes block 9 of file 1 immediately.
            SaveGameData(true, 1, 9);
        }
    }

    void SaveDataInitCommon()
    {
        // Marks system data as initialized. IsInitPlaySystem tests this slot, and
        // SaveDataCommonInitSetting clears it.
        dataSys[0] = 1;
        SysBgmMute = false;
        // Volumes and alphas are stored in dataSys as whole percents, so 0.7f is kept as 70 and
        // read back as 0.7f.
        SysBgmVol = 0.7f;
        SysSeMute = false;
        SysSeVol = 0.7f;
        HeroPoint = 0;
        SysPadFixed = false;
        SysPadAlpha = 0.5f;
        SysMapAlpha = 1.0f;
        // Pad size 1, dir time 3 and talk time 1 are indexes into the Deep Setting arrays, not raw
        // values.
        SysPadSize = 1;
        SysFpsLow = false;
        SysDirTime = 3;
        SysTalkTime = 1;
        SysFCM = true;
        SysAdsDel = false;
        SysGameClear = false;
    }

    //
    // ＠返り値　
    //			[IN]		:  NewGamePlus trueでそのまま引き継ぎ
    //
    public void SaveDataInitOriginal(bool _isNewGamePlus = false)
    {
        // A New Game Plus start keeps play time, gold, HeroPoint, the player name and each
        // character's level and EXP. Everything else below is reset in both cases.
        if (!_isNewGamePlus)
        {
            dataUser[0] = 1;
            dataUser[1] = 0;
            UserGold = 0;
            HeroPoint = 0;
        }

        // A party HP of -1 means full; GetPartyHP replaces it with the party maximum on first
        // read.
        dataUser[3] = -1;

        dataUser[4] = -1;

        // A map ID and position of -1 mean no field position has been stored yet.
        dataUser[5] = -1;

        dataUser[6] = -1;

        dataUser[7] = -1;

        UserTileSet = eTileSetKind.Noon;

        UserChapter = 1;

        // -1 means no small chapter is set; CreateLocalNotification checks for it before indexing
        // chSStr.
        UserChapterSmall = -1;

        // Cleared even in the New Game Plus path.
        NewGamePlus = false;

        GEvent g_event = GEvent.Instance;
        for (int i = 0; i < 20; i++)
        {
            // Clears the first 20 entries of GEvent.Instance.ef, the same range that is saved as
            // block 1.
            g_event.ef[i] = 0;
        }

        // The party starts with character 0 alone; -1 marks an empty slot.
        dataParty[0] = 0;
        dataParty[1] = -1;
        dataParty[2] = -1;
        dataParty[3] = -1;

        for (int i = 0; i < BT_COUNT_NOW_AC; i++)
        {
            if (!_isNewGamePlus)
            {
                // A level of -1 makes GetLevel load the initial level from charData on first use;
                // EXP restarts at 0.
                dataChara[i][0] = -1;
                dataChara[i][1] = 0;
            }

            // Equipment slots of -1 and grant flags of 0 make GetEquipATID and GetEquipDFID
            // install each character's default gear the next time they run, adding one copy of it
            // to dataItem.
            dataChara[i][2] = -1;
            dataChara[i][3] = -1;
            dataChara[i][4] = 0;
            dataChara[i][5] = 0;
        }

        for (int i = 0; i < 255; i++)
        {
            dataItem[i] = 0;
        }

        if (!_isNewGamePlus)
        {
            for (int i = 0; i < 1; i++)
            {
                dataName[i] = string.Empty;
            }
        }

        for (int i = 0; i < 20; i++)
        {
            dataTreasure[i] = 0;
        }

        for (int i = 0; i < 20; i++)
        {
            dataFieldItem[i] = 0;
        }

        for (int i = 0; i < 20; i++)
        {
            dataGate[i] = 0;
        }

        for (int i = 0; i < 1; i++)
        {
            dataPanel[i] = 0;
        }
    }

    public void SaveDataCommonInitSetting()
    {
        // Clearing slot 0 makes IsInitPlaySystem return false.
        dataSys[0] = 0;
    }

    public void SaveDataOriginalInitSetting()
    {
        // Clearing slot 0 makes IsInitPlayUser return false.
        dataUser[0] = 0;
    }

    /// <summary>
    /// すべてのセーブ共通処理
    /// </summary>
    /// <param name="_isSave"></param>
    /// <param name="_fileNumber"></param>
    /// <param name="_dataKind"></param>
    protected override bool AllSaveLoad(bool _isSave, int _fileNumber, int _dataKind)
    {
        // Groups blocks per file. File 0 with kind 2 handles both system blocks, and any other
        // file with kind 12 handles blocks 0 to 11 in order. Any other combination does nothing
        // here and returns false.
        switch (_fileNumber)
        {
            #region システムセーブ
            case 0:
                if (_dataKind == 2)
                {
                    // ユーザーシステムデータ
                    SaveGameData(_isSave, _fileNumber, 0);
                    SaveGameData(_isSave, _fileNumber, 1);
                    return true;
                }
                break;
            #endregion
            #region 一般セーブ
            default:
                if (_dataKind == 12)
                {
                    SaveGameData(_isSave, _fileNumber, 0);
                    SaveGameData(_isSave, _fileNumber, 1);
                    SaveGameData(_isSave, _fileNumber, 2);
                    SaveGameData(_isSave, _fileNumber, 3);
                    SaveGameData(_isSave, _fileNumber, 4);
                    SaveGameData(_isSave, _fileNumber, 5);
                    SaveGameData(_isSave, _fileNumber, 6);
                    SaveGameData(_isSave, _fileNumber, 7);
                    SaveGameData(_isSave, _fileNumber, 8);
                    SaveGameData(_isSave, _fileNumber, 9);
                    SaveGameData(_isSave, _fileNumber, 10);
                    // The panel block is skipped only when saving while both IsPanelSaveCancel and
                    // IsAutoSaveProc are set, which is during an autosave that ProcAutoSave
                    // started for a timing other than 4. Loads always read the panel block.
                    if (!_isSave || !IsPanelSaveCancel || !IsAutoSaveProc)
                        SaveGameData(_isSave, _fileNumber, 11);
                    return true;
                }
                break;
            #endregion
        }
        return false;
    }

    /// <summary>
    /// データの要素数を返す。
    /// </summary>
    /// <returns>データの要素数。</returns>
    /// <param name="_fileNumber">ファイル番号</param>
    /// <param name="_dataKind">データの種類</param>
    protected override int GetSaveDataSize(int _fileNumber, int _dataKind)
    {
        // Byte sizes per block match the element counts in DataReadWrite. dataSys is 15 ints = 60
        // (0x3c), dataUser 11 ints = 44 (0x2c), dataChara 10 × 6 ints = 240 (0xf0), dataItem 255
        // shorts = 510 (0x1fe), and each 20-entry int block 80 (0x50). Changing an array length
        // needs the matching size here. Unknown kinds give -1.
        switch (_fileNumber)
        {
            #region システムセーブ
            case 0:
                switch (_dataKind)
                {
                    case 0:
                        return 0x3c;
                    case 1:
                        return 0x04;
                }
                break;
            #endregion
            #region 一般セーブ
            default:
                switch (_dataKind)
                {
                    case 0:
                        return 0x2c;
                    case 1:
                        return 0x50;
                    case 2:
                        return 0x08;
                    case 3:
                        return 0xf0;
                    case 4:
                        return 0x1fe;
                    case 5:
                        return 0x64;
                    case 6:
                        return 0x50;
                    case 7:
                        return 0x50;
                    case 8:
                        return 0x50;
                    case 9:
                        return 0x04;
                    case 10:
                        return 0x04;
                    case 11:
                        return 0x04;
                }
                break;
            #endregion
        }
        return -1;
    }

    /// <summary>
    /// 読み込みと書き出し
    /// </summary>
    /// <param name="_isSave"></param>
    /// <param name="_fileNumber"></param>
    /// <param name="_dataKind"></param>
    /// <param name="_buffer"></param>
    protected override void DataReadWrite(bool _isSave, int _fileNumber, int _dataKind, byte[] _buffer)
    {
        // Kind 3 writes ten rows into one buffer. Each call returns the next offset, which is
        // passed to the next row's call.
        int saveDataIndex = 0;

        switch (_fileNumber)
        {
            #region システムセーブ
            case 0:
                switch (_dataKind)
                {
                    case 0:
                        // 0x0f = 15 ints, the full length of dataSys.
                        SaveDataWriteReadInt(_isSave, dataSys, (int)0x0f, _buffer);
                        break;
                    case 1:
                        SaveDataWriteReadInt(_isSave, dataLocale, 1, _buffer);
                        break;
                }
                break;
            #endregion
            #region 一般セーブ
            default:
                switch (_dataKind)
                {
                    case 0:
                        // 0x0b = 11 ints, the full length of dataUser.
                        SaveDataWriteReadInt(_isSave, dataUser, (int)0x0b, _buffer);
                        break;
                    case 1:
                        SaveDataWriteReadInt(_isSave, UserLibrary.GEvent.Instance.ef, 20, _buffer);
                        break;
                    case 2:
                        SaveDataWriteReadShort(_isSave, dataParty, 4, _buffer);
                        break;
                    case 3:
                        for (int i = 0; i < BT_COUNT_NOW_AC; i++)
                        {
                            saveDataIndex =
                            SaveDataWriteReadInt(_isSave, dataChara[i], 6, _buffer, saveDataIndex);
                        }
                        break;
                    case 4:
                        SaveDataWriteReadShort(_isSave, dataItem, 255, _buffer);
                        break;
                    case 5:
                        // Kind 5 is the only string block, and its buffer is 0x64 = 100 bytes.
                        SaveDataWriteReadString(_isSave, dataName, 1, _buffer);
                        break;
                    case 6:
                        SaveDataWriteReadInt(_isSave, dataTreasure, 20, _buffer);
                        break;
                    case 7:
                        SaveDataWriteReadInt(_isSave, dataFieldItem, 20, _buffer);
                        break;
                    case 8:
                        SaveDataWriteReadInt(_isSave, dataGate, 20, _buffer);
                        break;
                    case 9:
                        SaveDataWriteReadInt(_isSave, dataHRP, 1, _buffer);
                        break;
                    case 10:
                        SaveDataWriteReadInt(_isSave, dataGameClear, 1, _buffer);
                        break;
                    case 11:
                        SaveDataWriteReadInt(_isSave, dataPanel, 1, _buffer);
                        break;
                }
                break;
            #endregion
        }
    }

    public bool IsInitPlaySystem()
    {
        // True after SaveDataInitCommon has stored 1 in slot 0.
        return dataSys[0] == 1;
    }

    public bool IsInitPlayUser()
    {
        // True after SaveDataInitOriginal has stored 1 in slot 0 (without New Game Plus).
        return dataUser[0] == 1;
    }

    /* システムデータ */

    public bool SysBgmMute
    {
        // Boolean settings are stored in dataSys as 1 or 0; any other stored value reads as false.
        get { return dataSys[2] == 1 ? true : false; }
        set { dataSys[2] = value ? 1 : 0; }
    }

    public float SysBgmVol
    {
        // Mute makes the getter return 0 while the stored volume stays intact. The setter
        // truncates, so 0.337f is stored as 33.
        get { return SysBgmMute ? 0f : dataSys[1] / 100f; }
        set { dataSys[1] = (int)(value * 100); }
    }

    public void UpdateSysBgm()
    {
        AudioManager am = SingletonMonoBehaviour<AudioManager>.Instance;
        // Does nothing when no AudioManager instance exists.
        if (am == null) return;
        am.BgmVolume = SysBgmVol;
        am.UpdateBgmVolume();
    }

    public bool SysSeMute
    {
        get { return dataSys[4] == 1 ? true : false; }
        set { dataSys[4] = value ? 1 : 0; }
    }

    public float SysSeVol
    {
        get { return SysSeMute ? 0f : dataSys[3] / 100f; }
        set { dataSys[3] = (int)(value * 100); }
    }

    public void UpdateSysSe()
    {
        AudioManager am = SingletonMonoBehaviour<AudioManager>.Instance;
        if (am == null) return;
        am.SeVolume = SysSeVol;
        am.UpdateSeVolume();
    }

    public bool SysPadFixed
    {
        get { return dataSys[5] == 1 ? true : false; }
        set { dataSys[5] = value ? 1 : 0; }
    }

    public float SysPadAlpha
    {
        get { return dataSys[6] / 100f; }
        set { dataSys[6] = (int)(value * 100); }
    }

    public float SysMapAlpha
    {
        get { return dataSys[7] / 100f; }
        set { dataSys[7] = (int)(value * 100); }
    }
    /// <summary>
    /// Deep Setting 対応
    /// </summary>
    public int SysPadSize
    {
        // The stored index is not range-checked; GetSysPadSize and the position getters use it to
        // index four-entry arrays.
        get { return dataSys[8]; }
        set { dataSys[8] = value; }
    }
    public float GetSysPadSize() { return PadSizeSetting[(int)SysPadSize]; }
    public float GetSysPadSizePositionX() { return PadPositionXSetting[(int)SysPadSize]; }
    public float GetSysPadSizePositionY() { return PadPositionYSetting[(int)SysPadSize]; }

    public bool SysFpsLow
    {
        get { return dataSys[9] == 1 ? true : false; }
        set { dataSys[9] = value ? 1 : 0; }
    }

    public void UpdateFpsLow()
    {
        FPSManager fps = SingletonMonoBehaviour<FPSManager>.Instance;
        if (fps == null) return;
        // With an unsynchronized frame rate, the low setting applies half the target through
        // ChangeTargetFrameRate and then writes the original target back. A target of 60 therefore
        // applies 30, yet the next call still reads 60.
        FPSManager.eSyncType syncType = fps.FrameRateSyncType;
        if (syncType == FPSManager.eSyncType.NonSync)
        {
            int tempSyncCount = fps.TargetFrameRate;
            fps.ChangeTargetFrameRate(SysFpsLow == true ? tempSyncCount / 2 : tempSyncCount);
            fps.TargetFrameRate = tempSyncCount;
        }
        else
        {
            // With vsync, the low setting selects HalfSync and otherwise Sync. The method returns
            // early when that mode is already active.
            FPSManager.eSyncType newSyncType = SysFpsLow == true ? FPSManager.eSyncType.HalfSync : FPSManager.eSyncType.Sync;
            if (syncType == newSyncType) return;
            fps.FrameRateSyncType = newSyncType;
            fps.UpdateFrameRateSyncCount();
        }
    }
    /// <summary>
    /// Deep Setting 対応
    /// </summary>
    public int SysDirTime
    {
        get { return dataSys[10]; }
        set { dataSys[10] = value; }
    }
    public float GetSysDirTime() { return ChangeDirSetting[SysDirTime]; }

    /// <summary>
    /// Deep Setting 対応
    /// </summary>
    public int SysTalkTime
    {
        get { return dataSys[11]; }
        set { dataSys[11] = value; }
    }
    public float GetSysTalkTime(bool _isFast = false)
    {
        // The fast path ignores SysTalkTime.
        if (_isFast) return BattleTalkSetting[0];
        return BattleTalkSetting[SysTalkTime];
    }

    public bool SysFCM
    {
        get { return dataSys[12] == 1 ? true : false; }
        set { dataSys[12] = value ? 1 : 0; }
    }

    public void UpdateSysFCM()
    {
    }


    public bool SysAdsDel
    {
        get { return dataSys[13] == 1 ? true : false; }
        set { dataSys[13] = value ? 1 : 0; }
    }

    public bool SysGameClear
    {
        get { return dataSys[14] == 1 ? true : false; }
        set { dataSys[14] = value ? 1 : 0; }
    }

    /* ユーザーデータ */
    public int UserPlayTime
    {
        get { return dataUser[1]; }
        // Play time in seconds, clamped to 359999, which is 99 h 59 m 59 s.
        set { dataUser[1] = Mathf.Clamp(value, 0, 359999); }
    }

    public void UpdatePlayTime()
    {
        FPSManager fps = SingletonMonoBehaviour<FPSManager>.Instance;
        float duration = fps.Duration;
        // Credits time only after at least one second has built up in fps.Duration.
        if (duration < 1.0f) return;
        // Subtracts the whole duration, not just its whole seconds: of 1.7 seconds, 1 is credited
        // and 0.7 is dropped.
        fps.Duration -= duration;
        PlayTimePrevAdd = (int)duration;

        UserPlayTime += PlayTimePrevAdd;
    }

    public int UserGold
    {
        get { return dataUser[2]; }
        // Gold is clamped to 0 to 999999 on every assignment.
        set { dataUser[2] = Mathf.Clamp(value, 0, 999999); }
    }

    /// <summary>
    /// 選択中のアイテムにも対応
    /// </summary>
    public int UserSelectItem
    {
        get { return dataUser[4]; }
        set { dataUser[4] = value; }
    }

    /// <summary>
    /// マップデータにも
    /// </summary>
    public int UserMapID
    {
        get { return dataUser[5]; }
        set { dataUser[5] = value; }
    }
    public int UseMapX
    {
        get { return dataUser[6]; }
        set { dataUser[6] = value; }
    }
    public int UseMapY
    {
        get { return dataUser[7]; }
        set { dataUser[7] = value; }
    }
    public void SetUserMapPosition(Vector3 _pos)
    {
        // Converts a world position to tile coordinates at 0.24 units per tile, with y flipped.
        // Casting truncates toward zero, so (1.0, -0.5) becomes (4, 2).
        int tempX = (int)(_pos.x / 0.24f);
        int tempY = (int)((_pos.y * -1) / 0.24f);

        UseMapX = tempX;
        UseMapY = tempY;
    }
    public eTileSetKind UserTileSet
    {
        get { return (eTileSetKind)dataUser[8]; }
        set { dataUser[8] = (int)value; }
    }
    public int UserChapter
    {
        get { return dataUser[9]; }
        set { dataUser[9] = value; }
    }
    public int UserChapterSmall
    {
        get { return dataUser[10]; }
        set { dataUser[10] = value; }
    }

    public int HeroPoint
    {
        get { return dataHRP[0]; }
        set
        {
            // Clamped to 0 to 999. Every assignment, including those made during a save data
            // reset, also refreshes the field scene's counter text when that scene is loaded.
            dataHRP[0] = Mathf.Clamp(value, 0, 999);

            FieldScene scene = SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
            if (scene != null)
                scene.SetStartCountText();
        }
    }

    public bool NewGamePlus
    {
        get { return dataGameClear[0] == 1 ? true : false; }
        set { dataGameClear[0] = value ? 1 : 0; }
    }
    /* ゲームデータ*/

    //============================================================
    // ここからアイテム処理
    //============================================================

    public void SetItem(int _id, int _value)
    {
        // Caps the count at the item's maximum from itemData column 6 and floors it at 0; _id is
        // not range-checked.
        dataItem[_id] = (short)Mathf.Clamp(
                _value,
                0,
                itemData[_id, 6]
                );
    }

    public void AddItem(int _id, int _value)
    {
        // Adds to the raw stored count, equipped copies included. With a maximum of 99 and 98
        // stored, adding 5 stores 99; negative values remove items but stop at 0.
        dataItem[_id] = (short)Mathf.Clamp(
                GetItem(_id, true) + _value,
                0,
                itemData[_id, 6]
                );
    }

    /// <summary>
    /// アイテム取得
    /// _isEquipCount がtrueだと装備の数を抜いて取得
    /// </summary>
    public int GetItem(int _id, bool _isEquipCount = false)
    {
        // For weapons (kind 5) and armor (kind 6), the default call subtracts one for every party
        // equip slot holding the item, giving the unequipped count: 3 stored with two members
        // equipping it returns 1. Passing true skips this and returns the raw count.
        if (!_isEquipCount)
        {
            switch (itemData[_id, 1])
            {
                case 5:
                case 6:
                    int temp = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        int uID = dataParty[i];
                        if (uID < 0) continue;
                        if (_id == dataChara[uID][2]) temp--;
                        if (_id == dataChara[uID][3]) temp--;
                    }
                    return dataItem[_id] + temp;
            }
        }

        return dataItem[_id];
    }

    public int GetItemArrayLength()
    {
        return itemData.GetLength(0);
    }

    public void ItemReplace(int _old, int _new)
    {
        // When nobody in the party equips the old item, its count moves to the new item and the
        // old count becomes 0.
        int equipCount = GetItemEquipCount(_old);
        if (equipCount == 0)
        {
            AddItem(_new, GetItem(_old));
            SetItem(_old, 0);
            return;
        }

        // When copies are equipped, the swap happens only if the new item is itself a weapon or
        // armor; otherwise nothing changes.
        if (!IsCheckItemWeapon(_new)) return;

        // Moves the full raw count, equipped copies included, then points every party equip slot
        // that holds the old ID at the new one.
        AddItem(_new, dataItem[_old]);
        SetItem(_old, 0);
        for (int i = 0; i < 4; i++)
        {
            int uID = dataParty[i];
            if (uID < 0) continue;
            if (_old == dataChara[uID][2]) dataChara[uID][2] = _new;
            if (_old == dataChara[uID][3]) dataChara[uID][3] = _new;
        }
    }

    bool IsCheckItemWeapon(int _id)
    {
        switch (itemData[_id, 1])
        {
            case 5:
            case 6:
                return true;
        }

        return false;
    }

    int GetItemEquipCount(int _id)
    {
        int count = 0;

        // Counts equip slots over the current party only; characters outside dataParty are not
        // checked.
        switch (itemData[_id, 1])
        {
            case 5:
            case 6:
                for (int i = 0; i < 4; i++)
                {
                    int uID = dataParty[i];
                    if (uID < 0) continue;
                    if (_id == dataChara[uID][2]) count++;
                    if (_id == dataChara[uID][3]) count++;
                }
                break;
        }

        return count;
    }

    //============================================================
    // ここから宝箱フラグ
    //============================================================

    /// <summary>
    /// 宝箱獲得フラグ取得
    /// </summary>
    /// <param name="_index">宝箱番号</param>
    public bool GetTreasure(int _index)
    {
        // Flags are packed 32 per int: _index >> 5 picks the word and _index & 31 picks the bit,
        // so index 37 is bit 5 of word 1. dataTreasure has 20 words, covering indices 0 to 639.
        if ((dataTreasure[_index >> 5] & (1 << (_index & 31))) != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 宝箱獲得フラグオン
    /// </summary>
    /// <param name="_index">宝箱番号</param>
    public void SetTreasureOn(int _index)
    {
        // Sets the same bit that GetTreasure tests.
        dataTreasure[_index >> 5] |= 1 << (_index & 31);
    }

    /// <summary>
    /// 宝箱獲得フラグオフ
    /// </summary>
    /// <param name="_index">宝箱番号</param>
    public void SetTreasureOff(int _index)
    {
        // Clears the bit by ANDing with its complement, leaving the other 31 flags in that word
        // unchanged.
        dataTreasure[_index >> 5] &= ~(1 << (_index & 31));
    }

    //============================================================
    // ここからフィールドアイテムフラグ
    //============================================================

    /// <summary>
    /// フィールドアイテム獲得フラグ取得
    /// </summary>
    /// <param name="_index">フィールドアイテム獲得フラグ番号</param>
    public bool GetFieldItem(int _index)
    {
        // Same packing as the treasure flags, over 20 words (indices 0 to 639).
        if ((dataFieldItem[_index >> 5] & (1 << (_index & 31))) != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// フィールドアイテム獲得フラグオン
    /// </summary>
    /// <param name="_index">フィールドアイテム獲得フラグ番号</param>
    public void SetFieldItemOn(int _index)
    {
        dataFieldItem[_index >> 5] |= 1 << (_index & 31);
    }

    /// <summary>
    /// フィールドアイテム獲得フラグオフ
    /// </summary>
    /// <param name="_index">フィールドアイテム獲得フラグ番号</param>
    public void SetFieldItemOff(int _index)
    {
        dataFieldItem[_index >> 5] &= ~(1 << (_index & 31));
    }

    //============================================================
    // ここからギミック開閉フラグ
    //============================================================

    /// <summary>
    /// ギミック開閉フラグ取得
    /// </summary>
    /// <param name="_index">ギミック開閉フラグ番号</param>
    public bool GetGate(int _index)
    {
        // Same packing as the treasure flags, over 20 words (indices 0 to 639).
        if ((dataGate[_index >> 5] & (1 << (_index & 31))) != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// ギミック開閉フラグオン
    /// </summary>
    /// <param name="_index">ギミック開閉フラグ番号</param>
    public void SetGateOn(int _index)
    {
        dataGate[_index >> 5] |= 1 << (_index & 31);
    }

    /// <summary>
    /// ギミック開閉フラグオフ
    /// </summary>
    /// <param name="_index">ギミック開閉フラグ番号</param>
    public void SetGateOff(int _index)
    {
        dataGate[_index >> 5] &= ~(1 << (_index & 31));
    }

    //============================================================
    // ここからパネルギミックフラグ
    //============================================================

    /// <summary>
    /// パネル取得
    /// </summary>
    /// <param name="_index">パネル番号</param>
    public bool GetPanel(int _index)
    {
        // dataPanel holds a single word, so only panel indices 0 to 31 are valid.
        if ((dataPanel[_index >> 5] & (1 << (_index & 31))) != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// パネルオン
    /// </summary>
    /// <param name="_index">パネル番号</param>
    public void SetPanelOn(int _index)
    {
        dataPanel[_index >> 5] |= 1 << (_index & 31);
    }

    /// <summary>
    /// パネルオフ
    /// </summary>
    /// <param name="_index">パネル番号</param>
    public void SetPanelOff(int _index)
    {
        dataPanel[_index >> 5] &= ~(1 << (_index & 31));
    }

    /// <summary>
    /// パネル初期化処理
    /// </summary>
    public void InitPanel()
    {
        // Clears all 32 panel flags at once.
        for (int i = 0; i < 1; i++)
            dataPanel[i] = 0;
    }

    //============================================================
    // ここからオートセーブ
    //============================================================

    SaveIconController SaveIconCtrl
    {
        get
        {
            // Looks the controller up on first use and caches it; the lookup repeats while it is
            // still null.
            if (___saveIconCtrl == null)
            { ___saveIconCtrl = UIManager.Instance.GetUI<SaveIconController>(UserUI.eUIKind.Canvas_SaveIcon); }
            return ___saveIconCtrl;
        }
    }

    /// <summary>
    /// オートセーブ初期化
    /// </summary>
    void AutoSaveInit()
    {
        // Enables all ten autosave timings. IsEventAutoSaveSkip is left unchanged.
        IsAutoSaveTiming[0] = true;
        IsAutoSaveTiming[1] = true;
        IsAutoSaveTiming[2] = true;
        IsAutoSaveTiming[3] = true;
        IsAutoSaveTiming[4] = true;
        IsAutoSaveTiming[5] = true;
        IsAutoSaveTiming[6] = true;
        IsAutoSaveTiming[7] = true;
        IsAutoSaveTiming[8] = true;
        IsAutoSaveTiming[9] = true;
        IsAutoSaveProc = false;
        IsAutoSaveNowEventSkip = false;
    }

    /// <summary>
    /// ユーザー設定者＋特定のタイミングのみ
    /// _tim = -1は無条件でオートセーブ
    /// </summary>
    public void ProcAutoSave(int _tim, int _file = 1, int _kind = 12 , bool _isIconShow = true)
    {
        // The gates run in order: autosave off, timing disabled, a save already running, event
        // skip. A timing of -1 bypasses only the timing table.
        if (!IsAutoSave) return;
        if (_tim != -1)
        {
            if (!IsAutoSaveTiming[_tim]) return;
        }
        if (IsAutoSaveProc) return;

        if (IsEventAutoSaveSkip) return;
        if (IsAutoSaveNowEventSkip)
        {
            // While IsAutoSaveNowEventSkip is set, only timing 4 gets through.
            if (_tim != 4) return;
        }

        if (_file == 1)
        {
            // File 1 saves of kind 0 or 12 first store the player's tile position in dataUser, so
            // the save includes it.
            switch (_kind)
            {
                case 0:
                case 12:
                    // フィールド時のセーブはプレイヤー位置を保存
                    MainPlayerPositionSave();
                    break;
            }
        }

        // Every timing except 4 marks the panel block for skipping. AllSaveLoad reads this flag
        // together with IsAutoSaveProc.
        IsPanelSaveCancel = true;
        if (_tim == 4)
            IsPanelSaveCancel = false;


        // Set before the coroutine starts and cleared in its completion callback, so further
        // autosave requests return early until that callback runs.
        IsAutoSaveProc = true;
        StartCoroutine(AsyncSaveGameData(true, _file, _kind, () =>
        {
            IsAutoSaveProc = false;
        }));

        // セーブアイコン表示するかどうか
        if (_isIconShow)
            SaveIconCtrl.AnimationSet();
    }

    /// <summary>
    /// システムセーブ限定オートセーブ
    /// </summary>
    public void ProcAutoSaveSystem()
    {
        // Writes only the system block (file 0, kind 0). It ignores the timing table and
        // IsAutoSaveNowEventSkip but shares the running flag with ProcAutoSave.
        if (!IsAutoSave) return;
        if (IsAutoSaveProc) return;
        if (IsEventAutoSaveSkip) return;

        IsAutoSaveProc = true;
        StartCoroutine(AsyncSaveGameData(true, 0, 0, () =>
        {
            IsAutoSaveProc = false;
        }));
    }

    /// <summary>
    /// プレイヤーの現在位置を更新
    /// </summary>
    public void MainPlayerPositionSave()
    {
        FieldScene scene = SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
        // Does nothing when the field scene is not loaded.
        if (scene == null) return;

        SetUserMapPosition(scene.MainPlayer.localPosition);
    }

    /// <summary>
    /// イベント云々でAutoSaveを切る
    /// イベントが切れたらtrueに戻す
    /// </summary>
    public void AutoSaveEventSkipOn()
    {
        // While this flag is set, both ProcAutoSave and ProcAutoSaveSystem return early.
        IsEventAutoSaveSkip = true;
    }

    //============================================================
    // ここからバトルスキルデータ
    //============================================================

    /// <summary>
    /// スキルデータの読み込みここで確保しちゃう
    /// </summary>
    public void LoadSkillData()
    {
        // Every Load* method reads from the same GEvent stream: a 2-byte row count, then records
        // until an ID of -1. The (short) casts keep the low 16 bits as a signed value, so a 2-byte
        // 0xFFFF becomes -1. Each ID is used directly as the row index, so an ID that is not below
        // the count throws.
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int skillData_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        skillData = null;
        // BT_COUNT_USE_SK (11) is used as the column count, giving columns 0 to 10. Fields arrive
        // in stream order, not column order: name, effects 1 to 5, the avoid flag, columns 6 and
        // 7, strings 2, 3 and 1, columns 8 to 10, then flags 1 and 2.
        skillData = new int[skillData_max, BT_COUNT_USE_SK];
        skillStr = null;
        skillStr = new string[skillData_max, 4];
        isSkill = null;
        isSkill = new bool[skillData_max, 3];

        //配列に読み込んだデータを記録
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            // ID 
            skillData[id, 0] = id;

            // スキル名
            skillStr[id, 0] = g_event.ReadEventString();

            // スキルエフェクトID
            skillData[id, 1] = (short)g_event.ReadEvent(2);
            // Up to five effect IDs per skill; CalcSkillDamage skips any slot holding -1.
            skillData[id, 2] = (short)g_event.ReadEvent(2);
            skillData[id, 3] = (short)g_event.ReadEvent(2);
            skillData[id, 4] = (short)g_event.ReadEvent(2);
            skillData[id, 5] = (short)g_event.ReadEvent(2);

            // 回避判定を行うかどうか
            isSkill[id, 0] = g_event.GetReadEventBool();

            // バトル時使用可能フラグ
            skillData[id, 6] = (short)g_event.ReadEvent(2);

            // バトル時使用可能フラグ
            skillData[id, 7] = (short)g_event.ReadEvent(2);

            // 使用時のSS
            skillStr[id, 2] = g_event.ReadEventString();

            // SS終了文
            skillStr[id, 3] = g_event.ReadEventString();

            // 説明文
            skillStr[id, 1] = g_event.ReadEventString();

            // スキルフラグID
            skillData[id, 8] = (short)g_event.ReadEvent(2);

            // 製作のタイミングで何を消費するか
            skillData[id, 9] = (short)g_event.ReadEvent(2);

            // 製作台の分類
            skillData[id, 10] = (short)g_event.ReadEvent(2);

            // プルンスタイル時の使用可能かどうか
            isSkill[id, 1] = g_event.GetReadEventBool();

            // プルンスタイル時起動時効果がある奴のフラグ
            isSkill[id, 2] = g_event.GetReadEventBool();
        }
    }

    /// <summary>
    /// スキルエフェクトデータの読み込みここで確保しちゃう
    /// </summary>
    public void LoadSkillEfData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int skillEfData_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        skillEfData = null;
        // Sixteen columns per effect. Column 4 (the effect value) is the only 4-byte field; the
        // rest are 2 bytes.
        skillEfData = new int[skillEfData_max, 16];

        //配列に読み込んだデータを記録
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            // エフェクトID
            skillEfData[id, 0] = id;

            // [ 1 ] 相手  ０自分 １相手
            skillEfData[id, 1] = (short)g_event.ReadEvent(2);

            // [ 2 ] 効果
            skillEfData[id, 2] = (short)g_event.ReadEvent(2);

            // [ 3 ] 参照ステータス
            skillEfData[id, 3] = (short)g_event.ReadEvent(2);

            // [ 4 ] 効果値
            skillEfData[id, 4] = g_event.ReadEvent(4);

            // [ 5 ] 属性
            skillEfData[id, 5] = (short)g_event.ReadEvent(2);

            // [ 6 ] 属性威力倍率%
            skillEfData[id, 6] = (short)g_event.ReadEvent(2);

            // [ 7 ] クリティカル増加値%
            skillEfData[id, 7] = (short)g_event.ReadEvent(2);

            // [ 8 ] 付与する状態異常
            skillEfData[id, 8] = (short)g_event.ReadEvent(2);

            // [ 9 ] 付与確率
            skillEfData[id, 9] = (short)g_event.ReadEvent(2);

            // [ 10 ] 耐性変化の対象
            skillEfData[id, 10] = (short)g_event.ReadEvent(2);

            // [ 11 ] 耐性変化値
            skillEfData[id, 11] = (short)g_event.ReadEvent(2);

            // [ 12 ] バフデバフ付与
            skillEfData[id, 12] = (short)g_event.ReadEvent(2);

            // [ 13 ] 状態解除
            skillEfData[id, 13] = (short)g_event.ReadEvent(2);

            // [ 14 ] 特殊行動
            skillEfData[id, 14] = (short)g_event.ReadEvent(2);

            // [ 15 ] 自分への割合ダメージ%
            skillEfData[id, 15] = (short)g_event.ReadEvent(2);
        }
    }

    /// <summary>
    /// スキルフラグデータの読み込みここで確保しちゃう
    /// </summary>
    public void LoadSkillFlagData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int skillFlagData_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        skillFlagData = null;
        // Nine columns per flag: target, left element and its extension, right kind and right
        // value, comparison, limit kind and limit value.
        skillFlagData = new int[skillFlagData_max, 9];
        skillFlagStr = null;
        skillFlagStr = new string[skillFlagData_max, 1];
        isSkillFlag = null;
        isSkillFlag = new bool[skillFlagData_max, 1];

        //配列に読み込んだデータを記録
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            skillFlagData[id, 0] = id;

            skillFlagStr[id, 0] = g_event.ReadEventString();

            skillFlagData[id, 1] = (short)g_event.ReadEvent(2);
            skillFlagData[id, 2] = (short)g_event.ReadEvent(2);
            skillFlagData[id, 3] = (short)g_event.ReadEvent(2);
            skillFlagData[id, 4] = (short)g_event.ReadEvent(2);
            int tempD1 = (short)g_event.ReadEvent(2);
            int tempD2 = (short)g_event.ReadEvent(2);
            // Both right-hand candidates are always read to keep the stream aligned. The second is
            // stored when the right kind (column 4) is 3; otherwise the first is stored.
            if (skillFlagData[id, 4] == 3)
                skillFlagData[id, 5] = tempD2;
            else
                skillFlagData[id, 5] = tempD1;
            skillFlagData[id, 6] = (short)g_event.ReadEvent(2);
            skillFlagData[id, 7] = (short)g_event.ReadEvent(2);
            skillFlagData[id, 8] = (short)g_event.ReadEvent(2);

            isSkillFlag[id, 0] = g_event.GetReadEventBool();
        }

    }

    //============================================================
    // ここから本編データ
    //============================================================

    /// <summary>
    /// アイテムデータの読み込みここで確保しちゃう
    /// </summary>
    public void LoadItemData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int skillEfData_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        itemData = null;
        // Eleven int columns, four strings and four flags per item. Columns are filled in stream
        // order 1, 2, 7, 8, 3, 4, 5, 6, 9, 10, with strings and flags interleaved as read.
        itemData = new int[skillEfData_max, 11];
        itemStr = null;
        itemStr = new string[skillEfData_max, 4];
        isItem = null;
        isItem = new bool[skillEfData_max, 4];

        //配列に読み込んだデータを記録
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            // ID 
            itemData[id, 0] = id;

            // アイテム名
            itemStr[id, 0] = g_event.ReadEventString();

            itemData[id, 1] = (short)g_event.ReadEvent(2);
            itemData[id, 2] = (short)g_event.ReadEvent(2);

            itemStr[id, 1] = g_event.ReadEventString();

            itemData[id, 7] = (short)g_event.ReadEvent(2);
            itemData[id, 8] = (short)g_event.ReadEvent(2);

            itemStr[id, 2] = g_event.ReadEventString();

            itemData[id, 3] = (short)g_event.ReadEvent(2);
            itemData[id, 4] = (short)g_event.ReadEvent(2);

            isItem[id, 0] = g_event.GetReadEventBool();

            itemData[id, 5] = (short)g_event.ReadEvent(2);
            itemData[id, 6] = (short)g_event.ReadEvent(2);

            itemStr[id, 3] = g_event.ReadEventString();

            // SFXファイルID
            itemData[id, 9] = (short)g_event.ReadEvent(2);

            // エフェクトファイルID
            itemData[id, 10] = (short)g_event.ReadEvent(2);

            isItem[id, 1] = g_event.GetReadEventBool();
            isItem[id, 2] = g_event.GetReadEventBool();
            isItem[id, 3] = g_event.GetReadEventBool();
        }
    }

    /// <summary>
    /// 武器データの読み込みここで確保しちゃう
    /// </summary>
    public void LoadWeaponData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int weaponData_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        weaponData = null;
        // Eight columns. Column 7 is not read but built below as a bit mask.
        weaponData = new int[weaponData_max, 7 + 1];

        //配列に読み込んだデータを記録
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            weaponData[id, 0] = id;
            weaponData[id, 1] = (short)g_event.ReadEvent(2);
            weaponData[id, 2] = (short)g_event.ReadEvent(2);
            weaponData[id, 3] = (short)g_event.ReadEvent(2);
            weaponData[id, 4] = (short)g_event.ReadEvent(2);
            weaponData[id, 5] = (short)g_event.ReadEvent(2);
            weaponData[id, 6] = (short)g_event.ReadEvent(2);

            // charData must be loaded first: one flag is read per character row, so the row count
            // decides how many values this record consumes.
            int charLength = charData.GetLength(0);

            weaponData[id, 7] = 0;

            for (int i = 0; i < charLength; i++)
            {
                bool b = g_event.GetReadEventBool();
                // Sets bit i for character i. C# masks int shift counts to five bits, so a 33rd
                // character would set bit 0 again.
                if (b)
                    weaponData[id, 7] |= 1 << i;
            }
        }
    }

    /// <summary>
    /// キャラデータの読み込みここで確保しちゃう
    /// </summary>
    public void LoadCharaData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int charData_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        charData = null;
        // Seven int columns and three strings per character. charSkill holds ten (skill ID,
        // required level) pairs per character, which SetPlayerSkillData compares against the
        // current level.
        charData = new int[charData_max, 0x07];
        charSkill = null;
        charSkill = new int[charData_max, BT_COUNT_NOW_AC, 2];
        charStr = null;
        charStr = new string[charData_max, 3];

        //配列に読み込んだデータを記録
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            // ID 
            charData[id, 0] = id;
            // NAME
            charStr[id, 0] = g_event.ReadEventString();
            // 種族ID
            charData[id, 1] = (short)g_event.ReadEvent(2);
            // Profile
            charStr[id, 1] = g_event.ReadEventString();
            // 成長タイプ
            charData[id, 2] = (short)g_event.ReadEvent(2);
            // Battle開始時Profile
            charStr[id, 2] = g_event.ReadEventString();
            // Column 3 is stored exactly as read.
            charData[id, 3] = (short)g_event.ReadEvent(2);
            // 初期LEVEL
            charData[id, 4] = (short)g_event.ReadEvent(2);
            // AT
            charData[id, 5] = (short)g_event.ReadEvent(2);
            // DF
            charData[id, 6] = (short)g_event.ReadEvent(2);

            // スキルデータ
            for (int i = 0; i < BT_COUNT_NOW_AC; i++)
            {
                // Reads ten skill pairs per character, one per slot.
                charSkill[id, i, 0] = (short)g_event.ReadEvent(2);
                charSkill[id, i, 1] = (short)g_event.ReadEvent(2);
            }
        }
    }

    /// <summary>
    /// エネミーデータの読み込みここで確保しちゃう
    /// </summary>
    public void LoadEnemyData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int enemydata_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        enemyData = null;
        // 36 columns per enemy. HP (column 1), EXP (column 19) and columns 30 and 31 are 4-byte
        // fields; the rest are 2 bytes.
        enemyData = new int[enemydata_max, 36];
        enemyStr = null;
        enemyStr = new string[enemydata_max, 2];

        //配列に読み込んだデータを記録
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            // ENEMY ID
            enemyData[id, 0] = id;

            // NAME
            enemyStr[id, 0] = g_event.ReadEventString();

            // HP
            enemyData[id, 1] = g_event.ReadEvent(4);

            // AT
            enemyData[id, 2] = (short)g_event.ReadEvent(2);

            // DF
            enemyData[id, 3] = (short)g_event.ReadEvent(2);

            // CRITICAL
            enemyData[id, 4] = (short)g_event.ReadEvent(2);

            // COMBO
            enemyData[id, 5] = (short)g_event.ReadEvent(2);

            // AVOID
            enemyData[id, 6] = (short)g_event.ReadEvent(2);

            // LEVEL
            enemyData[id, 7] = (short)g_event.ReadEvent(2);

            // 状態異常耐性
            enemyData[id, 8] = (short)g_event.ReadEvent(2);
            // Columns 8 to 17 are the per-state resistances. SetEnemyBattleDataInit sums them into
            // btAB[1][9..18], where GetStateResistRate reads slot 9 + state.
            enemyData[id, 9] = (short)g_event.ReadEvent(2);
            enemyData[id, 10] = (short)g_event.ReadEvent(2);
            enemyData[id, 11] = (short)g_event.ReadEvent(2);
            enemyData[id, 12] = (short)g_event.ReadEvent(2);
            enemyData[id, 13] = (short)g_event.ReadEvent(2);
            enemyData[id, 14] = (short)g_event.ReadEvent(2);
            enemyData[id, 15] = (short)g_event.ReadEvent(2);
            enemyData[id, 16] = (short)g_event.ReadEvent(2);
            enemyData[id, 17] = (short)g_event.ReadEvent(2);

            // 取得金額
            enemyData[id, 18] = (short)g_event.ReadEvent(2);

            // 取得EXP
            enemyData[id, 19] = g_event.ReadEvent(4);

            // ドロップアイテムID
            enemyData[id, 20] = (short)g_event.ReadEvent(2);

            // ドロップアイテム取得数
            enemyData[id, 21] = (short)g_event.ReadEvent(2);

            // ドロップアイテム取得確率
            enemyData[id, 22] = (short)g_event.ReadEvent(2);

            // スキルID
            enemyData[id, 23] = (short)g_event.ReadEvent(2);
            // Skill columns 23 to 27. SetEnemySkillData reads column 23 + TableSkill - 1, so table
            // skill numbers run from 1 to 5.
            enemyData[id, 24] = (short)g_event.ReadEvent(2);
            enemyData[id, 25] = (short)g_event.ReadEvent(2);
            enemyData[id, 26] = (short)g_event.ReadEvent(2);
            enemyData[id, 27] = (short)g_event.ReadEvent(2);

            // プロフィール
            enemyStr[id, 1] = g_event.ReadEventString();

            enemyData[id, 28] = (short)g_event.ReadEvent(2);
            enemyData[id, 29] = (short)g_event.ReadEvent(2);
            enemyData[id, 30] = g_event.ReadEvent(4);
            enemyData[id, 31] = g_event.ReadEvent(4);
            enemyData[id, 32] = (short)g_event.ReadEvent(2);
            // The last four reads go to columns 32, 34, 35 and then 33, in that order.
            enemyData[id, 34] = (short)g_event.ReadEvent(2);
            enemyData[id, 35] = (short)g_event.ReadEvent(2);
            enemyData[id, 33] = (short)g_event.ReadEvent(2);
        }
    }

    /// <summary>
    /// 経験値テーブルデータの読み込みここで確保しちゃう
    /// </summary>
    public void LoadEXPData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int expData_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        expData = null;
        // Entries are 4-byte values, and the list ends at -999 rather than -1. Each entry goes to
        // the next position, whatever the declared count.
        expData = new int[expData_max];

        //配列に読み込んだデータを記録
        int doingID = 0;
        while (true)
        {
            int id;

            // ID 
            id = g_event.ReadEvent(4);

            // 読み込み終了
            if (id == -999) break;

            // expData[level - 1] is the EXP needed to leave that level, as GetEXP reads it.
            expData[doingID] = id;

            doingID++;
        }

        // One more 2-byte value follows the -999 terminator and is read here.
        expData_max = (short)g_event.ReadEvent(2);
    }

    /// <summary>
    /// バトルスキル追加説明文のメタファイルロード
    /// </summary>
    public void LoadSkillExTalkData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int skillExTalk_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        skillExTalkData = null;
        skillExTalkData = new string[skillExTalk_max];

        //配列に読み込んだデータを記録
        int doingID = 0;
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            // Stored at its ID; an ID that is not below the declared count throws.
            skillExTalkData[id] = g_event.ReadEventString();

            doingID++;
        }
    }

    /// <summary>
    /// チャプター大データの読み込みここで確保しちゃう
    /// </summary>
    public void LoadChapterBigData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int cBdataV_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        chBData = null;
        // Two columns: the chapter ID and the event flag that GetNowChapter tests.
        chBData = new int[cBdataV_max, 2];
        chBStr = null;
        chBStr = new string[cBdataV_max, 1];

        //配列に読み込んだデータを記録
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            // ID 
            chBData[id, 0] = id;
            // strID 
            chBStr[id, 0] = g_event.ReadEventString();
            // チャプターフラグ 
            chBData[id, 1] = (short)g_event.ReadEvent(2);
        }
    }

    /// <summary>
    /// チャプター小データの読み込みここで確保しちゃう
    /// </summary>
    public void LoadChapterSmallData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int cBdataV_max = (short)g_event.ReadEvent(2);

        //配列要素数分作成
        chSData = null;
        // Unlike the other tables, rows are filled in read order (doingID), not by ID. Column 0
        // keeps the ID, so a lookup by ID must search, and GetChapterNowChild returns a row index.
        chSData = new int[cBdataV_max, 7];
        chSStr = null;
        chSStr = new string[cBdataV_max, 1];

        //配列に読み込んだデータを記録
        int doingID = 0;
        while (true)
        {
            int id;

            // ID 
            id = (short)g_event.ReadEvent(2);

            // 読み込み終了
            if (id == -1) break;

            // ID 
            chSData[doingID, 0] = id;
            // 親グループ 
            chSData[doingID, 1] = (short)g_event.ReadEvent(2);
            // strID 
            chSStr[doingID, 0] = g_event.ReadEventString();

            // フラグ設定 
            chSData[doingID, 2] = (short)g_event.ReadEvent(2);
            // 入手フラグ 
            chSData[doingID, 3] = (short)g_event.ReadEvent(2);
            // チャプタージャンプ設定 
            chSData[doingID, 4] = (short)g_event.ReadEvent(2);
            // 日時処理ID 
            chSData[doingID, 5] = (short)g_event.ReadEvent(2);
            // 明示遷移時プレイヤー座標X　
            chSData[doingID, 6] = (short)g_event.ReadEvent(2);

            doingID++;
        }
    }

    /// <summary>
    /// 成長データの読み込みここで確保しちゃう
    /// </summary>
    public void LoadGrowData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int growData_max = (short)g_event.ReadEvent(2);
        // そっちのタイプ取得
        growType = (short)g_event.ReadEvent(2);

        // growData stays null when growType is neither 0 nor 2.
        growData = null;
        switch (growType)
        {
            // 詳細に打ち込み
            case 0:
                {
                    growData = new int[growData_max][][];

                    //配列に読み込んだデータを記録
                    while (true)
                    {
                        int id;

                        // ID 
                        id = (short)g_event.ReadEvent(2);

                        // 読み込み終了
                        if (id == -1) break;

                        // Type 0: each growth type has its own number of level bands, each holding
                        // a start level, an end level and per-level HP, AT and DF gains.
                        int length_max = (short)g_event.ReadEvent(2);

                        growData[id] = new int[length_max][];

                        for (int i = 0; i < length_max; i++)
                        {
                            growData[id][i] = new int[5];

                            // Lv.X～Lv.Xまで
                            growData[id][i][0] = (short)g_event.ReadEvent(2);
                            growData[id][i][1] = (short)g_event.ReadEvent(2);

                            // HP
                            growData[id][i][2] = (short)g_event.ReadEvent(2);

                            // AT
                            growData[id][i][3] = (short)g_event.ReadEvent(2);

                            // DF
                            growData[id][i][4] = (short)g_event.ReadEvent(2);
                        }
                    }

                    break;
                }
            case 2:
                {
                    growData = new int[growData_max][][];

                    //配列に読み込んだデータを記録
                    while (true)
                    {
                        int id;

                        // ID 
                        id = (short)g_event.ReadEvent(2);

                        // 読み込み終了
                        if (id == -1) break;

                        // Type 2: one row per growth type, holding the ID and then, for HP, AT and
                        // DF in turn, a per-level rate followed by a base value.
                        growData[id] = new int[1][];
                        growData[id][0] = new int[7];

                        // ID
                        growData[id][0][0] = id;

                        // HP
                        growData[id][0][1] = (short)g_event.ReadEvent(2);
                        growData[id][0][2] = (short)g_event.ReadEvent(2);

                        // AT
                        growData[id][0][3] = (short)g_event.ReadEvent(2);
                        growData[id][0][4] = (short)g_event.ReadEvent(2);

                        // DF
                        growData[id][0][5] = (short)g_event.ReadEvent(2);
                        growData[id][0][6] = (short)g_event.ReadEvent(2);
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Tipsデータの読み込みここで確保しちゃう
    /// </summary>
    public void LoadTipsData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int Max = (short)g_event.ReadEvent(2);

        tipsStr = null;
        tipsStr = new string[Max];
        tipsData = null;
        tipsData = new int[Max, 1];
        tipsFlag = null;
        // Flag lists differ in length from tip to tip, so tipsFlag is jagged.
        tipsFlag = new int[Max][];

        int id, i;
        List<int> tipsFlagTemp = new List<int>();

        //配列に読み込んだデータを記録
        while (true)
        {
            // ID 
            id = (short)g_event.ReadEvent(2);
            if (id == -1) break;

            tipsStr[id] = g_event.ReadEventString();
            tipsData[id, 0] = (short)g_event.ReadEvent(2);

            tipsFlagTemp.Clear();
            while (true)
            {
                // フラグID 
                int flg = (short)g_event.ReadEvent(2);
                // The terminating 0 is added before the check, so at this point the list always
                // ends with it.
                tipsFlagTemp.Add(flg);
                if (flg == 0) break;
            }

            int flgLength = tipsFlagTemp.Count;

            // Drops the trailing 0 unless it is the only entry: [12, 40, 0] keeps [12, 40], while
            // [0] stays [0], which the tip methods treat as unconditional.
            if (flgLength > 1)
                flgLength--;

            tipsFlag[id] = new int[flgLength];

            for (i = 0; i < flgLength; i++)
            {
                tipsFlag[id][i] = tipsFlagTemp[i];
            }
        }
    }

    /// <summary>
    /// 会話中キャラ絵データの読み込みここ
    /// </summary>
    public void LoadTalkCharaImageData()
    {
        GEvent g_event = GEvent.Instance;

        //データ数取得
        int Max = (short)g_event.ReadEvent(2);
        talkCharaImageDic = null;
        talkCharaImageDic = new Dictionary<string, TalkCharaImageClass>();
        // Reads exactly Max records, with no -1 terminator.
        for (int i = 0; i < Max; i++)
        {
            // 名前
            string key = g_event.ReadEventString();
            // アニメーション名前
            string anime = g_event.ReadEventString();
            // アニメーション画像枚数
            int animIndex = (short)g_event.ReadEvent(2);
            // Dictionary.Add throws on a repeated key.
            talkCharaImageDic.Add(key, new TalkCharaImageClass(anime, animIndex));
        }
    }

    //============================================================
    // ここからキャラクターレベル処理
    //============================================================

    /// <summary>
    /// キャラクターレベル取得
    /// </summary>
    /// <param name="_id">キャラクターID</param>
    public int GetLevel(int _id)
    {
        // キャラ独自Level情報が無ければ追加
        if (dataChara[_id][0] == -1)
        {
            // A level of -1 (fresh or reset save) is replaced by the initial level from charData
            // column 4, so the first read also writes the save data.
            dataChara[_id][0] = charData[_id, 4];
        }

        return dataChara[_id][0];
    }

    /// <summary>
    /// キャラクター経験値取得
    /// </summary>
    /// <param name="_id">キャラクターID</param>
    public void AddExp(int _id, int _value)
    {
        // Example: at level 1 with 0 EXP, needing 10 and then 30, adding 25 raises the character
        // to level 2 with 15 EXP left. The loop stops when GetEXP returns -1 past the end of the
        // table.
        int nowNum = GetLevel(_id);
        int nowExp = dataChara[_id][1];

        nowExp += _value;
        int checkExp = GetEXP(nowNum);
        while (checkExp != -1 && nowExp >= checkExp)
        {
            dataChara[_id][0]++;
            // The level is not raised above 99.
            if (dataChara[_id][0] >= 99)  // MAXレベル
                dataChara[_id][0] = 99;

            nowExp -= checkExp;

            checkExp = GetEXP(dataChara[_id][0]);

            LevelUp(false);
        }

        dataChara[_id][1] = nowExp;
    }

    public void LevelUp(bool _isBattle)
    {
    }

    //============================================================
    // ここからHPAT計算
    //============================================================

    /// <summary>
    /// 成長データからステータスを計算
    /// _st 0 = HP, 2 = AT, 3 = DF
    /// </summary>
    /// <returns></returns>
    private int CalcGrowValue(int _id, int _type, int _st)
    {
        // Type 0 sums per-level gains over the level bands. With bands 1–10 giving HP 5 and 11–20
        // giving HP 8, level 13 yields (11 − 1) × 5 = 50 plus (14 − 11) × 8 = 24, for a total of
        // 74.
        if (growType == 0)
        {
            int lVType = -1;

            switch (_st)
            {
                // Maps the stat code to the band column: HP 0 to column 2, AT 2 to column 3, DF 3
                // to column 4.
                case 0: lVType = 2; break;
                case 2: lVType = 3; break;
                case 3: lVType = 4; break;
            }

            int nowLevel = GetLevel(_id);
            int length = growData[_type].Length;

            int i_GTL, i_NL = -1;

            for (i_GTL = 0; i_GTL < length; i_GTL++)
            {
                if (growData[_type][i_GTL][0] <= nowLevel && nowLevel <= growData[_type][i_GTL][1])
                {
                    i_NL = i_GTL;
                    break;
                }
                else
                {
                    // A level outside every band falls into the last band, whose per-level gain
                    // then applies from its start up to the current level.
                    if (i_GTL == length - 1)
                    {
                        i_NL = length - 1;
                    }
                }
            }

            int value = 0;
            int now_i_NL = 0;
            bool is_It = false;

            for (i_GTL = 0; i_GTL < i_NL + 1; i_GTL++)
            {
                if (i_GTL < i_NL)
                {
                    // Earlier bands count every level they span, end + 1 − start.
                    now_i_NL = growData[_type][i_GTL][1] + 1;
                }
                else
                if (i_GTL == i_NL)
                {
                    // The current band counts only up to the character's level.
                    now_i_NL = nowLevel + 1;
                    is_It = true;
                }

                value += (now_i_NL - growData[_type][i_GTL][0]) * growData[_type][i_GTL][lVType];
                if (is_It) break;
            }

            return value;
        }
        else
        if (growType == 2)
        {
            int lVType1 = -1,
                lVType2 = -1;

            switch (_st)
            {
                case 0: lVType1 = 1; lVType2 = 2; break;
                case 2: lVType1 = 3; lVType2 = 4; break;
                case 3: lVType1 = 5; lVType2 = 6; break;
            }

            // Type 2 is linear: rate × (level − 1) + base. An HP rate of 12 and a base of 100 at
            // level 5 give 148.
            return growData[_type][0][lVType1] * (GetLevel(_id) - 1) + growData[_type][0][lVType2];
        }

        // Any other growth type yields -1.
        return -1;
    }

    // キャラHP
    public int CalcHP(int _id)
    {
        // Growth value plus the HP bonus of both equipped items. Reading the equipment IDs through
        // GetEquipATID and GetEquipDFID may grant default gear on first use.
        int eq = -1;
        int temp = 0;

        // ATけん
        eq = GetEquipATID(_id);
        if (eq != -1)
        {
            temp += GetEquipHP(eq);
        }

        // DF防具
        eq = GetEquipDFID(_id);
        if (eq != -1)
        {
            temp += GetEquipHP(eq);
        }

        // Character column 2 selects the growth type's row in growData.
        int type = charData[_id, 2];
        return CalcGrowValue(_id, type, 0) + temp;
    }

    // キャラAT
    public int CalcAT(int _id)
    {
        // Same pattern as CalcHP, for AT; the extra braces only scope the block.
        int eq = -1;
        int temp = 0;
        {

            // ATけん
            eq = GetEquipATID(_id);
            if (eq != -1)
            {
                temp += GetEquipAT(eq);
            }

            // DF防具
            eq = GetEquipDFID(_id);
            if (eq != -1)
            {
                temp += GetEquipAT(eq);
            }

            int type = charData[_id, 2];
            return CalcGrowValue(_id, type, 2) + temp;
        }
    }

    // キャラDF
    public int CalcDF(int _id)
    {
        // Same pattern as CalcHP, for DF.
        int eq = -1;
        int temp = 0;

        // ATけん
        eq = GetEquipATID(_id);
        if (eq != -1)
        {
            temp += GetEquipDF(eq);
        }

        // DF防具
        eq = GetEquipDFID(_id);
        if (eq != -1)
        {
            temp += GetEquipDF(eq);
        }

        int type = charData[_id, 2];
        return CalcGrowValue(_id, type, 3) + temp;
    }

    // パーティMAXHP
    public int GetPartyMaxHP()
    {
        // Sums over the filled party slots; CalcHP may add default gear for a member on its first
        // call.
        int temp = 0;
        for (int i = 0; i < 4; i++)
        {
            if (dataParty[i] != -1)
            {
                temp += CalcHP(dataParty[i]);
            }
        }

        return temp;
    }

    // パーティHP
    public int GetPartyHP()
    {
        // A stored party HP of -1 means full. The value is capped at the current maximum and
        // written back, so a lower maximum, for example after a member leaves, shrinks the stored
        // HP too.
        int hp = dataUser[3];
        if (hp == -1)
        {
            hp = GetPartyMaxHP();
        }

        int max = GetPartyMaxHP();
        if (hp > max) hp = max;

        dataUser[3] = hp;
        return hp;
    }

    public void SetPartyHp(int _value)
    {
        int hp = GetPartyHP();
        int max = GetPartyMaxHP();

        // The new value replaces the current one, and only the upper bound is enforced here.
        hp = _value;

        if (hp > max) hp = max;

        dataUser[3] = hp;
    }

    // パーティAT
    public int GetPartyAT()
    {
        int temp = 0;
        for (int i = 0; i < 4; i++)
        {
            if (dataParty[i] != -1)
            {
                temp += CalcAT(dataParty[i]);
            }
        }

        return temp;
    }

    // パーティDF
    public int GetPartyDF()
    {
        int temp = 0;
        for (int i = 0; i < 4; i++)
        {
            if (dataParty[i] != -1)
            {
                temp += CalcDF(dataParty[i]);
            }
        }

        return temp;
    }

    public int GetEquipHP(int _id)
    {
        int temp = 0;

        // Item column 8 links to a weaponData row that holds two (stat kind, amount) pairs, and
        // kinds 0 and 1 count as HP. A row with (0, 20) and (2, 5) gives HP 20, and GetEquipAT
        // returns 5 for it.
        int equipID = itemData[_id, 8];
        if (weaponData[equipID, 1] == 0 || weaponData[equipID, 1] == 1)
        {
            temp += weaponData[equipID, 2];
        }
        if (weaponData[equipID, 3] == 0 || weaponData[equipID, 3] == 1)
        {
            temp += weaponData[equipID, 4];
        }

        return temp;
    }

    public int GetEquipAT(int _id)
    {
        int temp = 0;

        int equipID = itemData[_id, 8];
        // Only kind 2 counts as AT.
        if (weaponData[equipID, 1] == 2)
        {
            temp += weaponData[equipID, 2];
        }
        if (weaponData[equipID, 3] == 2)
        {
            temp += weaponData[equipID, 4];
        }

        return temp;
    }

    public int GetEquipDF(int _id)
    {
        int temp = 0;

        int equipID = itemData[_id, 8];
        // Only kind 3 counts as DF.
        if (weaponData[equipID, 1] == 3)
        {
            temp += weaponData[equipID, 2];
        }
        if (weaponData[equipID, 3] == 3)
        {
            temp += weaponData[equipID, 4];
        }

        return temp;
    }

    public int GetEquipAB(int _id, int _ab)
    {
        int temp = 0;

        // Generic form for any stat kind; SetPlayerBattleDataInit uses it for kinds 4, 5, 6 and 8.
        int equipID = itemData[_id, 8];
        if (weaponData[equipID, 1] == _ab)
        {
            temp += weaponData[equipID, 2];
        }
        if (weaponData[equipID, 3] == _ab)
        {
            temp += weaponData[equipID, 4];
        }

        return temp;
    }

    public int GetEquipATID(int _id)
    {
        if (dataChara[_id][2] != -1)
        {
            // A grant flag of 0 adds one copy of the already set item to dataItem and flips the
            // flag, so this happens once per reset. Equipped copies thus belong to the stored
            // count that GetItem subtracts from.
            if (dataChara[_id][4] == 0)
            {
                dataChara[_id][4] = 1;
                int item = dataChara[_id][2];
                if (item != -1)
                {
                    AddItem(item, 1);
                }
            }

            return dataChara[_id][2];
        }
        else
        {
            // With no item set, the default from charData column 5 is installed and, if it is not
            // -1, one copy is added. The flag is set even when the default is -1, so a character
            // without default gear is not checked again.
            if (dataChara[_id][4] == 0)
            {
                dataChara[_id][4] = 1;
                dataChara[_id][2] = charData[_id, 5];
                int item = dataChara[_id][2];
                if (item != -1)
                {
                    AddItem(item, 1);
                }
            }
            return dataChara[_id][2];
        }
    }

    public int GetEquipDFID(int _id)
    {
        // Mirror of GetEquipATID for armor, using slot 3, grant flag 5 and charData column 6.
        if (dataChara[_id][3] != -1)
        {
            if (dataChara[_id][5] == 0)
            {
                dataChara[_id][5] = 1;
                int item = dataChara[_id][3];
                if (item != -1)
                {
                    AddItem(item, 1);
                }
            }

            return dataChara[_id][3];
        }
        else
        {
            if (dataChara[_id][5] == 0)
            {
                dataChara[_id][5] = 1;
                dataChara[_id][3] = charData[_id, 6];
                int item = dataChara[_id][3];
                if (item != -1)
                {
                    AddItem(item, 1);
                }
            }
            return dataChara[_id][3];
        }
    }

    //============================================================
    // ここから追加配列処理
    //============================================================

    /// <summary>
    /// ID起点のオリジナルデータリスト取得処理
    /// </summary>
    /// <param name="_id">探すid</param>
    /// <param name="_ID">検索ID要素</param>
    /// <param name="_data">対応データ</param>
    /// <returns>リストのインデックス</returns>
    int GetDataListIDIndex(
        int _id,
        int _ID,
        int[,] _data)
    {
        // Linear search over the rows for the first whose column _ID equals _id; -1 when none
        // matches.
        int max = _data.GetLength(0);
        for (int i = 0; i < max; i++)
        {
            if (_data[i, _ID] == _id)
            {
                return i;
            }
        }

        return -1;
    }

    //============================================================
    // ここからバトルデータ共通化部分
    //============================================================

    #region データ

    /// <summary>
    /// 次回必ずクリティカル処理（HC2）
    /// </summary>
    bool ___nextCritical;

    /// <summary>
    /// 次回必ずクリティカル処理（HC2）
    /// </summary>
    public bool HRP_NextCritical
    {
        // GetCalcCritical consumes this on the player's next roll.
        get { return ___nextCritical; }
        set { ___nextCritical = value; }
    }

    #endregion データ

    #region バトルそれぞれの初期化

    /// <summary>
    /// 戦闘開始時バトルデータ初期化
    /// </summary>
    public void SetAllBattleDataInit()
    {
        // Zeroes both rows of every battle array before the player and enemy setups, which add
        // into btAB with +=, so this order is required. SetTableData must have run first
        // (TableEnemyID, TableAction, TableSkill, TableUser), and the master tables must be
        // loaded.
        int max = 0;

        // ステータスデータ初期化
        for (int i = 0; i < (int)0x13; i++)
        {
            // 0x13 = 19 slots, the length of each btAB row.
            btAB[0][i] = 0;
            btAB[1][i] = 0;
        }

        // スキル効果データ初期化
        for (int i = 0; i < BT_COUNT_NOW_AC; i++)
        {
            btSK_RS[0][i] = 0;
            btSK_RS[1][i] = 0;
        }

        // ステート効果データ
        for (int i = 0; i < 19; i++)
        {
            btST[0][i] = 0;
            btST[1][i] = 0;
            btST_skip[0][i] = false;
            btST_skip[1][i] = false;
        }

        elementInvalidBit[0] = 0;
        elementInvalidBit[1] = 0;

        // ステート効果データ
        max = 5;
        for (int i = 0; i < max; i++)
        {
            btBF[0][i] = 0;
            btBF[1][i] = 0;
            btBF_skip[0][i] = false;
            btBF_skip[1][i] = false;
        }

        // 特殊マクロ
        btGU[0][0] = 0;
        btGU[1][0] = 0;

        // Clears every slot for four party positions × ten skills, plus the usable flags kept from
        // the previous check.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < BT_COUNT_NOW_AC; j++)
            {
                for (int k = 0; k < BT_SK_MAX_LENGTH; k++)
                {
                    btSK_PL[i, j, k] = 0;
                }

                btSK_PL_prev[i, j] = false;
            }
        }

        for (int i = 0; i < BT_SK_EN_COUNT; i++)
        {
            for (int j = 0; j < BT_SK_MAX_LENGTH; j++)
            {
                btSK_EN[i, j] = 0;
            }
        }

        // バトルスキル効果一時保存データ初期化
        for (int i = 0; i < BT_COUNT_NOW_AC; i++)
        {
            checkSK_RS[0][i] = 0;
            checkSK_RS[1][i] = 0;
        }

        // ステート効果データ
        for (int i = 0; i < 19; i++)
        {
            checkST[0][i] = 0;
            checkST[1][i] = 0;
        }

        // ステート効果データ
        max = 5;
        for (int i = 0; i < max; i++)
        {
            checkBF[0][i] = 0;
            checkBF[1][i] = 0;
        }

        // The player row has 14 counters and the enemy row 12.
        for (int i = 0; i < BT_COUNT_MAX_LENGTH; i++)
        {
            btCount[0][i] = 0;
        }
        for (int i = 0; i < 12; i++)
        {
            btCount[1][i] = 0;
        }

        SetPlayerBattleDataInit();
        SetEnemyBattleDataInit();

        // Snapshots the item counts here and the 20 event values below; SetTableData has already
        // kept the first steal item. BattlePrevData can then put all of them back.
        for (int i = 0; i < 255; i++)
        {
            battlePrevSaveItem[i] = dataItem[i];
        }

        GEvent g_event = GEvent.Instance;
        for (int i = 0; i < 20; i++)
        {
            battlePrevSaveEf[i] = g_event.ef[i];
        }

        // A pending sure critical does not carry over into a new battle.
        HRP_NextCritical = false;
    }

    /// <summary>
    /// プレイヤーバトルデータ初期化
    /// </summary>
    public void SetPlayerBattleDataInit()
    {
        // Player row slots: 0 current HP, 1 max HP, 2 AT and 3 DF are summed over the party, while
        // slots 4, 5, 6 and 8 are averaged over members. Slot 4 feeds GetCalcCritical, 5
        // GetCalcCombo, 6 GetCalcAvoid, and 8 (level) the combo level comparison.
        btAB[0][0] = GetPartyHP();
        btAB[0][1] = GetPartyMaxHP();
        btAB[0][2] = GetPartyAT();
        btAB[0][3] = GetPartyDF();

        int aliveCh = 0;
        for (int i = 0; i < 4; i++)
        {
            if (dataParty[i] == -1) continue;

            aliveCh++;

            int e1 = GetEquipATID(dataParty[i]);
            int e2 = GetEquipDFID(dataParty[i]);

            btAB[0][8] += GetLevel(dataParty[i]);
            // Each member adds 10 to the combo base before gear bonuses, so with no gear the
            // average is 10.
            btAB[0][5] += BT_COUNT_NOW_AC;

            // 属性装備効果の引き出し
            if (e1 != -1)
            {
                btAB[0][8] += GetEquipAB(e1, 8);
                btAB[0][5] += GetEquipAB(e1, 5);
                btAB[0][4] += GetEquipAB(e1, 4);
                btAB[0][6] += GetEquipAB(e1, 6);
            }

            if (e2 != -1)
            {
                btAB[0][8] += GetEquipAB(e2, 8);
                btAB[0][5] += GetEquipAB(e2, 5);
                btAB[0][4] += GetEquipAB(e2, 4);
                btAB[0][6] += GetEquipAB(e2, 6);
            }
        }

        // Integer averages: levels 10 and 15 give 25 / 2 = 12.
        btAB[0][8] /= aliveCh;
        btAB[0][5] /= aliveCh;
        btAB[0][4] /= aliveCh;
        btAB[0][6] /= aliveCh;

        SetPlayerSkillData();
    }

    /// <summary>
    /// エネミーバトルデータ初期化
    /// </summary>
    public void SetEnemyBattleDataInit()
    {
        // Sums HP, AT, DF and resistances over every table enemy, and averages critical, combo,
        // avoid and level by dividing by the table size. Two enemies with HP 100 and 150 and avoid
        // 10 and 25 give HP 250 and avoid 17.
        int tableSize = TableEnemyID.Length;
        int id;

        for (int i = 0; i < tableSize; i++)
        {
            id = TableEnemyID[i];

            btAB[1][0] += enemyData[id, 1];
            btAB[1][2] += enemyData[id, 2];
            btAB[1][3] += enemyData[id, 3];
            btAB[1][4] += enemyData[id, 4];
            btAB[1][5] += enemyData[id, 5];
            btAB[1][6] += enemyData[id, 6];
            // Enemy column 7 (level) goes to slot 8 and columns 8 to 17 to slots 9 to 18; the
            // constants on these lines stand for slots 10, 11, 13 and 14 by value.
            btAB[1][8] += enemyData[id, 7];
            btAB[1][9] += enemyData[id, 8];
            btAB[1][BT_COUNT_NOW_AC] += enemyData[id, 9];
            btAB[1][BT_COUNT_USE_SK] += enemyData[id, 10];
            btAB[1][12] += enemyData[id, 11];
            btAB[1][BT_COUNT_USE_IT] += enemyData[id, 12];
            btAB[1][BT_COUNT_MAX_LENGTH] += enemyData[id, 13];
            btAB[1][15] += enemyData[id, 14];
            btAB[1][16] += enemyData[id, 15];
            btAB[1][17] += enemyData[id, 16];
            btAB[1][18] += enemyData[id, 17];
        }

        // Slot 7 is overwritten with a single element bit from the table, which IsCheckElement
        // tests. Max HP is set to the summed HP.
        btAB[1][7] = 1 << TableElement;
        btAB[1][1] = btAB[1][0];
        btAB[1][8] /= tableSize;
        btAB[1][5] /= tableSize;
        btAB[1][6] /= tableSize;
        btAB[1][4] /= tableSize;

        SetEnemySkillData();
    }

    /// <summary>
    /// プレイヤー特技データ
    /// </summary>
    public void SetPlayerSkillData()
    {
        for (int i = 0; i < 4; i++)
        {
            // Fills the skill slots for all four party positions, empty ones included.
            SetPlayerSkillData(i);
        }
    }

    /// <summary>
    /// プレイヤー特技データ
    /// </summary>
    public void SetPlayerSkillData(int _count)
    {
        int id = dataParty[_count];

        // An empty party slot gets -1 in every skill slot.
        if (id == -1)
        {
            for (int i = 0; i < BT_COUNT_NOW_AC; i++)
            {
                btSK_PL[_count, i, 0] = -1;
            }
        }
        else
        {
            for (int i = 0; i < BT_COUNT_NOW_AC; i++)
            {
                // 上達したスキルかどうか
                if (charSkill[id, i, 1] <= GetLevel(id))
                {
                    // A skill becomes available once its required level is at most the current
                    // level; a requirement of 5 at level 4 leaves the slot at -1.
                    btSK_PL[_count, i, 0] = charSkill[id, i, 0];
                }
                else
                {
                    // 上達してないからないスキル
                    btSK_PL[_count, i, 0] = -1;
                }
            }
        }
    }

    /// <summary>
    /// エネミー特技データ
    /// </summary>
    public void SetEnemySkillData()
    {
        int skillID = 0;
        for (int i = 0; i < 5; i++)
        {
            // Only action types 3, 4 and 6 carry a skill. TableSkill is 1-based, so a value of 2
            // reads column 24 of the TableUser enemy. Other actions store -1.
            switch (TableAction[i])
            {
                case 3:
                case 4:
                case 6:
                    skillID = TableSkill[i] - 1;
                    btSK_EN[i, 0] = enemyData[TableUser[i], 23 + skillID];
                    break;
                default:
                    btSK_EN[i, 0] = -1;
                    break;
            }
        }
    }

    /// <summary>
    /// 全回復
    /// </summary>
    public void RevivalDataReset()
    {
        BattleScene battle = SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);

        // Restores the player side to full HP.
        btAB[0][0] = btAB[0][1];

        for (int i = 0; i < 19; i++)
        {
            // Only states 0 to 9 are cleared; states 10 and up stay.
            if (i >= BT_COUNT_NOW_AC) continue;
            if (btST[0][i] > 0)
            {
                btST[0][i] = 0;
                battle.RemoveStateIcon(0, i);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            // Only debuffs (negative values) are cleared. Buff and debuff icons use IDs offset by
            // 19.
            if (btBF[0][i] < 0)
            {
                btBF[0][i] = 0;
                battle.RemoveStateIcon(0, i + 19);
            }
        }

        for (int i = 0; i < BT_COUNT_NOW_AC; i++)
        {
            // Negative resistance changes are reset to 0; positive ones are kept.
            if (btSK_RS[0][i] < 0)
            {
                btSK_RS[0][i] = 0;
            }
        }
    }

    public void BattlePrevData()
    {
        // Puts back the values captured by SetAllBattleDataInit and SetTableData: item counts, the
        // first steal item and the 20 event values.
        for (int i = 0; i < 255; i++)
        {
            dataItem[i] = battlePrevSaveItem[i];
        }

        TableStealID_0 = TableStealID_Save;

        GEvent g_event = GEvent.Instance;
        for (int i = 0; i < 20; i++)
        {
            g_event.ef[i] = battlePrevSaveEf[i];
        }
    }
    #endregion バトルそれぞれの初期化

    #region 攻撃計算処理

    #region combo
    /// <summary>
    /// 計算をして返り値用にデータを丸々返す
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_count"></param>
    /// <returns></returns>
    public int GetCalcCombo(int _type, int _count)
    {
        // Combo chance for hit number _count; a third hit (count 2 or more) always returns 0.
        if (_count >= 2)
        {
            return 0;
        }

        int rate = btAB[_type][5];

        // State 12 forces a chance of 100.
        if (btST[_type][12] > 0)
        {
            rate += 100;
            return 100;
        }

        // A buff in slot 3 adds 30, and a debuff subtracts 30.
        if (btBF[_type][3] > 0)
        {
            rate += 30;
        }
        else if (btBF[_type][3] < 0)
        {
            rate += -30;
        }

        // playerの時
        if (_type == 0)
        {
            // Player only: a level lead of 4 or more adds 30, a deficit of 4 or more adds nothing,
            // and anything in between adds 10.
            int re = btAB[0][8] - btAB[1][8];
            if (re >= 4)
            {
                rate += 30;
            }
            else if (re <= -4)
            {
                rate += 0;
            }
            else
            {
                rate += 10;
            }

        }
        else
        {
            rate += 0;
        }

        // The second hit halves the chance. A base of 10 with no buff and a level lead of 2 gives
        // 20 for the first hit and 10 for the second.
        switch (_count)
        {
            case 0: rate = (int)(rate * 1f); break;
            case 1: rate = (int)(rate * 0.5f); break;
        }

        return Mathf.Clamp(rate, 0, 100);
    }
    #endregion combo

    #region avoid
    /// <summary>
    /// 計算をして返り値用にデータを丸々返す
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public int GetCalcAvoid(int _type)
    {
        // Avoid chance comes from slot 6. State 11 forces 100, buff slot 4 shifts it by ±30, and
        // the result is clamped to 0–100.
        int rate = btAB[_type][6];

        if (btST[_type][11] > 0)
        {
            rate += 100;
            return 100;
        }

        if (btBF[_type][4] > 0)
        {
            rate += 30;
        }
        else if (btBF[_type][4] < 0)
        {
            rate += -30;
        }

        return Mathf.Clamp(rate, 0, 100);
    }
    #endregion avoid

    #region critical
    /// <summary>
    /// 計算をして返り値用にデータを丸々返す
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public int GetCalcCritical(int _type, int _skill = 0)
    {
        // A pending sure critical for the player returns 10000, which beats any Random.Range(0,
        // 100) roll, and the flag is consumed.
        if (HRP_NextCritical && _type == 0)
        {
            HRP_NextCritical = false;
            return 10000;
        }

        int rate = btAB[_type][4];

        if (btST[_type][13] > 0)
        {
            rate += 100;
            return 100;
        }

        if (btBF[_type][2] > 0)
        {
            rate += 30;
        }
        else if (btBF[_type][2] < 0)
        {
            rate += -30;
        }

        // playerの時
        if (_type == 0)
        {
            // The player's bonus grows with the enemy's lost HP as percent lost ÷ 1.8. With an
            // enemy max of 1000 and current HP of 100: 900 / 1.8 / 10 = 50.
            rate += (int)((btAB[1][1] - btAB[1][0]) / 1.8f / (btAB[1][1] / 100f));
        }
        else
        {
            rate += 0;
        }

        // The skill bonus from skill effect column 7 is added before clamping.
        rate += _skill;

        return Mathf.Clamp(rate, 0, 100);
    }
    #endregion critical

    /// <summary>
    /// 基礎計算
    /// </summary>
    /// <returns></returns>
    public int GetCalcAttack(int _st, int _type, int _count, bool _isCR, bool _isSkill)
    {
        // The attack value comes from btAB slot _st; a skill naming a slot of 19 or more starts
        // from 0.
        float rate = 0f;

        if (!_isSkill)
        {
            rate = btAB[_type][_st];
        }
        else
        {
            if (_st < 19)
                rate = btAB[_type][_st];
        }

        // State 8 halves attack, as it halves defense in GetCalcDefense.
        if (btST[_type][8] > 0)
        {
            rate = rate * 0.5f;
        }

        // Buff slot 0 gives ±20%.
        if (btBF[_type][0] > 0)
        {
            rate = rate + rate * 0.2f;
        }
        else if (btBF[_type][0] < 0)
        {
            rate = rate + rate * -0.2f;
        }


        // Combo hits weaken: ×1, ×0.5 and ×0.2 for hits 0, 1 and 2. AT 100 with a buff gives 120,
        // hit 1 gives 60, and a critical makes it 90.
        switch (_count)
        {
            case 0: rate = rate * 1f; break;
            case 1: rate = rate * 0.5f; break;
            case 2: rate = rate * 0.2f; break;
        }

        if (_isCR) rate = rate * 1.5f;

        return (int)rate;
    }

    /// <summary>
    /// 防御計算
    /// </summary>
    /// <returns></returns>
    public int GetCalcDefense(int _type)
    {
        // Defense comes from slot 3. State 8 halves it, buff slot 1 gives ±20%, and a guard
        // doubles it, so DF 50 with a buff and a guard gives 120.
        float rate = btAB[_type][3];

        if (btST[_type][8] > 0)
        {
            rate = rate * 0.5f;
        }

        if (btBF[_type][1] > 0)
        {
            rate = rate + rate * 0.2f;
        }
        else if (btBF[_type][1] < 0)
        {
            rate = rate + rate * -0.2f;
        }

        if (btGU[_type][0] > 0)
        {
            rate *= 2f;
        }

        return (int)rate;
    }

    /// <summary>
    /// ダメージ最終計算用
    /// </summary>
    /// <param name="_attack"></param>
    /// <param name="_defense"></param>
    /// <param name="_skill"></param>
    /// <returns></returns>
    private int GetCalcDamage(int _player, int _enemy, int _attack, int _defense, int _skill = 100)
    {
        // Damage = attack × skill% × (attack ÷ defense) + 1, then × a random 0.9 to 1.1. Attack
        // 90, defense 60 and skill 100 give 136 before the random factor, so about 122 to 149.
        float a = _attack * (_skill * 0.01f) * ((float)_attack / (float)_defense) + 1f;
        a *= UnityEngine.Random.Range(0.9f, 1.1f);

        // State 16 on the attacker doubles the result, and state 15 on the defender halves it.
        if (btST[_player][16] > 0)
        {
            a *= 2;
        }

        if (btST[_enemy][15] > 0)
        {
            a *= 0.5f;
        }

        return (int)a;
    }

    public int GetEnemyType(int _type)
    {
        // Maps 0 to 1 and any other value to 0.
        return _type == 0 ? 1 : 0;
    }

    /// <summary>
    /// 攻撃
    /// </summary>
    /// <returns></returns>
    public int GetCalcAttackDamage(int _type, int _count, ref bool _isCombo)
    {
        int targetType = GetEnemyType(_type);

        // The first hit bumps the attack counter and writes 3 into counter slot 10. A combo hit
        // bumps the combo counter and sets the combo flag.
        if (_count == 0)
        {
            btCount[_type][BT_COUNT_AT]++;
            btCount[_type][10] = 3;
        }

        if (_count == 1)
        {
            btCount[_type][3]++;
            btCount[_type][9] = 1;
        }

        int combo = GetCalcCombo(_type, _count);
        _isCombo = false;
        // Random.Range(0, 100) yields 0 to 99, so a chance of 100 always succeeds and 0 never
        // does. The combo roll comes before the avoid roll, so _isCombo can be true on a returned
        // miss.
        if (combo > UnityEngine.Random.Range(0, 100))
        {
            _isCombo = true;
        }

        int avoid = GetCalcAvoid(targetType);
        if (avoid > UnityEngine.Random.Range(0, 100))
        {
            // A dodge bumps the target's avoid counter, sets its avoid flag for this turn, shows
            // the miss window and returns -1 instead of damage.
            btCount[targetType][4]++;
            btCount[targetType][BT_COUNT_NOW_AV] = 1;

            SetMiss(targetType);
            return -1;
        }

        int rate = GetCalcCritical(_type);
        bool isCR = rate > UnityEngine.Random.Range(0, 100) ? true : false;
        if (isCR)
        {
            // Sets this turn's critical flag for the attacker.
            btCount[_type][8] = 1;
        }

        int attack = GetCalcAttack(
            2/*AT*/,
            _type,
            _count,
            isCR,
            false);

        int defense = GetCalcDefense(targetType);

        return GetCalcDamage(_type, targetType, attack, defense);
    }
    #endregion 攻撃計算処理

    #region HPの管理

    public void UpdateHitPoint(int _type, int _value, bool _isDamage)
    {
        if (_isDamage)
        {
            // Damage floors HP at 0; healing caps it at max HP (slot 1).
            btAB[_type][0] -= _value;
            if (btAB[_type][0] < 0)
            {
                btAB[_type][0] = 0;
            }
        }
        else
        {
            btAB[_type][0] += _value;
            if (btAB[_type][0] > btAB[_type][1])
            {
                btAB[_type][0] = btAB[_type][1];
            }
        }

    }

    public bool IsDead(int _type)
    {
        // A side is dead when its current HP is 0 or below.
        return (btAB[_type][0] <= 0 ? true : false);
    }

    public float GetHPRate(int _type)
    {
        return (float)btAB[_type][0] / (float)btAB[_type][1];
    }

    public float GetHPRate(int _type, int _value)
    {
        return (float)_value / (float)btAB[_type][1];
    }

    public float GetHPDamageRate(int _type, int _damage)
    {
        return (float)_damage / (float)btAB[_type][1];
    }

    /// <summary>
    /// 回復量を返す
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public int GetRegenValue(int _type)
    {
        // 5% of max HP, truncated: a max of 250 gives 12.
        return (int)((float)btAB[_type][1] * 0.05f);
    }

    #endregion HPの管理

    #region ステータスの管理

    /// <summary>
    /// 行動不能かどうか
    /// 返り値で受け取る
    /// </summary>
    /// <param name="_type"></param>
    public int CheckNotAction(int _type)
    {
        // 封印
        if (btST[_type][3] > 0) return 3;

        // 暗闇
        if (btST[_type][4] > 0) return 4;

        // 睡眠
        if (btST[_type][5] > 0) return 5;

        // 氷結
        if (btST[_type][6] > 0) return 6;

        // States are checked in the order 3, 4, 5, 6, and the first active one is returned; -1
        // means the side can act.
        return -1;
    }

    /// <summary>
    /// 毒かどうか
    /// 返り値で受け取る
    /// </summary>
    /// <param name="_type"></param>
    public int CheckBadState(int _type)
    {
        // 毒
        if (btST[_type][0] > 0) return 0;

        // 石化
        if (btST[_type][1] > 0) return 1;

        // 出血
        if (btST[_type][2] > 0) return 2;

        // 麻痺
        if (btST[_type][9] > 0) return 9;

        // Checks states 0, 1, 2 and 9 in that order and returns the first active one, or -1.
        return -1;
    }

    /// <summary>
    /// 状態異常によるダメージを計算
    /// </summary>
    /// <param name="_type"></param>
    public int GetCalcBadStateDamage(int _type, ref bool _isDead)
    {
        // 毒
        if (btST[_type][0] > 0)
        {
            // States 0 and 1 each cost 5% of max HP per call.
            return (int)((float)btAB[_type][1] * 0.05f);
        }

        // 石化
        if (btST[_type][1] > 0)
        {
            return (int)((float)btAB[_type][1] * 0.05f);
        }

        // 出血
        if (btST[_type][2] > 0)
        {
            // State 2 deals 30% while its counter is below 3; from 3 on it deals full max HP and
            // sets _isDead. UpdateState counts it upward, so a bleed set to 1 becomes lethal after
            // two turn ends.
            if (btST[_type][2] < 3)
            {
                return (int)((float)btAB[_type][1] * 0.3f);
            }
            else
            {
                _isDead = true;
                return (int)((float)btAB[_type][1] * 1f);
            }
        }

        // 麻痺
        if (btST[_type][9] > 0)
        {
            // State 9 deals nothing until its counter reaches 3, then kills.
            if (btST[_type][9] >= 3)
            {
                _isDead = true;
                return (int)((float)btAB[_type][1] * 1f);
            }
        }

        // -1 when no damaging state applies; only the first matching state is evaluated.
        return -1;
    }

    /// <summary>
    /// ターンの終わりに減少するステータスを減らす
    /// </summary>
    /// <param name="_type"></param>
    public void UpdateState(int _type)
    {
        // A guard lasts until this side's next UpdateState.
        if (btGU[_type][0] > 0)
        {
            btGU[_type][0]--;
        }

        // Clears this side's skip flags, which UpdateBattleDataTurnSave set when states were just
        // applied.
        for (int i = 0; i < 19; i++)
        {
            btST_skip[_type][i] = false;
        }

        for (int i = 0; i < 5; i++)
        {
            btBF_skip[_type][i] = false;
        }

        SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).CancelSkipStateIcon(_type);

        // From here on the opponent's states tick, so each side's states advance at the end of the
        // other side's turn.
        _type = GetEnemyType(_type);

        for (int i = 0; i < 19; i++)
        {
            // A state applied during this turn is skipped once, so a fresh duration is not
            // shortened right away.
            if (btST_skip[_type][i]) continue;

            if (btST[_type][i] == 0) continue;

            // Duration states count down, while 2 and 9 count up toward the lethal value 3 in
            // GetCalcBadStateDamage; state 17 is left as it is.
            switch (i)
            {
                case 0:
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    btST[_type][i]--;
                    break;
                case 2:
                case 9:
                    btST[_type][i]++;
                    break;
                // State 18 is a bit mask: element bits recorded by CalcElementCorrect are removed
                // now and the record is cleared.
                case 18:
                    if(elementInvalidBit[_type] > 0)
                    {
                        btST[_type][i] &= ~elementInvalidBit[_type];
                        elementInvalidBit[_type] = 0;
                    }
                    break;
            }
        }

        for (int i = 0; i < 5; i++)
        {
            if (btBF_skip[_type][i]) continue;

            if (btBF[_type][i] == 0) continue;

            switch (i)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                    {
                        // Buffs and debuffs move one step toward 0: 3 becomes 2, −3 becomes −2.
                        if (btBF[_type][i] > 0)
                        {
                            btBF[_type][i]--;
                        }
                        else if (btBF[_type][i] < 0)
                        {
                            btBF[_type][i]++;
                        }

                        break;
                    }
            }
        }

        SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).UpdateStateIcon(_type);
    }

    /// <summary>
    /// ガード開始カウンター
    /// </summary>
    /// <param name="_type"></param>
    public void SetGuard(int _type)
    {
        // Bumps the defend counter, writes 4 into counter slot 10, and sets a guard that doubles
        // defense and halves the values of skill kinds 5 and 6 aimed at this side.
        btCount[_type][BT_COUNT_DF]++;
        btCount[_type][10] = 4;

        btGU[_type][0] = 1;
    }

    #endregion ステータスの管理

    #region スキル処理

    /// <summary>
    /// 攻撃計算
    /// </summary>
    /// <returns></returns>
    private int GetCalcSkillDamage(int _type, int _id)
    {
        // Skill damage uses the effect's critical bonus (column 7), its attack stat slot (column
        // 3) and its power percent (column 4) as the damage multiplier, and it never counts as a
        // combo hit.
        int targetType = GetEnemyType(_type);

        int critical = GetCalcCritical(_type, skillEfData[_id, 7]);
        bool isCR = critical > UnityEngine.Random.Range(0, 100) ? true : false;
        if (isCR)
        {
            btCount[_type][8] = 1;
        }

        int attack = GetCalcAttack(
            skillEfData[_id, 3],
            _type,
            0,
            isCR,
            true);

        int defense = GetCalcDefense(targetType);

        return GetCalcDamage(_type, targetType, attack, defense, skillEfData[_id, 4]);
    }

    /// <summary>
    /// ターンの最初に行うスキル効果のセーブ
    /// </summary>
    public void InitBattleDataTurnSave()
    {
        // バトルスキル効果データ初期化
        for (int i = 0; i < BT_COUNT_NOW_AC; i++)
        {
            // Clears every staged change before a new skill is evaluated.
            checkSK_RS[0][i] = 0;
            checkSK_RS[1][i] = 0;
        }

        // ステート効果データ
        for (int i = 0; i < 19; i++)
        {
            checkST[0][i] = 0;
            checkST[1][i] = 0;
        }

        // ステート効果データ
        for (int i = 0; i < 5; i++)
        {
            checkBF[0][i] = 0;
            checkBF[1][i] = 0;
        }
    }

    /// <summary>
    /// スキル効果の一時保存データをバトルに反映する
    /// </summary>
    public void UpdateBattleDataTurnSave()
    {
        // Commits the staged skill effects to the live arrays and to the icons for both sides.
        int id;
        BattleScene battle = SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);

        for (int i = 0; i < 2; i++)
        {
            if (i == 0)
            {
                id = 0;
            }
            else
            {
                id = 1;
            }

            for (int j = 0; j < BT_COUNT_NOW_AC; j++)
            {
                if (checkSK_RS[id][j] == 0) continue;
                // Resistance changes accumulate: +10 staged by two successive skills gives +20.
                btSK_RS[id][j] += checkSK_RS[id][j];
            }

            for (int j = 0; j < 19; j++)
            {
                if (checkST[id][j] == 0) continue;

                // The -99999 marker from the removal effects clears the state and its icon.
                if (checkST[id][j] == -99999)
                {
                    btST[id][j] = 0;
                    battle.RemoveStateIcon(i, j);
                }
                else
                if (j < 17)
                {
                    int value = checkST[id][j];

                    switch (j)
                    {
                        // The icon shows 2 for states 2 and 9, while the stored counter takes the
                        // staged value.
                        case 2: value = 2; break;
                        case 9: value = 2; break;
                    }

                    if (btST[id][j] == 0)
                    {
                        battle.AddStateIcon(i, j, value);
                    }
                    else
                    {
                        battle.OverrideStateIcon(i, j, value);
                    }
                    btST[id][j] = checkST[id][j];
                    // Marks the state so the next UpdateState does not tick it.
                    btST_skip[id][j] = true;
                }
                else
                if (j <= 18)
                {
                    if (btST[id][j] == 0)
                    {
                        battle.AddStateIcon(i, j, 1);
                    }
                    else
                    {
                        battle.OverrideStateIcon(i, j, 1);
                    }
                    // States 17 and 18 are bit masks, so new bits are ORed in.
                    btST[id][j] |= checkST[id][j];
                    btST_skip[id][j] = true;
                }
            }

            for (int j = 0; j < 5; j++)
            {
                if (checkBF[id][j] == 0) continue;

                // An opposite sign cancels: a buff hit by a debuff, or the reverse, returns to 0.
                // Otherwise the staged ±3 replaces the old value.
                if (btBF[id][j] > 0 && checkBF[id][j] < 0 || btBF[id][j] < 0 && checkBF[id][j] > 0)
                {
                    btBF[id][j] = 0;
                    battle.RemoveStateIcon(i, j + 19);
                }
                else
                {
                    if (btBF[id][j] == 0)
                    {
                        battle.AddStateIcon(i, j + 19, checkBF[id][j]);
                    }
                    else
                    {
                        battle.OverrideStateIcon(i, j + 19, checkBF[id][j]);
                    }
                    btBF[id][j] = checkBF[id][j];
                    btBF_skip[id][j] = true;
                }
            }
        }
    }

    /// <summary>
    /// 計算をして返り値用にデータを丸々返す
    /// false / 敵の回避が発動した時
    /// </summary>
    /// <param name="_type"></param>
    public bool CalcSkillDamage(int _type, int _id, int _charID, ref int _selfDa, ref int _selfRe, ref int _enemyDa, ref int _enemyRe)
    {
        // The damage and recovery outputs use -1 for untouched; the first contribution turns -1
        // into 0, and later ones add to it. The method returns false only when the target dodges.
        SkillUserCharID = _charID;
        IsAttackElement = false;

        // Clears staged changes; the caller commits them later with UpdateBattleDataTurnSave.
        InitBattleDataTurnSave();

        int enemyType = GetEnemyType(_type);

        // Only skills whose flag 0 is set roll against the target's avoid chance.
        if (isSkill[_id, 0])
        {
            int avore = GetCalcAvoid(enemyType);
            if (avore > UnityEngine.Random.Range(0, 100))
            {
                btCount[enemyType][4]++;
                btCount[enemyType][BT_COUNT_NOW_AV] = 1;

                SetMiss(enemyType);
                return false;
            }
        }

        int f, e;
        bool missSkill = true;

        for (int i = 0; i < 5; i++)
        {
            // Up to five effects per skill, taken from skill columns 1 to 5.
            e = skillData[_id, 1 + i];

            if (e == -1) continue;

            f = 0;

            // 基本スキル効果
            if (skillEfData[e, 4] > 0)
            {
                // Base value, computed only when the effect value (column 4) is positive. Kinds 0
                // and 1 compute damage, 3 and 5 use the value itself, and 2, 4 and 6 take that
                // percent of the max HP of self (target 0) or the opponent: 25 on a max of 400
                // gives 100.
                switch (skillEfData[e, 2])
                {
                    // ぶつり
                    case 0:
                        f = GetCalcSkillDamage(_type, e);
                        break;
                    // 防で抜けない
                    case 1:
                        f = GetCalcSkillDamage(_type, e);
                        break;
                    case 3:
                    case 5:
                        f = skillEfData[e, 4];
                        break;
                    case 2:
                    case 4:
                    case 6:
                        float v = skillEfData[e, 4] * 0.01f;

                        if (skillEfData[e, 1] == 0)
                        {
                            f = (int)((float)btAB[_type][1] * v);
                        }
                        else
                        {
                            f = (int)((float)btAB[enemyType][1] * v);
                        }
                        break;
                }

                // 半減付与
                switch (skillEfData[e, 2])
                {
                    case 5:
                    case 6:

                        // Kinds 5 and 6 are halved when their target side is guarding.
                        if (skillEfData[e, 1] == 0)
                        {
                            if (btGU[_type][0] > 0)
                            {
                                f = (int)(f * 0.5f);
                            }
                        }
                        else
                        {
                            if (btGU[enemyType][0] > 0)
                            {
                                f = (int)(f * 0.5f);
                            }
                        }

                        break;
                }


                // 属性倍率
                if (skillEfData[e, 6] != 0 && skillEfData[e, 5] != 21)
                {
                    // When the affected side has the effect's element, the multiplier in column 6
                    // applies (150 means ×1.5), and a multiplier above 1 sets IsAttackElement.
                    // CalcElementCorrect then scales the value again.
                    int useType = _type;
                    if (skillEfData[e, 1] == 1) useType = enemyType;

                    if (IsCheckElement(useType, skillEfData[e, 5]))
                    {
                        float j = skillEfData[e, 6] * 0.01f;
                        f = (int)(f * j);

                        if (j > 1f)
                        {
                            IsAttackElement = true;
                        }
                    }

                    f = (int)(f * CalcElementCorrect(useType, skillEfData[e, 5]));
                }

                // 凍結付与があるなら
                if (skillEfData[e, 5] == 20)
                {
                    // Element 20 wakes a sleeping opponent and doubles the value against a frozen
                    // one.
                    if (IsCheckSleep(enemyType))
                    {
                        RemoveSleep(enemyType);
                    }

                    if (IsCheckFreeze(enemyType))
                    {
                        f = f * 2;
                    }
                }

                switch (skillEfData[e, 2])
                {
                    // ぶつり
                    case 0:
                    // 防で抜けない
                    case 1:
                    // 半減
                    case 5:
                    case 6:
                        // Kinds 0, 1, 5 and 6 add to damage and kinds 2, 3 and 4 to recovery, on
                        // self or opponent according to column 1.
                        if (skillEfData[e, 1] == 0)
                        {
                            if (_selfDa == -1) _selfDa = 0;
                            _selfDa += f;
                        }
                        else
                        {
                            if (_enemyDa == -1) _enemyDa = 0;
                            _enemyDa += f;
                        }
                        break;
                    case 2:
                    case 3:
                    case 4:
                        if (skillEfData[e, 1] == 0)
                        {
                            if (_selfRe == -1) _selfRe = 0;
                            _selfRe += f;
                        }
                        else
                        {
                            if (_enemyRe == -1) _enemyRe = 0;
                            _enemyRe += f;
                        }
                        break;
                }

            }

            // スキル経由でのHP更新
            if (skillEfData[e, 15] != 0)
            {
                if (_selfDa == -1) _selfDa = 0;

                // Column 15 is a percent of the user's own max HP, added as self damage: 10 on a
                // max of 300 adds 30.
                _selfDa += (int)(btAB[_type][1] * (skillEfData[e, 15] * 0.01f));
            }

            // 状態異常系
            if (skillEfData[e, 8] != 19)
            {
                int stateID = skillEfData[e, 8];
                int stateMax = 0;

                // Column 8: 19 means none, 20 tries every bad state 0 to 9, 21 every state 10 to
                // 18, and any other value one state, for which the loop ends after one pass.
                while (true)
                {
                    if (skillEfData[e, 8] == 20)
                    {
                        stateID = stateMax;
                        if (stateID >= BT_COUNT_NOW_AC) break;
                    }

                    if (skillEfData[e, 8] == 21)
                    {
                        stateID = BT_COUNT_NOW_AC + stateMax;
                        if (stateID >= 19) break;
                    }
                    stateMax++;

                    int stateResist = 0;

                    if (skillEfData[e, 1] == 0)
                    {
                        stateResist = GetStateResistRate(_type, stateID);
                    }
                    else
                    {
                        stateResist = GetStateResistRate(enemyType, stateID);
                    }

                    int rate = 0;
                    if (stateID < BT_COUNT_NOW_AC)
                    {
                        // Bad states use chance × 0.5 − resistance + 30, so a chance of 80 against
                        // resistance 20 gives 50%. States 10 and up use the chance unchanged. A
                        // resistance of 99999 makes success impossible.
                        rate = (int)((float)skillEfData[e, 9] * 0.5f - stateResist + 30f);
                    }
                    else
                    {
                        rate = skillEfData[e, 9];
                    }

                    if (rate > UnityEngine.Random.Range(0, 100))
                    {
                        missSkill = false;

                        // A hit stages the starting counter from GetHitState; masks 17 and 18 are
                        // ORed while other states are overwritten, and any success marks the skill
                        // as not missed.
                        int state = GetHitState(stateID, skillEfData[e, 5]);
                        if (stateID == 17 || stateID == 18)
                        {
                            checkST[skillEfData[e, 1] == 0 ? _type : enemyType][stateID] |= state;
                        }
                        else
                        {
                            checkST[skillEfData[e, 1] == 0 ? _type : enemyType][stateID] = state;
                        }
                    }
                    if (skillEfData[e, 8] < 19)
                    {
                        break;
                    }
                }
            }

            // バフデバフ付与系
            if (skillEfData[e, 12] != BT_COUNT_NOW_AC)
            {
                // Column 12: 10 means none, 0 to 4 one buff, 11 every buff, 5 to 9 one debuff, 12
                // every debuff. Buffs stage +3 in their slot, and debuffs stage −3 in slot (ID −
                // 5).
                int stateID = skillEfData[e, 12];

                int stateMax = 0;

                if (stateID < 5 || stateID == BT_COUNT_USE_SK)
                {
                    while (true)
                    {
                        if (skillEfData[e, 12] == BT_COUNT_USE_SK)
                        {
                            stateID = stateMax;
                            if (stateID >= 5) break;
                        }
                        stateMax++;

                        if (skillEfData[e, 1] == 0)
                        {
                            checkBF[_type][stateID] = 3;
                        }
                        else
                        {
                            checkBF[enemyType][stateID] = 3;
                        }

                        if (skillEfData[e, 12] != BT_COUNT_USE_SK)
                        {
                            break;
                        }
                    }
                }
                else
                if (stateID < BT_COUNT_NOW_AC || stateID == 12)
                {
                    while (true)
                    {
                        if (skillEfData[e, 12] == 12)
                        {
                            stateID = 5 + stateMax;
                            if (stateID >= BT_COUNT_NOW_AC) break;
                        }
                        stateMax++;

                        if (skillEfData[e, 1] == 0)
                        {
                            checkBF[_type][stateID - 5] = -3;
                        }
                        else
                        {
                            checkBF[enemyType][stateID - 5] = -3;
                        }

                        if (skillEfData[e, 12] != 12)
                        {
                            break;
                        }
                    }
                }
            }

            // ステート削除系
            if (skillEfData[e, BT_COUNT_USE_IT] != 19)
            {
                // Column 13: 19 means none, 20 every bad state 0 to 9, 21 every state 10 to 18,
                // and other values one state. Only states that are currently active receive the
                // removal marker.
                int stateID = skillEfData[e, BT_COUNT_USE_IT];
                int stateMax = 0;

                while (true)
                {
                    if (skillEfData[e, BT_COUNT_USE_IT] == 20)
                    {
                        stateID = stateMax;
                        if (stateID >= BT_COUNT_NOW_AC) break;
                    }

                    if (skillEfData[e, BT_COUNT_USE_IT] == 21)
                    {
                        stateID = BT_COUNT_NOW_AC + stateMax;
                        if (stateID >= 19) break;
                    }
                    stateMax++;

                    if (skillEfData[e, 1] == 0)
                    {
                        if (btST[_type][stateID] != 0)
                        {
                            checkST[_type][stateID] = -99999;
                        }
                    }
                    else
                    {
                        if (btST[enemyType][stateID] != 0)
                        {
                            checkST[enemyType][stateID] = -99999;
                        }
                    }

                    if (skillEfData[e, BT_COUNT_USE_IT] < 19)
                    {
                        break;
                    }
                }

            }

            // スキル効果付与系
            if (skillEfData[e, 10] < BT_COUNT_NOW_AC || skillEfData[e, 10] == 20)
            {
                // Resistance change: a target below 10, or 20 for all ten, is staged on the chosen
                // side with the nonzero amount from column 11.
                if (skillEfData[e, 11] != 0)
                {
                    int skillID = skillEfData[e, 10];
                    int skillMax = 0;

                    while (true)
                    {
                        if (skillEfData[e, 10] == 20)
                        {
                            skillID = skillMax;
                            if (skillID >= BT_COUNT_NOW_AC) break;
                        }
                        skillMax++;

                        if (skillEfData[e, 1] == 0)
                        {
                            checkSK_RS[_type][skillID] = skillEfData[e, 11];
                        }
                        else
                        {
                            checkSK_RS[enemyType][skillID] = skillEfData[e, 11];
                        }

                        if (skillEfData[e, 10] < 19)
                        {
                            break;
                        }
                    }

                }
            }

            // 特殊行動系
            if (skillEfData[e, 14] != 0)
            {
                switch (skillEfData[e, 14])
                {
                    case 1:
                        bool isSteal = false;
                        int itemID = -1,
                            countID = -1;
                        // A steal tries the first item while it remains and otherwise the second;
                        // each needs a roll below its rate. The result, success or not, goes to
                        // BattleScene.SetSteal, and a stolen item is added to the inventory.
                        if (TableStealID_0 != -1)
                        {
                            if (UnityEngine.Random.Range(0, 100) < TableStealRate_0)
                            {
                                isSteal = true;
                                itemID = TableStealID_0;
                                countID = TableStealCount_0;
                                TableStealID_0 = -1;
                            }
                        }
                        else
                        {
                            if (TableStealID_1 != -1)
                            {
                                if (UnityEngine.Random.Range(0, 100) < TableStealRate_1)
                                {
                                    isSteal = true;
                                    itemID = TableStealID_1;
                                    countID = TableStealCount_1;
                                }
                            }
                        }

                        SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).SetSteal(isSteal, itemID, countID);

                        if (itemID != -1)
                        {
                            AddItem(itemID, countID);
                        }
                        break;
                    case 2:
                        // Special action 2 asks the battle scene to skip a turn.
                        SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).SetTurnSkip();
                        break;
                }
            }

            // A failed state roll alone does not make the skill a miss when the effect has other
            // components.
            if (missSkill)
            {
                if (!IsCheckSkillMiss(e))
                {
                    missSkill = false;
                }
            }
        }

        if (missSkill)
        {
            // The miss window appears when no effect landed anything, yet the method still returns
            // true.
            SetMiss(enemyType);
        }

        return true;
    }

    /// <summary>
    /// Returns false as soon as the effect has damage, self damage, a removal, a resistance change,
    /// a special action, a buff or debuff, or no state infliction at all. It returns true only for
    /// an effect whose sole component is a state infliction, whose failed roll then counts as a
    /// miss.
    /// </summary>
    private bool IsCheckSkillMiss(int _id)
    {
        // ダメージを与えるとき
        if (skillEfData[_id, 4] > 0)
            return false;
        // 自分へのダメージがあるとき
        if (skillEfData[_id, 15] != 0)
            return false;
        // ステート削除系
        if (skillEfData[_id, BT_COUNT_USE_IT] != 19)
            return false;

        // スキル効果付与系
        if (skillEfData[_id, 10] < BT_COUNT_NOW_AC || skillEfData[_id, 10] < 20)
        {
            if (skillEfData[_id, 11] != 0)
                return false;
        }

        // 特殊行動系
        if (skillEfData[_id, 14] != 0)
            return false;

        // バフデバフ付与系
        if (skillEfData[_id, 12] != BT_COUNT_NOW_AC)
            return false;

        // 状態異常系
        if (skillEfData[_id, 8] == 19)
            return false;

        return true;
    }

    /// <summary>
    /// はずれウィンドウを出す
    /// </summary>
    private void SetMiss(int _type)
    {
        // Shows the miss window over the given side.
        SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).SetMissShow(_type);
    }

    /// <summary>
    /// 属性いるか調査
    /// </summary>
    /// <returns></returns>
    private bool IsCheckElement(int _type, int _element)
    {
        // Element 22 matches every side and 21 matches none; otherwise the side's element mask in
        // btAB slot 7 is tested.
        if (_element == 22)
        {
            return true;
        }

        if (_element == 21)
        {
            return false;
        }

        if (btAB[_type][7] > 0)
        {
            if ((btAB[_type][7] & (1 << _element)) > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 属性補正
    /// </summary>
    /// <returns></returns>
    private float CalcElementCorrect(int _type, int _element)
    {
        // An element bit in state 18's mask gives ×0 and is recorded, so UpdateState later removes
        // it from the mask. A bit in state 17's mask gives ×0.5. Otherwise the factor is ×1.
        int check = 1 << _element;

        bool isBurn = _element == 22;

        if (_element != 21)
        {
            if ((btST[_type][18] & check) > 0 || isBurn)
            {
                elementInvalidBit[_type] |= check;
                return 0.0f;
            }
            else
            if ((btST[_type][17] & check) > 0 || isBurn)
            {
                return 0.5f;
            }
        }

        // 属性が無効じゃない時
        return 1.0f;
    }


    /// <summary>
    /// 状態名を返す
    /// </summary>
    public string GetStateName(int _state)
    {
        // States 0 to 18 map to locale text IDs 24 to 42 (state + 24); any other value passes -1.
        int locadeID = -1;
        switch (_state)
        {
            case 0: locadeID = 24; break;
            case 1: locadeID = 25; break;
            case 2: locadeID = 26; break;
            case 3: locadeID = 27; break;
            case 4: locadeID = 28; break;
            case 5: locadeID = 29; break;
            case 6: locadeID = 30; break;
            case 7: locadeID = 31; break;
            case 8: locadeID = 32; break;
            case 9: locadeID = 33; break;
            case 10: locadeID = 34; break;
            case 11: locadeID = 35; break;
            case 12: locadeID = 36; break;
            case 13: locadeID = 37; break;
            case 14: locadeID = 38; break;
            case 15: locadeID = 39; break;
            case 16: locadeID = 40; break;
            case 17: locadeID = 41; break;
            case 18: locadeID = 42; break;
        }

        return LocaleTextNames.GetLocaleText(locadeID);
    }

    /// <summary>
    /// 使っている属性名を返す
    /// </summary>
    public string GetElementName(int _element)
    {
        // Elements 0 to 18 map to text IDs 2 to 20 (element + 2); 19 maps to 17, 20 to 22 and 22
        // to 23, while 21 and other values pass -1.
        int locadeID = -1;
        switch (_element)
        {
            case 0: locadeID = 2; break;
            case 1: locadeID = 3; break;
            case 2: locadeID = 4; break;
            case 3: locadeID = 5; break;
            case 4: locadeID = 6; break;
            case 5: locadeID = 7; break;
            case 6: locadeID = 8; break;
            case 7: locadeID = 9; break;
            case 8: locadeID = 10; break;
            case 9: locadeID = 11; break;
            case 10: locadeID = 12; break;
            case 11: locadeID = 13; break;
            case 12: locadeID = 14; break;
            case 13: locadeID = 15; break;
            case 14: locadeID = 16; break;
            case 15: locadeID = 17; break;
            case 16: locadeID = 18; break;
            case 17: locadeID = 19; break;
            case 18: locadeID = 20; break;
            case 19: locadeID = 17; break;
            case 20: locadeID = 22; break;
            case 22: locadeID = 23; break;
        }

        return LocaleTextNames.GetLocaleText(locadeID);
    }

    private int GetStateResistRate(int _type, int _state)
    {
        // Only bad states 0 to 9 have a resistance; any other state returns 0.
        if(_state < BT_COUNT_NOW_AC)
        {
            // An active state 14 blocks the attempt and stages its own removal, so it absorbs one
            // infliction.
            if(btST[_type][BT_COUNT_MAX_LENGTH] > 0)
            {
                checkST[_type][BT_COUNT_MAX_LENGTH] = -99999;
                return 99999;
            }

            // A state that is already active cannot be applied again.
            if(btST[_type][_state] > 0)
            {
                return 99999;
            }

            switch (_state)
            {
                // States 0, 1, 2 and 9 exclude one another, as do 3, 4, 5 and 6: any active member
                // of a group blocks the rest of that group.
                case 0:
                case 1:
                case 2:
                case 9:
                    if(btST[_type][0] > 0 || btST[_type][1] > 0 || btST[_type][2] > 0 || btST[_type][9] > 0)
                    {
                        return 99999;
                    }
                    break;
                case 3:
                case 4:
                case 5:
                case 6:
                    if (btST[_type][3] > 0 || btST[_type][4] > 0 || btST[_type][5] > 0 || btST[_type][6] > 0)
                    {
                        return 99999;
                    }
                    break;
            }

            // (base resistance from btAB slot 9 + state, plus the resistance change) × 0.8,
            // truncated: 30 + 10 gives 32.
            return (int)((btAB[_type][9 + _state] + btSK_RS[_type][_state]) * 0.8f);
        }
        return 0;
    }

    public int GetHitState(int _state, int _value)
    {
        // Starting counter for a newly applied state; 2 and 9 start at 1 and count upward. For
        // masks 17 and 18 the element becomes a bit, so element 3 gives 8.
        switch (_state)
        {
            case 2: // 出血
            case 9: // 麻痺
                return 1;
            case 0: // 毒
                return 3;
            case 1: // 石化
                return 3;
            case 10: // 空腹
                return 4;
            case 14: // スパーク
                return 3;
            case 3: // 封印
                return 1;
            case 4: // 暗闇
                return 2;
            case 5: // 睡眠
                return 2;
            case 6: // 凍結
                return 1;
            case 7: // 沈黙
                return 3;
            case 8: // 憎悪
                return 3;
            case 11: // 物理低下
                return 1;
            case 12: // 魔法低下
                return 1;
            case 13: // 動き低下
                return 1;
            case 15: // 鈍足強化
            case 16: // 封印強化
                return 1;
            case 17: // 耐性
            case 18: // ちょっち制限
                return 1 << _value;

        }

        return 1;
    }

    /// <summary>
    /// プレイヤーのスキル状況を調べる
    /// </summary>
    public bool IsCheckPlayerUseSkill(int _playerID, ref bool _isNew)
    {
        // Refreshes the usable flag (slot 2) of every available skill and returns true if any
        // skill is usable.
        int skillID;
        bool isSkill = false;
        for (int i = 0; i < BT_COUNT_NOW_AC; i++)
        {
            skillID = btSK_PL[_playerID, i, 0];
            if (skillID < 0) continue;

            if (IsCheckSkillData(0, _playerID, skillID))
            {
                isSkill = true;
            }
        }

        bool tempB;
        // _isNew is set when a skill has turned usable since the last call. It is never cleared
        // here, so the caller must reset it.
        for (int i = 0; i < BT_COUNT_NOW_AC; i++)
        {
            tempB = btSK_PL[_playerID, i, 2] == 1 ? true : false;

            if (tempB && tempB != btSK_PL_prev[_playerID, i])
                _isNew = true;
            btSK_PL_prev[_playerID, i] = tempB;
        }

        return isSkill;
    }

    /// <summary>
    /// エネミースキル状況を調べる
    /// </summary>
    public bool IsCheckEnemyUseSkill(int _count)
    {
        // Checks the enemy skill in row _count and stores its usable flag.
        if (IsCheckSkillData(1, -1, btSK_EN[_count, 0]))
        {
            return true;
        }
        return false;
    }

    public bool IsCheckSkillData(int _type, int _playerID, int _skID)
    {
        // Looks up the skill's flag row and battle slot, evaluates them, and stores 1 or 0 in the
        // slot's usable entry.
        int skillFlagID = skillData[_skID, 8];
        int battleID = GetBattleSkillDataID(_type, _playerID, _skID);

        bool checkResult = IsCheckSkillData(_type, _playerID, _skID, skillFlagID, battleID);

        int isResult = 0;
        if (checkResult)
        {
            isResult = 1;
        }

        if (_type == 0)
        {
            btSK_PL[_playerID, battleID, 2] = isResult;
        }
        else
        {
            btSK_EN[battleID, 2] = isResult;
        }

        return checkResult;
    }

    bool IsCheckSkillData(int _type, int _playerID, int _skID, int _skFlgID, int _btID)
    {
        // Limit kind 1: the skill becomes unusable once its uses reach the limit, for example
        // after two uses with a limit of 2.
        if (skillFlagData[_skFlgID, 7] == 1)
        {
            int playCount;
            if (_type == 0)
            {
                playCount = btSK_PL[_playerID, _btID, 1];
            }
            else
            {
                playCount = btSK_EN[_btID, 1];
            }

            if (skillFlagData[_skFlgID, 8] <= playCount)
            {
                return false;
            }
        }

        // Limit kind 2: the skill is unusable while the cooldown in slot 3 is above 0.
        if (skillFlagData[_skFlgID, 7] == 2)
        {
            if (_type == 0)
            {
                if (btSK_PL[_playerID, _btID, 3] > 0)
                {
                    return false;
                }
            }
            else
            {
                if (btSK_EN[_btID, 3] > 0)
                {
                    return false;
                }
            }
        }

        int val = 0;
        bool rVal = false;

        bool isReset = true;

        // Player flags marked in isSkillFlag count from the last use. The baseline stored in slot
        // 5 is subtracted, so 7 attacks with a baseline of 5 compare as 2.
        if (_type == 0 && isSkillFlag[_skFlgID, 0] == true)
        {
            val = GetSkillUseResetCount_Count(_playerID, _skID);

            if (val >= 0)
            {
                isReset = false;
                val = -val;
            }

            // Without a counter baseline, a set reset mark for per-turn elements makes
            // IsCheckGameData treat the left value as reset.
            if (isReset)
            {
                val = GetSkillUseResetCount_Reset(_playerID, _skID);

                if (val > 0)
                {
                    rVal = true;
                }

                // boolが上流で考えられてないからinit
                val = 0;
            }
        }

        bool skillCountCheck = IsCheckGameData(_type,
                skillFlagData[_skFlgID, 1],
                skillFlagData[_skFlgID, 2],
                skillFlagData[_skFlgID, 3],
                skillFlagData[_skFlgID, 4],
                skillFlagData[_skFlgID, 5],
                skillFlagData[_skFlgID, 6],
                true,
                val,
                rVal);

        // Limit kind 3: a met condition starts the duration from column 8. When the condition
        // fails, the skill stays usable while duration remains.
        if (skillFlagData[_skFlgID, 7] == 3)
        {
            if (skillCountCheck)
            {
                if (_type == 0)
                {
                    btSK_PL[_playerID, _btID, 4] = skillFlagData[_skFlgID, 8];
                }
                else
                {
                    btSK_EN[_btID, 4] = skillFlagData[_skFlgID, 8];
                }
            }
            else
            {
                if (_type == 0)
                {
                    if (btSK_PL[_playerID, _btID, 4] <= 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (btSK_EN[_btID, 4] <= 0)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        return skillCountCheck;
    }

    /// <summary>
    /// 汎用的な条件処理
    /// </summary>
    /// <param name="_aTarget">0:自分　1:相手　2:条件なし</param>
    /// <param name="_a">左要素</param>
    /// <param name="_aNum">数値指定　拡張ID</param>
    /// <param name="_bType">0:条件なし 1:固定値 2:％値</param>
    /// <param name="_b">右要素</param>
    /// <param name="_c">０＝一致 1＝不一致 2＝以上 3＝以下 4＝超 5＝未満 6＝条件なし</param>
    /// <param name="_isBattle">HP MAX HP 取得情報</param>
    /// <returns></returns>
    public bool IsCheckGameData(
        int _type,
        int _aTarget,
        int _a,
        int _aNum,
        int _bType,
        int _b,
        int _c,
        bool _isBattle = true,
        int _addCount = 0,
        bool _isCountReset = false)
    {
        // Target 2, left element 0, right kind 0 or comparison 6 each mean there is no condition.
        if (_aTarget == 2 || _a == 0 || _bType == 0 || _c == 6)
        {
            return true;
        }

        int useType = _type;
        if (_aTarget == 1)
        {
            useType = GetEnemyType(_type);
        }

        int l = -1;
        int r = -1;
        // Left elements: 1 to 8 are battle counters, 10 to 16 btAB stats, 23, 26 and 27 per-turn
        // values, 24 the selected item, 25 the unequipped count of item _aNum, 29 gold and 31
        // HeroPoint.
        switch (_a)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 29:
            case 31:
                // [左要素]
                switch (_a)
                {
                    case 1:
                        l = btCount[useType][0];
                        break;
                    case 2:
                        l = btCount[useType][BT_COUNT_DF];
                        break;
                    case 3:
                        l = btCount[useType][BT_COUNT_CR];
                        break;
                    case 4:
                        l = btCount[useType][BT_COUNT_CO];
                        break;
                    case 5:
                        l = btCount[useType][BT_COUNT_AV];
                        break;
                    case 6:
                        l = btCount[useType][BT_COUNT_SK];
                        break;
                    case 7:
                        l = btCount[useType][12];
                        break;
                    case 8:
                        l = btCount[useType][BT_COUNT_TURN];
                        break;
                    case 10:
                        l = btAB[useType][1];
                        break;
                    case 11:
                        l = btAB[useType][2];
                        break;
                    case 12:
                        l = btAB[useType][3];
                        break;
                    case 13:
                        l = btAB[useType][4];
                        break;
                    case 14:
                        l = btAB[useType][5];
                        break;
                    case 15:
                        l = btAB[useType][6];
                        break;
                    case 16:
                        l = btAB[useType][8];
                        break;
                    case 23:
                        l = btCount[useType][BT_COUNT_NOW_AC];

                        if (_isCountReset)
                        {
                            l = 0;
                        }

                        break;
                    case 26:
                        // Items used (26) and skills used (27) compare against the ID in _aNum
                        // instead of _b. A reset gives -1, which matches no ID.
                        l = btCount[useType][BT_COUNT_USE_IT];

                        if (_isCountReset)
                        {
                            l = -1;
                        }
                        _b = _aNum; // itemIDは規定値：coNumがID要素、を示している
                        break;
                    case 27:
                        l = btCount[useType][BT_COUNT_USE_SK];

                        if (_isCountReset)
                        {
                            l = -1;
                        }
                        _b = _aNum; // スキルIDは規定値：coNumがID要素、を示している
                        break;
                    case 29:
                        l = UserGold;
                        break;
                    case 24:
                        l = UserSelectItem;
                        break;
                    case 25:
                        l = GetItem(_aNum);
                        break;
                    case 31:
                        l = HeroPoint;
                        break;
                }

                // [右要素]
                r = _b;
                break;
            // HP
            case 9:
                // HP reads the battle row or the field party. Right kind 1 is a fixed value and
                // kind 2 a percent of max: a max of 400 with 25 gives 100, so comparison 3 means
                // HP of at most 100.
                if (_isBattle)
                {
                    l = btAB[useType][0];
                    r = btAB[useType][1];
                }
                else // parrty
                {
                    l = GetPartyHP();
                    r = GetPartyMaxHP();
                }

                switch (_bType)
                {
                    case 1:
                        // 規定値
                        r = _b;
                        break;
                    case 2:
                        // 最大値の%値
                        r = (int)((float)r * ((float)_b / 100f));
                        break;
                }

                break;
            case 17:
                // 属性を持ってるの確認
                int i17 = _b - 27;
                // Element check: _b − 27 is the element, with 48 meaning element 22, so 30 checks
                // element 3. The result is 1 or 0, compared with 1.
                if (_b == 48) // 炎かどうか
                {
                    i17 = 22;
                }
                if (IsCheckElement(useType, i17))
                {
                    l = 1;
                    r = 1;
                }
                else
                {
                    l = 0;
                    r = 1;
                }
                break;
            case 18:
                // ステートを持ってるの確認
                int i181 = _b - 8;
                int j18 = 0;

                while (true)
                {
                    // State check: _b − 8 is the state; 25 means any of 0 to 9, and 26 any of 10
                    // to 16.
                    if (_b == 25) // 状態異常総判定
                    {
                        i181 = j18;
                        if (i181 >= BT_COUNT_NOW_AC) break;
                    }
                    else
                    if (_b == 26) // バフ異常総判定
                    {
                        i181 = BT_COUNT_NOW_AC + j18;
                        if (i181 >= 17) break;
                    }
                    j18++;

                    if (btST[useType][i181] != 0)
                    {
                        l = 1;
                        r = 1;
                        break;
                    }
                    else
                    {
                        l = 0;
                        r = 1;

                        if (_b != 25 && _b != 26)
                        {
                            break;
                        }
                    }
                }
                break;
            case 19:
                // バフデバフを持ってるの確認
                int i191 = _b - 49;
                int j19 = 0;
                bool buff = true;

                // Buff check: _b 49 to 53 is one buff and 54 any buff; 55 to 59 is one debuff (_b
                // − 55) and 60 any debuff.
                if (_b > 54)
                {
                    i191 = _b - 55;
                    buff = false;
                }

                while (true)
                {
                    if (_b == 54 || _b == 60) // バフ異常総判定
                    {
                        i191 = j19;
                        if (i191 >= 5) break;
                    }
                    j19++;

                    if (buff)
                    {
                        if (btBF[useType][i191] > 0)
                        {
                            l = 1;
                            r = 1;
                            break;
                        }
                        else
                        {
                            l = 0;
                            r = 1;
                        }
                    }
                    else
                    {
                        if (btBF[useType][i191] < 0)
                        {
                            l = 1;
                            r = 1;
                            break;
                        }
                        else
                        {
                            l = 0;
                            r = 1;
                        }
                    }

                    if (_b != 54 && _b != 60)
                    {
                        break;
                    }
                }
                break;
            case 20:
            case 21:
            case 22:
                // This turn's avoid, critical and combo flags are compared with 1 when _b is 1 and
                // with 0 otherwise; a reset forces the left side to 0.
                switch (_a)
                {
                    case 20:
                        l = btCount[useType][BT_COUNT_NOW_AV];
                        break;
                    case 21:
                        l = btCount[useType][BT_COUNT_NOW_CR];
                        break;
                    case 22:
                        l = btCount[useType][BT_COUNT_NOW_CO];
                        break;
                }
                // trueが出された
                if (_b == 1)
                {
                    r = 1;
                }
                else
                {
                    r = 0;
                }

                if (_isCountReset)
                {
                    l = 0;
                }
                break;
            // アニメーション
            case 28:
                // Reads the current pad event action from the field scene.
                l = SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).PadCtrl.GetPadEventAction();
                r = _b;
                break;
        }

        // _addCount shifts the left side, for example by minus the stored baseline.
        l += _addCount;

        // Comparisons: 0 equal, 1 not equal, 2 ≥, 3 ≤, 4 >, 5 <; any unknown code passes.
        switch (_c)
        {
            case 0: return l == r;
            case 1: return l != r;
            case 2: return l >= r;
            case 3: return l <= r;
            case 4: return l > r;
            case 5: return l < r;
        }

        return true;
    }

    /// <summary>
    /// スキルフラグの現在情報を返す
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_now"></param>
    /// <param name="_max"></param>
    public void GetSkilFlagCount(int _id, ref int _now, ref int _max)
    {
        // For counter elements 1 to 8, reports the flagged side's current counter and the
        // threshold from column 5; otherwise both outputs are -1.
        switch (skillFlagData[_id, 2])
        {
            // [左要素]
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                {
                    int useType = 0;
                    if (skillFlagData[_id, 1] == 1) useType = 1;

                    switch (skillFlagData[_id, 2])
                    {
                        case 1:
                            _now = btCount[useType][0];
                            break;
                        case 2:
                            _now = btCount[useType][BT_COUNT_DF];
                            break;
                        case 3:
                            _now = btCount[useType][BT_COUNT_CR];
                            break;
                        case 4:
                            _now = btCount[useType][BT_COUNT_CO];
                            break;
                        case 5:
                            _now = btCount[useType][BT_COUNT_AV];
                            break;
                        case 6:
                            _now = btCount[useType][BT_COUNT_SK];
                            break;
                        case 7:
                            _now = btCount[useType][12];
                            break;
                        case 8:
                            _now = btCount[useType][BT_COUNT_TURN];
                            break;
                    }
                }

                _max = skillFlagData[_id, 5];
                break;
            default:
                _now = -1;
                _max = -1;
                break;
        }
    }

    /// <summary>
    /// ターン中のタイプ情報を更新
    /// </summary>
    /// <param name="_type"></param>
    public void ResetBattleCountData(int _type)
    {
        // Resets the per-turn values: the opponent's avoid flag and this side's critical flag,
        // combo flag, slot 10 and used skill (-1). The player side also gets a used item of -1.
        int enemyType = GetEnemyType(_type);
        btCount[enemyType][7] = 0;
        btCount[_type][8] = 0;
        btCount[_type][9] = 0;
        btCount[_type][10] = 0;
        btCount[_type][11] = -1;

        // アイテムはプレイヤーのみ
        if (_type == 0)
        {
            btCount[_type][BT_COUNT_USE_IT] = -1;
        }
    }

    /// <summary>
    /// プレイヤーのIDとスキルフラグからバトル中の対応したスキルデータを返す
    /// </summary>
    public int GetBattleSkillDataID(int _type, int _playerID, int _skID)
    {
        // Index of the slot holding the skill ID, or -1 when the side doesn't have that skill.
        if (_type == 0)
        {
            for (int i = 0; i < BT_COUNT_NOW_AC; i++)
            {
                if (_skID == btSK_PL[_playerID, i, 0])
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = 0; i < BT_SK_EN_COUNT; i++)
            {
                if (_skID == btSK_EN[i, 0])
                {
                    return i;
                }
            }

        }

        return -1;
    }

    /// <summary>
    /// プレイヤースキル使用回数
    /// </summary>
    public void UpdateBattleSkillData(int _type, int _charID, int _skID)
    {
        // Records a use: limit kind 1 bumps the use count, and kind 2 starts the cooldown from
        // column 8.
        int skillFlagID = skillData[_skID, 8];

        int battleID = GetBattleSkillDataID(_type, _charID, _skID);

        // スキル発動回数ベースで封じるの封印、残りターンを設定
        if (skillFlagData[skillFlagID, 7] == 1)
        {
            if (_type == 0)
            {
                btSK_PL[_charID, battleID, 1]++;
            }
            else
            {
                btSK_EN[battleID, 1]++;
            }
        }

        // スキル発動時、【（左要素　＝　右要素）中はスキル発動を封じる】
        if (skillFlagData[skillFlagID, 7] == 2)
        {
            if (_type == 0)
            {
                btSK_PL[_charID, battleID, 3] = skillFlagData[skillFlagID, 8];
            }
            else
            {
                btSK_EN[battleID, 3] = skillFlagData[skillFlagID, 8];
            }
        }
    }

    /// <summary>
    /// プレイヤースキル使用回数クールタイム減らす
    /// </summary>
    /// <param name="_type"></param>
    public void UpdateBattleSkillDataCT(int _type)
    {
        // Counts cooldowns down by one for every slot of the side, stopping at 0; a cooldown of 3
        // allows use again after three calls.
        if (_type == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < BT_COUNT_NOW_AC; j++)
                {
                    if (btSK_PL[i, j, 3] > 0)
                    {
                        btSK_PL[i, j, 3]--;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                if (btSK_EN[i, 3] > 0)
                {
                    btSK_EN[i, 3]--;
                }
            }
        }
    }
    /// <summary>
    /// プレイヤーの重ねるスキルのが減らしていくぅ・・・
    /// </summary>
    /// <param name="_type"></param>
    public void UpdateBattleSkillDataUseTurn(int _type)
    {
        // Counts limit kind 3 durations down in the same way.
        if (_type == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < BT_COUNT_NOW_AC; j++)
                {
                    if (btSK_PL[i, j, 4] > 0)
                    {
                        btSK_PL[i, j, 4]--;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                if (btSK_EN[i, 4] > 0)
                {
                    btSK_EN[i, 4]--;
                }
            }
        }
    }

    /// <summary>
    /// プレイヤースキル使用回数取得
    /// </summary>
    /// <param name="_playerID"></param>
    /// <param name="_skID"></param>
    private int GetSkillUseResetCount_Count(int _playerID, int _skID)
    {
        // Baseline for counter elements 1 to 8, read from slot 5, or -1 when the skill is in no
        // slot or uses another element.
        int skillFlagID = skillData[_skID, 8];

        int max = btSK_PL.GetLength(1);
        int checkID = -1;

        for (int i = 0; i < max; i++)
        {
            if (btSK_PL[_playerID, i, 0] == _skID)
            {
                checkID = i;
                break;
            }
        }

        if (checkID == -1)
        {
            return -1;
        }

        switch (skillFlagData[skillFlagID, 2])
        {
            // [左要素]
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                {
                    return btSK_PL[_playerID, checkID, 5];
                }
            default:
                return -1;
        }
    }

    /// <summary>
    /// Reset mark for per-turn elements 20 to 23, 26 and 27, or 0 otherwise.
    /// </summary>
    private int GetSkillUseResetCount_Reset(int _playerID, int _skID)
    {
        int skillFlagID = skillData[_skID, 8];

        int max = btSK_PL.GetLength(1);
        int checkID = -1;

        for (int i = 0; i < max; i++)
        {
            if (btSK_PL[_playerID, i, 0] == _skID)
            {
                checkID = i;
                break;
            }
        }

        if (checkID == -1)
        {
            return 0;
        }

        switch (skillFlagData[skillFlagID, 2])
        {
            case 20:
            case 21:
            case 22:
            case 23:
            case 26:
            case 27:
                return btSK_PL[_playerID, checkID, 5];
            default:
                return 0;
        }
    }

    /// <summary>
    /// On use, records the baseline that the two methods above read; only flags marked in
    /// isSkillFlag take part.
    /// </summary>
    public void SkillUseCheckReset(int _playerID, int _skID)
    {
        int skillFlagID = skillData[_skID, 8];

        // スキル使用回数はフラグ依存
        if (!isSkillFlag[skillFlagID, 0]) return;

        int max = btSK_PL.GetLength(1);
        int checkID = -1;

        for (int i = 0; i < max; i++)
        {
            if (btSK_PL[_playerID, i, 0] == _skID)
            {
                checkID = i;
                break;
            }
        }

        if (checkID == -1)
        {
            return;
        }

        int rID = -1;
        // Maps counter elements to player counters (7 reads slot 12, 8 reads slot 6) and stores
        // the current value as the baseline.
        switch (skillFlagData[skillFlagID, 2])
        {
            // [左要素]
            case 1:
                rID = 0;
                break;
            case 2:
                rID = 1;
                break;
            case 3:
                rID = 2;
                break;
            case 4:
                rID = 3;
                break;
            case 5:
                rID = 4;
                break;
            case 6:
                rID = 5;
                break;
            case 7:
                rID = 12;
                break;
            case 8:
                rID = 6;
                break;
        }
        if (rID != -1)
        {
            btSK_PL[_playerID, checkID, 5] = btCount[0][rID];
            return;
        }

        // Per-turn elements 20 to 23 set the reset mark to 1 when the matching player counter is
        // nonzero; otherwise the mark is left unchanged.
        switch (skillFlagData[skillFlagID, 2])
        {
            case 20:
                rID = 7;
                break;
            case 21:
                rID = 8;
                break;
            case 22:
                rID = 9;
                break;
            case 23:
                rID = BT_COUNT_NOW_AC;
                break;
        }
        if (rID != -1)
        {
            if (btCount[0][rID] == 0)
            {
                return;
            }

            btSK_PL[_playerID, checkID, 5] = 1;
            return;
        }
    }

    #endregion スキル処理

    #region EXPテーブル読み込み
    /// <summary>
    /// 成長に必要な経験値を返す
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public int GetEXP(int _level)
    {
        // expData[level − 1] is the EXP needed to leave that level. A level past the table gives
        // -1, which ends AddExp's loop.
        int idx = _level - 1;

        if (idx >= expData.Length)
        {
            // MAXLEVEL
            return -1;
        }
        else
        {

            return expData[idx];
        }
    }
    #endregion EXPテーブル読み込み

    #region TableDataの受け取りと計算
    /// <summary>
    /// TableDataの値取得
    /// </summary>
    /// <param name="_table"></param>
    public void SetTableData(EncountTable.TableData _table)
    {
        // Copies one encounter table. Enemy IDs take the table's length, while the action, skill
        // and user arrays always take five entries, so the table needs at least five of each.
        TablePattrn = _table.Pattrn;
        TableElement = _table.Element;

        TableEnemyID = null;
        TableAction = null;
        TableSkill = null;
        TableUser = null;

        TableScale = _table.Scale;
        TableDraw = _table.DrawPattrn;
        TableBG = _table.BackGroundID;
        TableBGM = _table.BgmID;
        TableSE = _table.SeID;

        IsTableBoss = _table.IsBoss;

        TableFileName = _table.FileName;
        TableEvName = _table.EvName;

        TableStealID_0 = _table.StealItemID_0;
        // Keeps the first steal item so BattlePrevData can restore it after a steal.
        TableStealID_Save = TableStealID_0;
        TableStealID_1 = _table.StealItemID_1;

        TableStealCount_0 = _table.StealItemCount_0;
        TableStealCount_1 = _table.StealItemCount_1;

        TableStealRate_0 = _table.StealItemRate_0;
        TableStealRate_1 = _table.StealItemRate_1;

        int iLen = _table.EnemyID.Count;
        TableEnemyID = new int[iLen];

        for (int i = 0; i < iLen; i++)
        {
            TableEnemyID[i] = _table.EnemyID[i];
        }

        iLen = 5;
        TableAction = new int[iLen];
        TableSkill = new int[iLen];
        TableUser = new int[iLen];

        for (int i = 0; i < iLen; i++)
        {
            TableAction[i] = _table.EnemyAction[i];
            TableSkill[i] = _table.EnemySkillID[i];
            TableUser[i] = _table.EnemySkillUse[i];
        }
    }

    /// <summary>
    /// 敵が持っているお金を返す
    /// </summary>
    /// <returns></returns>
    public int GetResultGold()
    {
        int t = 0;

        // Gold is summed over every entry of TableEnemyID, so a repeated ID counts each time.
        int dead_cGen = TableEnemyID.Length;

        for (int i = 0; i < dead_cGen; i++)
        {
            t += enemyData[TableEnemyID[i], 18];
        }

        return t;
    }

    /// <summary>
    /// 戦闘に参加した相手が持ってるEXPを返す
    /// </summary>
    /// <returns></returns>
    public int GetResultEXP()
    {
        int t = 0;

        // EXP is summed over every table entry in the same way.
        int dead_cGen = TableEnemyID.Length;

        for (int i = 0; i < dead_cGen; i++)
        {
            t += enemyData[TableEnemyID[i], 19];
        }

        return t;
    }

    /// <summary>
    /// 敵が持ってるアイテムを返す 文字コード連結してますので
    /// </summary>
    /// <returns></returns>
    public void GetResultItem(ref string _name, ref string _num)
    {
        int getID, camp;

        int getExt, getRate;

        List<int> getItemID = new List<int>();
        List<int> getCount = new List<int>();

        int dead_cGen = TableEnemyID.Length;
        for (int i = 0; i < dead_cGen; i++)
        {
            // 敵IDの参照
            getID = TableEnemyID[i];

            // ドロップアイテムIDの参照
            getExt = enemyData[getID, 20];

            // ドロップアイテム取得数の参照
            camp = enemyData[getID, 21];

            // ドロップアイテム確率の参照
            getRate = enemyData[getID, 22];

            // Skips entries with no item, a count of 0 or less, or a rate of 0 or less; a roll
            // below the rate grants the drop.
            if (getExt < 0) continue;
            if (camp <= 0) continue;
            if (getRate <= 0) continue;

            if (UnityEngine.Random.Range(0, 100) < getRate)
            {
                // Repeated item IDs merge: two enemies that each drop one of the same item give
                // one line with ×2.
                if (!getItemID.Contains(getExt))
                {
                    getItemID.Add(getExt);
                    getCount.Add(camp);
                }
                else
                {
                    getCount[getItemID.IndexOf(getExt)] += camp;
                }

                // The item is added at once, subject to AddItem's maximum.
                AddItem(getExt, camp);
            }
        }

        // itemID直叩き修正
        bool isInit1 = string.IsNullOrEmpty(_name);
        // Lines are joined with newlines only between entries, so empty inputs start without one,
        // while non-empty inputs get a separator first.
        bool isInit2 = string.IsNullOrEmpty(_num);

        dead_cGen = getItemID.Count;

        for (int i = 0; i < dead_cGen; i++)
        {
            if (!isInit1)
            {
                _name += "\n";
            }
            else
            {
                isInit1 = false;
            }

            _name += itemStr[getItemID[i], 0];

            if (!isInit2)
            {
                _num += "\n";
            }
            else
            {
                isInit2 = false;
            }

            _num += "×" + getCount[i].ToString();
        }
    }

    /// <summary>
    /// 戦闘勝利時得られるアイテム処理　イベント追加分
    /// </summary>
    public void GetResultItemEvent(int _count, int[] _id, int[] _len, ref string _name, ref string _num)
    {
        bool isInit1 = string.IsNullOrEmpty(_name);
        bool isInit2 = string.IsNullOrEmpty(_num);
        // Adds the first _count entries of the given arrays in the same text format, and adds the
        // items to the inventory.
        for (int i = 0; i < _count; i++)
        {
            if (!isInit1)
            {
                _name += "\n";
            }
            else
            {
                isInit1 = false;
            }

            _name += itemStr[_id[i], 0];

            if (!isInit2)
            {
                _num += "\n";
            }
            else
            {
                isInit2 = false;
            }

            _num += "×" + _len[i];

            AddItem(_id[i], _len[i]);
        }
    }

    /// <summary>
    /// 戦闘に入ったら敵を決めるID情報の振り返し
    /// </summary>
    /// <returns></returns>
    public int GetEnemyTableID()
    {
        int val = TableEnemyID.Length;

        // Random.Range with int bounds excludes the upper bound, so each table entry is equally
        // likely.
        return TableEnemyID[UnityEngine.Random.Range(0, val)];
    }

    public int GetEnemyTableLength()
    {
        return TableEnemyID.Length;
    }

    /// <summary>
    /// ステータスページ用のパーティ配列参照
    /// </summary>
    public void SetBattlePartyLength()
    {
        int temp = 0;

        // Counts the filled party slots; the cached value stays until this method runs again.
        for (int i = 0; i < 4; i++)
        {
            if (dataParty[i] >= 0)
            {
                temp++;
            }
        }

        BattlePartyLength = temp;
    }

    public int GetBattlePartyLength()
    {
        return BattlePartyLength;
    }

    /// <summary>
    /// 今のチャプター取得
    /// </summary>
    public int GetNowChapter()
    {
        GEvent g_event = GEvent.Instance;

        int chapterV = chBData.GetLength(0);

        // The first big chapter whose flag is not set is the current one; if every flag is set,
        // the last row's ID is returned.
        for (int i = 0; i < chapterV; i++)
        {
            if (!g_event.CheckFlag(chBData[i, 1]))
            {
                return chBData[i, 0];
            }
        }

        return chBData[chapterV - 1, 0];
    }

    /// <summary>
    /// 章の進行度を返す
    /// </summary>
    /// <returns>進行度を返す。</returns>
    public int GetChapterProgress(int _id)
    {
        // Percent of child small chapters whose obtained flag (column 3) is set: 3 of 4 gives 75.
        GEvent g_event = GEvent.Instance;

        int i;
        int chapterV = chSData.GetLength(0);
        int length = 0;
        int LengthExt = 0;

        // 自分のParentIDを参照してる物の数を管理
        for (i = 0; i < chapterV; i++)
        {
            if (_id == chSData[i, 1])
            {
                length++;
                if (g_event.CheckFlag(chSData[i, 3]))
                {
                    LengthExt++;
                }
            }
        }

        return (int)(((float)LengthExt / (float)length) * 100f);
    }

    /// <summary>
    /// 自分を親章として持つ子章のうち
    /// まだ踏破していない最小の子章を返す
    /// </summary>
    public int GetChapterNowChild(int _id)
    {
        GEvent g_event = GEvent.Instance;

        // Among the unfinished children, the smallest ID below 999 wins. The row index, not the
        // ID, is returned, or -1 when there is none.
        int min = 999;
        int result = -1;
        int length = chSData.GetLength(0);
        for (int i = 0; i < length; i++)
        {
            if (_id != chSData[i, 1]) continue;
            if (!g_event.CheckFlag(chSData[i, 3]))
            {
                if (min > chSData[i, 0])
                {
                    min = chSData[i, 0];
                    result = i;
                }
            }
        }

        return result;
    }

    public void AddParty(int _id)
    {
        // A member already in the party is ignored, as is any addition to a full party.
        for (int i = 0; i < 4; i++)
        {
            if (dataParty[i] == _id)
            {
                return;
            }
        }

        int newID = -1;
        for (int i = 0; i < 4; i++)
        {
            if (dataParty[i] < 0)
            {
                newID = i;
                break;
            }
        }

        if (newID == -1) return;

        dataParty[newID] = (short)_id;
        SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).AddParty(_id);
    }

    public void DelParty(int _id)
    {
        bool isHit = false;

        // Removes the member and shifts later slots left: [0, 3, 5, -1] without 3 becomes [0, 5,
        // -1, -1].
        for (int i = 0; i < 4; i++)
        {
            if (!isHit)
            {
                if (dataParty[i] == _id)
                {
                    dataParty[i] = -1;
                    isHit = true;
                }
            }
            else
            {
                dataParty[i - 1] = dataParty[i];
            }
        }

        if (isHit)
        {
            CharacterManager.Instance.DelParty(_id);
        }

        // After shifting, a full party leaves a copy in the last slot: [0, 3, 5, 7] becomes [0, 5,
        // 7, 7] and then [0, 5, 7, -1].
        if (isHit && dataParty[3] >= 0)
        {
            dataParty[3] = -1;
        }
    }

    public bool IsCheckSilence(int _type)
    {
        // True while state 7 is active for the side.
        return btST[_type][7] > 0;
    }

    public bool IsCheckSleep(int _type)
    {
        return btST[_type][5] > 0;
    }

    /// <summary>
    /// Clears state 5 and its icon; CalcSkillDamage calls this on element 20 hits.
    /// </summary>
    public void RemoveSleep(int _type)
    {
        btST[_type][5] = 0;
        SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).RemoveStateIcon(_type, 5);
    }

    public bool IsCheckFreeze(int _type)
    {
        return btST[_type][6] > 0;
    }

    //============================================================
    // ここからTipsシステム
    //============================================================

    /// <summary>
    /// Tips中から要素を選出して、居たらTrue
    /// </summary>
    public bool IsCheckTipsShow(int _kind)
    {
        // Nothing to show when no tips are loaded or none were read.
        if (tipsStr == null) return false;

        int max = tipsStr.Length;
        if (max == 0) return false;

        GEvent g_event = GEvent.Instance;

        int j;
        int length;
        // Kind 0 considers every tip; any other kind considers tips of that kind plus tips of kind
        // 0.
        bool checkKind = !(_kind == 0);
        for (int i = 0; i < max; i++)
        {
            if (checkKind)
            {
                if (tipsData[i, 0] != 0)
                {
                    if (_kind != tipsData[i, 0])
                    {
                        continue;
                    }
                }
            }

            length = tipsFlag[i].Length;

            for (j = 0; j < length; j++)
            {
                // A 0 entry marks an unconditional tip, which is shown without a flag check.
                if (tipsFlag[i][j] == 0)
                {
                    return true;
                }

                if (g_event.CheckFlag(tipsFlag[i][j]))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Tips中から要素を選出して、ランダムで取得
    /// </summary>
    public int GetShowTips(int _kind)
    {
        GEvent g_event = GEvent.Instance;

        int i, j;
        int max = tipsStr.Length;
        int length;

        bool checkKind = !(_kind == 0);

        List<int> retTemp = new List<int>();

        for (i = 0; i < max; i++)
        {
            if (checkKind)
            {
                if (tipsData[i, 0] != 0)
                {
                    if (_kind != tipsData[i, 0])
                    {
                        continue;
                    }
                }
            }

            // チェック用データを参照
            length = tipsFlag[i].Length;

            // 繰り返しチェック処理
            for (j = 0; j < length; j++)
            {
                // The first tip with a set nonzero flag is returned outright; 0 entries are
                // collected for a random pick only when CheckFlag(0) is true.
                if (g_event.CheckFlag(tipsFlag[i][j]))
                {
                    if (tipsFlag[i][j] != 0)
                    {
                        // フラグに依存していてかつチェックをクリアしたならそれ表示
                        return i;
                    }
                    else
                    {
                        retTemp.Add(i);
                        break;
                    }
                }
            }
        }

        // Random pick among the collected unconditional tips.
        return retTemp[UnityEngine.Random.Range(0, retTemp.Count)];
    }
    #endregion TableDataの受け取りと計算

    /// <summary>
    /// システム関連セーブファイル書き込んだかどうか
    /// </summary>
    public static bool SystemSaveDataWriteOK = false;
}
