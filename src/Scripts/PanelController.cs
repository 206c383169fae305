/*
 * Represents one floor panel in a panel puzzle, built from event data and registered with a
 * PanelGroup that judges the puzzle. The type field selects its role: 0 is the start panel, 1 a
 * switch panel whose state 0 counts as lit and 1 as unlit, and 2 the goal. When the player steps
 * on a panel, OriginalMethod reports to the group. The sprite direction on DirectionalAnimation
 * shows the panel's look, recomputed from the group's state and the panel's own state.
 */
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UserLibrary;

public class PanelController : NonPlayerController
{
    [SerializeField]
    public int id;
    [SerializeField]
    public int groupId;
    [SerializeField]
    private int type;
    [SerializeField]
    public int state;
    [SerializeField]
    private int initState;
    [SerializeField]
    private List<int> connectIdList;
    [SerializeField]
    private bool IsConnectReverse;
    [SerializeField]
    private bool IsDummy;

    private PanelGroup GroupData;
    private int selfX;
    private int selfY;

    // パネルの種類取得
    public int GetPanelType() { return type; }

    protected override void Awake()
    {
        base.Awake();
        NpcKind = eNpcKind.Panel;
    }
    protected override void Start()
    {
        base.Start();
    }

    // パネル構築
    public void CreatePanel(int _id, int _x, int _y, GEvent _evt, PanelGroup _group)
    {
        // Successive ReadEvent calls give successive values, so the order is fixed: type, state,
        // connected ids ending at -1, the reverse flag, then the dummy flag.
        this.GroupData = _group;
        this.id = _id;
        this.groupId = _group.id;
        this.selfX = _x;
        this.selfY = _y;
        this.type = (short)_evt.ReadEvent(2);
        this.state = (short)_evt.ReadEvent(2);
        this.initState = this.state;

        if (this.connectIdList == null)
        {
            this.connectIdList = new List<int>();
        }
        this.connectIdList.Clear();
        int _id2 = (short)_evt.ReadEvent(2);
        while (_id2 != -1)
        {
            this.connectIdList.Add(_id2);
            _id2 = (short)_evt.ReadEvent(2);
        }
        // An empty list becomes null, which RunTypeNormal checks before passing the state on.
        if (this.connectIdList.Count == 0){ this.connectIdList = null; }
        this.IsConnectReverse = _evt.GetReadEventBool();
        this.IsDummy = _evt.GetReadEventBool();
        // The panel is registered before SetStateAnimation, which asks the group for its state.
        this.GroupData.EntryPanel(this);
        SetStateAnimation();
    }

    // 現在の状態によって、アニメーションの向きを変更する
    public void SetStateAnimation()
    {
        int _type = 0;
        switch (type)
        {
            // 常時ON
            case 0:
                break;

            // ゴール
            case 2:
                // The goal shows Up only while the group is idle (code 2). During a run or after
                // completion it shows Down.
                int _groupStateGoal = GroupData.GetGroupState();
                if (_groupStateGoal == 2)
                {
                    _type = 2;
                }
                break;

            // 切り替え式 (配置式のみ)
            case 1:
                // Group code 0 (complete) shows switches as lit (Left), except dummies, which show
                // Right. Code 2 (idle) shows Up. Code -1 (run in progress) falls back to the
                // panel's own state.
                int _groupStateNormal = GroupData.GetGroupState();
                //現在のグループは結果を返してくるか
                if (_groupStateNormal != -1)
                {
                    _type = _groupStateNormal;
                    if (_groupStateNormal == 0)
                    {
                        if (this.IsDummy)
                        {
                            _type = 1;
                        }
                    }
                }
                //自分自身の状態で処理を行う
                else
                {
                    _type = state;
                }
                break;
        }

        // The direction is the visible look: Left lit, Right unlit, Up idle or goal ready, Down
        // for start panels and any other value.
        gameObject.GetComponent<DirectionalAnimation>().AnimDirection = GetStateAnimationDirection(_type);
    }

    // アニメーションの向きを取得
    private eAnimDir GetStateAnimationDirection(int _state)
    {
        switch (type)
        {
            // 常時ON
            case 0:
                return eAnimDir.Down;

            // ゴール
            case 2:
                if (_state == 2)
                {
                    return eAnimDir.Up;
                }
                else
                {
                    return eAnimDir.Down;
                }

            // 切り替え式 (配置式のみ)
            case 1:
                switch (_state)
                {
                    case 0:
                        return eAnimDir.Left;

                    case 1:
                        return eAnimDir.Right;

                    case 2:
                        return eAnimDir.Up;
                }
                break;
        }

        return eAnimDir.Down;
    }

    // 状態をInitの状態に戻す
    public void SetInitState()
    {
        // Start panels have no state to restore.
        if (type == 0)
        {
            return;
        }
        state = initState;
        SetStateAnimation();
    }

    // パネルが光っているかどうか
    public bool IsCheckPanelLight()
    {
        // 常時ON、ゴール通常状態
        if (type == 0 || type == 2)
        {
            // Start panels, goal panels and dummies never block completion. Only a switch panel
            // whose state is not 0 does.
            return true;
        }
        if (IsDummy)
        {
            return true;
        }
        // 切り替え式 ON
        return (state == 0);
    }

    // プレイヤーがパネルに接触しているか
    public override bool IsCheckCollisionPanel(int _x, int _y)
    {
        if (!gameObject.activeInHierarchy)
        {
            return false;
        }
        // グループ判定終了
        if (GroupData.IsCheckComplete())
        {
            // Completed groups ignore stepping entirely. Switch panels also ignore it until the
            // group's run has started.
            return false;
        }
        // 判定不一致 (敷設式ONチェック)
        if (type == 1)
        {
            if (!GroupData.IsCheckStart())
            {
                return false;
            }
        }
        // 自身に乗ったか
        if (selfX == _x)
        {
            if (selfY == _y)
            {
                return true;
            }
        }
        return false;
    }

    // プレイヤーがパネルに乗った時
    public override void OriginalMethod()
    {
        switch (type)
        {
            // 常時ON
            case 0:
            // ゴール
            case 2:
                RunTypeStart();
                break;

            // 配置式
            case 1:
                RunTypeNormal();
                break;
        }
        // Marks the group as pushed during this move, so PushAfter does not reset the run.
        GroupData.OnPush();
    }

    // 常時ON
    private void RunTypeStart()
    {
        switch (type)
        {
            // スタート地点
            case 0:
                GroupData.OnPushStart(id);
                break;

            // ゴール
            case 2:
                GroupData.OnPushGoal(id, false);
                break;
        }
    }

    // 配置式
    private void RunTypeNormal()
    {
        // The panel's own state flips first. Connected panels then receive the new state, or flip
        // themselves when IsConnectReverse is set, and only afterwards does the group check for
        // completion. For example, this panel going 0 to 1 with a non-reverse link to panel 5 sets
        // panel 5 to 1.
        StateReverse();
        SetStateAnimation();
        if (this.connectIdList != null)
        {
            for (int i = 0, Length = connectIdList.Count; i < Length; ++i)
            {
                GroupData.SetConnectPanel(connectIdList[i], state, IsConnectReverse);
            }
        }
        GroupData.OnPushGoal(id, true);
    }

    // パネルの状態を反転させる
    public void StateReverse()
    {
        // Only 0 and 1 toggle; any other value is left unchanged.
        if (state == 0)
        { state = 1; }

        else if (state == 1)
        { state = 0; }
    }
}
