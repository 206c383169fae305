/*
 * Extends ButtonController with hover scaling, hold detection, flash and hard-key registration,
 * and reward request buttons. Start adds EventTrigger entries chosen by IsScale, IsList and
 * IsHold, then registers with the flash and hard-key managers; OnDestroy removes both
 * registrations. Hover enter and exit move a two-state machine between Normal and Big. Each
 * transition stops the opposite ChangeScaleAsync coroutine before starting its own, and the sign
 * fields keep a mirrored button mirrored. The Ads methods store a callback in PlatformControl and
 * issue a request code; the callback applies the result and re-enables the event system.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UserLibrary;
using UnityEngine.Events;
using System;

/// <summary>
/// シーン内に作成されたボタンのアニメーションスクリプト
/// </summary>
public class ButtonAnimation : ButtonController
{
    /// <summary>
    /// ボタンの状態
    /// </summary>
    enum eButtonState
    {
        /// <summary>
        /// Normal is at or shrinking toward ExitScale; Big is at or growing toward EnterScale.
        /// </summary>
        Normal,
        Big
    }

    /// <summary>
    /// 今の状態
    /// </summary>
    eButtonState State;

    /// <summary>
    /// 拡大するか？
    /// </summary>
    [SerializeField]
    private bool IsScale = true;

    /// <summary>
    /// 拡大率
    /// </summary>
    [SerializeField]
    private float EnterScale = 1.2f;

    /// <summary>
    /// 戻る率
    /// </summary>
    [SerializeField]
    private float ExitScale = 1.0f;

    /// <summary>
    /// 拡大割合
    /// </summary>
    [SerializeField]
    private float EnterScaleTime = 0.05f;

    /// <summary>
    /// 戻る割合
    /// </summary>
    [SerializeField]
    private float ExitScaleTime = 0.05f;

    /// <summary>
    /// 演出を行うボタンの種類
    /// </summary>
    [SerializeField]
    private eFlashKind FlashKind;

    /// <summary>
    /// フラッシュの開始フラグ
    /// </summary>
    bool IsFlashEntryed;

    /// <summary>
    /// フラッシュの演出を開始するか？
    /// </summary>
    [SerializeField]
    private bool IsEntryFlash = true;

    /// <summary>
    /// マイナスの箇所をチェック
    /// </summary>
    private int IsReverseX = 1;
    /// <summary>
    /// Each is 1 or -1, taken from the sign of the starting localScale, so SetScale can reapply the
    /// mirror.
    /// </summary>
    private int IsReverseY = 1;

    /// <summary>
    /// コンポーネントの取得
    /// </summary>
    Button ___selfButton;
    /// <summary>
    /// Looked up once and cached on first access.
    /// </summary>
    public Button SelfButton
    {
        get
        {
            if (___selfButton == null)
            {
                ___selfButton = this.gameObject.GetComponent<Button>();
            }
            return ___selfButton;
        }
    }

    /// <summary>
    /// 長押し処理を行うか
    /// </summary>
    [SerializeField]
    public bool IsHold;

    /// <summary>
    /// 長押し中か？を取得するフラグ
    /// </summary>
    bool IsHolding;

    /// <summary>
    /// 長押しが始まった瞬間か？
    /// </summary>
    bool IsHoldInit;

    /// <summary>
    /// リストかどうか選択するようのボタンのフラグ
    /// </summary>
    [SerializeField]
    public bool IsList;

    /// <summary>
    /// リスト選択時に反応する処理
    /// </summary>
    public Action<PointerEventData> InitializeDragAction;

    /// <summary>
    /// ハードキーの処理の登録を行ったか
    /// </summary>
    bool IsHardKeyEntry;

    /// <summary>
    /// ハードキーの種類
    /// </summary>
    [Header("----- Hard Key -----")]
    [SerializeField]
    public eHardKeyButtonKind HardKeyGroup = eHardKeyButtonKind.None;

    /// <summary>
    /// 同じグループで何番目か？
    /// </summary>
    [SerializeField]
    public int HardKeyGroupIndex = -1;

    /// <summary>
    /// 処理を開始しているかのフラグ
    /// </summary>
    private Coroutine EnterScaleCoroutine;

    /// <summary>
    /// 処理を開始しているかのフラグ
    /// </summary>
    private Coroutine ExitScaleCoroutine;

    /// <summary>
    /// 処理を強制終了するフラグ
    /// </summary>
    private bool IsCoroutineStop;

    /// <summary>
    /// 初期化
    /// </summary>
    protected new void Start()
    {
        // Keeps the base class registration with UIManager.
        base.Start();

        // コンポーネントの取得
        EventTrigger eventTrigger = this.gameObject.GetComponent<EventTrigger>();

        // 拡大?縮小演出の場合
        if (IsScale == true)
        {
            // The object must carry an EventTrigger whenever IsScale, IsList or IsHold is set,
            // because entries are added to it without a null check.
            EventTrigger.Entry entry_PointerEnter = null;
            EventTrigger.Entry entry_PointerExit = null;
            entry_PointerEnter = new EventTrigger.Entry();
            entry_PointerEnter.eventID = EventTriggerType.PointerEnter;
            entry_PointerEnter.callback.AddListener(data => OnPointerEnterDelegate((PointerEventData)data));
            eventTrigger.triggers.Add(entry_PointerEnter);
            entry_PointerExit = new EventTrigger.Entry();
            entry_PointerExit.eventID = EventTriggerType.PointerExit;
            entry_PointerExit.callback.AddListener(data => OnPointerExitDelegate((PointerEventData)data));
            eventTrigger.triggers.Add(entry_PointerExit);
        }

        if (IsList == true)
        {
            EventTrigger.Entry entry_BeginDrag = null;
            entry_BeginDrag = new EventTrigger.Entry();
            entry_BeginDrag.eventID = EventTriggerType.InitializePotentialDrag;
            entry_BeginDrag.callback.AddListener(data => OnInitializeDrag((PointerEventData)data));
            eventTrigger.triggers.Add(entry_BeginDrag);
        }

        if(IsHold == true)
        {
            EventTrigger.Entry entry_PointerDown = null;
            entry_PointerDown = new EventTrigger.Entry();
            entry_PointerDown.eventID = EventTriggerType.PointerDown;
            entry_PointerDown.callback.AddListener(data => OnPointerDownDelegate((PointerEventData)data));
            eventTrigger.triggers.Add(entry_PointerDown);

            EventTrigger.Entry entry_PointerUp = new EventTrigger.Entry();
            entry_PointerUp.eventID = EventTriggerType.PointerUp;
            entry_PointerUp.callback.AddListener(data => OnPointerUpDelegate((PointerEventData)data));
            eventTrigger.triggers.Add(entry_PointerUp);
        }

        // 点滅演出をするなら
        if (IsEntryFlash == true)
        {
            EntryFlashManager();
        }

        // 大きさが負の値になっていないか
        if (this.transform.localScale.x < 0)
        {
            // Read once here, so a sign flip made to the scale after Start is not picked up.
            IsReverseX = -1;
        }

        if (this.transform.localScale.y < 0)
        {
            IsReverseY = -1;
        }

        // ハードキーのグループに登録
        EntryHardKeyGroup();
    }

    #region//フラッシュ処理
    /// <summary>
    /// 点滅処理を登録
    /// </summary>
    public void EntryFlashManager()
    {
        // The flag prevents registering the same object twice with ButtonFlashManager; FlashKind
        // is passed as its int value.
        if (IsFlashEntryed == true)
        {
            return;
        }

        SingletonMonoBehaviour<ButtonFlashManager>.Instance.AddButton(this.gameObject, (int)FlashKind);

        IsFlashEntryed = true;
    }

    /// <summary>
    /// 点滅処理を登録(複数ターゲットバージョン)
    /// </summary>
    public void EntryFlashManager(Image[] _images)
    {
        // Same guard as the single-target version, but passes the given images to the flash
        // manager.
        if (IsFlashEntryed == true)
        {
            return;
        }

        SingletonMonoBehaviour<ButtonFlashManager>.Instance.AddButton(this.gameObject, _images, (int)FlashKind);

        IsFlashEntryed = true;

    }

    /// <summary>
    /// 点滅処理を除外
    /// </summary>
    public void RemoveFlashManager(bool _isDestroy)
    {
        if (IsFlashEntryed == false)
        {
            return;
        }

        // Skips the call when the manager Instance is null. The flag is cleared either way, so a
        // later EntryFlashManager can register again.
        var manager = SingletonMonoBehaviour<ButtonFlashManager>.Instance;
        if(manager != null)
        {
            manager.RemoveButton(this.gameObject, _isDestroy);
        }

        IsFlashEntryed = false;

    }
    #endregion

    /// <summary>
    /// 削除された時に呼ばれる処理
    /// </summary>
    void OnDestroy()
    {
        // Passes true as the destroy flag to RemoveButton.
        RemoveFlashManager(true);

        RemoveHardKeyGroup();
    }

    /// <summary>
    /// 非表示になるタイミングで加算を強制終了させて、元の大きさに戻す
    /// </summary>
    void OnDisable()
    {
        // Stops any grow animation, drops the hold, and snaps straight to ExitScale.
        // SetScale(current, ExitScale - current) sums to ExitScale, so a button disabled at 1.2
        // returns to 1.0 times its sign.
        IsCoroutineStop = true;
        if (EnterScaleCoroutine != null)
        {
            StopCoroutine(EnterScaleCoroutine);
            EnterScaleCoroutine = null;
        }
        IsCoroutineStop = false;

        SetHold(false);
        State = eButtonState.Normal;

        float entryScale = this.transform.localScale.x;
        float addScale = ExitScale - entryScale;

        SetScale(entryScale, addScale);

        EnterScaleCoroutine = null;
        ExitScaleCoroutine = null;
    }

    /// <summary>
    /// ポインターが自身の当たり判定に入ったら
    /// </summary>
    /// <param name="data">何か入るらしい...。</param>
    public void OnPointerEnterDelegate(PointerEventData data)
    {
        // 押せないなら無視
        if (SelfButton.IsInteractable() == false)
        {
            // Hover is ignored on a non-interactable button, so it stays at its normal size.
            return;
        }

        // ノーマル以外なら無視
        if (State != eButtonState.Normal)
        {
            return;
        }

        // Big状態に変更
        State = eButtonState.Big;

        // 前回の処理が残ってるなら停止する
        IsCoroutineStop = true;
        // The shrink coroutine is stopped first so that two scale coroutines do not write the
        // scale at the same time.
        if (ExitScaleCoroutine != null)
        {
            StopCoroutine(ExitScaleCoroutine);
            ExitScaleCoroutine = null;
        }
        IsCoroutineStop = false;

        EnterScaleCoroutine = StartCoroutine(ChangeScaleAsync(EnterScale, EnterScaleTime));
    }
    /// <summary>
    /// Enter path that works without a pointer event. It checks IsScale itself because it does not
    /// pass through the triggers gated in Start. With _isFast the duration is 0, so
    /// ChangeScaleAsync sets the final scale inside the StartCoroutine call.
    /// </summary>
    public void OnButtonEnter(bool _isFast)
    {
        if (!IsScale)
        {
            return;
        }

        // 押せないなら無視
        if (SelfButton.IsInteractable() == false)
        {
            return;
        }

        // ノーマル以外なら無視
        if (State != eButtonState.Normal)
        {
            return;
        }

        // Big状態に変更
        State = eButtonState.Big;

        // 前回の処理が残ってるなら停止する
        IsCoroutineStop = true;
        if (ExitScaleCoroutine != null)
        {
            StopCoroutine(ExitScaleCoroutine);
            ExitScaleCoroutine = null;
        }
        IsCoroutineStop = false;

        if (_isFast)
        {
            EnterScaleCoroutine = StartCoroutine(ChangeScaleAsync(EnterScale, 0f));
        }
        else
        {
            EnterScaleCoroutine = StartCoroutine(ChangeScaleAsync(EnterScale, EnterScaleTime));
        }
    }

    /// <summary>
    /// ポインターが自身の当たり判定から出たら
    /// </summary>
    /// <param name="data">何か入るらしい...。</param>
    public void OnPointerExitDelegate(PointerEventData data)
    {
        // Big以外なら無視
        if (State != eButtonState.Big)
        {
            // Only a Big button shrinks. Unlike enter, interactability is not checked, so a button
            // that became non-interactable while enlarged still returns to normal.
            return;
        }

        // Normal状態に変更
        State = eButtonState.Normal;

        // 前回の処理が残ってるなら停止する
        IsCoroutineStop = true;
        if (EnterScaleCoroutine != null)
        {
            StopCoroutine(EnterScaleCoroutine);
            EnterScaleCoroutine = null;
        }
        IsCoroutineStop = false;

        // Leaving the button ends any hold in progress.
        SetHold(false);

        ExitScaleCoroutine = StartCoroutine(ChangeScaleAsync(ExitScale, ExitScaleTime));
    }

    /// <summary>
    /// Exit counterpart of OnButtonEnter, with the same IsScale check and _isFast handling.
    /// </summary>
    public void OnButtonExit(bool _isFast)
    {
        if (!IsScale)
        {
            return;
        }

        // Big以外なら無視
        if (State != eButtonState.Big)
        {
            return;
        }

        // Normal状態に変更
        State = eButtonState.Normal;

        SetHold(false);

        // 前回の処理が残ってるなら停止する
        IsCoroutineStop = true;
        if (EnterScaleCoroutine != null)
        {
            StopCoroutine(EnterScaleCoroutine);
            EnterScaleCoroutine = null;
        }
        IsCoroutineStop = false;

        if (_isFast)
        {
            ExitScaleCoroutine = StartCoroutine(ChangeScaleAsync(ExitScale, 0f));
        }
        else
        {
            ExitScaleCoroutine = StartCoroutine(ChangeScaleAsync(ExitScale, ExitScaleTime));
        }
    }

    /// <summary>
    /// リストかどうか
    /// </summary>
    /// <param name="_data"></param>
    public void OnInitializeDrag(PointerEventData _data)
    {
        // InitializeDragAction must be assigned when IsList is set, because it is invoked without
        // a null check.
        InitializeDragAction(_data);
    }

    /// <summary>
    /// 長押しの判定
    /// </summary>
    /// <param name="data"></param>
    public void OnPointerDownDelegate(PointerEventData data)
    {
        SetHold(true);
    }

    public void OnPointerUpDelegate(PointerEventData data)
    {
        SetHold(false);
    }

    /// <summary>
    /// 押された判定フラグの設定
    /// </summary>
    /// <param name="_isActive"></param>
    private void SetHold(bool _isActive)
    {
        // Both flags follow the press. IsHoldInit is consumed by IsCheckHoldInit, while IsHolding
        // stays set until release, pointer exit or disable.
        IsHolding = _isActive;
        IsHoldInit = _isActive;
    }

    /// <summary>
    /// 初回の押された判定を取得する
    /// </summary>
    /// <returns></returns>
    public bool IsCheckHoldInit()
    {
        // Returns true once per press: the first call after pointer down clears the flag.
        if(IsHoldInit == true)
        {
            IsHoldInit = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 押しっぱなしの判定を取得する
    /// </summary>
    /// <returns></returns>
    public bool IsCheckHolding()
    {
        return IsHolding;
    }

    /// <summary>
    /// 拡大?縮小の処理
    /// </summary>
    /// <param name="_base"> 基準値 </param>
    /// <param name="_add"> 加算数 </param>
    private void SetScale(float _base, float _add)
    {
        // Applies a uniform magnitude with each axis' sign reapplied and z fixed at 1. Example:
        // base 1, add 0.2 and IsReverseX -1 give (-1.2, 1.2, 1).
        this.transform.localScale = new Vector3((_base + _add) * IsReverseX, (_base + _add) * IsReverseY, 1);
    }

    /// <summary>
    /// 拡大?縮小の処理
    /// </summary>
    /// <param name="_scale"> 現在の大きさ </param>
    /// <param name="_time"> 処理にかける時間 </param>
    /// <returns></returns>
    private IEnumerator ChangeScaleAsync(float _scale, float _time)
    {
        // Interpolates linearly from the current magnitude to _scale over _time seconds; for
        // example, 1.0 to 1.2 over 0.05 s gives 1.1 after 0.025 s. With _time 0 the end time
        // equals Time.time, so the loop is skipped and no division by zero occurs.
        float m_endTime = _time + Time.time;
        // Only the magnitude of x is read; SetScale writes both axes with the same magnitude.
        float m_nowScale = Mathf.Abs(this.transform.localScale.x);
        float m_addScale = _scale - m_nowScale;

        while (m_endTime > Time.time)
        {
            SetScale(m_nowScale, m_addScale * (1 - (m_endTime - Time.time) / _time));
            yield return null;
        }

        // ぴったりで終了させるために代入する
        SetScale(m_nowScale, m_addScale);

        if (IsCoroutineStop == true)
        {
            yield return null;
        }

        // Both handles are cleared once the coroutine runs to completion.
        EnterScaleCoroutine = null;
        ExitScaleCoroutine = null;
    }

    /// <summary>
    /// ハードキーのグループを登録
    /// </summary>
    public void EntryHardKeyGroup()
    {
        if (IsHardKeyEntry == true)
        {
            return;
        }

        // Only group values that are not negative are registered with HardKeyManager.
        if (HardKeyGroup < 0)
        {
            return;
        }

        IsHardKeyEntry = true;
        SingletonMonoBehaviour<HardKeyManager>.Instance.EntryButton(this);
    }

    /// <summary>
    /// ハードキーのグループから除外
    /// </summary>
    public void RemoveHardKeyGroup()
    {
        if (IsHardKeyEntry == false)
        {
            return;
        }

        if (HardKeyGroup < 0)
        {
            return;
        }

        // Removal passes the group number rather than this button, and the call is skipped when
        // the manager Instance is null.
        IsHardKeyEntry = false;

        var manager = SingletonMonoBehaviour<HardKeyManager>.Instance;
        if (manager != null)
        {
            manager.RemoveButtonGroup((int)HardKeyGroup);
        }
    }

    /// <summary>
    /// 増加フォーカス石汎用ボタン
    /// </summary>
    public void AdsStarButton()
    {
        // PlatformControl holds a single callback, so this assignment replaces any earlier one. It
        // must happen before SDKCallBack so the result reaches this handler.
        PlatformControl.Instance.sdkCallBack = SDKStarCallBack;
        PlatformControl.Instance.SDKCallBack(-1);
        Debug.LogError("AdsStarButton");
    }

    public void SDKStarCallBack(bool result)
    {

        if (result)
        {
            // On success HeroPoint rises by one only while below 30, so 29 becomes 30 and 30 stays
            // 30. ProcAutoSave runs whether or not the value changed.
            if (SingletonMonoBehaviour<OriginalGameData>.Instance.HeroPoint < 30)
            {
                SingletonMonoBehaviour<OriginalGameData>.Instance.HeroPoint++;
            }
            SingletonMonoBehaviour<OriginalGameData>.Instance.ProcAutoSave(8, 1, 9, true);
        }
        else
        {
            Debug.LogError("video ad null");
        }

        // The event system is re-enabled on success and failure alike.
        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }

    /// <summary>
    /// ゴールド汎用ボタン
    /// </summary>
    public void AdsGoldButton()
    {
        PlatformControl.Instance.sdkCallBack = SDKGoldCallBack;
        PlatformControl.Instance.SDKCallBack(-2);
        Debug.LogError("AdsGoldButton");
    }

    public void SDKGoldCallBack(bool result)
    {

        if (result)
        {
            // Adds 30 gold with no upper bound check.
            SingletonMonoBehaviour<OriginalGameData>.Instance.UserGold += 30;
        }
        else
        {
            Debug.LogError("video ad null");
        }

        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }

    /// <summary>
    /// タワーリフェスの生命ボタン
    /// </summary>
    public void AdsBattleHpButton()
    {
        PlatformControl.Instance.sdkCallBack = SDKBattleHpCallBack;
        PlatformControl.Instance.SDKCallBack(-7);
        Debug.LogError("AdsBattleHpButton");
    }

    public void SDKBattleHpCallBack(bool result)
    {

        if (result)
        {
             // On success, index 0 is updated with btAB[0][1], the same value passed to the hit
             // point update, the number display and the HP image.
             var battleScene = SingletonMonoBehaviour<UIManager>.Instance.GetUI<BattleScene>(UserUI.eUIKind.Canvas_Battle_PlayerState);
            OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;

            gameData.UpdateHitPoint(0, gameData.btAB[0][1], false);
            battleScene.CreateHPNumber(0, false, gameData.btAB[0][1]);
            battleScene.SetHPImage(0, gameData.btAB[0][1]);
        }
        else
        {
            Debug.LogError("video ad null");
        }

        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }

    /// <summary>
    /// 宝箱広告ボタンを押した時の処理
    /// </summary>
    public void AdsBattleRewardButton()
    {
        // IsEx is set before the request and cleared in SDKBattleRewardCallBack on both outcomes.
        BattleScene.Instance.IsEx = true;
        PlatformControl.Instance.sdkCallBack = SDKBattleRewardCallBack;
        PlatformControl.Instance.SDKCallBack(-5);
        Debug.LogError("AdsBattleRewardButton");

    }

    /// <summary>
    /// 広告宝箱押下後の処理
    /// </summary>
    /// <param name="result"></param>
    public void SDKBattleRewardCallBack(bool result)
    {
        if (result)
        {
            // On success, hides the adsButton child of the result window.
            SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Button>(UserUI.eUIKind.Canvas_Battle_Result, "panel/Window/adsButton").gameObject.SetActive(false);
            var resultUI = SingletonMonoBehaviour<UIManager>.Instance.GetUI<ResultUIController>(UserUI.eUIKind.Canvas_Battle_Result);
            OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
            // Both rates are set to 2 before GetResultGold and GetResultEXP are read for the
            // rebuilt result screen.
            SingletonMonoBehaviour<DebugController>.Instance.DebugGetExpRate = 2;
            SingletonMonoBehaviour<DebugController>.Instance.DebugGetGoldRate = 2;
            resultUI.InitSetting(true, gameData.GetResultGold(), gameData.GetResultEXP(), BattleScene.Instance.ExStr[0], BattleScene.Instance.ExStr[1], true);

        }
        else
        {
            Debug.LogError("video ad null");
        }

        BattleScene.Instance.IsEx = false;

        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();

    }

}
