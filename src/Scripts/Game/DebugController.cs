/*
 * Runs the in-game debug overlay as a singleton. The overlay is a root DebugObject whose direct
 * children, named by the *_PATH constants, are windows that get shown and hidden. Update drives a
 * three-state cycle: one frame to hide every window through RunInit, then waiting for the Debug_On
 * button, then, while debugging, watching for Debug_Off or Back. Window moves go through
 * ChangeWindow and BackPage, which share PathNow, PathPrev and PathPrevBack as a two-step history.
 * The public flag and rate fields hold settings that the DebugMethodButton handlers write, and
 * setting IsDebug to false freezes the whole cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Profiling;
using System;

using AUDIO;
using UserScene;
using UserFormula;
using UserMap;
using UserEvent;
using UserLibrary;

    
/// <summary>
/// デバッグ画面の管理を行うクラスです
/// </summary>
public class DebugController : SingletonMonoBehaviour<DebugController>
{
    /// <summary>
    /// Root of the overlay. Every path given to SetChildAvtive, GetChild or SetButtonAlpha is
    /// looked up under it with Transform.Find, so it must be assigned before Update gets past the
    /// IsDebug check.
    /// </summary>
    [SerializeField] GameObject DebugObject;

    public const int DEBUG_SAVE_FILE_COUNT = 10;                  // デバッグクラス保存データ数

    #region 処理フェーズ

    /// <summary>
    /// Each *_PATH string is the name of a child of DebugObject. If a child is renamed in the scene
    /// without changing its constant, Find returns null and the following .gameObject access
    /// throws.
    /// </summary>
    public const string ON_PATH       = "On";                           // デバッグボタン押したらON
    /// <summary>
    /// Off is the child holding the Debug button whose alpha SetButtonAlpha changes. RunInit never
    /// touches it; only DebugOn and DebugOff switch it.
    /// </summary>
    public const string OFF_PATH      = "Off";

    public const string FLAG_PATH     = "Flag";                         // フラグ操作
    public const string FIELD_PATH    = "Field";                        // フィールド
    public const string BATTLE_PATH   = "Battle";                       // バトル
    public const string MAP_PATH      = "Map";                          // マップセレクト
    public const string ENEMY_ACTION_PATH = "EnemyAction";              // 敵のサンプルモーション指定

    public const string PAD_PATH      = "Pad";                          // Padのコマンド
    public const string EFFECT_PATH   = "Effect";                       // エフェクト再生

    public const string FONT_PATH     = "Font";                         // フォント指定
    public const string SAVE_PATH     = "Save";                         // セーブ（デバッグ用コマンド）
    public const string LOAD_PATH     = "Load";                         // ロード（デバッグ用コマンド）
    public const string DATA_PATH     = "Data";                         // データ関係
    public const string STATE_PATH    = "State";                        // ステート
    public const string ENC_PATH      = "Enc";                          // 出現モンスターテーブル
    public const string ITEM_PATH     = "Item";                         // アイテム系デバッグコマンド
    public const string WEATHER_PATH  = "Weather";                      // 天候変更コマンド
    public const string BETA_PATH     = "Beta";                         // βテスト用コマンド
    public const string EVENT_PATH    = "Event";                        // イベント計画用

    /// <summary>
    /// Stays false until the first Update that runs with IsDebug true. Start clears it, so RunInit
    /// hides the windows again on that frame.
    /// </summary>
    private bool IsRunInit  = false;                                    // 初期化チェック
    /// <summary>
    /// True from DebugOn until DebugOff. It decides whether Update listens for Debug_On or for
    /// Debug_Off and Back.
    /// </summary>
    private bool IsDebugProc = false;                                   // デバッグ中かどうか

    #endregion

    #region 公開変数

    /// <summary>
    /// プレイヤー衝突判定オフかどうかをチェック
    /// </summary>
    [NonSerialized] public bool IsDebugMainPlayerColl = false;
    /// <summary>
    /// デバッグ用戦闘待機時間
    /// </summary>
    [NonSerialized] public float DebugBattleWaitRate = 0.0f;
    /// <summary>
    /// デバッグ用戦闘演出加速フラグ
    /// </summary>
    [NonSerialized] public bool IsDebugBattleSpeedEffect = false;
    /// <summary>
    /// デバッグ用戦闘ダメージ加速フラグ
    /// </summary>
    [NonSerialized] public bool IsDebugBattleSpeedDamage = false;
    /// <summary>
    /// デバッグ用エンカウントキャンセル
    /// </summary>
    [NonSerialized] public bool IsDebugEncountCansel = false;
    /// <summary>
    /// デバッグ用メッセージ作成機能自動進行
    /// </summary>
    [NonSerialized] public bool IsDebugMessageAutoSkip = false;
    /// <summary>
    /// デバッグ用プレイヤー無敵
    /// </summary>
    [NonSerialized] public bool IsDebugPlayerInvincible = false;
    /// <summary>
    /// デバッグ用敵無敵
    /// </summary>
    [NonSerialized] public bool IsDebugEnemyInvincible = false;
    /// <summary>
    /// デバッグ用プレイヤー一撃死
    /// </summary>
    [NonSerialized] public bool IsDebugPlayerDeath = false;
    /// <summary>
    /// デバッグ用敵一撃死
    /// </summary>
    [NonSerialized] public bool IsDebugEnemyDeath = false;
    /// <summary>
    /// デバッグ用プレイヤーステート付与
    /// </summary>
    [NonSerialized] public bool IsDebugStatePlayer = false;
    /// <summary>
    /// デバッグ用敵ステート付与
    /// </summary>
    [NonSerialized] public bool IsDebugStateEnemy = false;
    /// <summary>
    /// 敵のサンプルモーション指定
    /// </summary>
    [NonSerialized] public int DebugSetEnemyAction = -1;
    /// <summary>
    /// デバッグ用戦闘速度
    /// </summary>
    [NonSerialized] public float DebugBattleSpeed = 1.0f;
    /// <summary>
    /// デバッグ用経験値取得倍率
    /// </summary>
    [NonSerialized] public float DebugGetExpRate = 1.0f;
    /// <summary>
    /// デバッグ用所持金倍率
    /// </summary>
    [NonSerialized] public float DebugGetGoldRate = 1.0f;
    /// <summary>
    /// デバッグ用エンカウント　ローレベル設定
    /// </summary>
    [NonSerialized] public int DebugEncLowMin = 30;
    /// <summary>
    /// Defaults give a low range of 30 to 50, a middle range of 25 to 40 and a high range of 20 to
    /// 30; each Min pairs with the Max of the same level.
    /// </summary>
    [NonSerialized] public int DebugEncLowMax = 50;
    /// <summary>
    /// デバッグ用エンカウント　ミドルレベル設定
    /// </summary>
    [NonSerialized] public int DebugEncMiddleMin = 25;
    [NonSerialized] public int DebugEncMiddleMax = 40;
    /// <summary>
    /// デバッグ用エンカウント　ハイレベル設定
    /// </summary>
    [NonSerialized] public int DebugEncHighMin = 20;
    [NonSerialized] public int DebugEncHighMax = 30;
    /// <summary>
    /// 実装中マップサンプルパラメータ
    /// </summary>
    [NonSerialized] public float DebugMapAdd = 0.0001f;
    /// <summary>
    /// デバッグ用アイテム追加個数
    /// </summary>
    [NonSerialized] public int DebugItemLength = 0;
    /// <summary>
    /// デバッグ対象のデータかを示すフラグ
    /// </summary>
    [NonSerialized] public bool IsDebug = true;	// デバッグ対象のデータかを示すフラグ
                                                                                        /// <summary>
                                                                                        /// デバッグ用に状態を表示するか
                                                                                        /// </summary>
    [NonSerialized]
    public bool IsDebugViewState = false;

    #endregion

    #region プライベート変数

    /// <summary>
    /// PathNow is the window shown now and PathPrev the one BackPage reopens. PathPrevBack becomes
    /// PathPrev after a BackPage, so ChangeWindow sets all three and BackPage shifts them down one
    /// step.
    /// </summary>
    private string PathNow      = DebugController.ON_PATH;
    private string PathPrev     = string.Empty;
    private string PathPrevBack = string.Empty;

    #endregion

    #region MonoBehaviourメソッド

    /// <summary>
    /// The overlay root is switched on at load. RunInit then hides each window inside it on the
    /// first Update, leaving Off as the scene set it.
    /// </summary>
    void Awake()
    {
        this.CheckInstance();
        if (!(DebugObject == null))
        {
            DebugObject.gameObject.SetActive(true);
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Clearing both flags makes the first Update call RunInit, whatever they held before
        // Start.
        IsRunInit = false;
        IsDebugProc = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // With IsDebug false no buttons are polled and RunInit never runs, so the windows stay as
        // the scene left them.
        if (!IsDebug)
        {
            return;
        }

        if (!IsRunInit)
        {
            // Initialisation takes a whole frame; no button is checked on the frame RunInit runs.
            RunInit();
        }
        else
        if (!IsDebugProc)
        {
            // Outside debug mode only the Debug_On button is watched.
            if (SingletonMonoBehaviour<UIManager>.Instance.IsButtonEventUnique(UserUI.eButtonUniquType.Debug_On))
            {
                DebugOn();
            }
        }
        else
        {
            // Debug_Off is tested before Back, so a frame reporting both closes the menu instead
            // of stepping back a page.
            if (SingletonMonoBehaviour<UIManager>.Instance.IsButtonEventUnique(UserUI.eButtonUniquType.Debug_Off))
            {
                DebugOff();
            }
            else
            if (SingletonMonoBehaviour<UIManager>.Instance.IsButtonEventUnique(UserUI.eButtonUniquType.Back, false, true))
            {
                BackPage();
            }
        }
	}

    #endregion

    #region publicメソッド

    /// <summary>
    /// 1つ前のページに戻る
    /// </summary>
    public void BackPage()
    {
        // Worked trace: after GoEnc the history is Now=Enc, Prev=Field, PrevBack=On. One call
        // hides Enc, shows Field and leaves Now=Field, Prev=On. A second call hides Field, shows
        // On and leaves Now=On, Prev=On, because PathPrevBack still holds On.
        SetChildAvtive(false, PathNow);
        SetChildAvtive(true, PathPrev);
        PathNow = PathPrev;
        PathPrev = PathPrevBack;
    }

    #endregion

    #region privateメソッド

    /// <summary>
    /// Hides every window, On included, while leaving Off alone, and marks initialisation done. A
    /// new *_PATH constant needs its own line here or its window starts visible.
    /// </summary>
    private void RunInit()
    {
        IsRunInit = true;
        IsDebugProc = false;

        SetChildAvtive(false, DebugController.ON_PATH);
        SetChildAvtive(false, DebugController.FLAG_PATH);
        SetChildAvtive(false, DebugController.FIELD_PATH);
        SetChildAvtive(false, DebugController.MAP_PATH);
        SetChildAvtive(false, DebugController.BATTLE_PATH);
        SetChildAvtive(false, DebugController.ENEMY_ACTION_PATH);

        SetChildAvtive(false, DebugController.PAD_PATH);
        SetChildAvtive(false, DebugController.FONT_PATH);
        SetChildAvtive(false, DebugController.SAVE_PATH);
        SetChildAvtive(false, DebugController.LOAD_PATH);
        SetChildAvtive(false, DebugController.DATA_PATH);
        SetChildAvtive(false, DebugController.STATE_PATH);
        SetChildAvtive(false, DebugController.ENC_PATH);
        SetChildAvtive(false, DebugController.ITEM_PATH);
        SetChildAvtive(false, DebugController.EFFECT_PATH);
        SetChildAvtive(false, DebugController.WEATHER_PATH);
        SetChildAvtive(false, DebugController.BETA_PATH);
        SetChildAvtive(false, DebugController.EVENT_PATH);
    }

    /// <summary>
    /// デバッグ処理中かどうか
    /// </summary>
    public bool IsCheckDebugProc()
    {
        return IsDebugProc;
    }

    /// <summary>
    /// デバッグON
    /// </summary>
    private void DebugOn()
    {
        // Shows the top menu and restarts the history at On. PathPrevBack keeps whatever value it
        // had.
        IsDebugProc = true;
        SetChildAvtive(false, DebugController.OFF_PATH);
        SetChildAvtive(true, DebugController.ON_PATH);

        PathNow = DebugController.ON_PATH;
        PathPrev = string.Empty;
    }

    /// <summary>
    /// デバッグOFF
    /// </summary>
    private void DebugOff()
    {
        // Hides On and shows Off again. The three path fields keep their values until the next
        // DebugOn resets PathNow and PathPrev.
        IsDebugProc = false;
        SetChildAvtive(true, DebugController.OFF_PATH);
        SetChildAvtive(false, DebugController.ON_PATH);
    }

    /// <summary>
    /// オブジェクトのアクティブセット
    /// </summary>
    private void SetChildAvtive(bool _isActive, string _path)
    {
        // _path must name an existing child under DebugObject, because Find's result is used
        // without a null check.
        DebugObject.transform.Find(_path).gameObject.SetActive(_isActive);
    }

    /// <summary>
    /// 押した時ボタンの色を変える対象
    /// </summary>
    /// <param name="_path"></param>
    public GameObject GetChild(string _path)
    {
        // Returns the scroll content under a window, e.g. "EnemyAction/MainView/Viewport/Content",
        // which is where GoEnemyAction collects its buttons. Find follows the slash-separated path
        // through the hierarchy.
        return DebugObject.transform.Find(_path + "/MainView/Viewport/Content").gameObject;
    }

    /// <summary>
    /// 指定したパスのウィンドウを開く
    /// </summary>
    /// <param name="_change">遷移先パス</param>
    /// <param name="_now">遷移元パス</param>
    /// <param name="_prev">遷移元のParentパス</param>
    public void ChangeWindow(string _change, string _now, string _prev)
    {
        // The target is shown before the source is hidden. Callers pass the window they were
        // opened from and its parent; e.g. GoEnc passes (Enc, Field, On), so two Back presses lead
        // from Enc to Field to On.
        SetChildAvtive(true, _change);
        SetChildAvtive(false, _now);

        PathNow       = _change;
        PathPrev      = _now;
        PathPrevBack  = _prev;
    }

    /// <summary>
    /// ボタン色の変更　On-Offを渡す
    /// </summary>
    public Color GetButtonColor(bool _isActive)
    {
        if (_isActive)
        {
            // Toggled-on buttons get a reddish tint and toggled-off ones a bluish tint, both at
            // alpha 0.6.
            return new Color(1.0f, 0.4f, 0.4f, 0.6f);
        }

        return new Color(0.4f, 0.4f, 1.0f, 0.6f);
    }

    /// <summary>
    /// デバッグボタンの透過度を弄る（必ずVisibleをOnにしてアクション無効化する）
    /// </summary>
    void SetButtonAlpha(float _alpha)
    {
        // 必ず透過も操作する
        // FONTは画像の倍の濃さで出す
        Image img      = DebugObject.transform.Find("Off/Debug").gameObject.GetComponent<Image>();
            // Color is a struct, so img.color gives a copy; the alpha is changed on that copy and
            // written back, otherwise the image would not change.
            Color color = img.color;
                            color.a = _alpha;
                    img.color = color;

        Text txt      = DebugObject.transform.Find("Off/Debug/Text").gameObject.GetComponent<Text>();
            color     = txt.color;
                            // The text gets twice the image alpha: 0.5 gives image 0.5 and text
                            // 1.0, while 0.01 gives 0.01 and 0.02.
                            color.a = _alpha * 2.0f;
                    txt.color = color;
    }

    /// <summary>
    /// デバッグボタンをほぼ見えなくする
    /// </summary>
    public void OffButtonHide()
    {
        // At 0.01 the Debug button is nearly invisible.
        SetButtonAlpha(0.01f);
    }

    /// <summary>
    /// デバッグボタンを元の濃さにする
    /// </summary>
    public void OffButtonShow()
    {
        // 0.5 is the normal strength, giving the label a full alpha of 1.0.
        SetButtonAlpha(0.5f);
    }

    #endregion
}
