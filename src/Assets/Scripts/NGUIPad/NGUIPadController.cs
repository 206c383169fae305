/*
 * Drives an on-screen directional pad from touch input. A scene calls Init once, then Run each
 * frame. Run asks the TouchManager singleton for began, hold and ended touches inside cached
 * screen regions. It places the pad at the touch point or at a fixed spot, and tints the part
 * (Center, Up, Down, Right, Left) that matches the drag angle. It then sets move and confirm
 * flags, which the scene reads through GetActionMoveFlag, GetActionConfirmFlag and
 * GetPadEventAction. Fading works by stepping the alpha of a CanvasGroup from UIManager at a
 * signed rate per second, and it hides the pad when the alpha reaches zero.
 */
using System;
using System.Linq;
using UnityEngine;
using NORNERIA.RankingSystem.Responces;
using GameDataEditor;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
public class NGUIPadController : MonoBehaviour
{
    private RectTransform selfRect;

    /// <summary>
    /// Lazily fetches the pad's CanvasGroup from UIManager on first use and caches it. All fade and
    /// alpha changes act on this group rather than on the individual images.
    /// </summary>
    private CanvasGroup PadGroup
    {
        get
        {
            if (padGroup == null)
            {
                padGroup = SingletonMonoBehaviour<UIManager>.Instance.GetUI<CanvasGroup>(UserUI.eUIKind.Canvas_Pad);
            }

            return padGroup;
        }
    }
    private CanvasGroup padGroup; //!< Pad操作に関する親のGO。

    /// <summary>
    /// Optional fade, dash, fixed-position and stay-visible settings. It also holds the runtime
    /// fade and dash state that the controller writes each frame.
    /// </summary>
    [Serializable]
    public class PadOptionSettingClass
    {
        [Header("Fade Settings")]
        [Space]
        [SerializeField]
        [Tooltip("パッドのフェードイン・アウトをかけるかどうかの判定です。\nここがOnになっていないとフェードはかかりません。")]
        private bool isFade;
        public bool IsFade
        {
            get
            {
                return isFade;
            }
            private set
            {
                isFade = value;
            }
        }

        [SerializeField]
        [Tooltip("パッドにフェードインをかけるかどうかの判定です。\nIsFade が On になっていないと反応しません。")]
        private bool isFadeIn;
        public bool IsFadeIn
        {
            get
            {
                return isFadeIn;
            }
            private set
            {
                isFadeIn = value;
            }
        }

        [SerializeField, Range(0.0f, 5.0f)]
        [Tooltip("パッドのフェードイン完了までにかかる時間です。")]
        private float fadeInTime;
        public float FadeInTime
        {
            get
            {
                return fadeInTime;
            }
            set
            {
                fadeInTime = value;
            }
        }

        [SerializeField]
        [Tooltip("パッドにフェードアウトをかけるかどうかの判定です。\nIsFade が On になっていないと反応しません。")]
        private bool isFadeOut;
        public bool IsFadeOut
        {
            get
            {
                return isFadeOut;
            }
            private set
            {
                isFadeOut = value;
            }
        }

        [SerializeField, Range(0.0f, 5.0f)]
        [Tooltip("パッドのフェードアウト完了までにかかる時間です。")]
        private float fadeOutTime;
        public float FadeOutTime
        {
            get
            {
                return fadeOutTime;
            }
            set
            {
                fadeOutTime = value;
            }
        }

        /// <summary>
        /// True while RunPadFade is stepping the alpha. Run treats a pad that is fading out as
        /// hidden, so a new touch can restart it.
        /// </summary>
        private bool isRunFade;
        /* 非表示時（フェード以外）で表示を切りたい時にも使用 */
        public bool IsRunFade
        {
            get
            {
                return isRunFade;
            }
            set
            {
                isRunFade = value;
            }
        }
        /// <summary>
        /// Alpha change per second: +1/FadeInTime when fading in and -1/FadeOutTime when fading
        /// out. Its sign picks the fade direction in RunPadFade and in Run.
        /// </summary>
        public float FadeRunValue { get; set; }

        [Header("Dash Settings")]
        [Space]
        [SerializeField]
        [Tooltip("パッドの押し込み具合によって、\nダッシュをさせるかどうかの判定です。")]
        private bool isDash;
        public bool IsDash
        {
            get
            {
                return isDash;
            }
            set
            {
                isDash = value;
            }
        }

        /// <summary>
        /// Thresholds in ascending order. SetPadDash stops at the first threshold that the drag
        /// does not exceed, so values out of order cut the search short.
        /// </summary>
        [SerializeField, Range(0.0f, 1000.0f)]
        [Tooltip("通常の移動とダッシュとの境界距離です（mm）。\n複数設定することでダッシュに段階をつけることができます。")]
        private float[] dashDistance;
        public void SetDashDistance(int _index, float _value)
        {
            dashDistance[_index] = _value;
        }
        public float GetDashDistance(int _index)
        {
            return dashDistance[_index];
        }
        public float GetDashDistanceArrayLength()
        {
            return dashDistance.Length;
        }

        /// <summary>
        /// Speed multipliers paired by index with dashDistance. Only the shorter of the two arrays'
        /// lengths is used.
        /// </summary>
        [SerializeField, Range(0.0f, 50.0f)]
        [Tooltip("ダッシュの移動速度です。\n通常の移動速度に設定した倍率をかけて計算されます。\n複数設定することでダッシュに段階をつけることができます。")]
        private float[] dashSpeed;
        public void SetDashSpeed(int _index, float _value)
        {
            dashSpeed[_index] = _value;
        }
        public float GetDashSpeed(int _index)
        {
            return dashSpeed[_index];
        }
        public float GetDashSpeedArrayLength()
        {
            return dashSpeed.Length;
        }
        /// <summary>
        /// Set by SetPadDash when a dash threshold is passed. It is cleared again through
        /// InitPadDash when the scene runs the callback that SetPadDash registered.
        /// </summary>
        private bool isRunDash;
        public bool IsRunDash
        {
            get
            {
                return isRunDash;
            }
            set
            {
                isRunDash = value;
            }
        }
        /// <summary>
        /// Multiplier taken from dashSpeed for the highest threshold that was passed. GetPadDash
        /// applies it to the move direction.
        /// </summary>
        public float DashRunSpeed { get; set; }

        [Header("Fixed Settings")]
        [Space]
        [SerializeField]
        [Tooltip("パッドの位置をタッチした位置ではなく、\n指定した位置に固定するかどうかの判定です。")]
        private bool isFixed;
        public bool IsFixed
        {
            get
            {
                return isFixed;
            }
            set
            {
                isFixed = value;
            }
        }

        [SerializeField, Range(-100.0f, 100.0f)]
        [Tooltip("パッドを固定するX座標（mm）を設定します。\nFixedCenterPointX の値を基準にして計算されます。")]
        private float fixedPositionX = -50;
        public float FixedPositionX
        {
            get
            {
                return fixedPositionX;
            }
            set
            {
                fixedPositionX = value;
            }
        }

        [SerializeField, Range(-100.0f, 100.0f)]
        [Tooltip("パッドを固定するY座標（mm）を設定します。\nFixedCenterPointY の値を基準にして計算されます。")]
        private float fixedPositionY = 50;
        public float FixedPositionY
        {
            get
            {
                return fixedPositionY;
            }
            set
            {
                fixedPositionY = value;
            }
        }

        /// <summary>
        /// Fraction of the screen width used as the anchor. For example, 1.0 on a 1920 px screen
        /// anchors at x = 1920, and the converted FixedPositionX is then added to it.
        /// </summary>
        [SerializeField, Range(0.0f, 1.0f)]
        [Tooltip("パッドを固定するX座標の基準点を設定します。\n0.0 を指定すると画面左端、\n1.0 を指定すると画面右端が基準になります。\n設定した基準点から、\nFixedPositionX の値がパッドの位置になります。")]
        private float fixedCenterPointX = 1.0f;
        public float FixedCenterPointX
        {
            get
            {
                return fixedCenterPointX;
            }
            set
            {
                fixedCenterPointX = value;
            }
        }

        [SerializeField, Range(0.0f, 1.0f)]
        [Tooltip("パッドを固定するY座標の基準点を設定します。\n0.0 を指定すると画面下端、\n1.0 を指定すると画面上端が基準になります。\n設定した基準点から、\nFixedPositionY の値がパッドの位置になります。")]
        private float fixedCenterPointY;
        public float FixedCenterPointY
        {
            get
            {
                return fixedCenterPointY;
            }
            set
            {
                fixedCenterPointY = value;
            }
        }

        /// <summary>
        /// This setting only matters when DoEnable is asked to hide the pad: the pad keeps its
        /// colors reset and stays shown. Init also places the pad at its fixed location when this
        /// is on.
        /// </summary>
        [Header("Invisible Settings")]
        [Space]
        [SerializeField]
        /* 固定設定でないと効果なし */
        [Tooltip("パッドが消えなくなる判定です。\nチェックを入れるとパッドが消えなくなります。")]
        private bool isNonInvisible;
        public bool IsNonInvisible
        {
            get
            {
                return isNonInvisible;
            }
            set
            {
                isNonInvisible = value;
            }
        }
    }
    [Space]
    [SerializeField]
    [Tooltip("必須ではなさそうなものを集めた設定オプションです")]
    private PadOptionSettingClass padOption = new PadOptionSettingClass(); //!< その他の設定オプション設定内容。

    public PadOptionSettingClass PadOption
    {
        get
        {
            return padOption;
        }
        private set
        {
            padOption = value;
        }
    }

    #region -- 設定項目 --
    [SerializeField]
    [Tooltip("Padを有効にする判定です。")]
    private bool isEnable = true; //!< Ngui Padを有効にするかどうかの判定。
    public bool IsEnable
    {
        get
        {
            return isEnable;
        }
        private set
        {
            isEnable = value;
        }
    }

    [SerializeField]
    [Tooltip("通常時の色を設定してください。")]
    private Color defaultColor = Color.white; //!< Ngui Padが通常時のカラー。
    public Color DefaultColor
    {
        get
        {
            return defaultColor;
        }
        private set
        {
            defaultColor = value;
        }
    }

    [SerializeField]
    [Tooltip("各画像を選択している時の色を設定してください。")]
    private Color selectColor = Color.red; //!< Ngui Padが選択時のカラー。
    public Color SelectColor
    {
        get
        {
            return selectColor;
        }
        private set
        {
            selectColor = value;
        }
    }

    [SerializeField]
    private float padBaseSize = 25; //!< Ngui PadのSetupPadSizeの基準になる値。

    public float PadBaseSize
    {
        get
        {
            return padBaseSize;
        }
        set
        {
            padBaseSize = value;
        }
    }

    /// <summary>
    /// Target on-screen size. ChangePadSize converts it through Util and divides by the
    /// RectTransform size to get localScale.
    /// </summary>
    [SerializeField, Range(1.0f, 50.0f)]
    [ContextMenuItem("Update", "ChangePadSize")]
    [Tooltip("パッドのサイズ（mm）を設定してください。\nプレイ中に変更した場合は、\n右クリックから Update を選択すると反映されます。")]
    private float padSize = 19.2f; //!< Ngui Padのサイズ。

    public float PadSize
    {
        get
        {
            return padSize;
        }
        set
        {
            padSize = value;
        }
    }

    /// <summary>
    /// Becomes the RectTransform sizeDelta in ChangePadMargin. The scale is then recalculated, so
    /// the final on-screen size stays PadSize no matter what margin is set.
    /// </summary>
    [SerializeField, Range(0.0f, 500.0f)]
    [ContextMenuItem("Update", "ChangePadMargin")]
    [Tooltip("Confirmの画像と各方向の画像の中心点間の距離を設定してください（unit）。\nプレイ中に変更した場合は、\n右クリックから Update を選択すると反映されます。\n最終的に全体の大きさは Set Pad Size の値に調整されます。")]
    private float partsCenterMargin = 150; //!< 各Pad画像間の中心点の距離。

    public float PartsCenterMargin
    {
        get
        {
            return partsCenterMargin;
        }
        set
        {
            partsCenterMargin = value;
        }
    }

    [SerializeField, Range(0.1f, 50.0f)]
    [ContextMenuItem("Update", "SetActionDistanceScreen")]
    [Tooltip("中心点からどれぐらい離れたら移動アクションを実行するかの距離を設定してください（mm）。\nプレイ中に変更した場合は、\n右クリックから Update を選択すると反映されます。")]
    private float moveActionDistance = 0.1f; //!< 移動アクションを実行するまで必要になる中心点からの距離。
    /// <summary>
    /// Drag distance, as converted by Util, that a touch must exceed to count as a move. It stays
    /// -1 until SetActionDistanceScreen runs, and until then any distance of zero or more passes
    /// CheckInitPositionDistance.
    /// </summary>
    private float padActionDistanceScreen = -1.0f;

    public float PadActionDistanceScreen
    {
        get
        {
            return padActionDistanceScreen;
        }
        set
        {
            padActionDistanceScreen = Util.GetDisplayPixelRequiredTargetSize(value);
        }
    }

    /// <summary>
    /// Scales the move threshold by PadBaseSize/PadSize before conversion. With the defaults this
    /// is 0.1 × (25 / 19.2) ≈ 0.13 before the setter converts it.
    /// </summary>
    public void SetActionDistanceScreen()
    {
        PadActionDistanceScreen = MoveActionDistance * (PadBaseSize / PadSize);
    }

    public float MoveActionDistance
    {
        get
        {
            return moveActionDistance;
        }
        set
        {
            moveActionDistance = value;
        }
    }

    /// <summary>
    /// The width and height are used as far edges in screen ratio, not as sizes. GetTouchEnableRect
    /// subtracts the start from them.
    /// </summary>
    [SerializeField]
    [Tooltip("非固定時パッドの有効タッチ範囲です。\nそれぞれ 0.0f ～ 1.0f までで指定してください。\n画面の比率で設定されます。")]
    private Rect touchRectNonFixed = new Rect(0.0f, 0.0f, 1.0f, 1.0f); //!< Padを有効にするタッチ範囲（非固定時）。

    public Rect TouchRectNonFixed
    {
        get
        {
            return touchRectNonFixed;
        }
        set
        {
            touchRectNonFixed = value;
        }
    }

    [SerializeField]
    [Tooltip("固定時パッドの有効タッチ範囲です。\n非固定時とは違い実寸指定です。(mm)")]
    private Rect touchRectFixed = new Rect(0.0f, 0.0f, 50.0f, 50.0f); //!< Padを有効にするタッチ範囲（固定時）。

    public Rect TouchRectFixed
    {
        get
        {
            return touchRectFixed;
        }
        set
        {
            touchRectFixed = value;
        }
    }

    /* タッチが有効のときに画面外にはみ出さないための、
     * 描画理ができるかどうかを判定するための値
     * Ngui Padを置くのに最低限必要なタッチ座標を画面端からどれぐらい離したらいいかを決める値 */
    [SerializeField, Range(0.0f, 100.0f)]
    private float drawRectRange = 50.0f; //!< Padを描画するために必要な画面端との範囲（px）。

    public float DrawRectRange
    {
        get
        {
            return drawRectRange;
        }
        set
        {
            drawRectRange = value;
        }
    }

    /// <summary>
    /// Applied to the alpha of the image colors by SetPadImageAlpha. This is separate from the
    /// CanvasGroup alpha that the fades change.
    /// </summary>
    [SerializeField, Range(0.0f, 1.0f)]
    private float padAlpha = 1.0f;
    public float PadAlpha
    {
        get
        { return padAlpha; }
        set
        {
            padAlpha = value;
        }
    }


    #endregion

    #region -- 定数変数 --
    // Ngui padの各parts名 Transform.Find検索による
    private readonly string[] PadPartsNameString = { "PadCenter", "PadUp", "PadDown", "PadRight", "PadLeft" };

    /* 現在有効な方向を区別する */
    private enum ePadPartsName : int
    {
        /// <summary>
        /// The order of these values must match PadPartsNameString, because GetPadPartsGameObject
        /// indexes that array by the enum value. None and All have no entry, and ChangePadColor
        /// keeps them from reaching that lookup.
        /// </summary>
        Center = 0,
        Up,
        Down,
        Right,
        Left,

        None,   // 何も選択されていない
        All     // 全て対象
    }
    #endregion

    #region -- プロパティ --
    /* TouchId のIndex：タッチしたポイントの総数。(-1初期値) */
    /* タッチしたタイミングで情報を更新 */
    private int PadTouchIndex { get; set; }

    /* pad選択の画像情報更新 */
    private ePadPartsName PadPrevEnableParts { get; set; }

    /* ステータスから座標移動のフラグ */
    private bool IsActionMove { get; set; }

    /* ステータスから座標決定のフラグ */
    private bool IsActionConfirm { get; set; }

    /* selfRect：キャッシュ */
    private RectTransform SelfRect
    {
        get
        {
            if (selfRect == null)
            {
                selfRect = this.gameObject.GetComponent<RectTransform>();
            }

            return this.selfRect; 
        } 
    }
    #endregion

    /// <summary>
    /// Needs a CanvasScaler on the parent object. Its reference resolution is set to the current
    /// screen size. Pad positions computed later are screen pixels and are written straight into
    /// anchoredPosition.
    /// </summary>
    void Awake()
    {
        this.transform.parent.gameObject.GetComponent<CanvasScaler>().referenceResolution = new Vector2(Screen.width, Screen.height);
        SetPadImageAlpha(PadAlpha);
    }

    /// <summary>
    /// Copies the alpha into both the default and the select color. Only tints applied after this
    /// call pick up the new alpha.
    /// </summary>
    public void SetPadImageAlpha(float _alpha)
    {
        PadAlpha = _alpha;
        DefaultColor = new Color(DefaultColor.r, DefaultColor.g, DefaultColor.b, PadAlpha);
        SelectColor = new Color(SelectColor.r, SelectColor.g, SelectColor.b, PadAlpha);
    }

    #region -- function --
    /// <summary>
    /// 表示・非表示期処理
    /// </summary>
    public void DoEnable(bool _isActive, bool _isFade)
    {
        // A pad marked as never invisible ignores hide requests. Only its highlight is cleared,
        // and the GameObject stays active.
        if (PadOption.IsNonInvisible && !_isActive)
        {
            ChangePadColor(false, ePadPartsName.All);
            return;
        }

        // A fade only starts if the options allow it for this direction and its time is above
        // zero. Otherwise the show or hide happens at once.
        bool _isRunFade = false;
        if (_isFade)
        {
            _isRunFade = SetPadeFadeSetting(_isActive);
        }

        if (_isActive)
        {
            gameObject.SetActive(true);
        }
        else
        {
            // While a fade-out runs, the object stays active and only the highlight moves to
            // Center. RunPadFade deactivates the object when the alpha reaches zero.
            if (!_isRunFade)
            {
                gameObject.SetActive(false);
            }
            else
            {
                ChangeImagePrevActionEquals(ePadPartsName.Center);
            }
        }
    }

    /// <summary>
    /// 制御する各Image -> GameObject
    /// </summary>
    GameObject GetPadPartsGameObject( ePadPartsName _e )
    {
        // Finds the child by name under this transform. A missing child makes the .gameObject
        // access fail.
        return this.gameObject.transform.Find(PadPartsNameString[(int)_e]).gameObject;
    }

    /* 各画像間のポイント間の距離を変更 */
    private void ChangePadMargin()
    {
        // The size must be set before ChangePadSize, because the scale is computed as target
        // pixels divided by this sizeDelta.
        SelfRect.sizeDelta = new Vector2(PartsCenterMargin, PartsCenterMargin);

        ChangePadSize();
    }

    private void InitPadActionFlag()
    {
        this.IsActionMove = false;
        this.IsActionConfirm = false;
    }
    /* タッチイベント開始時のInit */
    public void EventSetting()
    {
        // Clears the flags and the tracked touch index. A free-floating pad is hidden without a
        // fade, while a fixed pad stays on screen with its tint reset.
        this.IsActionMove = false;
        this.IsActionConfirm = false;

        this.PadTouchIndex = -1;
        this.PadPrevEnableParts = ePadPartsName.None;

        // 固定時は画面張付きで表示する
        if (!PadOption.IsFixed)
        {
            DoEnable(false, false);
        }
        else
        {
            ChangePadColor(false, ePadPartsName.All);
        }
    }

    /* BaseScene.mapChangeWaiting で使用される内容 */
    public void MapChangeWaitSetting()
    {
        this.IsActionMove = false;
        this.IsActionConfirm = false;

        this.PadTouchIndex = -1;
        this.PadPrevEnableParts = ePadPartsName.None;
    }
    #endregion

    /* Padの大きさを移動アクション判定に合わせて調整する */
    private bool CheckInitPositionDistance()
    {
        // A negative index means no touch is tracked, so there is no move.
        if (PadTouchIndex < 0) return false;

        // Compares the distance from the touch's start point with the converted move threshold.
        // When this is true, Run reads an angle and marks a move.
        return (SingletonMonoBehaviour<TouchManager>.Instance.GetDistanceInit(PadTouchIndex) > PadActionDistanceScreen);
    }

    /* 指定角度からどの方向か返す */
    private ePadPartsName GetAngleDirection(float _angle)
    {
        // Angle 0 means Up and increases toward Right. For example, π/2 gives Right and -π/2 gives
        // Left. Any angle with an absolute value of 3π/4 or more gives Down, including π.
        if (-Mathf.PI * 0.25f <= _angle && _angle < Mathf.PI * 0.25f) return ePadPartsName.Up;
        if (Mathf.PI * 0.25f <= _angle && _angle < Mathf.PI * 0.75f) return ePadPartsName.Right;
        if (-Mathf.PI * 0.75f <= _angle && _angle < -Mathf.PI * 0.25f) return ePadPartsName.Left;
        return ePadPartsName.Down;
    }

    private void ChangePadColor(bool _isActive, ePadPartsName _e)
    {
        // All recurses over the five real parts, and None does nothing. Any other value tints that
        // single part's Image with the select or default color.
        switch (_e)
        {
            case ePadPartsName.All:
                {
                    ChangePadColor(_isActive, ePadPartsName.Center);
                    ChangePadColor(_isActive, ePadPartsName.Up);
                    ChangePadColor(_isActive, ePadPartsName.Down);
                    ChangePadColor(_isActive, ePadPartsName.Right);
                    ChangePadColor(_isActive, ePadPartsName.Left);
                }
                break;

            case ePadPartsName.None:
                break;

            default:
                {
                    if (_isActive)
                    {
                        GetPadPartsGameObject(_e).GetComponent<Image>().color = SelectColor;
                    }
                    else
                    {
                        GetPadPartsGameObject(_e).GetComponent<Image>().color = DefaultColor;
                    }
                }
                break;
        }
    }

    /* 左のスティックがどちら側に向いているのか描画で確認する。 */
    private void ChangeImagePrevActionEquals( ePadPartsName _e )
    {
        // Tinting happens only when the part changes. The new part is tinted first and then the
        // old one is reset. When the old value is None, the reset step does nothing.
        if (PadPrevEnableParts != _e)
        {
            ChangePadColor(true, _e);
            ChangePadColor(false, PadPrevEnableParts);

            PadPrevEnableParts = _e;
        }
    }

    public void InitInputSetting(bool _isFadeOutFlag, bool _isPositionUpdate)
    {
        // When a touch interrupts a running fade-out, this stops the fade and restores full alpha
        // before the show below.
        if (_isFadeOutFlag)
        {
            InitPadFade(true);
        }

        DoEnable(true, true);

        // Starts tracking the touch that TouchManager reports as the current target. The
        // remembered part is reset to None, so the next direction check always tints.
        PadTouchIndex = SingletonMonoBehaviour<TouchManager>.Instance.TouchTargetIndex;
        PadPrevEnableParts = ePadPartsName.None;

        // 座標移動
        SelfRect.anchoredPosition = GetPadLocationFiexd(_isPositionUpdate);

        // 全部基本色で初期化
        ChangePadColor(false, ePadPartsName.All);
    }

    private void InitPadFade( bool _isFadeIn )
    {
        // Stops any running fade. Fade-in snaps to full alpha, and the other case sets a small
        // non-zero alpha.
        padOption.IsRunFade = false;

        if (_isFadeIn)
        {
            SetPadAlpha(1.0f);
        }
        else
        {
            SetPadAlpha(0.0001f);
        }
    }
    private bool SetPadeFadeSetting(bool _isFadeInOut)
    {
        // Returns true only when fading in general, the requested direction, and a time above
        // 1e-06 are all enabled. Only then is IsRunFade set.
        if (!padOption.IsFade) return false;

        float _time;

        if (_isFadeInOut)
        {
            if (!padOption.IsFadeIn) return false;

            _time = padOption.FadeInTime;
        }
        else
        {
            if (!padOption.IsFadeOut) return false;

            _time = padOption.FadeOutTime;
        }

        // 秒数が設定されていなければ　falseで返す
        if (_time <= 1e-06f)
        {
            return false;
        }

        // フェード設定
        padOption.IsRunFade = true;

        float _alpha;
        if (_isFadeInOut)
        {
            // For example, FadeInTime 0.5 gives a rate of +2 per second. A fixed pad still starts
            // at alpha 1, so RunPadFade clamps it and ends the fade on the next step, while a
            // floating pad rises from 0.
            padOption.FadeRunValue = 1.0f / _time;

            if (padOption.IsFixed)
            {
                _alpha = 1.0f;
            }
            else
            {
                _alpha = 0.0f;
            }
        }
        else
        {
            // Fade-out always starts from full alpha. For example, FadeOutTime 0.25 gives -4 per
            // second.
            padOption.FadeRunValue = -1.0f / _time;
            _alpha = 1.0f;
        }

        SetPadAlpha(_alpha);

        return true;
    }

    private void InitPadDash()
    {
        padOption.IsRunDash = false;
    }
    private void SetPadDash(BaseScene _m)
    {
        if (!padOption.IsDash) return;

        // Uses the shorter of the two array lengths. These getters return float, so Mathf.Min
        // works on floats and the result is cast back to int.
        int c = (int)Mathf.Min(padOption.GetDashDistanceArrayLength(), padOption.GetDashSpeedArrayLength());
        if (c <= 0) return;

        float d = SingletonMonoBehaviour<TouchManager>.Instance.GetDistanceInit(PadTouchIndex);

        // Finds the last threshold in a run of thresholds that the drag exceeds. For example, with
        // converted thresholds of 60 px and 120 px and a drag of 100 px, the target is 0. With a
        // drag of 130 px the target is 1.
        int target = -1;
        for (int i = 0; i < c; i++)
        {
            if (d > Util.GetDisplayPixelRequiredTargetSize(padOption.GetDashDistance(i)))
            {
                target = i;
            }
            else
            {
                break;
            }
        }

        // A drag below the first threshold leaves IsRunDash unchanged.
        if (target == -1) return;

        // 有効
        padOption.IsRunDash = true;
        padOption.DashRunSpeed = padOption.GetDashSpeed(target);

        // Registers InitPadDash on the scene, so the dash state is cleared through the scene's
        // after-update callback.
        _m.UpdateAfterCallBack = InitPadDash;
    }
    private bool GetPadDash( ref Vector2 _vec )
    {
        if (!padOption.IsRunDash)
        {
            return false;
        }

        // Scales the unit direction in place. For example, Vector2.right with a speed of 1.5
        // becomes (1.5, 0).
        _vec = _vec * padOption.DashRunSpeed;

        return true;
    }

    /* タッチイベント開始地点の座標を設定する */
    private Vector2 GetPadLocationFiexd(bool _isPositionUpdate)
    {
        // Without fixing, the pad centers on the touch's start position. That position is clamped
        // so that half the scaled pad plus DrawRectRange stays on screen.
        if (!PadOption.IsFixed)
        {
            Vector2 v = SingletonMonoBehaviour<TouchManager>.Instance.GetPositonInit(PadTouchIndex);

            // 画面端のはみ出し判定
            bool isFlag = false;
            // For example, with DrawRectRange 50, sizeDelta.y 150 and scale 0.8, the lowest
            // allowed y is 50 + 60 = 110. A touch at y = 40 is moved up to 110.
            RectTransform selfRect = this.gameObject.GetComponent<RectTransform>();

            // Y座標
            if (v.y < DrawRectRange + selfRect.sizeDelta.y * selfRect.localScale.y * 0.5f)
            {
                v.y = DrawRectRange + selfRect.sizeDelta.y * selfRect.localScale.y * 0.5f;
                isFlag = true;
            }
            else if (v.y > Screen.height - DrawRectRange - selfRect.sizeDelta.y * selfRect.localScale.y * 0.5f)
            {
                v.y = Screen.height - DrawRectRange - selfRect.sizeDelta.y * selfRect.localScale.y * 0.5f;
                isFlag = true;
            }

            // X座標
            if (v.x < DrawRectRange + selfRect.sizeDelta.x * selfRect.localScale.x * 0.5f)
            {
                v.x = DrawRectRange + selfRect.sizeDelta.x * selfRect.localScale.x * 0.5f;
                isFlag = true;
            }
            else if (v.x > Screen.width - DrawRectRange - selfRect.sizeDelta.x * selfRect.localScale.x * 0.5f)
            {
                v.x = Screen.width - DrawRectRange - selfRect.sizeDelta.x * selfRect.localScale.x * 0.5f;
                isFlag = true;
            }

            if (isFlag)
            {
                // The clamped point is written back to TouchManager, so later distance and angle
                // checks are measured from where the pad is actually drawn.
                SingletonMonoBehaviour<TouchManager>.Instance.SetPositionInitException(PadTouchIndex, v);
            }

            return v;
        }
        else
        {
            // Anchors at a fraction of the screen size, then adds offsets converted separately for
            // X and Y through Util.
            float x = PadOption.FixedCenterPointX * Screen.width;
            float y = PadOption.FixedCenterPointY * Screen.height;
            float fx = Util.GetDisplayPixelRequiredTargetSizeX(PadOption.FixedPositionX);
            float fy = Util.GetDisplayPixelRequiredTargetSizeY(PadOption.FixedPositionY);

            Vector2 pos = new Vector2(x + fx, y + fy);

            if (CheckCorrect())
            {
                pos += new Vector2(210, 87);
            }

            // 座標変更考慮 Scene開始済みで位置を変更する処理
            if (_isPositionUpdate)
            {
                // When a position update is requested with no tracked touch, index 0 is used, so
                // the fixed location is stored as touch 0's start position.
                if(PadTouchIndex < 0)
                {
                    PadTouchIndex = 0;
                }
                SingletonMonoBehaviour<TouchManager>.Instance.SetPositionInitException(PadTouchIndex, pos);
            }

            return pos;
        }
    }

    private bool CheckCorrect()
    {
        /* 1080対策 */
        return false;
    }

    #region -- 呼び出し元特定関数 Start時・フェイズ進行時 --
    /// <summary>
    /// Start時に通常呼び出し
    /// </summary>
    public void Init()
    {
        // 初期化項目
        this.PadTouchIndex = -1;
        this.PadPrevEnableParts = ePadPartsName.None;

        // Calculates the move threshold here as well. ChangePadMargin below calculates it again
        // after the scale changes.
        SetActionDistanceScreen();

        // 表示・非表示設定
        DoEnable(false, false);

        // 全部基本色で初期化
        ChangePadColor(false, ePadPartsName.All);

        // Applies the margin and then the size, so the scale matches PadSize before the pad is
        // placed.
        ChangePadMargin();

        // A never-invisible pad is placed at its fixed location right away, without waiting for a
        // touch.
        if (PadOption.IsNonInvisible)
        {
            SelfRect.anchoredPosition = GetPadLocationFiexd(false);
        }
    }
    #endregion

    /// <summary>
    /// に問答無用で表示非表示
    /// </summary>
    public void SetActive(bool _isActive)
    {
        gameObject.SetActive(_isActive);
    }
    /// <summary>
    /// PadController　自信の GameObject のActive取得
    /// </summary>
    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// 仮想スティック側コントロール開始処理
    /// </summary>
    public void Run(BaseScene _m)
    {
        // This value is never changed. Below, isCancel therefore becomes the inverse of
        // holdEnable.
        bool expFlag = true;
        if (!IsEnable) return; // Ngui機能無効判定

        TouchManager tm = SingletonMonoBehaviour<TouchManager>.Instance;
        bool isScene = false;

        //-- Padタッチ開始処理
        bool bgnEnable = false;
        // A new touch may begin the pad when the object is inactive, or when it is active but
        // fading out. In the fading case, fadeFlag makes InitInputSetting stop the fade first.
        bool fadeFlag = false;

        /* Pad表示起動処理 */
        if (!gameObject.activeSelf) // Nguiが無効
        {
            bgnEnable = true;
            fadeFlag = false;
        }
        else
        {
            // A negative rate means a fade-out is running. A fade-in in progress blocks a new
            // begin.
            if (PadOption.IsRunFade)
            {
                if (padOption.FadeRunValue < 0.0f)
                {
                    bgnEnable = true;
                    fadeFlag = true;
                }
            }
        }

        if (bgnEnable)
        {
            // The begin check uses any touch in the allowed region, minus the excluded corner.
            // InitInputSetting then captures that touch's index.
            if (IsCheckPadTouch(TouchManager.eTouchState.Began))
            {
                // 初回タッチ時。   // 座標を固定する為に処理追加
                InitInputSetting(fadeFlag, true);
            }
        }
        //--

        if (gameObject.activeSelf)
        {
            // -- Padタッチ成功 処理 --
            bool holdEnable = false;
            bool checkIsInitpad = false;    // 通実行中Padの変更
            // Hold is checked against the tracked touch when there is one. Otherwise any held
            // touch in the region is accepted, and it is adopted through InitInputSetting.
            if (PadTouchIndex >= 0)
            {
                holdEnable = IsCheckPadTouch(TouchManager.eTouchState.Hold, PadTouchIndex);
            }
            else
            {
                holdEnable = IsCheckPadTouch(TouchManager.eTouchState.Hold);
                checkIsInitpad = true;
            }

            if (holdEnable)
            {
                if (checkIsInitpad)
                {
                    InitInputSetting(false, true);
                }

                ePadPartsName direction;
                // A drag past the threshold selects a direction from the start angle, raises
                // IsActionMove, and may start a dash. A shorter drag keeps Center highlighted.
                if (CheckInitPositionDistance())
                {
                    direction = GetAngleDirection(tm.GetAngleStart(PadTouchIndex));
                    IsActionMove = true;
                    isScene = true;

                    /* Padダッシュ処理 */
                    SetPadDash(_m);
                }
                else
                {
                    direction = ePadPartsName.Center;
                }
                ChangeImagePrevActionEquals(direction);
            }
            //--

            // -- Padタッチ終了処理 --
            bool endEnable = false;
            // The end check uses the full enable rectangle only, without the corner exclusion that
            // IsCheckPadTouch applies.
            if (PadTouchIndex >= 0)
            {
                endEnable = tm.GetTouch(TouchManager.eTouchState.Ended, GetTouchEnableRect(), PadTouchIndex);
            }
            else
            {
                endEnable = tm.GetTouch(TouchManager.eTouchState.Ended, GetTouchEnableRect());
            }

            bool isCancel = false;
            // For a fixed pad with no ended touch, losing the hold counts as a cancel. Because
            // expFlag is true, isCancel equals !holdEnable.
            if (!endEnable && PadOption.IsFixed)
            {
                /* pad CancelTouchがされている場合は通す */
                isCancel = holdEnable ^ expFlag;
            }

            // A fixed pad releases on an end or on a lost hold. A floating pad releases on an end,
            // or when a tracked touch is no longer held.
            if (endEnable || (!holdEnable && PadTouchIndex != -1 && !PadOption.IsFixed) || isCancel ) // UnHoldじゃ無い時対策
            {
                // Padタッチ解除 非活性
                if (PadOption.IsFixed)
                {
                    // A fixed pad always hides on release, with the fade settings applied. A
                    // floating pad hides here only on a real end, and otherwise it is left to
                    // NonFixedPadHide below.
                    DoEnable(false, true);
                }
                else
                {
                    if (endEnable)
                    {
                        DoEnable(false, true);
                    }
                }

                // Confirm is raised only when the touch ends inside the move threshold, such as a
                // tap. The distance check must run before the index is reset to -1.
                if (endEnable) // Ngui押されたフラグ
                {
                    if (!CheckInitPositionDistance())
                    {
                        IsActionConfirm = true;
                    }

                    isScene = true;
                }

                PadTouchIndex = -1;
            }
            //--

            // 非固定であるかつ タッチされていない？時 最終処理 (フェードアウト)
            NonFixedPadHide();
        }

        // Runs every frame while IsEnable is set, even if the object was deactivated earlier in
        // this call.
        RunPadFade();

        if (isScene)
        {
            // Any move or end this frame registers InitPadActionFlag, so the move and confirm
            // flags are cleared through the scene's after-update callback.
            _m.UpdateAfterCallBack = this.InitPadActionFlag;
        }
    }

    //-- それゆけシーン側 にてパッドでの移動があるかどうか
    public bool GetActionMoveFlag(ref Vector2 _dir, bool _dashCancelFlag)
    {
        if (!IsActionMove) return false;

        // The direction comes from the last highlighted part. A Center or None highlight returns
        // false even while IsActionMove is set.
        switch (PadPrevEnableParts)
        {
            case ePadPartsName.Up: _dir = Vector2.up; break;
            case ePadPartsName.Down: _dir = Vector2.down; break;
            case ePadPartsName.Right: _dir = Vector2.right; break;
            case ePadPartsName.Left: _dir = Vector2.left; break;
            default: return false;
        }

        // When the caller does not cancel the dash, the unit vector is multiplied by DashRunSpeed
        // while a dash is active.
        if (!_dashCancelFlag)
        {
            /* Padダッシュ処理 */
            GetPadDash(ref _dir);
        }

        return true;
    }
    //--

    public bool GetActionConfirmFlag()
    {
        return IsActionConfirm;
    }

    /* 再描画 */
    public void ChangePadSize()
    {
        // Scale is the target pixel size divided by the current sizeDelta. For example, a
        // converted size of 120 px on a 150-unit rect gives a scale of 0.8 on each axis.
        float rc_size = Util.GetDisplayPixelRequiredTargetSize(PadSize);
        float rc_i = (rc_size / SelfRect.sizeDelta.x);
        float rc_j = (rc_size / SelfRect.sizeDelta.y);

        transform.localScale = new Vector2(rc_i, rc_j);

        SetActionDistanceScreen();
    }

    public int GetPadEventAction()
    {
        // Confirm takes priority. After that the code depends only on the highlighted part, so
        // Center or None returns -1 even when IsActionMove is false.
        if (IsActionConfirm)
        {
            return 61;
        }
        else
        {
            switch (PadPrevEnableParts)
            {
                case ePadPartsName.Up: return 62;
                case ePadPartsName.Down: return 63;
                case ePadPartsName.Right: return 64;
                case ePadPartsName.Left: return 65;
            }
        }

        return -1;
    }

    /// <summary>
    /// 非固定のパッド チェック利かずフェードアウトかけて非表示にできる
    /// </summary>
    public void NonFixedPadHide( bool _isCheckTouch = true, bool _isFade = false )
    {
        // Only a floating, visible pad that is not fading can be hidden here. Fixed pads are
        // ignored.
        if (PadOption.IsFixed) return;

        // フェード中
        if (PadOption.IsRunFade) return;

        // Activeになっていない
        if (!(gameObject.activeInHierarchy)) return;

        if ( _isCheckTouch)
        {
            // タッチ中
            TouchManager tm = SingletonMonoBehaviour<TouchManager>.Instance;
            // Any hold or began touch anywhere keeps the pad shown when the touch check is on.
            if (tm.GetTouch(TouchManager.eTouchState.Hold) || tm.GetTouch(TouchManager.eTouchState.Began))
            {
                return;
            }
        }

        DoEnable(false, _isFade);
    }

    #region 通常画面 Padフェード処理 下記で初期化
    public void SetPadAlpha( float _alpha )
    {
        // Changes the alpha of the shared CanvasGroup, so everything under that group fades
        // together.
        PadGroup.alpha = _alpha;
    }

    private void RunPadFade()
    {
        if (!PadOption.IsRunFade) return;

        // The per-second rate times the frame time. For example, -2 × 0.016 lowers the alpha by
        // 0.032 each frame, so it reaches 0 after about 32 frames.
        float _value = padOption.FadeRunValue * Time.deltaTime;
        if (_value > 0.0f)
        {
            PadGroup.alpha += _value;

            if (PadGroup.alpha >= 1.0f)
            {
                PadGroup.alpha = 1.0f;
                padOption.IsRunFade = false;
            }
        }
        else
        {
            PadGroup.alpha += _value;

            if (PadGroup.alpha <= 0.0f)
            {
                PadGroup.alpha = 0.0f;
                padOption.IsRunFade = false;

                // Deactivates the pad once it is fully faded, then sets the small preset alpha
                // through InitPadFade.
                DoEnable(false, false);
                InitPadFade(false);
            }
        }
    }
    #endregion

    #region -- 有効範囲を処理を逐一リストにして管理 ERROR:UnityEngine.Screen.width accessed from main thread とでたので
    /// <summary>
    /// Each region is computed from Screen once, on first use, and then cached. Later screen size
    /// changes do not update these rectangles.
    /// </summary>
    private bool IsGetTouchEnableRect;
    private Rect touchEnableRect = new Rect();
    private bool IsGetTouchEnableRectFix;
    private Rect touchEnableRectFix = new Rect();
    private Rect GetTouchEnableRect()
    {
        if (!PadOption.IsFixed)
        {
            if (IsGetTouchEnableRect)
            {
                return touchEnableRect;
            }

            IsGetTouchEnableRect = true;

            touchEnableRect.x = Screen.width * touchRectNonFixed.x;
            touchEnableRect.y = Screen.height * touchRectNonFixed.y;
            // Width is the far edge minus the start. For example, ratios (0.5, 0, 1, 1) on a 1920
            // px width give x = 960 and width = 960.
            touchEnableRect.width = Screen.width * touchRectNonFixed.width - touchEnableRect.x;
            touchEnableRect.height = Screen.height * touchRectNonFixed.height - touchEnableRect.y;

            return touchEnableRect;
        }

        if (IsGetTouchEnableRectFix)
        {
            return touchEnableRectFix;
        }

        IsGetTouchEnableRectFix = true;

        touchEnableRectFix.x = 0;
        touchEnableRectFix.y = 0;
        // The fixed pad's region is the lower-left 70 % of the width and 80 % of the height,
        // starting at the origin.
        touchEnableRectFix.width = Screen.width * 0.7f;
        touchEnableRectFix.height = Screen.height * 0.8f;

        return touchEnableRectFix;
    }

    private bool IsGetTouchEnableRectLeftTop;
    private Rect touchEnableRectLeftTop = new Rect();
    private Rect GetTouchEnableRectLeftTop()
    {
        if (IsGetTouchEnableRectLeftTop)
        {
            return touchEnableRectLeftTop;
        }

        IsGetTouchEnableRectLeftTop = true;

        // Covers the left 15 % of the width across the upper half of the screen.
        touchEnableRectLeftTop.x = 0;
        touchEnableRectLeftTop.y = Screen.height * 0.5f;
        touchEnableRectLeftTop.width = Screen.width * 0.15f - touchEnableRectLeftTop.x;
        touchEnableRectLeftTop.height = Screen.height * 1.0f - touchEnableRectLeftTop.y;

        return touchEnableRectLeftTop;
    }

    private bool IsGetTouchEnableRectRightBottomp;
    private Rect touchEnableRectRightBottom = new Rect();
    private Rect GetTouchEnableRectRightBottom()
    {
        if (IsGetTouchEnableRectRightBottomp)
        {
            return touchEnableRectRightBottom;
        }

        IsGetTouchEnableRectRightBottomp = true;

        // Covers the right 15 % of the width across the bottom 15 % of the height.
        touchEnableRectRightBottom.x = Screen.width * 0.85f;
        touchEnableRectRightBottom.y = 0.0f;
        touchEnableRectRightBottom.width = Screen.width * 1.0f - touchEnableRectRightBottom.x;
        touchEnableRectRightBottom.height = Screen.height * 0.15f - touchEnableRectRightBottom.y;

        return touchEnableRectRightBottom;
    }
    #endregion

    /* Activeになっている時のみリストから判定がとれる */
    bool IsCheckPadTouch( TouchManager.eTouchState _e, int _index = -1)
    {
        TouchManager tm = SingletonMonoBehaviour<TouchManager>.Instance;

        // A touch counts only if it lies inside the enable rectangle. A fixed pad also rejects
        // touches in the upper-left strip, and a floating pad rejects touches in the lower-right
        // corner. An index of -1 checks any touch, and any other value checks that specific touch.
        if (PadOption.IsFixed)
        {
            if (_index == -1)
            {
                // 有効領域でない場合終了
                if (!tm.GetTouch(_e, GetTouchEnableRect())) return false;
                // 有効領域ではありません（タッチに対して）
                if (tm.GetTouch(_e, GetTouchEnableRectLeftTop())) return false;
            }
            else
            {
                // 有効領域でない場合終了
                if (!tm.GetTouch(_e, GetTouchEnableRect(), _index)) return false;
                // 有効領域ではありません（タッチに対して）
                if (tm.GetTouch(_e, GetTouchEnableRectLeftTop(), _index)) return false;
            }
        }
        else
        {
            if (_index == -1)
            {
                if (!tm.GetTouch(_e, GetTouchEnableRect())) return false;
                // 有効領域じゃない
                if (tm.GetTouch(_e, GetTouchEnableRectRightBottom())) return false;
            }
            else
            {
                if (!tm.GetTouch(_e, GetTouchEnableRect(), _index)) return false;
                // 有効領域じゃない
                if (tm.GetTouch(_e, GetTouchEnableRectRightBottom(), _index)) return false;
            }
        }

        return true;
    }
}
