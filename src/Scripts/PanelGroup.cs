/*
 * Judges one panel puzzle. It holds the panels added through EntryPanel, tracks whether a run has
 * started and whether the puzzle is complete, and on completion saves the result and may start an
 * event. Create must run before EntryPanel, because Create builds the panel list. Stepping on the
 * start panel begins a run, and switch and goal panels then ask OnPushGoal whether every panel is
 * lit. Around each player move, PushBefore, OnPush and PushAfter decide whether a step that hit no
 * panel resets the run.
 */
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UserLibrary;

public class PanelGroup
{
    // 各グループ判定
    public int id = -1;
    private int mapId = -1;
    public int basePosX = -1;
    public int basePosY = -1;
    private bool IsOtherPushReset = true;
    private bool IsNormalAllLightClear = false;
    private string eventFile = string.Empty;
    private string eventName = string.Empty;

    // 判定内容
    private bool IsComplete;
    private bool IsStart = false;
    private bool IsPush = false;
    // 配置式の場合
    private bool IsNormalAllLight = false;

    // 設置したパネルの管理
    private List<PanelController> PanelList;

    // グループの生成
    public void Create(int _id, int _mapId, GEvent _evt)
    {
        this.id = _id;
        this.mapId = _mapId;
        basePosX = (short)_evt.ReadEvent(2);
        basePosY = (short)_evt.ReadEvent(2);
        IsOtherPushReset = _evt.GetReadEventBool();
        this.IsNormalAllLightClear = _evt.GetReadEventBool();
        this.eventFile = _evt.ReadEventString();
        this.eventName = _evt.ReadEventString();
        // Completion is restored from saved data, so a solved puzzle starts complete and its
        // panels ignore the player.
        this.IsComplete = OriginalGameData.Instance.GetPanel(id);
        this.IsStart = false;
        this.IsNormalAllLight = false;
        this.PanelList = new List<PanelController>();
    }

    // パネルをグループに追加
    public void EntryPanel(PanelController _ctrl)
    {
        PanelList.Add(_ctrl);
    }

    // パネルをグループから削除
    public void RemovePanel(PanelController _ctrl)
    {
        PanelList.Remove(_ctrl);
    }

    //現在のグループ状態
    public int GetGroupState()
    {
        // Codes used by SetStateAnimation: 0 complete, 2 idle, -1 run in progress.
        if (this.IsComplete)
        {
            return 0;
        }
        else if (!this.IsStart)
        {
            return 2;
        }
        return -1;
    }

    // グループの判定終了
    public bool IsCheckComplete()
    {
        return IsComplete;
    }

    public bool IsCheckStart()
    {
        return IsStart;
    }

    // 配置式でチェックを行う場合
    public bool IsCheckNormalAllLight()
    {
        return IsNormalAllLight;
    }

    public bool IsCheckNormalAllLightClear()
    {
        return IsNormalAllLightClear;
    }

    // Startパネルがプレイヤー移動時、乗った場合
    public void OnPushStart(int _id)
    {
        // IsStart is set before SetInitState, so each panel's redraw sees the in-progress code -1.
        this.IsStart = true;
        for (int i = 0, Length = PanelList.Count; i < Length; ++i)
        {
            PanelList[i].SetInitState();
        }
    }

    // 配置式/Goalパネルがプレイヤー移動時、乗った場合
    public void OnPushGoal(int _id, bool _isTypeNormal)
    {
        if (!this.IsStart)
        {
            return;
        }

        if (_isTypeNormal)
        {
            // Switch pushes count toward completion only when IsNormalAllLightClear is set;
            // otherwise only the goal panel can finish the puzzle.
            if (!this.IsNormalAllLightClear)
            {
                return;
            }
        }

        int Length = PanelList.Count;
        bool isComp = true;
        for (int i = 0; i < Length; ++i)
        {
            // 未判定パネルがある場合
            if (!PanelList[i].IsCheckPanelLight())
            {
                isComp = false;
                break;
            }
        }

        // A switch push that leaves any panel unlit returns here and keeps the run going. A goal
        // push falls through and ends the run either way.
        if (_isTypeNormal)
        {
            if (!isComp)
            {
                return;
            }
        }

        if (isComp)
        {
            OriginalGameData dataOrg = SingletonMonoBehaviour<OriginalGameData>.Instance;
            this.IsComplete = true;

            dataOrg.SetPanelOn(this.id);

            //EventFileの指定
            if (!string.IsNullOrEmpty(this.eventFile))
            {
                // An empty string or "-1" for either the file or the name means no event. Both
                // must be given for one to start.
                if (!this.eventFile.Equals("-1"))
                {
                    //EventNameの指定
                    if (!string.IsNullOrEmpty(this.eventName))
                    {
                        if (!this.eventName.Equals("-1"))
                        {
                            CharacterManager.Instance.IsNextUpdateStop = true;
                        
                            GEvent.Instance.SetEventer(this.eventFile, this.eventName);
                        }
                    }
                }
            }
        }

        // Reached on success and also on a failed goal push. For example, stepping on the goal
        // while one switch is still at 1 clears IsStart and redraws every panel in the idle look.
        this.IsStart = false;
        this.IsNormalAllLight = false;
        // 光らせたパネルを元に戻す
        for (int i = 0; i < Length; ++i)
        {
            PanelList[i].SetStateAnimation();
        }
    }

    // 関連パネルを光らせる(配置式のみ)
    public void SetConnectPanel(int _id, int _state, bool _isReverse)
    {
        for (int i = 0, Length = PanelList.Count; i < Length; ++i)
        {
            // Only the first panel with a matching id is changed.
            if (PanelList[i].id == _id)
            {
                // 同状態にする
                if (!_isReverse)
                {
                    PanelList[i].state = _state;
                }
                // 反転
                else
                {
                    PanelList[i].StateReverse();
                }

                // 状態に応じてアニメーション
                PanelList[i].SetStateAnimation();
                break;
            }
        }
    }

    // プレイヤーが移動して、動作を行った時
    private void AllReset()
    {
        if (!IsStart)
        {
            return;
        }

        IsStart = false;
        IsNormalAllLight = false;
        // 光らせたパネルを元に戻す
        for (int i = 0, Length = PanelList.Count; i < Length; ++i)
        {
            PanelList[i].SetStateAnimation();
        }
    }

    public void PushBefore()
    {
        IsPush = false;
    }

    public void OnPush()
    {
        IsPush = true;
    }

    // プレイヤー移動終了時、
    public void PushAfter()
    {
        // If no panel was stepped on during the move and IsOtherPushReset is set, the run is
        // cancelled. The flag has this meaning only when PushBefore runs before the panels' OnPush
        // calls and PushAfter runs after them.
        if (IsPush == false)
        {
            if (this.IsOtherPushReset)
            {
                AllReset();
            }
        }
    }
}
