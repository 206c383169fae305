/// <summary>
/// オリジナル用のゲーム内セーブデータ管理
/// データの並び(イベントデータから読み込む配列の添字)の定数
/// </summary>
public partial class OriginalGameData
{
    /// <summary>
    /// パーティーの人数 (dataParty の要素数)
    /// </summary>
    public const int PARTY_LENGTH = 4;

    /// <summary>
    /// イベントデータから読み込む設定値1つ分のバイト数
    /// </summary>
    public const int CONST_SET_COLUMN_SIZE = 2;

    //------------------------------------------------------------
    // マップロードデータ (MapLoadData)
    //------------------------------------------------------------

    /// <summary>
    /// data : 開始位置X
    /// </summary>
    public const int CONST_MAP_DATAPOSITION_X = 1;

    /// <summary>
    /// data : 開始位置Y
    /// </summary>
    public const int CONST_MAP_DATAPOSITION_Y = 2;

    /// <summary>
    /// data : 開始時の向き
    /// </summary>
    public const int CONST_MAP_DATADIR = 3;

    /// <summary>
    /// strData : キャラクターイベント名 (ev_map_c)
    /// </summary>
    public const int CONST_MAP_DATASTR_CHARACTER = 1;

    /// <summary>
    /// strData : エンカウントイベント名 (ev_map_e)
    /// </summary>
    public const int CONST_MAP_DATASTR_ENCOUNT = 2;

    /// <summary>
    /// strData : 開始イベント名 (ev_map_s)
    /// </summary>
    public const int CONST_MAP_DATASTR_START = 3;

    /// <summary>
    /// checkData : エンカウントあり
    /// </summary>
    public const int CONST_MAP_DATACHECK_ENCJ = 0;

    /// <summary>
    /// checkData : 宝箱あり
    /// </summary>
    public const int CONST_MAP_DATACHECK_TRES = 1;

    /// <summary>
    /// checkData : フィールドアイテムあり
    /// </summary>
    public const int CONST_MAP_DATACHECK_FIELDI = 2;

    /// <summary>
    /// checkData : ゲートあり
    /// </summary>
    public const int CONST_MAP_DATACHECK_GATE = 3;

    /// <summary>
    /// checkData : パネルあり
    /// </summary>
    public const int CONST_MAP_DATACHECK_PANEL = 4;

    /// <summary>
    /// 別マップのデータを読み飛ばす時の区切り値
    /// </summary>
    public const int CONST_MAP_DATACHECK_NON = -999;

    //------------------------------------------------------------
    // キャラデータ
    //------------------------------------------------------------

    /// <summary>
    /// charStr : アニメーションファイル名
    /// </summary>
    public const int CONST_ANI_KEY = 2;

    /// <summary>
    /// charData : アニメーション番号
    /// </summary>
    public const int CONST_ANIID = 3;

    //------------------------------------------------------------
    // アイテムデータ
    //------------------------------------------------------------

    /// <summary>
    /// itemData : 購入価格
    /// </summary>
    public const int CONST_ITEMS_PRICE = 4;

    /// <summary>
    /// itemData : 売却価格
    /// </summary>
    public const int CONST_ITEMS_SELL = 5;

    /// <summary>
    /// itemData : 最大所持数
    /// </summary>
    public const int CONST_ITEMS_LIMIT = 6;

    //------------------------------------------------------------
    // システムデータ
    //------------------------------------------------------------

    /// <summary>
    /// dataSys : 擬似キー固定 (SysPadFixed)
    /// </summary>
    public const int CONST_SYSTEM_PAD_CHANGE = 5;

    //------------------------------------------------------------
    // 配列の添字
    //------------------------------------------------------------

    /// <summary>
    /// dataChara の添字
    /// </summary>
    public enum eCharaData
    {
        LEVEL = 0,
        EXP = 1,
    }

    /// <summary>
    /// btSK_PL の第３添字
    /// </summary>
    public enum eBATTLE_SkillType
    {
        // 使用できるかどうか
        Range = 2,
    }

    /// <summary>
    /// skillFlagData の添字
    /// </summary>
    public enum eBATTLE_SkillFlagType
    {
        // 使用制限の種類
        JoinType = 7,
        // 使用制限の値
        JoinValue = 8,
    }

    /// <summary>
    /// chSData の目的地の添字
    /// </summary>
    public enum eChSDataPositionKind
    {
        // マップID
        MBG = 4,
        // X座標
        XBG = 5,
        // Y座標
        YBG = 6,
    }
}
