/*
 * Drives a non-player character that either follows the player as a party member or acts on its
 * own. While IsFrontTraking is set, movement goes to a FrontCharacterTraking helper keyed by
 * PartyNumber, and AddParty and DelParty switch this mode. Otherwise UpdateDirectionNpc runs the
 * chosen action. None holds still. TimeMove runs a three-stage timer, kept in isEx and exFloat,
 * that waits, waits again, then picks a random step. ActionOptionClass supplies the timer bounds
 * when IsActionOption is on; otherwise built-in defaults apply.
 */
using UnityEngine;

/// <summary>
/// 主人公呼ばれキャラ
/// </summary>
public class NonPlayerGeneric : NonPlayerController
{
    #region Enum

    /// <summary>
    /// NPC行動の処理列挙型
    /// </summary>
    public enum eNonPlayerActionKind
    {
        /// <summary>
        /// 何もしない
        /// </summary>
        None,
        /// <summary>
        /// ランダムで移動する
        /// </summary>
        TimeMove,
    };

    #endregion

    #region SerializeField

    [SerializeField]
    [Range(0, 10)]
    [Tooltip("隊列の番号を設定してください。\n番号が若い順に整列されます。")]
    /// <summary>
    /// 主人公呼ばれキャラの隊列番号
    /// </summary>
    private int partyNumber = 0;

    [Header("ActionSettings")]
    [Space]
    [SerializeField]
    [Tooltip("NPCの行動を設定してください。\n行動の内容はデフォルトの設定になります。\nNone：行動を行いません。\nTimeMove：１秒停止した後、０～４秒以内にいずれかの方向へ１歩移動します。")]
    /// <summary>
    /// 行動の選択
    /// </summary>
    private eNonPlayerActionKind actionKind = eNonPlayerActionKind.None;

    [Header("ActionOptions")]
    [Space]
    [SerializeField]
    [Tooltip("行動設定の時間指定をゲーム内時間ではなく、\n現実の時間で判定するかどうかの設定です。")]
    /// <summary>
    /// 時間判定をゲーム時間ではなく、現実の時間で行うかどうか
    /// </summary>
    private bool isActionRealTime = false;
    [SerializeField]
    [Tooltip("ActionOption を使用するかどうかの判定です。\nチェックを入れた場合は、\nActioOption を設定してください。\nチェックをはずした場合は、\nデフォルトの設定で処理を行います")]
    /// <summary>
    /// 行動でActioOptiを使用するかどうかのフラグ
    /// </summary>
    private bool isActionOption = false;
    /// <summary>
    /// 主人公のパーティーにいるかどうか
    /// </summary>
    public bool IsFrontTraking = false;
    [SerializeField]
    [Tooltip("行動の詳細設定です。\n使用する場合は IsActionOption にチェックを入れてください。\n行動ごとに項目の内容が変わるので、\n詳細は別でまとめます。")]
    /// <summary>
    /// 行動オプションのクラス
    /// </summary>
    private ActionOptionClass actionOption = new ActionOptionClass();

    #endregion

    /// <summary>
    /// Exによる処理判定
    /// </summary>
    private bool[] isEx = new bool[3];
    /// <summary>
    /// Exで使用する各値
    /// </summary>
    private float[] exFloat = new float[4];

    /// <summary>
    /// Each character keeps its own follow helper instance, which holds the per-character follow
    /// state.
    /// </summary>
    private FrontCharacterTraking FrontTraking = new FrontCharacterTraking();

    #region GetterSetter

    /// <summary>
    /// 主人公呼ばれキャラの隊列番号
    /// </summary>
    public int PartyNumber
    {
        get { return partyNumber; }
        set { partyNumber = value; }
    }

    /// <summary>
    /// 行動処理の時間設定をゲーム内時間ではなく、現実の時間で行うかどうか
    /// </summary>
    public bool IsActionRealTime
    {
        get { return isActionRealTime; }
        set { isActionRealTime = value; }
    }

    /// <summary>
    /// 行動設定の選択
    /// </summary>
    public eNonPlayerActionKind ActionKind
    {
        get { return actionKind; }
        // Changing ActionKind clears the timer through InitEx, so a half-run TimeMove cycle does
        // not carry over into the new action.
        set { actionKind = value; InitEx(); }
    }

    /// <summary>
    /// 行動の処理で追設定を使用するかどうかのフラグ
    /// </summary>
    public bool IsActionOption
    {
        get { return isActionOption; }
        set { isActionOption = value; }
    }

    /// <summary>
    /// 行動の追加設定
    /// </summary>
    public ActionOptionClass ActionOption
    {
        get { return actionOption; }
        set { actionOption = value; }
    }

    #endregion

    #region Method

    protected override void Awake()
    {
        base.Awake();

        InitEx();
    }

    /// <summary>
    /// Exで使用する値の初期化
    /// </summary>
    private void InitEx()
    {
        for (int i = 0; i < isEx.Length; ++i)
        {
            isEx[i] = false;
        }

        for (int i = 0; i < exFloat.Length; ++i)
        {
            exFloat[i] = 0;
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 主人公呼ばれキャラの隊列番号を返します
    /// </summary>
    public override int GetPartyNumber()
    {
        return PartyNumber;
    }

    /// <summary>
    /// 経過時間を取得する) ゲーム内時間か現実時間か
    /// </summary>
    private float GetNowTime()
    {
        // Time.time follows Time.timeScale, while realtimeSinceStartup ignores it. This flag picks
        // which clock every TimeMove wait is measured against.
        if (!IsActionRealTime)
        {
            return Time.time;
        }

        return Time.realtimeSinceStartup;
    }

    /// <summary>
    /// ランダムの方向を取得する
    /// </summary>
    private Vector3 GetRandomMoveDirection()
    {
        // Unity's integer Random.Range excludes the upper bound, so index is 0 to 3: 0 up (+y), 1
        // down (-y), 2 right (+x), 3 left (-x).
        int index = Random.Range(0, 4);

        switch (index)
        {
            case 0: return new Vector3(0, 1, 0);
            case 1: return new Vector3(0, -1, 0);
            case 2: return new Vector3(1, 0, 0);
            default: return new Vector3(-1, 0, 0);
        }
    }

    /// <summary>
    /// 主人公が向かっているかどうか
    /// </summary>
    public override bool IsNowFrontTraking()
    {
        return IsFrontTraking;
    }

    /// <summary>
    /// 次に移動する方向の設定処理
    /// </summary>
    protected override void UpdateNextDirectionSubPlayer(Vector3 _pos)
    {
        // Hands the position and this character's slot to its own helper, which decides the next
        // direction.
        this.FrontTraking.CheckNextDirection(this, _pos, this.PartyNumber);
    }

    public override void AddParty(int _number)
    {
        // Joining switches UpdateDirectionNpc from its own action to following, in slot _number.
        this.IsFrontTraking = true;
        this.PartyNumber = _number;
    }

    public override void DelParty()
    {
        this.IsFrontTraking = false;
        // -1 marks that the character holds no slot after leaving the party.
        this.PartyNumber = -1;
    }

    public override void ChangePartyNumber(int _number)
    {
        this.PartyNumber = _number;
    }

    public override void SetTrakingTargetFront(bool _isActive)
    {
        this.FrontTraking.IsTargetFront = _isActive;
    }

    /// <summary>
    /// 移動処理
    /// </summary>
    public override void UpdateDirectionNpc()
    {
        // Following takes over completely: the early return skips the action switch and also the
        // UpdateDirectionAnimation call at the end.
        if (IsFrontTraking)
        {
            this.FrontTraking.UpdateFrontTraking(this, this.PartyNumber, false);
            return;
        }
        else
        {
            // Actions are decided only while not already moving. During a move, the else branch
            // clears the queued next direction instead.
            if (!IsNowMove)
            {
                switch (ActionKind)
                {
                    case eNonPlayerActionKind.None:
                        // When IsWaitHolding is true, MoveDirection is left as it is rather than
                        // zeroed.
                        if (!IsWaitHolding)
                        {
                            MoveDirection = Vector3.zero;
                        }
                        break;

                    case eNonPlayerActionKind.TimeMove:
                        // Bounds come from ActionOption only when IsActionOption is set. The
                        // defaults are a first wait of exactly 1, a second wait drawn from 0 to 4,
                        // and a step length of exactly 1. ExValue_4 and ExValue_5 are truncated to
                        // int.
                        float exValue_0 = IsActionOption ? ActionOption.ExValue_0 : 1;
                        float exValue_1 = IsActionOption ? ActionOption.ExValue_1 : 1;
                        float exValue_2 = IsActionOption ? ActionOption.ExValue_2 : 0;
                        float exValue_3 = IsActionOption ? ActionOption.ExValue_3 : 4;
                        int exValue_4 = IsActionOption ? (int)ActionOption.ExValue_4 : 1;
                        int exValue_5 = IsActionOption ? (int)ActionOption.ExValue_5 : 1;
                        // Stage 1: all flags clear starts a new cycle. The first wait is fixed
                        // when both bounds match, otherwise drawn between them, and the start time
                        // is stored.
                        if (!isEx[0] && !isEx[1] && !isEx[2])
                        {
                            isEx[0] = true;
                            if (exValue_0 == exValue_1)
                            {
                                exFloat[0] = exValue_0;
                            }
                            else
                            {
                                exFloat[0] = Random.Range(exValue_0, exValue_1);
                            }

                            exFloat[1] = GetNowTime();
                        }
                        // All three stage checks run in the same call, so zero-length waits let a
                        // cycle reach the move in a single update. For example, bounds 0,0 then
                        // 0,0 pick a step immediately.
                        if (isEx[0] && !isEx[1] && !isEx[2] && GetNowTime() - exFloat[1] >= exFloat[0])
                        {
                            isEx[1] = true;
                            if (exValue_2 == exValue_3)
                            {
                                exFloat[2] = exValue_2;
                            }
                            else
                            {
                                exFloat[2] = Random.Range(exValue_2, exValue_3);
                            }

                            exFloat[3] = GetNowTime();
                        }
                        // Stage 3: once the second wait has passed, the step length and direction
                        // are chosen, then every flag is cleared so the next update begins a new
                        // cycle.
                        if (isEx[0] && isEx[1] && !isEx[2] && GetNowTime() - exFloat[3] >= exFloat[2])
                        {
                            isEx[2] = true;
                            if (exValue_4 == exValue_5)
                            {
                                MoveLength = exValue_4;
                            }
                            else
                            {
                                // The integer Random.Range excludes exValue_5, so bounds 1 and 3
                                // give a length of 1 or 2.
                                MoveLength = Random.Range(exValue_4, exValue_5);
                            }

                            MoveDirection = GetRandomMoveDirection();

                            isEx[0] = false;
                            isEx[1] = false;
                            isEx[2] = false;
                        }
                        break;
                }
            }
            else
            {
                NextMoveDirection = Vector3.zero;
            }
        }

        UpdateDirectionAnimation();
    }

    /// <summary>
    /// Only party members move through this path. The helper's result is passed back, and a
    /// non-member always returns false.
    /// </summary>
    public override bool UpdateDirectionNpc(bool _isCall)
    {
        if (IsFrontTraking)
        {
            return this.FrontTraking.UpdateFrontTraking(this, this.PartyNumber, _isCall);
        }
        else
        {
            return false;
        }
    }

    #endregion

    #region Class

    /// <summary>
    /// Six inspector-set values read only by TimeMove: 0 and 1 bound the first wait, 2 and 3 bound
    /// the second wait, and 4 and 5 bound the step length after casting to int.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// NPC行動のオプション設定クラス
    /// </summary>
    public class ActionOptionClass
    {
        [SerializeField]
        private float exValue_0;

        [SerializeField]
        private float exValue_1;

        [SerializeField]
        private float exValue_2;

        [SerializeField]
        private float exValue_3;

        [SerializeField]
        private float exValue_4;

        [SerializeField]
        private float exValue_5;

        #region GetterSetter

        public float ExValue_0
        {
            get { return exValue_0; }
            set { exValue_0 = value; }
        }

        public float ExValue_1
        {
            get { return exValue_1; }
            set { exValue_1 = value; }
        }

        public float ExValue_2
        {
            get { return exValue_2; }
            set { exValue_2 = value; }
        }

        public float ExValue_3
        {
            get { return exValue_3; }
            set { exValue_3 = value; }
        }

        public float ExValue_4
        {
            get { return exValue_4; }
            set { exValue_4 = value; }
        }

        public float ExValue_5
        {
            get { return exValue_5; }
            set { exValue_5 = value; }
        }

        #endregion
    }

    #endregion
}
