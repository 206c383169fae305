/*
 * Builds and animates pop-up battle numbers out of per-digit image objects. CreateNumber splits a
 * value into digit indices with DivisionNumber, claims a free slot in ViewList or instantiates a
 * new one, places one BattleNumberRoot per digit, and records each root's PlayMotion,
 * PlayMotionSet and start delay. The slot then stays waiting until PlayWaitingAllAnimation starts
 * every waiting slot together. After that, Update drives PlayMotion on each root of every visible,
 * non-waiting slot each frame. The last digit's end callback, EndProc, frees the slot for reuse.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// 戦闘中のダメージ表示を作成用クラス
/// </summary>
public class BattleNumberCreator : MonoBehaviour
{
    /// <summary>
    /// One reusable display slot: a container object, its digit roots, and three parallel lists
    /// holding one entry per digit of the current number. CreateNumber clears all three together
    /// before refilling them, so index j in each list refers to the same root.
    /// </summary>
    [Serializable]
    public class BattleNumberViewClass
    {
        [SerializeField]
        private GameObject viewObject;
        /// <summary>
        /// True from CreateNumber until EndProc; only slots with this false are picked for reuse.
        /// </summary>
        [SerializeField]
        private bool isView;
        /// <summary>
        /// Set by CreateNumber and cleared by PlayWaitingAllAnimation; Update skips the slot while
        /// it is set.
        /// </summary>
        [SerializeField]
        private bool isWaiting;

        [SerializeField]
        public int MotioCtrlIndex;

        /// <summary>
        /// Digit roots created under ViewObject. They are kept across reuse and the list only grows
        /// when a longer number needs more roots, so entries past the current digit count are left
        /// untouched and get no actions.
        /// </summary>
        public List<RectTransform> RootList = new List<RectTransform>();

        public List<Action> PlayActionList = new List<Action>();

        public List<Action> PlaySetActionList = new List<Action>();

        public List<float> DelayTimeList = new List<float>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_obj"></param>
        public BattleNumberViewClass(GameObject _obj, bool _isView = false, bool _isWait = false)
        {
            ViewObject = _obj;
            IsView = _isView;
            IsWaiting = _isWait;
        }

        /// <summary>
        /// 管理オブジェクト
        /// </summary>
        public GameObject ViewObject
        {
            get { return viewObject; }
            set { viewObject = value; }
        }

        /// <summary>
        /// 表示中か？
        /// </summary>
        public bool IsView
        {
            get { return isView; }
            set { isView = value; }
        }

        /// <summary>
        /// 並列再生待ち中か？
        /// </summary>
        public bool IsWaiting
        {
            get { return isWaiting; }
            set { isWaiting = value; }
        }
    }

    /// <summary>
    /// 数字パレット
    /// </summary>
    [SerializeField]
    private GameObject numberView;
    [SerializeField]
    private GameObject numberRoot;

    /// <summary>
    /// Indexed by the motion index from GetMotionIndex; the chosen entry's MarginX sets the spacing
    /// between digits.
    /// </summary>
    [SerializeField]
    private BattleNumberMotionCtrl[] MotionCtrl;

    /// <summary>
    /// 表示用オブジェクト
    /// </summary>
    public GameObject NumberView
    {
        get { return numberView; }
        set { numberView = value; }
    }

    /// <summary>
    /// 各桁のオブジェクト
    /// </summary>
    public GameObject NumberRoot
    {
        get { return numberRoot; }
        set { numberRoot = value; }
    }

    /// <summary>
    /// Slots are never removed. Each slot's index is handed to its roots as ListIndex, so EndProc
    /// can find the slot again.
    /// </summary>
    private List<BattleNumberViewClass> viewList = new List<BattleNumberViewClass>();

    /// <summary>
    /// 表示用クラスのリスト
    /// </summary>
    public List<BattleNumberViewClass> ViewList
    {
        get { return viewList; }
        set { viewList = value; }
    }

    /// <summary>
    /// Bounds of the random offset added to each axis of the position when the combo count is
    /// positive.
    /// </summary>
    [Header("----- Position Setting -----")]
    [SerializeField]
    private float ComboPosMin = -100f;
    [SerializeField]
    private float ComboPosMax = 100f;

    /// <summary>
    /// Each digit's start delay is i * MutilDelayTime + comboCount * ComboDelayTime seconds.
    /// </summary>
    [Header("----- Delay Setting -----")]
    [SerializeField]
    private float MutilDelayTime = 0.05f;
    [SerializeField]
    private float ComboDelayTime = 0.23f;

    /// <summary>
    /// Digit indices for the current call, least significant first; reused across calls and cleared
    /// by DivisionNumber.
    /// </summary>
    private List<int> NumberDivList = new List<int>();

    // リスト化されたか？
    private bool IsListCreate { get; set; }

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        IsListCreate = false;
    }

    /// <summary>
    /// 生成処理
    /// </summary>
    void Start()
    {
        // CreateNumber and Update do nothing until this flag is set here, so numbers cannot be
        // requested before Start has run.
        IsListCreate = true;
    }

    /// <summary>
    /// 数値の描画開始
    /// </summary>
    /// <param name="_number"> 数値 </param>
    /// <returns></returns>
    public int CreateNumber(BattleScene _scene, int _number, int _damageKind, int _comboCount, Vector2 _pos)
    {
        // Returns -1 before Start has run or when the value yields no digits; otherwise returns
        // the slot index. The caller must then call PlayWaitingAllAnimation, because the slot is
        // left waiting and Update does not animate it until then.
        if (IsListCreate == false)
        {
            return -1;
        }

        // 数字ごとに分解
        DivisionNumber(_number);
        int divCount = NumberDivList.Count;

        if (divCount == 0)
        {
            return -1;
        }

        // The motion preset is chosen from the raw value cast to eBattleNumberKind, and the cast
        // is applied to positive damage values as well.
        int motionIndex = ((eBattleNumberKind)_number).GetMotionIndex();

        // オブジェクトがあるかチェック
        int viewObjNumber = -1;
        int viewLoopCnt = ViewList.Count;

        // Reuses the first slot that is not in view; a new container is instantiated and appended
        // only when every slot is busy.
        for (int i = 0; i < viewLoopCnt; i++)
        {
            if (ViewList[i].IsView == false)
            {
                viewObjNumber = i;
                break;
            }
        }

        // ない場合は新しく作る
        if (viewObjNumber == -1)
        {
            GameObject newObj = Instantiate(NumberView, this.transform, false);
            ViewList.Add(new BattleNumberViewClass(newObj));
            viewObjNumber = ViewList.Count - 1;
        }

        // 情報格納
        ViewList[viewObjNumber].IsView = true;
        ViewList[viewObjNumber].IsWaiting = true;
        ViewList[viewObjNumber].MotioCtrlIndex = motionIndex;

        ViewList[viewObjNumber].PlayActionList.Clear();
        ViewList[viewObjNumber].PlaySetActionList.Clear();
        ViewList[viewObjNumber].DelayTimeList.Clear();

        // 連携時にランダムで生成
        if (_comboCount > 0)
        {
            // Random.Range with floats returns a value inside both bounds inclusive, and each axis
            // gets its own offset.
            _pos.x += UnityEngine.Random.Range(ComboPosMin, ComboPosMax);
            _pos.y += UnityEngine.Random.Range(ComboPosMin, ComboPosMax);
        }

        // 初期座標から間隔分ずらす
        float addX = MotionCtrl[motionIndex].MarginX;
        // Shifts right by half the total spread so the digits center on the requested point.
        // Example: 345 has three digits, and with MarginX 40 the start moves 40 right; the units
        // digit 5 sits at x+40, 4 at x, and 3 at x-40.
        _pos.x += (divCount - 1) * (addX / 2f);

        int rootListCount = ViewList[viewObjNumber].RootList.Count;

        for (int i = 0; i < divCount; i++)
        {
            RectTransform viewRect = null;

            if (i >= rootListCount)
            {
                GameObject viewObj = Instantiate(NumberRoot, ViewList[viewObjNumber].ViewObject.transform, false);
                viewRect = (RectTransform)viewObj.transform;
                ViewList[viewObjNumber].RootList.Add(viewRect);
            }
            else
            {
                viewRect = ViewList[viewObjNumber].RootList[i];
            }

            // The position must be set before Create, because Create captures anchoredPosition as
            // the base of the motion.
            viewRect.anchoredPosition = new Vector2(_pos.x - (i * addX), _pos.y);

            BattleNumberRoot root = viewRect.gameObject.GetComponent<BattleNumberRoot>();
            root.Create(MotionCtrl[motionIndex], _scene.GetNumberSprite(NumberDivList[i], _damageKind), viewObjNumber);
            // Only the last digit reports the end. It gets the largest start delay, and all digits
            // share one motion preset.
            if (i == divCount - 1)
            {
                root.PlayEnd = EndProc;
            }

            ViewList[viewObjNumber].PlayActionList.Add(root.PlayMotion);
            ViewList[viewObjNumber].PlaySetActionList.Add(root.PlayMotionSet);
            // Example with the defaults: digit 1 of a hit with combo count 2 waits 1 * 0.05 + 2 *
            // 0.23 = 0.51 seconds. Digit 0 with no combo waits 0 and starts immediately.
            ViewList[viewObjNumber].DelayTimeList.Add((i * (MutilDelayTime)) + (_comboCount * ComboDelayTime));
        }

        return viewObjNumber;
    }

    /// <summary>
    /// 数値を分解
    /// </summary>
    /// <param name="_number"></param>
    public void DivisionNumber(int _number)
    {
        // Fills NumberDivList. A non-negative value is split by repeated % 10 and / 10, so 305
        // gives [5, 0, 3] and 0 gives [0]. A negative value is treated as a kind whose
        // GetDigitCount gives a count n, which produces the indices n-1 down to 0. Because
        // CreateNumber places digits right to left, sprite index 0 ends up leftmost.
        NumberDivList.Clear();

        // プラスの場合はそのまま分解
        if (_number >= 0)
        {
            // 0の場合
            if (_number == 0)
            {
                NumberDivList.Add(0);
            }
            else
            {
                int tmpNum = _number;

                while (tmpNum != 0)
                {
                    int addNum = tmpNum % 10;
                    tmpNum /= 10;
                    NumberDivList.Add(addNum);
                }
            }
        }
        // マイナスの場合は通常と逆順に並ぶ
        else
        {
            // とりあえずMISSかCRITICALのみ処理
            int missCnt = ((eBattleNumberKind)_number).GetDigitCount();

            for (int i = 0; i < missCnt; i++)
            {
                NumberDivList.Add(missCnt - (i + 1));
            }
        }
    }

    /// <summary>
    /// 終了通知が来た場合に呼ばれる
    /// </summary>
    /// <param name="_root"> 渡してきたオブジェクト </param>
    void EndProc(BattleNumberRoot _root)
    {
        // Invoked once by the last digit root of a slot; marks the slot free for reuse.
        ViewList[_root.ListIndex].IsView = false;
    }

    /// <summary>
    /// 待機中のアニメーションを同時に再生する処理
    /// </summary>
    public void PlayWaitingAllAnimation()
    {
        // Clears IsWaiting on each waiting slot and starts each digit's PlayMotionSet. A digit
        // with zero delay starts immediately; otherwise it starts after its delay through a
        // coroutine. Roots advance in PlayMotion only after their PlayMotionSet has run.
        int viewCount = ViewList.Count;

        for (int i = 0; i < viewCount; ++i)
        {
            if (ViewList[i].IsWaiting == true)
            {
                // 再生開始
                ViewList[i].IsWaiting = false;

                int actionListCount = ViewList[i].PlaySetActionList.Count;

                for (int j = 0; j < actionListCount; ++j)
                {
                    // 待機があるなら
                    if (ViewList[i].DelayTimeList[j] > 0f)
                    {
                        StartCoroutine(Util.DelayMethodTime(ViewList[i].DelayTimeList[j], ViewList[i].PlaySetActionList[j], false));
                    }
                    else
                    {
                        ViewList[i].PlaySetActionList[j]();
                    }
                }
            }
        }
    }

    ///	毎フレーム実行される処理
    void Update()
    {
        if (IsListCreate == false)
        {
            return;
        }

        // ダメージ用オブジェクトの更新
        int viewCount = ViewList.Count;

        // Each root's PlayMotion is called every frame. Roots whose delay has not yet passed
        // return at once, because they are not playing yet.
        for (int i = 0; i < viewCount; ++i)
        {
            // プレイ中用のモードではないなら飛ばす
            if (ViewList[i].IsView == false)
            {
                continue;
            }

            // 待ち中は処理を飛ばす
            if (ViewList[i].IsWaiting == true)
            {
                continue;
            }

            // 数値呼び出し
            int playerCount = ViewList[i].PlayActionList.Count;

            for (int j = 0; j < playerCount; j++)
            {
                ViewList[i].PlayActionList[j]();
            }
        }
    }
}
