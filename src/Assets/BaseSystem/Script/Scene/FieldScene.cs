/*
 * Runs the field (overworld) scene: it reads player input each frame, loads maps and their
 * content, and hands control to the battle, menu and title scenes and back. Shared state lives in
 * the exData, exDataf and isEx arrays, which InitEx allocates in Awake and which the I_, F_ and
 * IS_ constants index. Update first passes the IsCheckUpdateProc gate, then handles scene changes
 * and running events, then dispatches on I_TURN_STATE to the field, item list, shop, big map or
 * review handler. A map change goes SetMapChange, StartMapChange, LoadMapChange, LoadingMapData;
 * LoadingMapData runs per-map event labels and finishes with SceneChangeAfterProc and
 * SetMapChangeAfter. A scene change is requested by setting a flag, runs ChangeScene through
 * LoadingManager, and HoldDataAllPrev restores the held objects on return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CreativeSpore.RpgMapEditor;
using EventUtil;
using UnityEngine;
using UnityEngine.UI;
using UserLibrary;
using AUDIO;
using TitleMenu;
using FRAME_STATS;
using UTAGE;

[DisallowMultipleComponent]
public class FieldScene : BaseScene
{
    #region "ExSetteing"
    /// <summary>
    /// Array sizes handed to InitEx. Every index constant below must stay below its array's length:
    /// int slots run 0 to 18 with no constant at 6, float slots 0 to 3, bool slots 0 to 22, and no
    /// string slots are used. A new slot needs its length raised here as well.
    /// </summary>
    private const int EX_INT_LEN = 19;
    private const int EX_FLOAT_LEN = 4;
    private const int EX_IS_LEN = 23;
    private const int EX_STR_LEN = 0;

    // 共用
    private const int I_SHOP_CH_COUNT = 0;
    /// <summary>
    /// Shop confirm state: the count chosen, its total gold (count times unit price), the item id,
    /// and the lower and upper bounds the count wraps between. I_SHOP_KIND holds the bitmask built
    /// by SetShopKind.
    /// </summary>
    private const int I_SHOP_CH_GOLD = 1;
    private const int I_SHOP_CH_ID = 2;
    private const int I_SHOP_CH_MIN = 3;
    private const int I_SHOP_CH_MAX = 4;
    private const int I_SHOP_KIND = 5;

    /// <summary>
    /// Destination of a pending map change. Init sets these to -1, and LoadingMapData reads them
    /// only for a non-initial load.
    /// </summary>
    private const int I_CHANGE_MAP_ID = 7;
    private const int I_CHANGE_MAP_X = 8;
    private const int I_CHANGE_MAP_Y = 9;
    private const int I_CHANGE_MAP_DIR = 10;

    /// <summary>
    /// I_TURN_STATE selects the Update handler: 0 field, 1 item list, 2 shop, 3 big map, 4 review.
    /// I_CHANGE_SCENE_KIND holds a UserScene.eSceneKind value cast to int, or -1 when none is set.
    /// </summary>
    private const int I_TURN_STATE = 11;
    private const int I_CHANGE_SCENE_KIND = 12;

    /// <summary>
    /// Chapter ids cached by SetChapter, both -1 until the first call. The two guide values hold
    /// the tile where ProcGuidePosition last looked, so the path is trimmed only when the player
    /// moves to another tile.
    /// </summary>
    private const int I_CHAPTER_B_ID = 13;
    private const int I_CHAPTER_S_ID = 14;
    private const int I_PREV_GUIDE_X = 15;
    private const int I_PREV_GUIDE_Y = 16;

    /// <summary>
    /// Index of the highlighted row, shared by the item list and the shop list. -1 means nothing is
    /// selected.
    /// </summary>
    private const int I_ITEM_LIST_ID = 17;

    /// <summary>
    /// Direction of the premium timer flash: 1 while brightening, -1 while dimming back.
    /// </summary>
    private const int I_TIMER_FLASH_SIGN = 18;

    // 共用
    private const int F_MAP_CHANGE_AFTER_WAIT = 0;
    private const int F_GUIDE_EFF_TIME = 1;
    private const int F_TIMER_FLASH_TIME = 2;

    private const int F_MENU_BUTTON_FAD = 3;

    /// <summary>
    /// IS_SHOP is true while the shop is open. IS_SHOP_BUY tells buying from selling. IS_SHOP_CHECK
    /// is true while the count and confirm panel replaces the list.
    /// </summary>
    private const int IS_SHOP = 0;
    private const int IS_SHOP_BUY = 1;
    private const int IS_SHOP_CHECK = 2;

    /// <summary>
    /// IS_ENCOUNT, IS_MENU and IS_TITLE are requests that IsCheckSceneChange turns into a scene
    /// change on the next Update.
    /// </summary>
    private const int IS_ENCOUNT = 3;

    private const int IS_MENU = 4;
    /// <summary>
    /// IS_LOADING latches once a scene change has started. IS_MAP_LOADING blocks both update paths
    /// while a map loads. IS_MAP_CHANGE_AFTER marks the short wait after a map load.
    /// </summary>
    private const int IS_LOADING = 5;
    private const int IS_MAP_LOADING = 6;
    private const int IS_MAP_CHANGE_AFTER = 7;

    private const int IS_ITEM_LIST = 8;

    /// <summary>
    /// When set through SetPadZero, the movement vector read from the touch pad is forced to zero
    /// each frame. A hard-key axis read later in TurnField still replaces it.
    /// </summary>
    private const int IS_PAD_ZERO = 9;

    private const int IS_BIG_MAP = 10;

    /// <summary>
    /// IS_GUIDE is the user toggle. IS_ASTAR_RUN is true while CreateGuide is building the path.
    /// IS_GUIDE_CREATE is true once the arrows exist.
    /// </summary>
    private const int IS_GUIDE_CREATE = 11;
    private const int IS_ASTAR_RUN = 12;
    private const int IS_GUIDE = 13;

    /// <summary>
    /// Set while the map's start event from SetMapChangeAfter is still playing; Update then keeps
    /// only the events running.
    /// </summary>
    private const int IS_NOW_START_EV = 14;

    private const int IS_TITLE = 15;

    /// <summary>
    /// Set after each map load so the touch that triggered the change cannot move the player;
    /// TurnField clears it.
    /// </summary>
    private const int IS_PAD_WAIT = 16;
    
    private const int IS_REVIEW = 17;

    /// <summary>
    /// IS_HRP_PROC_PREV stores the previous frame's recovery result, so TimerProc changes colours
    /// only when that result changes. IS_TIMER_FLASH is true while the gain flash is running.
    /// </summary>
    private const int IS_HRP_PROC_PREV = 18;

    private const int IS_TIMER_FLASH = 19;

    /// <summary>
    /// IS_TITLE_BACK_UI is true while the return-to-title confirm is open. IS_REVIEW_TITLE_BACK is
    /// true while the second review window is shown.
    /// </summary>
    private const int IS_TITLE_BACK_UI = 20;
    private const int IS_REVIEW_TITLE_BACK = 21;

    /// <summary>
    /// Written by SetMapMainEventEnd: false while a map is loading, true once the field UI may be
    /// shown again.
    /// </summary>
    private const int IS_MAP_MAIN_EVENT_END = 22;
    #endregion

    /// <summary>
    /// Extra depth given to IsoSpriteController.AddZ for NPCs flagged as part of the map and for
    /// floor panels, so they sort as lying under ordinary characters.
    /// </summary>
    private const float UNDER_Z = 0.6f;

    #region "SerializeField"
    // sceneにアタッチされている物 -- Hierarchy上で見て分かりやすい順番
    [Header("----- Map Data -----")]
    [SerializeField]
    private AutoTileMap mapData;
    public AutoTileMap MapData
    {
        get { return mapData; }
        private set { mapData = value; }
    }

    [SerializeField]
    private TileSetData tileSetSC;
    private TileSetData TileSetSC
    {
        get{return tileSetSC;}
        set { tileSetSC = value; }
    }

    /// <summary>
    /// Supplies the tile data (GetMapData) and the per-map load record (GetLoadData) for a map id.
    /// The load record holds the default entry point, event labels, check flags and big map icon
    /// entries.
    /// </summary>
    [SerializeField]
    public MapData MapDataSC;

    [Header("----- Main Player -----")]
    [SerializeField]
    private Transform mainPlayer;
    public Transform MainPlayer
    {
        get { return mainPlayer; }
        private set { mainPlayer = value; }
    }

    [Header("----- Sub Player -----")]
    [SerializeField]
    private Transform subPlayerParent;
    public Transform SubPlayerParent
    {
        get { return subPlayerParent; }
        private set { subPlayerParent = value; }
    }

    [SerializeField]
    private GameObject subPlayerPrefab;
    public GameObject SubPlayerPrefab
    {
        get { return subPlayerPrefab; }
        private set { subPlayerPrefab = value; }
    }

    [Header("----- NPC -----")]
    [SerializeField]
    private Transform npcParent;
    public Transform NpcParent
    {
        get { return npcParent; }
        private set { npcParent = value; }
    }

    [SerializeField]
    private GameObject npcPrefab;
    public GameObject NpcPrefab
    {
        get { return npcPrefab; }
        private set { npcPrefab = value; }
    }

    [SerializeField]
    private GameObject treasurePrefab;
    public GameObject TreasurePrefab
    {
        get { return treasurePrefab; }
        private set { treasurePrefab = value; }
    }

    [SerializeField]
    private GameObject fieldItemPrefab;
    public GameObject FieldItemPrefab
    {
        get { return fieldItemPrefab; }
        private set { fieldItemPrefab = value; }
    }

    [SerializeField]
    private GameObject gatePrefab;
    public GameObject GatePrefab
    {
        get { return gatePrefab; }
        private set { gatePrefab = value; }
    }

    [SerializeField]
    private GameObject panelPrefab;
    public GameObject PanelPrefab
    {
        get { return panelPrefab; }
        private set { panelPrefab = value; }
    }

    [Header("----- Eventer -----")]
    [SerializeField]
    private Transform eventerParent;
    public Transform EventerParent
    {
        get { return eventerParent; }
        private set { eventerParent = value; }
    }

    [SerializeField]
    private GameObject eventerPrefab;
    public GameObject EventerPrefab
    {
        get { return eventerPrefab; }
        private set { eventerPrefab = value; }
    }

    [Header("----- Encount -----")]
    [SerializeField]
    private Transform encParent;
    public Transform EncParent
    {
        get { return encParent; }
        private set { encParent = value; }
    }

    [SerializeField]
    private GameObject encountTabPre;
    public GameObject EncountTabPre
    {
        get { return encountTabPre; }
        private set { encountTabPre = value; }
    }

    [SerializeField]
    private GameObject encountDataPre;
    public GameObject EncountDataPre
    {
        get { return encountDataPre; }
        private set { encountDataPre = value; }
    }

    /// <summary>
    /// Timing and colours for the encounter transition in EncountEffectFadeProc. With the defaults
    /// the phases last 0.05 + 0.05 + 0.01 + 0.9 = 1.01 seconds.
    /// </summary>
    [SerializeField]
    private Color EncFlashColor = new Color(1,1,1,0.5f);
    [SerializeField]
    private float EncFlashInTime = 0.05f;
    [SerializeField]
    private float EncFlashOutTime = 0.05f;
    [SerializeField]
    private float EncFlashWaitTime = 0.01f;
    [SerializeField]
    private Color EncFadeColor = new Color(0,0,0,1);
    [SerializeField]
    private float EncFadeTime = 0.9f;
    [SerializeField]
    private Image EncEffectImage;

    [Header("----- Guide -----")]
    [SerializeField]
    private Transform guideParent;
    public Transform GuideParent
    {
        get { return guideParent; }
        private set { guideParent = value; }
    }

    [SerializeField]
    private GameObject guidePregab;
    public GameObject GuidePregab
    {
        get { return guidePregab; }
        private set { guidePregab = value; }
    }

    /// <summary>
    /// Length of one brightness cycle of the guide arrows. The curve is sampled with the cycle's
    /// progress from 0 to 1, and its result is used as the grey level.
    /// </summary>
    [SerializeField]
    private float GuideEffectTime = 1f;
    [SerializeField]
    private AnimationCurve GuideEffectCurve = new AnimationCurve();

    [Header("----- Emotion -----")]
    [SerializeField]
    private GameObject emotionPrefab;
    public GameObject EmotionPrefab
    {
        get { return emotionPrefab; }
        private set { emotionPrefab = value; }
    }

    [Header("----- Pad ------")]
    [SerializeField]
    private float NonFixedPadLight = 0.8f;
    [SerializeField]
    [Tooltip("パッドを制御しているオブジェクトをアタッチしてください。\n※PadControllerクラスが設定されている必要があります。")]
    private NGUIPadController padCtrl;
    public NGUIPadController PadCtrl
    {
        get { return padCtrl; }
        private set { padCtrl = value; }
    }

    /// <summary>
    /// Indexed by dt.dataSys[CONST_SYSTEM_PAD_CHANGE] in ChangePad.
    /// </summary>
    [SerializeField]
    private Sprite[] PadChangeSprite;
    #endregion

    /// <summary>
    /// Time.time when the ad timer animation last started. Update starts it again once 30 seconds
    /// have passed.
    /// </summary>
    private float adTime;

    [SerializeField]
    private Sprite ItemSpriteNonSelect;

    /// <summary>
    /// When true, choosing an item in the field item list stores it as dt.UserSelectItem, which
    /// then shows on the item button.
    /// </summary>
    [SerializeField]
    private bool IsItemCanSelect;

    #region "UIManager"
    private UIManager ___ui;

    /// <summary>
    /// Looks up the singleton on first use and keeps it. A null result is not cached, so the lookup
    /// runs again on the next access.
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
    #endregion

    #region "AllScene DataManager"

    private OriginalGameData ___dt;

    private OriginalGameData dt
    {
        get
        {
            if (___dt == null)
            {
                ___dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
            }
            return ___dt;
        }
    }
    #endregion

    /// <summary>
    /// Walkable flag for each map tile, indexed x + y * MapTileWidth, with y counting down the map.
    /// CreateMapWalkData rebuilds it and AStar.Create reads it. AstarCtrl is replaced each time
    /// CreateGuide runs.
    /// </summary>
    private bool[] IsMapWalk;
    private AStar AstarCtrl;

    [Header("----- Big Map -----")]
    [SerializeField]
    private float DefaultMaxSizeW = 1088.5f;
    [SerializeField]
    private float DefaultMaxSizeH = 557.1f;

    #region"TempVariable"
    /// <summary>
    /// GuidePosList is the path from AStar and GuideList holds the arrow renderer for each path
    /// node. After CreateGuide they have the same length and GuideList[0] is null, because node 0
    /// gets no arrow. BigMapIconList holds the icons cloned by SetBigMap, which destroys them on
    /// its next run.
    /// </summary>
    private List<SpriteRenderer> GuideList = new List<SpriteRenderer>();
    private List<AStar.sPoint> GuidePosList = new List<AStar.sPoint>();
    private List<Transform> BigMapIconList = new List<Transform>();

    private WorldSpaceUI ___getItemText;
    /// <summary>
    /// World-space popup for gains; TimerProc shows the star gain with it. SceneChangeAfterProc
    /// hides it at setup.
    /// </summary>
    public WorldSpaceUI GetItemText
    {
        get {
            if (___getItemText == null)
            {
                ___getItemText = ui.GetUIChild<WorldSpaceUI>(UserUI.eUIKind.Canvas_WorldSpace, "GetItem");
            }
            return ___getItemText; 
        }
    }
    #endregion

    // Awake
    void Awake()
    {
        // Order matters: InitEx allocates the arrays that Init fills. Its arguments are the int,
        // float, string and bool lengths in that order.
        base.Init();
        InitEx(EX_INT_LEN, EX_FLOAT_LEN, EX_STR_LEN, EX_IS_LEN);
        Init();
        adTime = Time.time;
    }
    void Init()
    {
        // Every slot is zeroed first, and the sentinels below are written afterwards so that -1
        // means "unset" where code checks for it.
        for (int i = 0; i < EX_INT_LEN; i++)
        {
            exData[i] = 0;
        }
        for (int i = 0; i < EX_FLOAT_LEN; i++)
        {
            exDataf[i] = 0;
        }
        for (int i = 0; i < EX_IS_LEN; i++)
        {
            isEx[i] = false;
        }
        exData[I_TURN_STATE] = 0;
        exData[I_CHANGE_MAP_ID] = -1;
        exData[I_CHANGE_MAP_X] = -1;
        exData[I_CHANGE_MAP_Y] = -1;
        exData[I_CHANGE_MAP_DIR] = -1;
        exData[I_CHANGE_SCENE_KIND] = -1;

        exData[I_CHAPTER_B_ID] = -1;
        exData[I_CHAPTER_S_ID] = -1;

        exDataf[F_MAP_CHANGE_AFTER_WAIT] = -1;
        // -1 tells MenuButtonSetState that no fade is running.
        exDataf[F_MENU_BUTTON_FAD] = -1f;
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }


    /// <summary>
    /// Common gate for Update (_isFixed false) and FixedUpdate (_isFixed true). Both stop during a
    /// scene change, a map load, a debug stop or a capture. Only the fixed path also stops for the
    /// shop and for the post-load wait or a fade. The frame path instead resets UI buttons, so taps
    /// made then are dropped while the rest of Update still runs. The map-change check is called
    /// with true, so it never clears IS_MAP_CHANGE_AFTER here.
    /// </summary>
    private bool IsCheckUpdateProc(bool _isFixed)
    {
        if(IsSceneChange() || isEx[IS_MAP_LOADING]){
            return false;
        }
        // デバッグビルドでの終了チェック
        if (SingletonMonoBehaviour<DebugController>.Instance.IsCheckDebugProc())
        {
            return false;
        }

        bool _isCapture = SingletonMonoBehaviour<CaptureManager>.Instance.IsCheckCapture();

        if (_isFixed)
        {
            if(isEx[IS_SHOP]){
                return false;
            }
            if (IsCheckMapChangeAfter(true) || FadeCtrl.IsCheckNowFade(false))
            {
                return false;
            }
        }
        else
        {
            if (!_isCapture)
            {
                if (IsCheckMapChangeAfter(true) || FadeCtrl.IsCheckNowFade(true))
                {
                    ui.InitButton();
                }
            }
        }

        // During a capture the capture manager is stepped here and the player is stopped on the
        // frame path, so nothing keeps walking while the frame is captured.
        if (_isCapture)
        {
            SingletonMonoBehaviour<CaptureManager>.Instance.ProcCapture();
            if (!_isFixed)
            {
                CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);
            }
            return false;
        }
        return true;
    }

    private int moveCount;
    private int count;

    /// <summary>
    /// Slides the adTime image diagonally for three passes. Each pass has 22 steps 0.05 s apart,
    /// moving 5 units on both axes, so it travels from (-110,-170) to (0,-60) in about 1.1 s. After
    /// the passes the image is reset and hidden. Progress is kept in the fields moveCount and
    /// count, not in locals.
    /// </summary>
    private IEnumerator ADTimeIE()
    {
        while (count < 3)
        {
            while (moveCount < 22)
            {
                moveCount++;
                SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "panel/AdsButton/adTime").transform.localPosition = new Vector3(-110 + moveCount * 5, -170 + moveCount * 5);
                yield return new WaitForSeconds(0.05f);
            }
            count++;
            SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "panel/AdsButton/adTime").transform.localPosition = new Vector3(-110, -170);
            moveCount = 0;
        }
        SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "panel/AdsButton/adTime").transform.localPosition = new Vector3(-110, -170);
        SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "panel/AdsButton/adTime").gameObject.SetActive(false);
        moveCount = 0;
        count = 0;
        yield break;
    }

    // Update is called once per frame
    void Update()
    {
		// Every 30 seconds of Time.time the ad timer image is shown and its animation is started.
		if(Time.time - adTime >= 30){
            adTime = Time.time;
			SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "panel/AdsButton/adTime").gameObject.SetActive(true);
            StopCoroutine(ADTimeIE());
            StartCoroutine(ADTimeIE());
		}

        // Play time and the premium timer are updated before the gate, so they keep advancing
        // during loading, captures and fades.
        dt.UpdatePlayTime();
        TimerProc(false);
        if(!IsCheckUpdateProc(false)){
            return;
        }

        CharacterManager _c = CharacterManager.Instance;

        // Once a scene change has started, Update returns here on every frame. During an encounter
        // the event icons are hidden so they do not appear over the transition.
        if (IsCheckSceneChange())
        {
            if (isEx[IS_ENCOUNT])
            {
                _c.AllHideEventIcon();
            }
            return;
        }

        SingletonMonoBehaviour<CaptureManager>.Instance.ProcCapture();
        
        UpdateBefore();
        // While the map's start event plays, all events keep running and field input is skipped.
        // The flag clears when IsCheckStartEvent finds the eventer finished.
        if (isEx[IS_NOW_START_EV])
        {
            if (IsCheckStartEvent())
            {
                IsPlayAllEvent();
                return;
            }
        }
        bool _isEventPlayAllPlaying = IsPlayAllEventNowPlaying();
        bool _isEventPlaying = IsEventPlaying();

        // While an event plays, encounters are suppressed, autosave is told an event is running,
        // and the menu and ads buttons fade to disabled. Otherwise all three are reversed.
        if (_isEventPlaying)
        {
            _c.IsNonEncount = true;
            dt.IsAutoSaveNowEventSkip = true;
            MenuButtonSetState(false);
        }
        else
        {
            _c.IsNonEncount = false;
            dt.IsAutoSaveNowEventSkip = false;
            MenuButtonSetState(true);
        }
        // This call passes false, so once the wait has passed it clears IS_MAP_CHANGE_AFTER but
        // still returns true. Field input therefore resumes on the following frame.
        if (IsCheckMapChangeAfter(false) || FadeCtrl.IsCheckNowFade(false))
        {
            return;
        }
        OnSceneChangeAfter();

        // イベント使用中かな？
        if (_isEventPlayAllPlaying || SingletonMonoBehaviour<GMessage>.Instance.IsActive)
        {
            PadCtrl.EventSetting();
            _c.DoUpdateEventNow();

            if (isEx[IS_GUIDE])
            {
                isEx[IS_GUIDE] = false;
                DeleteGuide();
            }
            // ビックマップ表示中ならビックマップ終了
            if (isEx[IS_BIG_MAP])
            {
                exData[I_TURN_STATE] = 0;
                isEx[IS_BIG_MAP] = false;
                ui.SetUIActive(UserUI.eUIKind.Canvas_BigMap, false);
                ReleaseBigMap();
            }
            // アイテム表示中ならアイテム終了
            if (isEx[IS_ITEM_LIST])
            {
                exData[I_TURN_STATE] = 0;
                isEx[IS_ITEM_LIST] = false;
                OffItemList();
                ui.SetUIActive(UserUI.eUIKind.Canvas_Field, true);
            }
            if (isEx[IS_TITLE_BACK_UI])
            {
                HideTitleBackUI();
            }
            // A system message or telop stops the main player so walking input does not carry on
            // behind it.
            if (Evt.IsSysMes || Evt.IsTelop)
            {
                _c.SetMainPlayerMoveDirection(Vector2.zero);
            }

            return;
        }
        _c.DoUpdate();

        // While the hard-key manager waits on a button group, no turn handler runs this frame.
        if (hardKey.IsGroupSetWaiting()) { return; }

        // Runs the handler for the current turn state. A handler returning false would re-dispatch
        // at once on whatever state it set. Every handler here returns true, so exactly one runs
        // per frame. A value outside 0 to 4 matches no case and leaves the loop.
        while (true)
        {
            switch (exData[I_TURN_STATE]){
                case 0:
                    if(TurnField(_isEventPlaying)){break;}
                    continue;
                case 1:
                    if(TurnItemList()){break;}
                    continue;
                case 2:
                    if(TurnShop()){break;}
                    continue;
                case 3:
                    if(TurnBigMap()){break;}
                    continue;
                case 4:
                    if(TurnReview()){break;}
                    continue;
            }
            break;
        }
        UpdateAfter();
    }

    void FixedUpdate()
    {
        // Only physics-rate character movement runs here. Input and turn handling stay in Update.
        if(!IsCheckUpdateProc(true)){
            return;
        }
        CharacterManager.Instance.DoFixedUpdate();
    }
    /// <summary>
    /// True while the post-load wait, a fade or an event is active. It closes the menu request and
    /// the title-back confirm. It passes true, so it does not clear the post-load flag.
    /// </summary>
    public bool IsCheckCanselProc()
    {
        return (IsCheckMapChangeAfter(true) || FadeCtrl.IsCheckNowFade(true) || IsEventPlaying());
    }

    private void HideTitleBackUI()
    {
        isEx[IS_TITLE_BACK_UI] = false;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Field_TitleBack, false);
    }

    /// <summary>
    /// Passing false hides the pad canvas and makes the field UI group invisible and
    /// non-interactive, and sets Evt.IsFieldUIFadeCansel. Passing true shows the pad and starts the
    /// field UI fade-in. LoadingMapData calls it with false at its start and HoldDataAllPrev with
    /// true at its end.
    /// </summary>
    public void SetMapMainEventEnd(bool _isEnd)
    {
        isEx[IS_MAP_MAIN_EVENT_END] = _isEnd;
        Evt.IsFieldUIFadeCansel = !_isEnd;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Pad, _isEnd);
        if (!_isEnd)
        {
            Evt.FieldUIGroup.alpha = 0;
            Evt.FieldUIGroup.blocksRaycasts = false;
            Evt.FieldUIGroup.interactable = false;
        }
        else
        {
            Evt.FieldUIFadeProc(true);
        }
    }

    /// <summary>
    /// Handles the field turn. A UI button event is read first. When the hard-key manager is
    /// enabled, X, Start, Y and L replace it with item list, menu, guide and big map, in that
    /// order, so only the first key pressed counts. Buttons open their panel and return. Otherwise
    /// the title-back confirm, the post-load pad wait, movement and the confirm action are
    /// processed in turn.
    /// </summary>
    private bool TurnField(bool _isEventPlaying)
    {
        if (_isEventPlaying)
        {
            ui.InitButton();
        }

        if (SingletonMonoBehaviour<CaptureManager>.Instance.IsCaptureTouch()) { return true; }

        UserUI.eButtonUniquType _btUnique = ui.GetButtonEventUnique();

        if (hardKey.IsCheckEnable())
        {
            if (hardKey.GetInputKey(eHardKeyKind.X, eHardKeyInput.Down))
            {
                _btUnique = UserUI.eButtonUniquType.Filed_Item;
            }
            else if (hardKey.GetInputKey(eHardKeyKind.Start, eHardKeyInput.Down))
            {
                _btUnique = UserUI.eButtonUniquType.Filed_Menu;
            }
            else if (hardKey.GetInputKey(eHardKeyKind.Y, eHardKeyInput.Down))
            {
                _btUnique = UserUI.eButtonUniquType.Field_Guide;
            }
            else if (hardKey.GetInputKey(eHardKeyKind.L, eHardKeyInput.Down))
            {
                _btUnique = UserUI.eButtonUniquType.Filed_Minimap_Chapter;
            }
        }

        switch (_btUnique)
        {
            // Opening the item list stops the party first. If OnItemList fails, the field stays
            // active and the code falls through to the rest of the field turn. On success the turn
            // moves to 1 and the field and pad canvases are hidden until TurnItemList closes the
            // list.
            case UserUI.eButtonUniquType.Filed_Item:
                CharacterManager.Instance.SetCharacterMoveStopParty();
                CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);

                exData[I_ITEM_LIST_ID] = -1;
                
                if (!OnItemList(I_ITEM_LIST_ID, false))
                {
                    break;
                }
                exData[I_TURN_STATE] = 1;
                isEx[IS_ITEM_LIST] = true;
                ui.SetUIActive(UserUI.eUIKind.Canvas_Field, false);
                PadCtrl.NonFixedPadHide(false, false);
                ui.SetUIActive(UserUI.eUIKind.Canvas_Pad, false);
                return true;
            case UserUI.eButtonUniquType.Filed_Menu:
                CharacterManager.Instance.SetCharacterMoveStopParty();
                // The menu is only requested here. IsCheckSceneChange starts the change on the
                // next Update unless IsCheckCanselProc cancels it.
                isEx[IS_MENU] = true;
                return true;
            case UserUI.eButtonUniquType.Filed_PadChange:
                // Toggles between fixed and floating pad and saves the system setting straight
                // away.
                ChangePad(!dt.SysPadFixed);
                dt.ProcAutoSaveSystem();
                return true;
            case UserUI.eButtonUniquType.Filed_Minimap_Chapter:
                CharacterManager.Instance.SetCharacterMoveStopParty();
                CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);

                // Turn 3 shows the big map. SetChapter(false) fills the big map's chapter widgets,
                // and SetBigMap sizes the map image and places the icons.
                exData[I_TURN_STATE] = 3;
                isEx[IS_BIG_MAP] = true;
                ui.SetUIActive(UserUI.eUIKind.Canvas_BigMap, true);
                SetChapter(false);
                SetBigMap();
                PadCtrl.NonFixedPadHide(false, false);

                return true;
            case UserUI.eButtonUniquType.Field_Guide:
                CharacterManager.Instance.SetCharacterMoveStopParty();

                // The guide button toggles. Turning it on builds the path, which may first go
                // through the SDK callback in RunCreateGuide. Turning it off removes the arrows.
                isEx[IS_GUIDE] = !isEx[IS_GUIDE];
                if (isEx[IS_GUIDE])
                {
                    RunCreateGuide(true);
                }
                else
                {
                    DeleteGuide();
                }

                return true;
            case UserUI.eButtonUniquType.Field_Ads:
                CharacterManager.Instance.SetCharacterMoveStopParty();
                CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);

                Evt.SetConsumeUI(false, 6, 0, 31);

                return true;
        }
        // ハードキーチェック
        if (!hardKey.IsCheckEnable())
        {
            if (!isEx[IS_TITLE_BACK_UI])
            {
                if (!IsCheckCanselProc())
                {
                    if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                    {
                        hardKey.SetInputKeyDelay();
                        ui.SetUIActive(UserUI.eUIKind.Canvas_Field_TitleBack, true);
                        isEx[IS_TITLE_BACK_UI] = true;
                        CharacterManager.Instance.SetCharacterMoveStopParty();
                        CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);
                        return true;
                    }
                }
            }
            else
            {
                if (IsCheckCanselProc())
                {
                    HideTitleBackUI();
                }
                bool _result = false;
                bool _pushInput = false;

                if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    _pushInput = true;
                    _result = false;
                    hardKey.SetInputKeyDelay();
                }
                if (_pushInput || ui.IsButtonEventYesNo(ref _result))
                {
                    if (_result)
                    {
                        isEx[IS_TITLE] = true;

                    }
                    else
                    {
                        HideTitleBackUI();
                    }
                }
                return true;
            }
        }

        // マップロード直後にはタップ防止
        if (isEx[IS_PAD_WAIT])
        {
            PadCtrl.MapChangeWaitSetting();
            CharacterManager.Instance.CtrlMain.StopMove();
            CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);
            if (PadCtrl.PadOption.IsFixed && !hardKey.IsCheckEnable())
            {
                if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Began))
                {
                    isEx[IS_PAD_WAIT] = false;
                }
                else
                {
                    if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Ended))
                    {
                        isEx[IS_PAD_WAIT] = false;
                    }
                    return true;
                }
            }
            else
            {
                isEx[IS_PAD_WAIT] = false;
                return true;
            }
        }

        PadCtrl.Run(this);

        Vector2 _ctrlVec = new Vector2();

        PadCtrl.GetActionMoveFlag(ref _ctrlVec, false);

        // IS_PAD_ZERO cancels the pad vector; a hard-key axis read just below still replaces it.
        if (isEx[IS_PAD_ZERO]) { _ctrlVec = Vector2.zero; }

        // Hard-key movement is limited to four directions. The larger axis wins and ties keep x,
        // so (0.7, 0.5) becomes (1, 0). Normalize leaves a zero vector at zero.
        if (hardKey.IsCheckEnable())
        {
            hardKey.CreateAxisVector();
            _ctrlVec = hardKey.GetAxisVector();

            // まだ上下左右はOnlyなんで
            if (Mathf.Abs(_ctrlVec.x) >= Mathf.Abs(_ctrlVec.y))
            {
                _ctrlVec.y = 0f;
            }
            else
            {
                _ctrlVec.x = 0f;
            }
            _ctrlVec.Normalize();
        }
        CharacterManager.Instance.SetMainPlayerMoveDirection(_ctrlVec);

        bool _isConfirm = false;

        // The floating pad reports its own confirm action. The fixed pad uses the front-check
        // button. Pressing A confirms in either mode.
        if (!PadCtrl.PadOption.IsFixed)
        {
            _isConfirm = PadCtrl.GetActionConfirmFlag();
        }
        else
        {
            if (_btUnique == UserUI.eButtonUniquType.Filed_FrontCheck)
            {
                _isConfirm = true;
            }
        }
        if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)) { _isConfirm = true; }
        CharacterManager.Instance.SetMainPlayerActionConfirm(_isConfirm);

        // The guide is trimmed to the player's tile and animated only while it is switched on.
        if (isEx[IS_GUIDE])
        {
            ProcGuide();
        }

        return true;
    }

    /// <summary>
    /// Closes the list when an item is chosen or Back is pressed. When selection is allowed, the
    /// chosen index becomes dt.UserSelectItem. SetItemButton refreshes the button icon. Closing
    /// returns to turn 0 and shows the field and pad canvases again.
    /// </summary>
    private bool TurnItemList()
    {
        bool _isEnd = false;
        if (SelectItemList(I_ITEM_LIST_ID, false, IsItemCanSelect))
        {
            _isEnd = true;
            OffItemList();
            if (IsItemCanSelect)
            {
                dt.UserSelectItem = exData[I_ITEM_LIST_ID];
            }
            SetItemButton();
        }
        if (BackItemList() || _isEnd)
        {
            exData[I_TURN_STATE] = 0;
            isEx[IS_ITEM_LIST] = false;
            ui.SetUIActive(UserUI.eUIKind.Canvas_Field, true);
            ui.SetUIActive(UserUI.eUIKind.Canvas_Pad, true);
        }
        return true;
    }

    private bool TurnShop()
    {
        ShopProc();
        return true;
    }

    /// <summary>
    /// The big map only waits for Back (or B). Closing returns to turn 0, hides the canvas and
    /// drops the map sprite reference through ReleaseBigMap.
    /// </summary>
    private bool TurnBigMap()
    {
        UserUI.eButtonUniquType _btUnique = ui.GetButtonEventUnique();

        if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) { _btUnique = UserUI.eButtonUniquType.Back; }

        switch (_btUnique)
        {
            case UserUI.eButtonUniquType.Back:
                exData[I_TURN_STATE] = 0;
                isEx[IS_BIG_MAP] = false;
                ui.SetUIActive(UserUI.eUIKind.Canvas_BigMap, false);
                ReleaseBigMap();
                return true;
        }
        return true;
    }
    private bool TurnReview()
    {
        ReviewProc();
        return true;
    }
    /// <summary>
    /// シーン遷移チェック
    /// </summary>
    /// <returns>遷移中はtrue</returns>
    private bool IsCheckSceneChange()
    {
        // IS_LOADING latches the change, so every later frame returns true until the scene is
        // replaced.
        if (isEx[IS_LOADING]) { return true; }

        bool _isChangeScene = false;

        // エンカウントに入ったかどうか
        if (isEx[IS_ENCOUNT])
        {
            _isChangeScene = true;
            exData[I_CHANGE_SCENE_KIND] = (int)UserScene.eSceneKind.Battle;
        }
        else
            // メニュー開いた
            if (isEx[IS_MENU])
            {
                if (IsCheckCanselProc())
                {
                    isEx[IS_MENU] = false;
                    return false;
                }
                _isChangeScene = true;
                exData[I_CHANGE_SCENE_KIND] = (int)UserScene.eSceneKind.Menu;
            }
        else
            if (isEx[IS_TITLE])
            {
                _isChangeScene = true;
                exData[I_CHANGE_SCENE_KIND] = (int)UserScene.eSceneKind.Title;
            }

        if (!_isChangeScene) { return false; }
        // A negative wait starts loading at once. A battle sets one second, during which
        // EncountEffectFadeProc plays. m_isViewLoadBar shows the loading bar only for the menu.
        float _waitCount = -1f;
        bool m_isViewLoadBar = false;

        isEx[IS_LOADING] = true;
        SceneChangeDataHold _hold = SingletonMonoBehaviour<SceneChangeDataHold>.Instance;
        // The current BGM name is saved so HoldDataAllPrev can resume it after the other scene.
        _hold.SaveFieldBgm = SingletonMonoBehaviour<AudioManager>.Instance.NowBgmName;
        ui.EventSystemDisable();

        // Write Sound
        switch (exData[I_CHANGE_SCENE_KIND]){
            // Battle stops the BGM, plays the table SE, and holds the current map and tileset for
            // the return trip. Menu holds the same data and also saves the player's position.
            // Title only stops the BGM.
            case (int)UserScene.eSceneKind.Battle:
                SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName((eSeName)dt.TableSE), 0f);
                _hold.MapPrevData = this.MapData.MapData;
                _hold.TileSetPrevData = this.MapData.Tileset;

                _waitCount = 1f;
                EncountEffectProc();
                break;
            case (int)UserScene.eSceneKind.Menu:
                m_isViewLoadBar = true;
                _hold.MapPrevData = this.MapData.MapData;
                _hold.TileSetPrevData = this.MapData.Tileset;
                dt.MainPlayerPositionSave();
                break;
            case (int)UserScene.eSceneKind.Title:
                SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
                break;
        }

        if (_waitCount < 0f)
        {
            LoadingManager _load = SingletonMonoBehaviour<LoadingManager>.Instance;
            _load.InitAction(m_isViewLoadBar, false);
            _load.SetAction(ChangeScene, 1);
            _load.LoadStart();
        }
        else
        {
            StartCoroutine(Util.DelayMethodTime(_waitCount, ()=>
            {
                LoadingManager _load = SingletonMonoBehaviour<LoadingManager>.Instance;
                _load.InitAction(m_isViewLoadBar, false);
                _load.SetAction(ChangeScene, 1);
                _load.LoadStart();
            }));
        }
        return true;
    }

    // シーンチェンジ同期
    private System.Collections.Generic.IEnumerator<float> ChangeScene()
    {
        // Runs as the LoadingManager action. It first takes snapshots (party sprites, map
        // position), then hands the player, party, NPC, eventer and encounter parents to
        // SceneChangeDataHold so they survive the scene load.
        hardKey.InitGroup();
        SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = true;
        int _kind = exData[I_CHANGE_SCENE_KIND];
        SetPartySprite();
        dt.SetBattlePartyLength();
        dt.SetUserMapPosition(MainPlayer.localPosition);
        CharacterManager.Instance.AllHideEventIcon();
        // Clearing Field stops the main player from referring back to this scene while it is held
        // elsewhere.
        MainPlayer.gameObject.GetComponent<MainPlayerController>().Field = null;

        SceneChangeDataHold _hold = SingletonMonoBehaviour<SceneChangeDataHold>.Instance;
        _hold.DataHold(MainPlayer);
        _hold.DataHold(SubPlayerParent);
        _hold.DataHold(NpcParent);
        _hold.DataHold(EventerParent);
        _hold.DataHold(EncParent);

        // チェンジモード

        eSceneName _chSScene = eSceneName.BattleScene;
        // An unmatched kind keeps the BattleScene default.
        switch (_kind)
        {
            case (int)UserScene.eSceneKind.Battle: _chSScene = eSceneName.BattleScene; break;
            case (int)UserScene.eSceneKind.Menu: _chSScene = eSceneName.MenuScene; break;
            case (int)UserScene.eSceneKind.Title: _chSScene = eSceneName.TitleScene; break;
        }
        System.Collections.Generic.IEnumerator<float> _scene =
            SingletonMonoBehaviour<SceneChangeManager>.Instance.ChangeSceneAsync_2(_chSScene);
        // Each progress value the async load yields is passed on to LoadingManager.
        while (_scene.MoveNext()) { yield return _scene.Current; }
        // ロードステップ進める
        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

        // チェンジ先のシーンが出来るまで待機
        while (!IsCheckSceneChangeEnd(_kind))
        { yield return -1f; }

        // チェンジ後のseting
        switch (_kind)
        {
            // Battle and Menu pause the field effects so they resume where they stopped in
            // HoldDataAllPrev. Title clears the effects and all held data instead, and saves,
            // because nothing comes back to this map.
            case (int)UserScene.eSceneKind.Battle:
                {
                    SingletonMonoBehaviour<EffectManager>.Instance.PauseOn((int)EffectManager.eEffectType.Field);
                    SingletonMonoBehaviour<EffectManager>.Instance.TrakingPauseOn((int)EffectManager.eEffectType.Field);

                    BattleScene _battle = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);
                    SingletonMonoBehaviour<OriginalTexture>.Instance.LoadResourceImageData((int)OriginalTexture.eLoadKind.Battle);
                    SingletonMonoBehaviour<AudioManager>.Instance.LoadBgm(eBgmNameExtension.GetName((eBgmName)dt.TableBGM));
                }
                break;
            case (int)UserScene.eSceneKind.Menu:
                {
                    SingletonMonoBehaviour<EffectManager>.Instance.PauseOn((int)EffectManager.eEffectType.Field);
                    SingletonMonoBehaviour<EffectManager>.Instance.TrakingPauseOn((int)EffectManager.eEffectType.Field);

                    MenuScene _menu = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<MenuScene>(UserScene.eSceneKind.Menu);
                    _menu.UIInitSetting();
                    _menu.SetAnimationList(CharacterManager.Instance.CtrlMain.GetComponent<DirectionalAnimation>());

                    // Each sub player's animation is handed to the menu along with the main
                    // player's.
                    if (CharacterManager.Instance.CtrlSub != null)
                    {
                        int _endIndex = CharacterManager.Instance.CtrlSub.Count;
                        for (int _idx = 0; _idx < _endIndex; _idx++)
                        {
                            _menu.SetAnimationList(CharacterManager.Instance.CtrlSub[_idx].GetComponent<DirectionalAnimation>());
                        }
                    }

                }
                SingletonMonoBehaviour<CaptureManager>.Instance.SetActive(false);
                break;
            case (int)UserScene.eSceneKind.Title:
                {
                    SingletonMonoBehaviour<EffectManager>.Instance.DataClear(0);

                    TitleScene _title = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
                    SingletonMonoBehaviour<SceneChangeDataHold>.Instance.AllDataClear();
                    _title.LoadAfterInitSetting(true);
                }
                SingletonMonoBehaviour<CaptureManager>.Instance.SetActive(false);
                dt.SaveGameData(false, 1, 12);
                break;
        }

        CharacterManager.Instance.DataClear();

        SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = false;
    }
    /// <summary>
    /// A scene counts as ready once SceneManager returns a non-null instance for the kind. Any
    /// other kind returns false.
    /// </summary>
    private bool IsCheckSceneChangeEnd(int _kind)
    {
        switch (_kind)
        {
            case (int)UserScene.eSceneKind.Battle: return (SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle) != null);
            case (int)UserScene.eSceneKind.Menu: return (SingletonMonoBehaviour<SceneManager>.Instance.GetScene<MenuScene>(UserScene.eSceneKind.Menu) != null);
            case (int)UserScene.eSceneKind.Title: return (SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title) != null);
        }
        return false;
    }

    /// <summary>
    /// Slot 0 gets the main player's down-facing sprite, frame 1. Slots 1 to PARTY_LENGTH-1 are
    /// cleared first, then each party member id is matched against a sub player's CharaNumber and
    /// the first match's sprite is used. An empty slot (-1) or an unmatched id stays null.
    /// </summary>
    public void SetPartySprite()
    {
        OriginalTexture _t = SingletonMonoBehaviour<OriginalTexture>.Instance;
        _t.PartySprite[0] = MainPlayer.gameObject.GetComponent<DirectionalAnimation>()
            .GetCurrentSprite(eAnimDir.Down, 1);

        for (int _i = 1; _i < OriginalGameData.PARTY_LENGTH; _i++)
        {
            _t.PartySprite[_i] = null;
        }
        for (int _i = 1; _i < OriginalGameData.PARTY_LENGTH; _i++)
        {
            if (dt.dataParty[_i] == -1)
            {
                _t.PartySprite[_i] = null;
            }
            else
            {
                foreach (Transform _t2 in SubPlayerParent)
                {
                    SubPlayerController _sC = _t2.gameObject.GetComponent<SubPlayerController>();
                    if (dt.dataParty[_i] == _sC.CharaNumber)
                    {
                        _t.PartySprite[_i] = _t2.gameObject.GetComponent<DirectionalAnimation>()
                            .GetCurrentSprite(eAnimDir.Down, 1);
                        break;
                    }
                }
            }
        }
    }

    // シーンチェンジ前データ保持
    public void HoldDataAllPrev(int _scene)
    {
        // Called after returning from battle or menu with the kind of scene left. It puts the held
        // objects back under this scene's parents, registers them with CharacterManager again,
        // runs the full post-scene setup, unpauses effects and resumes the field BGM.
        SceneChangeDataHold _hold = SingletonMonoBehaviour<SceneChangeDataHold>.Instance;
        CharacterManager _chC = CharacterManager.Instance;

        // 主人公の位置を取得
        Transform _mainP = _hold.GetChild(MainPlayer);
        // The held player's position updates the saved map position. The live player is then
        // placed at the centre of that tile.
        dt.SetUserMapPosition(_mainP.localPosition);
        MainPlayer.localPosition = GetMapNumberPosition(dt.UseMapX, dt.UseMapY, _mainP.localPosition.z);

        // 主人公のアニメーションのセット
        DirectionalAnimation _mA = MainPlayer.gameObject.GetComponent<DirectionalAnimation>();
        // Direction, controller and index are copied from the held player so the live player looks
        // the same as before the change.
        DirectionalAnimation _bA = _mainP.gameObject.GetComponent<DirectionalAnimation>();
        _mA.AnimDirection = _bA.AnimDirection;
        _mA.DirectionalAnimController = _bA.DirectionalAnimController;
        _mA.AnimIndex = _bA.AnimIndex;
        MainPlayer.gameObject.GetComponent<BaseCharacterController>().ChangePositionAfter();
        _chC.EntryMainPlayer(MainPlayer.gameObject.GetComponent<MainPlayerController>());
        Camera.main.gameObject.GetComponent<MoveCamera>().ResetCamera(MainPlayer.localPosition);

        // サブキャラのデータ保持
        _hold.ChangeChildParent<SubPlayerController>(SubPlayerParent);
        foreach (Transform _t in SubPlayerParent.transform)
        {
            SubPlayerController _sC = _t.gameObject.GetComponent<SubPlayerController>();
            if (_sC == null)
            {
                continue; // 変な物が混ざるかもしれないので
            }
            _sC.ChangePositionAfter();
            _chC.EntrySubPlayer(_sC);

            // サブキャラデータセットから座標を再セット
            int _x = (int)(_sC.transform.localPosition.x / 0.24f);
            int _y = (int)(_sC.transform.localPosition.y * -1f / 0.24f);
            _sC.transform.localPosition = GetMapNumberPosition(_x, _y, _sC.transform.localPosition.z);
        }

        _hold.ChangeChildParent<NonPlayerController>(NpcParent);
        // イベンターは、AddComponentから取ってきているからシステムメッセージ（Enableから始まる)
        // よりも先に実行されてしまう
        foreach (Transform _t in NpcParent.transform)
        {
            // NPCs are registered, and so is any eventer attached to an NPC (LoadingEventData adds
            // those to characters). Children without a controller are skipped.
            NonPlayerController _nC = _t.gameObject.GetComponent<NonPlayerController>();
            if (_nC == null)
            {
                continue; // 変な物が混ざるかもしれないので
            }
            _chC.EntryNonPlayer(_nC);

            FiledEventer _fEv = _t.gameObject.GetComponent<FiledEventer>();
            if (_fEv == null)
            {
                continue;
            }
            _chC.EntryEventer(_fEv);
        }
        _hold.ChangeChildParent<FiledEventer>(EventerParent);
        foreach (Transform _t in EventerParent.transform)
        {
            FiledEventer _fEv = _t.gameObject.GetComponent<FiledEventer>();
            if (_fEv == null)
            {
                continue;
            }
            _chC.EntryEventer(_fEv);
        }
        // Encounter data children are registered. Encounter tables are moved back under EncParent
        // but not registered.
        _hold.ChangeChildParent<EncountData>(EncParent);
        foreach (Transform _t in EncParent.transform)
        {
            EncountData _enc = _t.GetComponent<EncountData>();
            if (_enc == null)
            {
                continue;
            }
            _chC.EntryEncountData(_enc);
        }
        _hold.ChangeChildParent<EncountTable>(EncParent);

        // The hold is cleared only after every parent has taken its children back.
        _hold.AllDataClear();

        SceneChangeAfterProc(false);

        // Only a return from battle autosaves. Both battle and menu unpause the field effects
        // paused in ChangeScene.
        switch (_scene)
        {
            case (int)UserScene.eSceneKind.Battle:
                dt.ProcAutoSave(1, 1, 12);
                SingletonMonoBehaviour<EffectManager>.Instance.PauseOff((int)EffectManager.eEffectType.Field);
                SingletonMonoBehaviour<EffectManager>.Instance.TrakingPauseOff((int)EffectManager.eEffectType.Field);
                break;
            case (int)UserScene.eSceneKind.Menu:
                SingletonMonoBehaviour<EffectManager>.Instance.PauseOff((int)EffectManager.eEffectType.Field);
                SingletonMonoBehaviour<EffectManager>.Instance.TrakingPauseOff((int)EffectManager.eEffectType.Field);
                break;
        }
        // Bgmが戻し対象以外だった場合は、sceneholdに保存されているBgm情報で上書きする
        if(_hold.SaveFieldBgm.IndexOf("jingle") < 0)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBgm(_hold.SaveFieldBgm, -1f, -1f);
        }
        SetMapMainEventEnd(true);
    }
    /// <summary>
    /// シーンチェンジ後の初期処理
    /// </summary>
    /// <param name="_isMap">マップ変更ならtrue</param>
    private void SceneChangeAfterProc(bool _isMap)
    {
        // Shared setup after a map load or a scene return: chapter display, walk grid (which also
        // drops the guide), item button, buttons and minimap. A map change (_isMap true) stops
        // there. A return or initial load also sets up the pad, capture, the hidden gain popup and
        // the timer.
        SetChapter(true);
        
        CreateMapWalkData();
        SetItemButton();
        ui.InitButton();
        SetMiniMap();

        CharacterManager.Instance.IsMinimapUpdate = true;
        if (_isMap) { return; }

        InitPad();
        SingletonMonoBehaviour<CaptureManager>.Instance.SetActive(true);

        GetItemText.gameObject.SetActive(false);

        TimerSet();
    }

    /// <summary>
    /// Marks the game cleared and enables new game plus, and adds play time only on the first
    /// clear. It saves, then opens the review prompt (turn 4). The review prompt's final Yes sets
    /// IS_TITLE.
    /// </summary>
    public void SceneChangeTitle()
    {
        dt.NewGamePlus = true;
        if (!dt.SysGameClear)
        {
            dt.UpdatePlayTime();
        }
        dt.SysGameClear = true;
        dt.IsEventAutoSaveSkip = false;

        dt.SaveGameData(true, 1, 9);
        dt.SaveGameData(true, 1, 10);
        dt.SaveGameData(true, 0, 0);
        dt.SaveGameData(false, 1, 12);
        Evt.IsPlayerStopEvent = false;
        ReviewOn();
    }
    private void EncountEffectProc()
    {
        StartCoroutine(EncountEffectFadeProc());
    }

    /// <summary>
    /// Encounter transition. The image fades in to EncFlashColor and back out, then collapses to
    /// zero height in EncFadeColor, waits, and grows back to full height over EncFadeTime. Full
    /// height is 1334 / AspectX * AspectY; with AspectX 16 and AspectY 9 that is about 750.4.
    /// </summary>
    private IEnumerator EncountEffectFadeProc()
    {
        Util.CalcScreenAspect();
        float _width = EncEffectImage.rectTransform.sizeDelta.x;
        float _height = 1334f / Util.AspectX * Util.AspectY;
        Color _flashColor = EncFlashColor;
        _flashColor.a = 0f;
        EncEffectImage.color = _flashColor;
        EncEffectImage.rectTransform.sizeDelta = new Vector2(_width, _height);
        EncEffectImage.gameObject.SetActive(true);

        float _setTime = EncFlashInTime;
        float _endTime = Time.time + _setTime;
        float _rate;
        while(_endTime > Time.time)
        {
            // rate rises from 0 to 1 over the phase. With a 0.05 s phase and 0.02 s left, rate is
            // 0.6 and alpha is 0.6 of the target.
            _rate = 1 - (_endTime - Time.time) / _setTime;
            _flashColor.a = EncFlashColor.a * _rate;
            EncEffectImage.color = _flashColor;
            yield return null;
        }
        EncEffectImage.color = EncFlashColor;

        _setTime = EncFlashOutTime;
        _endTime = Time.time + _setTime;

        while(_endTime > Time.time)
        {
            _rate = (_endTime - Time.time) / _setTime;
            _flashColor.a = EncFlashColor.a * _rate;
            EncEffectImage.color = _flashColor;
            yield return null;
        }
        EncEffectImage.rectTransform.sizeDelta = new Vector2(_width, 0f);
        EncEffectImage.color = EncFadeColor;
        _setTime = EncFlashWaitTime;
        _endTime = Time.time + _setTime;
        while(_endTime > Time.time)
        {
            yield return null;
        }

        _setTime = EncFadeTime;
        _endTime = Time.time + _setTime;
        while(_endTime > Time.time)
        {
            _rate = 1 - (_endTime - Time.time) / EncFadeTime;
            EncEffectImage.rectTransform.sizeDelta = new Vector2(_width, _height * _rate);
            yield return null;
        }
        EncEffectImage.rectTransform.sizeDelta = new Vector2(_width, _height);
    }
    

    /// <summary>
    /// マップチェンジをセットする
    /// </summary>
    /// <param name="_mapID">変更先のマップ番号</param>
    public void SetMapChange(int _mapID)
    {
        // Uses the map's default entry tile and facing from its load record.
        SetMapChange(
            _mapID,
            MapDataSC.GetLoadData(_mapID).data[OriginalGameData.CONST_MAP_DATAPOSITION_X],
            MapDataSC.GetLoadData(_mapID).data[OriginalGameData.CONST_MAP_DATAPOSITION_Y],
            MapDataSC.GetLoadData(_mapID).data[OriginalGameData.CONST_MAP_DATADIR]);
    }
    /// <summary>
    /// マップチェンジをセットする
    /// </summary>
    /// <param name="_mapID">変更先のマップ番号</param>
    /// <param name="_x">変更先のマップX座標</param>
    /// <param name="_y">変更先のマップY座標</param>
    /// <param name="_dir">変更先のマップ向き</param>
    public void SetMapChange(int _mapID, int _x, int _y, int _dir)
    {
        // Stores the destination in the exData slots that LoadingMapData reads, lets
        // CharacterManager prepare, and starts the load.
        exData[I_CHANGE_MAP_ID] = _mapID;
        exData[I_CHANGE_MAP_X] = _x;
        exData[I_CHANGE_MAP_Y] = _y;
        exData[I_CHANGE_MAP_DIR] = _dir;
        CharacterManager.Instance.MapChange();
        StartMapChange();
    }

    /// <summary>
    /// LoadingManager shows the loading bar and runs LoadMapChange as its action.
    /// </summary>
    public void StartMapChange()
    {
        LoadingManager _loadMg = SingletonMonoBehaviour<LoadingManager>.Instance;
        _loadMg.InitAction(true, false);
        _loadMg.SetAction(LoadMapChange, 3);
        _loadMg.LoadStart();
    }


    /// <summary>
    /// 開始イベントあり？
    /// </summary>
    /// <returns>あるならflag true</returns>
    public bool IsCheckStartEvent()
    {
        // Stays true while the "ev_map_s" eventer runs the map's start label. When it stops,
        // IS_NOW_START_EV is cleared so Update returns to normal handling.
        if (!Evt.IsPlayingEventer("ev_map_s", MapDataSC.GetLoadData(dt.UserMapID).strData[OriginalGameData.CONST_MAP_DATASTR_START]))
        {
            isEx[IS_NOW_START_EV] = false;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs the map's start event when its label is neither empty nor "-1". It then arms the pad
    /// wait, ends map loading and starts the post-load wait, whose deadline is now plus
    /// MapChangeAfterWait.
    /// </summary>
    public void SetMapChangeAfter()
    {
        string _iEvS = MapDataSC.GetLoadData(dt.UserMapID).strData[OriginalGameData.CONST_MAP_DATASTR_START];
        isEx[IS_NOW_START_EV] = false;
        // 開始イベントあり？
        if (!string.IsNullOrEmpty(_iEvS))
        {
            if (!_iEvS.Equals("-1"))
            {
                isEx[IS_NOW_START_EV] = true;
                SetEventer("ev_map_s", _iEvS);
                IsPlayAllEvent();
            }
        }
        isEx[IS_PAD_WAIT] = true;
        PadCtrl.EventSetting();
        isEx[IS_MAP_LOADING] = false;
        isEx[IS_MAP_CHANGE_AFTER] = true;

        exDataf[F_MAP_CHANGE_AFTER_WAIT] = Time.time + MapChangeAfterWait;
    }

    /// <summary>
    /// With the 0.5 s default, a load finishing at t = 10 gives a deadline of 10.5, and calls
    /// before then return true. The first non-fixed call at or after 10.5 clears the flag and still
    /// returns true, so input starts a frame later. Fixed calls never clear it.
    /// </summary>
    public bool IsCheckMapChangeAfter(bool _isFixed)
    {
        if (!isEx[IS_MAP_CHANGE_AFTER])
        {
            return false;
        }

        if (!_isFixed)
        {
            PadCtrl.EventSetting();
        }
        if (exDataf[F_MAP_CHANGE_AFTER_WAIT] > Time.time)
        {
            return true;
        }

        if (!_isFixed)
        {
            isEx[IS_MAP_CHANGE_AFTER] = false;
        }
        return true;
    }

    [Header("----- Other ------")]
    [SerializeField]
    private float mapChangeAfterWait = 0.5f;
    [SerializeField]
    private float MapWindowSize = 20f;

    public float MapChangeAfterWait{
        get { return mapChangeAfterWait; }
        set { mapChangeAfterWait = value; }
    }
    private FadeController FadeCtrl
    {
        get
        {
            if (___fadeCtrl == null)
            {
                ___fadeCtrl = ui.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade);
            }
            return ___fadeCtrl;
        }
    }
    private FadeController ___fadeCtrl;
    
    // データを読み込んでからマップチェンジを行う
    public IEnumerator<float> LoadMapChange()
    {
        // The NPC, eventer and encounter parents are emptied in turn. Destroy takes effect at the
        // end of the frame, so each stage yields -1 until childCount reaches zero, then advances
        // the loading progress.
        isEx[IS_MAP_LOADING] = true;
        // 以下一つづつやる

        int _count = NpcParent.childCount;
        if (_count > 0)
        {
            foreach (Transform _s in NpcParent.transform)
            {
                Destroy(_s.gameObject);
            }
            while (true)
            {
                if(NpcParent.childCount > 0)
                {yield return -1f;}
                else
                {break;}
            }
        }

        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

        _count = EventerParent.childCount;
        if (_count > 0)
        {
            foreach (Transform _s in EventerParent.transform)
            {
                Destroy(_s.gameObject);
            }
            while (true)
            {
                if (EventerParent.childCount > 0)
                { yield return -1f; }
                else
                { break; }
            }
        }

        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

        _count = EncParent.childCount;
        if (_count > 0)
        {
            foreach (Transform _s in EncParent.transform)
            {
                Destroy(_s.gameObject);
            }
            while (true)
            {
                if (EncParent.childCount > 0)
                { yield return -1f; }
                else
                { break; }
            }
        }

        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

        // The map is loaded with the id stored by SetMapChange, and each progress value it yields
        // is passed on.
        IEnumerator<float> _loadMap = LoadingMapData(exData[I_CHANGE_MAP_ID], false);
        while (_loadMap.MoveNext()) { yield return _loadMap.Current; }

        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
    }

    // マップをロードしに行く
    public IEnumerator<float> LoadingMapData(int _mapID, bool _isInit)
    {
        // The field UI is hidden for the duration of the load. The event system is disabled only
        // for a map change and is re-enabled at the end.
        SetMapMainEventEnd(false);
        if (!_isInit)
        {
            ui.EventSystemDisable();
        }

        CharacterManager _c = CharacterManager.Instance;
        AllDeleteEventer();
        SingletonMonoBehaviour<EffectManager>.Instance.DataClear(0);

        // 各種初期設定
        float _val = -1f;
        // A map id of -1 falls back to map 2.
        if (_mapID == -1)
        {
            _mapID = 2;
        }
        dt.UserMapID = _mapID;
        // マップ読み込み中フラグをtrue;
        isEx[IS_MAP_LOADING] = true;
        SingletonMonoBehaviour<SceneChangeDataHold>.Instance.MapID = _mapID;

        // マップデータチェンジ
        MapData.ChangeMapData(MapDataSC.GetMapData(_mapID), TileSetSC.GetTileSet(0, dt.UserTileSet));
        // One yield after swapping the tile data, before the player is placed on it.
        yield return _val;

        // マップロードデータ
        MapLoadData _mapData = MapDataSC.GetLoadData(_mapID);

        int _x;
        int _y;
        int _dir;
        // 初期化時は、座標をセーブ
        if (_isInit)
        {
            // On initial load the saved tile is used, with -1 on either axis falling back to the
            // map's default entry. Facing always comes from the map record. The player's animation
            // is rebuilt from the saved character data.
            _x = dt.UseMapX;
            if (_x == -1) { _x = _mapData.data[OriginalGameData.CONST_MAP_DATAPOSITION_X]; }
            _y = dt.UseMapY;
            if (_y == -1) { _y = _mapData.data[OriginalGameData.CONST_MAP_DATAPOSITION_Y]; }
            _dir = _mapData.data[OriginalGameData.CONST_MAP_DATADIR];

            // 主人公のアニメーション上書き
            DirectionalAnimation _nA = MainPlayer.gameObject.GetComponent<DirectionalAnimation>();
            _nA.DirectionalAnimController =
                Resources.Load<DirectionalAnimationController>(FilePath.const_charaAnimFilePath + dt.charStr[0, OriginalGameData.CONST_ANI_KEY]);
            _nA.AnimIndex = dt.charData[0, OriginalGameData.CONST_ANIID];
        }
        else
        {
            _x = exData[I_CHANGE_MAP_X];
            _y = exData[I_CHANGE_MAP_Y];
            _dir = exData[I_CHANGE_MAP_DIR];
        }

        dt.UseMapX = _x;
        dt.UseMapY = _y;

        // Tile to world: tile (3, 5) becomes (0.84, -1.32), the tile's centre, with y going
        // negative down the map.
        MainPlayer.localPosition = GetMapNumberPosition(_x, _y, MainPlayer.localPosition.z);
        MainPlayer.gameObject.GetComponent<BaseCharacterController>().ChangePositionAfter();
        MainPlayer.gameObject.GetComponent<DirectionalAnimation>().AnimDirection = ConverteAnimDir(_dir);
        Camera.main.gameObject.GetComponent<MoveCamera>().ResetCamera(MainPlayer.localPosition);

        if (_isInit)
        {
            // Initial load creates one sub player for each non-negative party id after slot 0.
            // PartyNumber counts up from 0 and skips empty slots, so ids in slots 1 and 3 get
            // party numbers 0 and 1.
            int _endIndex = dt.dataParty.Length;
            int _index = 0;
            for (int _i = 1; _i < _endIndex; _i++)
            {
                int _charID = dt.dataParty[_i];
                if (_charID < 0) { continue; }
                GameObject _obj = Instantiate(SubPlayerPrefab) as GameObject;
                _obj.transform.SetParent(SubPlayerParent, false);

                SubPlayerController _sC = _obj.GetComponent<SubPlayerController>();
                _sC.PartyNumber = _index;
                _sC.CharaNumber = _charID;
                DirectionalAnimation _sA = _obj.GetComponent<DirectionalAnimation>();
                _sA.DirectionalAnimController =
                    Resources.Load<DirectionalAnimationController>(FilePath.const_charaAnimFilePath + dt.charStr[_charID, OriginalGameData.CONST_ANI_KEY]);
                _sA.AnimIndex = dt.charData[_charID, OriginalGameData.CONST_ANIID];
                _sC.CharaDataListID = _charID;
                _index++;
            }
        }

        // All sub players are stacked on the main player, hidden and given the same facing, so the
        // party starts together after each load.
        foreach (Transform _t in SubPlayerParent.transform)
        {
            _t.localPosition = MainPlayer.localPosition;
            SubPlayerController _sC = _t.gameObject.GetComponent<SubPlayerController>();
            _sC.ChangePositionAfter();
            _sC.OnHide();
            _t.gameObject.GetComponent<DirectionalAnimation>().AnimDirection = ConverteAnimDir(_dir);
        }


        // イベントのセット
        // イベントキャラクタのセット
        if (!string.IsNullOrEmpty(_mapData.strData[OriginalGameData.CONST_MAP_DATASTR_CHARACTER]))
        {
            // Each stage names an event file and a label and runs them with IsPlayAllEvent,
            // yielding one step before the next stage. An empty or "-1" string label means the map
            // has none.
            if (!_mapData.strData[OriginalGameData.CONST_MAP_DATASTR_CHARACTER].Equals("-1"))
            {
                SetEventer("ev_map_c", _mapData.strData[OriginalGameData.CONST_MAP_DATASTR_CHARACTER]);
                IsPlayAllEvent();
                yield return _val;
            }
        }

        // エンカウントのセット
        if (!string.IsNullOrEmpty(_mapData.strData[OriginalGameData.CONST_MAP_DATASTR_ENCOUNT]))
        {
            if (!_mapData.strData[OriginalGameData.CONST_MAP_DATASTR_ENCOUNT].Equals("-1"))
            {
                SetEventer("ev_map_e", _mapData.strData[OriginalGameData.CONST_MAP_DATASTR_ENCOUNT]);
                IsPlayAllEvent();
                yield return _val;
            }
        }


        // エンカウントイベント数初期化
        _c.EncountListClear();
        if (_mapData.checkData[OriginalGameData.CONST_MAP_DATACHECK_ENCJ])
        {
            SetEventer("ev_data", "ENCOUNT_LIST_DATA");
            IsPlayAllEvent();
            yield return -1f;

            SetEventer("ev_data", "ENCOUNT_TABLE_DATA");
            IsPlayAllEvent();
            yield return -1f;
        }

        // トレジャー生成
        _c.IsTreasureAlive = false;
        if (_mapData.checkData[OriginalGameData.CONST_MAP_DATACHECK_TRES])
        {
            SetEventer("ev_map_t", "SET_TREASURE_00");
            IsPlayAllEvent();
            yield return -1f;
        }

        // フィールドアイテム生成
        _c.IsFieldItemAlive = false;
        if (_mapData.checkData[OriginalGameData.CONST_MAP_DATACHECK_FIELDI])
        {
            SetEventer("ev_map_i", "SET_FIELD_ITEM_00");
            IsPlayAllEvent();
            yield return -1f;
        }

        // 人入口生成
        _c.IsGateAlive = false;
        if (_mapData.checkData[OriginalGameData.CONST_MAP_DATACHECK_GATE])
        {
            SetEventer("ev_map_g", "SET_GATE_00");
            IsPlayAllEvent();
            yield return -1f;
        }

        // パネル生成
        _c.IsPanelAlive = false;
        if (_mapData.checkData[OriginalGameData.CONST_MAP_DATACHECK_PANEL])
        {
            SetEventer("ev_map_panel", "SET_PANEL_GROUP");
            IsPlayAllEvent();
            yield return -1f;
            SetEventer("ev_map_panel", "SET_PANEL_DATA");
            IsPlayAllEvent();
            yield return -1f;
        }

        // Setup runs in this order: encounter images, then shared post-load setup, then the start
        // event and wait. Only a map change autosaves here.
        LoadImage();
        SceneChangeAfterProc(!_isInit);
        SetMapChangeAfter();

        if (!_isInit)
        {
            dt.ProcAutoSave(0, 1, 12);
        }
        if (!_isInit && !ui.IsEventSystemEnable())
        {
            StartCoroutine(ui.EventSystemLoadAfterEnable());
        }
    }

    /// <summary>
    /// Reads NPC records from the event stream in a fixed field order with no tags, so the order
    /// here must match the data exactly. The first value is a block count. Records follow until a
    /// character id of -1. Each numeric read is cast to short, so a 16-bit 0xFFFF reads as -1.
    /// </summary>
    public void LoadingCharaData(GEvent _evt)
    {
        int _length = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE); // Blocks

        // キャラクターのセット
        while (true)
        {
            int _setCharID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            // 他にデータが無ければ終了
            if (_setCharID == -1)
            { break; }

            int _mapID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _x = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _y = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _ofsX = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _ofsY = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            bool _isColl = _evt.GetReadEventBool();
            int _cannotUp = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _cannotDown = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _cannotLeft = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _cannotRight = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            bool _ani = _evt.GetReadEventBool();
            int _dir = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            bool _isMove = _evt.GetReadEventBool();
            int _speed = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);

            string _anime = _evt.ReadEventString();

            int _anID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);

            bool _isShadow = _evt.GetReadEventBool();
            bool _isMap = _evt.GetReadEventBool();

            GameObject _obj = Instantiate(NpcPrefab) as GameObject;
            _obj.transform.SetParent(NpcParent);
            _obj.transform.localPosition = GetMapNumberPosition(_x, _y, 0f);
            NonPlayerController _nC = _obj.GetComponent<NonPlayerController>();
            _nC.ChangePositionAfter();
            _nC.CharaNumber = _setCharID;
            _nC.IsColl = _isColl;

            // ExRect takes left, right, up, down, which is not the order the values are read in.
            ExRect _rect = new ExRect(_cannotLeft, _cannotRight, _cannotUp, _cannotDown);
            _nC.CollRect = _rect;

            // Without a shadow, the Shadow child is destroyed and its reference cleared.
            if (!_isShadow)
            {
                _nC.ShadowSprite = null;
                Destroy(_obj.transform.Find("Sprite/Shadow").gameObject);
            }

            // アニメーションのセット
            DirectionalAnimation _nA = _obj.GetComponent<DirectionalAnimation>();
            // The starting sprite is set straight away, so the NPC shows correctly before its
            // animator runs.
            _nA.DirectionalAnimController = Resources.Load<DirectionalAnimationController>(FilePath.const_charaAnimFilePath + _anime);
            _nA.AnimIndex = _anID;
            _nA.AnimDirection = ConverteAnimDir(_dir);
            // Debug_ObEditへの対応
            _nA.TargetSpriteRenderer.sprite = _nA.GetCurrentSprite(_nA.AnimDirection);
            _nC.IsIdleAnimation = _ani;
            if (!_ani)
            {
                _nA.IsPlaying = false;
            }

            // 動かないキャラクターなら、Move関係をアタッチしない
            if (_isMove)
            {
                // Movement is added only to NPCs that move. Speed is stored in hundredths, so 150
                // becomes 1.5.
                BaseCharacterMove _m = _obj.AddComponent<BaseCharacterMove>();
                _m.IsMove = _isMove;
                _m.Speed = (float)_speed / 100f;
            }

            // Sprite offsets are in hundredths of a unit, so an x offset of 25 shifts the Sprite
            // child by 0.25.
            if (_ofsX != 0 || _ofsY != 0)
            {
                Transform _tr = _obj.transform.Find("Sprite");
                _tr.localPosition = new Vector3(_tr.localPosition.x + (float)_ofsX / 100f, _tr.localPosition.y + (float)_ofsY / 100f, _tr.localPosition.z);
            }

            if (_isMap)
            {
                _obj.GetComponent<IsoSpriteController>().AddZ = UNDER_Z;
            }
        }
    }

    public void LoadingEventData(GEvent _evt)
    {
        // Reads eventer records until an event code of -1. Each record has a fixed head, then
        // three optional blocks (rect trigger, flags, game-data condition), each preceded by a
        // bool. The block locals are declared outside the loop, but they are applied only when
        // their bool is set.
        int _length = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE); // Blocks

        int _evCode, _charIndex, _x, _y, _del, _icon;
        float _waitTime, _waitAfterTime;
        int _rectTrgSelf = -1, _rectTrgTarg = -1, _rectTrgID = -1, _rectCollType = -1, _rectOpKind = -1, _rectOpValue = -1;
        int _rectCBX = -1, _rectCBY = -1, _rectCBW = -1, _rectCBH = -1;
        int _fFlag = -1, _fID = -1;
        int _targA = -1, _dataA = -1, _numA = -1, _typeB = -1, _dataB = -1, _dataC = -1;
        int _dataB1, _dataB2;
        List<int> _fOffList = new List<int>();

        // イベントのセット
        while (true)
        {
            _evCode = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            // 他にデータが無ければ終了

            if (_evCode == -1)
            { break; }

            string _fileName = _evt.ReadEventString();
            string _eventFlagCode = _evt.ReadEventString();

            _x = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            _y = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            bool _isChara = _evt.GetReadEventBool();
            _charIndex = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            _del = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            // Times are stored in hundredths of a second, so 50 gives 0.5 s.
            _waitTime = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE) / 100f;
            bool _isMultiEvent = _evt.GetReadEventBool();
            _waitAfterTime = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE) / 100f;
            // 強制停止後の継続性
            bool _isPlayerStop = _evt.GetReadEventBool();
            _icon = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);

            bool _isRect = _evt.GetReadEventBool();
            if (_isRect)
            {
                _rectTrgSelf = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _rectTrgTarg = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _rectTrgID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _rectCollType = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _rectOpKind = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _rectOpValue = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);

                // Rect size is read before position, but SetNewCreateRect takes x, y, w, h.
                _rectCBW = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _rectCBH = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _rectCBX = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _rectCBY = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            }

            bool _isFlag = _evt.GetReadEventBool();
            if (_isFlag)
            {
                _fFlag = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _fOffList.Clear();
                // The flag id list ends at 0, not -1.
                while (true)
                {
                    _fID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                    // 他にデータが無ければ終了
                    if (_fID == 0)
                    { break; }
                    _fOffList.Add(_fID);
                }
            }

            bool _isGDived = _evt.GetReadEventBool();
            if (_isGDived)
            {
                _targA = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _dataA = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _numA = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _typeB = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _dataB1 = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _dataB2 = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);

                // Type 3 takes the second B value and every other type takes the first. Both
                // values are always read to keep the stream aligned.
                if (_typeB == 3)
                {
                    _dataB = _dataB2;
                }
                else
                {
                    _dataB = _dataB1;
                }
                _dataC = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            }

            FiledEventer _fEv;

            // A character event is added as a component on the field character at _charIndex.
            // Otherwise a new eventer object is placed at the tile's centre.
            if (_isChara)
            {
                // キャラクターにイベントを付与
                _fEv = CharacterManager.Instance.GetCharCtrlClass(
                    (int)CharacterManager.eCharacterType.Field,
                    _charIndex).gameObject.AddComponent<FiledEventer>();
            }
            else
            {
                GameObject _obj = Instantiate(EventerPrefab) as GameObject;
                _obj.transform.SetParent(EventerParent);
                _obj.transform.localPosition = GetMapNumberPosition(_x, _y, 0f);

                _fEv = _obj.GetComponent<FiledEventer>();
            }
            EventerData _evD = _fEv.EvData;

            _evD.SceneKind = SceneKind;
            _evD.EventFileName = _fileName;
            _evD.PlayEventName = _eventFlagCode;
            _evD.DeleteCount = _del;
            _evD.PlayWaitTime = _waitTime;
            _evD.IsMutilEventPlay = _isMultiEvent;
            _evD.PlayAfterWaitTime = _waitAfterTime;
            _evD.IsSuccessPlayetStop = _isPlayerStop;

            _evD.IsRect = _isRect;
            if (_isRect)
            {
                _evD.RectSetting.SelfTrigger = (EventerData.eEventerRect)_rectTrgSelf;
                _evD.RectSetting.TargetTrigger = (EventerData.eEventerRect)_rectTrgTarg;
                _evD.RectSetting.TargetTriggerIndex = _rectTrgID;
                _evD.RectSetting.CollisionType = (EventerData.eRectRequirement)_rectCollType;
                _evD.RectSetting.OptionKind = (EventerData.eRectRequirementOption)_rectOpKind;
                _evD.RectSetting.OptionValue = (float)_rectOpValue / 100f;
                _evD.RectSetting.SetNewCreateRect(_rectCBX, _rectCBY, _rectCBW, _rectCBH);

                _fEv.SetRectAtion();
            }

            _evD.IsFlag = _isFlag;
            if (_isFlag)
            {
                _evD.SetFlagClass(_fFlag, _fOffList);
            }

            _evD.IsGameData = _isGDived;
            if (_isGDived)
            {
                _evD.GameDataSetting.DataA = _dataA;
                _evD.GameDataSetting.TargetA = _targA;
                _evD.GameDataSetting.NumA = _numA;
                _evD.GameDataSetting.TypeB = _typeB;
                _evD.GameDataSetting.DataB = _dataB;
                _evD.GameDataSetting.DataC = _dataC;
            }
            _evD.PlayerNearIcon = _icon;
            
            // A non-zero icon code adds an emotion child under the eventer.
            if(_evD.PlayerNearIcon != 0)
            {
                GameObject _obj = Instantiate(EmotionPrefab, _fEv.transform) as GameObject;
                _obj.GetComponent<EmotionController>().InitSetting(_isChara, _icon);
            }
        }
    }

    /// <summary>
    /// A treasure on the current map is created under NpcParent, and
    /// TreasureController.CreateTreasure reads the rest of its record. For another map the rest is
    /// skipped: values up to CONST_MAP_DATACHECK_NON, then two strings. That layout has to match
    /// what CreateTreasure reads.
    /// </summary>
    public void LoadTreasureData(GEvent _evt)
    {
        int _length = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE); // Blocks

        CharacterManager _c = CharacterManager.Instance;

        // トレジャーのセット
        while (true)
        {
            int _setTrID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            // 他にデータが無ければ終了
            if (_setTrID == -1)
            { break; }

            int _mapID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _x = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _y = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);

            if (dt.UserMapID == _mapID)
            {
                _c.IsTreasureAlive = true;
                GameObject _obj = Instantiate(TreasurePrefab) as GameObject;
                _obj.transform.SetParent(NpcParent);
                _obj.transform.localPosition = GetMapNumberPosition(_x, _y, 0f);
                _obj.GetComponent<BaseCharacterController>().ChangePositionAfter();
                _obj.GetComponent<TreasureController>().CreateTreasure(_setTrID, _evt);
            }
            else
            {
                while (true)
                {
                    _setTrID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                    if (_setTrID == OriginalGameData.CONST_MAP_DATACHECK_NON)
                    { break; }
                }
                _evt.ReadEventString();
                _evt.ReadEventString();
            }
        }
    }

    public void LoadFieldItemData(GEvent _evt)
    {
        int _length = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE); // Blocks

        CharacterManager _c = CharacterManager.Instance;

        // フィールドアイテムのセット
        while (true)
        {
            int _setFItemID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            // 他にデータが無ければ終了
            if (_setFItemID == -1)
            { break; }

            int _mapID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _x = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _y = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);

            // 取得済みチェック
            if ((dt.UserMapID == _mapID) && !dt.GetFieldItem(_setFItemID))
            {
                _c.IsFieldItemAlive = true;
                GameObject _obj = Instantiate(FieldItemPrefab) as GameObject;
                _obj.transform.SetParent(NpcParent);
                _obj.transform.localPosition = GetMapNumberPosition(_x, _y, 0f);
                _obj.GetComponent<BaseCharacterController>().ChangePositionAfter();
                _obj.GetComponent<FieldItemController>().CreateFieldItem(_setFItemID, _evt);
            }
            else
            {
                while (true)
                {
                    _setFItemID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                    if (_setFItemID == OriginalGameData.CONST_MAP_DATACHECK_NON)
                    { break; }
                }
            }
        }
    }

    public void LoadGateData(GEvent _evt)
    {
        int _length = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE); // Blocks

        CharacterManager _c = CharacterManager.Instance;
        // ゲートのセット
        while (true)
        {
            int _setGateID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            // 他にデータが無ければ終了
            if (_setGateID == -1)
            { break; }

            int _mapID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _x = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _y = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);

            // A gate on this map lets CreateGate read the rest of its record and skips the
            // trailing reads with continue. A gate on another map reads to the sentinel, then the
            // bool and two strings below.
            if (dt.UserMapID == _mapID)
            {
                _c.IsGateAlive = true;
                GameObject _obj = Instantiate(GatePrefab) as GameObject;
                _obj.transform.SetParent(NpcParent);
                _obj.transform.localPosition = GetMapNumberPosition(_x, _y, 0f);
                _obj.GetComponent<BaseCharacterController>().ChangePositionAfter();
                _obj.GetComponent<GateController>().CreateGate(_setGateID, _evt);
                continue;
            }
            else
            {
                while (true)
                {
                    _setGateID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                    if (_setGateID == OriginalGameData.CONST_MAP_DATACHECK_NON)
                    { break; }
                }

            }
            // 以下データがたりないので、読み込む。
            _evt.GetReadEventBool();
            _evt.ReadEventString();
            _evt.ReadEventString();
        }
    }

    /// <summary>
    /// Replaces the panel group list with the groups for the current map. Groups for other maps
    /// have their two ints, two bools and two strings read and dropped. The list stays null if the
    /// map has no groups.
    /// </summary>
    public void LoadPanelGroupData(GEvent _evt)
    {
        int _length = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE); // Blocks

        CharacterManager _c = CharacterManager.Instance;
        // グループデータのクリア
        if (_c.CtrlPanelGroup != null)
        {
            _c.CtrlPanelGroup.Clear();
            _c.CtrlPanelGroup = null;
        }
        // パネルグループのセット
        while (true)
        {
            int _setPanelGroupID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            // 他にデータが無ければ終了
            if (_setPanelGroupID == -1)
            { break; }

            int _mapID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);

            if (dt.UserMapID == _mapID)
            {
                if (_c.CtrlPanelGroup == null)
                {
                    _c.CtrlPanelGroup = new List<PanelGroup>();
                }
                PanelGroup _pGroup = new PanelGroup();
                _pGroup.Create(_setPanelGroupID, _mapID, Evt);
                _c.CtrlPanelGroup.Add(_pGroup);
            }
            else
            {
                // 残りのデータを読み捨てる
                _evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
                _evt.GetReadEventBool();
                _evt.GetReadEventBool();
                _evt.ReadEventString();
                _evt.ReadEventString();
            }
        }
    }

    /// <summary>
    /// A panel is created only if its group exists on this map. Its tile is the group's base plus
    /// the panel offset, so base (10, 4) with offset (2, 1) gives tile (12, 5). CreatePanel reads
    /// the rest of a created panel's record.
    /// </summary>
    public void LoadPanelData(GEvent _evt)
    {
        CharacterManager _c = CharacterManager.Instance;

        bool _isNoEvent = false;
        List<int> _cGpIds = null;  // 現在のグループのID
        List<int> _cGpSortIds = null;  // 現在のグループのリストID
        if (_c.CtrlPanelGroup == null)
        {
            _isNoEvent = true;
        }
        else
        {
            // _cGpSortIds maps a position in _cGpIds to the index of that group in CtrlPanelGroup.
            _cGpIds = new List<int>();
            _cGpSortIds = new List<int>();
            int _count = _c.CtrlPanelGroup.Count;
            for (int _i = 0; _i < _count; _i++)
            {
                _cGpIds.Add(_c.CtrlPanelGroup[_i].id);
                _cGpSortIds.Add(_i);
            }
        }

        // パネルのセット
        int _mapID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
        int _setPanelID, _setGroupID, _x, _y;
        bool _isCreate = false;
        while (true)
        {
            _setPanelID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            // 他にデータが無ければ終了
            if (_setPanelID == -1)
            { break; }

            _setGroupID = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            _x = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            _y = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);
            int _endIndex;

            _isCreate = true;
            if (!_isNoEvent && _cGpIds.Contains(_setGroupID))
            {
                _isCreate = false;
                _c.IsPanelAlive = true;

                _endIndex = _cGpSortIds[_cGpIds.IndexOf(_setGroupID)];
                GameObject _obj = Instantiate(PanelPrefab, NpcParent) as GameObject;
                _x += _c.CtrlPanelGroup[_endIndex].basePosX;
                _y += _c.CtrlPanelGroup[_endIndex].basePosY;
                _obj.transform.localPosition = GetMapNumberPosition(_x, _y, 0f);
                _obj.GetComponent<BaseCharacterController>().ChangePositionAfter();
                _obj.GetComponent<IsoSpriteController>().AddZ = UNDER_Z;
                _obj.GetComponent<PanelController>().CreatePanel(_setPanelID, _x, _y, _evt, _c.CtrlPanelGroup[_endIndex]);
            }

            // データを読み込みながら、使わなければ捨てる
            if (_isCreate)
            {
                // 共通
                _evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);    // eDamageType
                _evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);    // damageBaseVal
                while (true)
                {
                    int _orbitType = (short)_evt.ReadEvent(OriginalGameData.CONST_SET_COLUMN_SIZE);    // eOnRepeatOrbitType
                    if (_orbitType == -1)
                    { break; }
                }
                _evt.GetReadEventBool();    // _isStartOwn
                _evt.GetReadEventBool();    // _isHold
            }
        }
    }

    private void LoadImage()
    {
        EncountTable _t = EncParent.GetComponentInChildren<EncountTable>();
        if (_t != null)
        {
            _t.LoadImage();
        }
    }

    /// <summary>
    /// タイルセットを変更する
    /// </summary>
    /// <param name="_e">タイルセットの種類</param>
    public void TileSetChange(eTileSetKind _e)
    {
        // Same tileset: nothing is done. Otherwise the map and minimap are redrawn with the new
        // tileset.
        if (_e == dt.UserTileSet)
        {
            return;
        }
        dt.UserTileSet = _e;
        MapData.Tileset = TileSetSC.GetTileSet(0, dt.UserTileSet);
        SetMiniMap();
    }

    /// <summary>
    /// _data[0] is the count, followed by 1-based kinds, and kind k sets bit k-1. For {2, 1, 3} the
    /// bits are 0 and 2, giving 5.
    /// </summary>
    public void SetShopKind(int[] _data)
    {
        int _length = _data[0];
        exData[I_SHOP_KIND] = 0;
        for (int _i = 0; _i < _length; _i++)
        {
            exData[I_SHOP_KIND] = exData[I_SHOP_KIND] | (1 << _data[1 + _i] - 1);
        }
    }


    // イベント用買い物の初期セット
    // _buy  0:買う 1：売る
    public void OnShop(int _buy)
    {
        // Opens the shop in buy (0) or sell (other) mode at turn 2, with no selection. Initial
        // selection is deferred one frame so the list built just before exists. Hard keys switch
        // to the shop list group.
        exData[I_TURN_STATE] = 2;
        isEx[IS_SHOP] = true;
        isEx[IS_SHOP_BUY] = (_buy == 0) ? true : false;
        isEx[IS_SHOP_CHECK] = false;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Shop, true);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Check", false);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Button", false);

        ShopListContent.ShopKind = exData[I_SHOP_KIND];
        ShopListContent.CreateList(_buy);
        SetShopListActive(true);
        SetShopListText(-1, false);
        SetShopUserGold();
        exData[I_ITEM_LIST_ID] = -1;
        StartCoroutine(Util.DelayMethodFrame(1, ()=>
        {
            exData[I_ITEM_LIST_ID] = SetInitListStartSelect(ShopListContent);
            if(exData[I_ITEM_LIST_ID] != -1){
                ShopListSelect(exData[I_ITEM_LIST_ID], -1);
            }
        }));
        hardKey.SetGroup(eHardKeyButtonKind.Shop_List, 0, false, true);
        hardKey.SetMissNextLimit();
    }
    /// <summary>
    /// Returns to turn 0, removes the list, hides the shop canvas and resets UI and hard-key
    /// buttons.
    /// </summary>
    private void OffShop()
    {
        exData[I_TURN_STATE] = 0;
        isEx[IS_SHOP] = false;
        ShopListContent.RemoveList();
        ui.SetUIActive(UserUI.eUIKind.Canvas_Shop, false);
        ui.InitButton();
        hardKey.InitGroupButton();
    }
    private void ShopProc()
    {
        if (!isEx[IS_SHOP_CHECK])
        {
            ShopProcSelect();
        }
        else
        {
            ShopProcCheck();
        }
    }

    private void ShopListSelect(int _newID, int _oldID)
    {
        exData[I_ITEM_LIST_ID] = _newID;
        SetShopListText(exData[I_ITEM_LIST_ID], false);
        SetListSelectImageData(ShopListContent, exData[I_ITEM_LIST_ID], _oldID);
    }

    /// <summary>
    /// The first pick of a row only selects it, and picking the selected row again confirms. With
    /// hard keys, moving the group cursor selects a row and A confirms. Confirming checks the
    /// holding limit and gold when buying, or stock when selling. It then opens the count panel
    /// starting at 1.
    /// </summary>
    private void ShopProcSelect()
    {
        UserUI.eButtonUniquType _btUnique = ui.GetButtonEventUnique();
        int _btSelect = ui.GetButtonEventSelect();

        if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) { _btUnique = UserUI.eButtonUniquType.Back; }

        switch (_btUnique)
        {
            case UserUI.eButtonUniquType.Back:
                OffShop();
                break;
        }

        if (hardKey.IsCheckEnable())
        {
            _btSelect = hardKey.GetGroupButtonSelNumber();

            // No change in the group cursor means no new selection, unless A confirms the current
            // row.
            if (exData[I_ITEM_LIST_ID] == _btSelect) { _btSelect = -1; }

            if(hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)) { _btSelect = exData[I_ITEM_LIST_ID]; }
        }
        if (_btSelect < 0)
        {
            return;
        }
        // 差分があった場合
        if (exData[I_ITEM_LIST_ID] != _btSelect)
        {
            ShopListSelect(_btSelect, exData[I_ITEM_LIST_ID]);
            return;
        }

        if (isEx[IS_SHOP_BUY])
        {
            // アイテム所持制限超えチェック
            if (dt.GetItem(_btSelect, true) >= dt.itemData[_btSelect, OriginalGameData.CONST_ITEMS_LIMIT])
            {
                Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(152), true, 0.3f, 0);
                return;
            }
            // 買えるかどうか？
            if (dt.UserGold < dt.itemData[_btSelect, OriginalGameData.CONST_ITEMS_PRICE])
            {
                Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(154), true, 0.3f, 0);
                return;
            }

        }
        else
        {
            if (dt.GetItem(_btSelect, false) <= 0)
            {
                Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(153), true, 0.3f, 0);
                return;
            }
        }

        isEx[IS_SHOP_CHECK] = true;

        // 個数の初期設定
        exData[I_SHOP_CH_ID] = _btSelect;
        SetShopCheckCount(1);
        CalcShopGold();

        exData[I_SHOP_CH_MIN] = 1;

        // 最大値の設定
        if (isEx[IS_SHOP_BUY])
        {
            // Buy maximum is the room left under the limit, lowered to what the gold affords. With
            // a limit of 99, 90 held, a price of 100 and 500 gold: 9, then 900 > 500, so 5. Sell
            // maximum is the amount held.
            exData[I_SHOP_CH_MAX] = dt.itemData[exData[I_SHOP_CH_ID], OriginalGameData.CONST_ITEMS_LIMIT] - dt.GetItem(exData[I_SHOP_CH_ID], true);
            if (dt.UserGold < (exData[I_SHOP_CH_MAX] * dt.itemData[exData[I_SHOP_CH_ID], OriginalGameData.CONST_ITEMS_PRICE]))
            {
                exData[I_SHOP_CH_MAX] = dt.UserGold / dt.itemData[exData[I_SHOP_CH_ID], OriginalGameData.CONST_ITEMS_PRICE];
            }
        }
        else
        {
            exData[I_SHOP_CH_MAX] = dt.GetItem(exData[I_SHOP_CH_ID], false);
        }

        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Check", true);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Button", true);
        SetShopListActive(false);
        SetShopListText(exData[I_SHOP_CH_ID], true);
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Check/Item/Name").text = dt.itemStr[exData[I_SHOP_CH_ID], 0];
        ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Shop, "Check/Item/Image").sprite
            = SingletonMonoBehaviour<OriginalTexture>.Instance.ItemSprite[dt.itemData[exData[I_SHOP_CH_ID], 9]][dt.itemData[exData[I_SHOP_CH_ID], 10]];

        hardKey.SetGroupSave(0);
        hardKey.InitGroupButton();
        hardKey.SetGroup(eHardKeyButtonKind.Shop_Check_Sel, 0, false, true);
    }
    /// <summary>
    /// With hard keys, navigation has two levels. Outside an element, up and down move between the
    /// count element (0) and the Yes/No element (1), A enters one, and B goes back. Inside an
    /// element, B leaves it. The count element changes the count, and the Yes/No element moves the
    /// choice and answers with A.
    /// </summary>
    private void ShopProcCheck()
    {
        UserUI.eButtonUniquType _btUnique = ui.GetButtonEventUnique();
        bool _yesNo = false;
        bool _pushInput = false;
        int _shopCount = exData[I_SHOP_CH_COUNT];

        if (hardKey.IsCheckEnable())
        {
            if (!hardKey.GetGroupImageSelect())
            {
                if(hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) { _btUnique = UserUI.eButtonUniquType.Back; }

                if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
                {
                    hardKey.SetGroupImageSelect(true);
                    if(hardKey.GetGroupImageNumber() == 1){
                        hardKey.SetGroup(eHardKeyButtonKind.Shop_Confirm, 0, false, true);
                    }
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                {
                    hardKey.MoveGroup(-1, 1);
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                {
                    hardKey.MoveGroup(1, 1);
                }
            }
            else
            {
                if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    hardKey.SetGroupImageSelect(false);
                    if(hardKey.GetGroupImageNumber() == 1){
                        hardKey.InitGroupButton();
                    }
                }
                else
                {
                    switch (hardKey.GetGroupImageNumber())
                    {
                        // 個数選択モード
                        case 0:
                            if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                            {
                                _btUnique = UserUI.eButtonUniquType.Shop_Up;
                                hardKey.SetInputAxisDelay();
                            }
                            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                            {
                                _btUnique = UserUI.eButtonUniquType.Shop_Down;
                                hardKey.SetInputAxisDelay();
                            }
                            break;
                        // YesNo
                        case 1:
                            if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                            {
                                hardKey.MoveGroup(-1, 0);
                            }
                            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                            {
                                hardKey.MoveGroup(1, 0);
                            }
                            else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
                            {
                                _pushInput = hardKey.GetGroupButtonYesNo(ref _yesNo);
                            }
                            else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                            {
                                _pushInput = true;
                                _yesNo = false;
                            }
                            break;
                    }
                }
            }
        }
        else
        {
            if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) { _btUnique = UserUI.eButtonUniquType.Back; }
        }

        switch (_btUnique)
        {
            case UserUI.eButtonUniquType.Back:
                ChangeShopCheckToSelect();
                break;
            case UserUI.eButtonUniquType.Shop_Up:
                _shopCount++;
                break;
            case UserUI.eButtonUniquType.Shop_Down:
                _shopCount--;
                break;
        }

        // The count wraps between the bounds. With a range of 1 to 5, going up from 5 gives 1 and
        // going down from 1 gives 5.
        if (_shopCount < exData[I_SHOP_CH_MIN])
        {
            _shopCount = exData[I_SHOP_CH_MAX];
        }
        else if (_shopCount > exData[I_SHOP_CH_MAX])
        {
            _shopCount = exData[I_SHOP_CH_MIN];
        }

        // The total and the text are refreshed only when the count actually changed.
        if (exData[I_SHOP_CH_COUNT] != _shopCount)
        {
            SetShopCheckCount(_shopCount);
            CalcShopGold();
            SetShopListText(exData[I_SHOP_CH_ID], true);
        }

        if (_pushInput || ui.IsButtonEventYesNo(ref _yesNo))
        {
            if (_yesNo)
            {
                // Shopse
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(
                    eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.ShopSe), 0f);
                // The gold moved is the total CalcShopGold stored, not recomputed here.
                if (isEx[IS_SHOP_BUY])
                {
                    dt.AddItem(exData[I_SHOP_CH_ID], exData[I_SHOP_CH_COUNT]);
                    dt.UserGold -= exData[I_SHOP_CH_GOLD];
                }
                else
                {
                    dt.AddItem(exData[I_SHOP_CH_ID], -1 * exData[I_SHOP_CH_COUNT]);
                    dt.UserGold += exData[I_SHOP_CH_GOLD];
                }
                SetShopUserGold();
                ChangeShopCheckToSelect();

                // When a sale leaves none of the item, the sell list is rebuilt. Its scroll offset
                // moves by one node toward 0 and is capped at 0: -300 with a node size of 60
                // becomes -240, and -30 becomes 0.
                if (!isEx[IS_SHOP_BUY])
                {
                    if (dt.GetItem(exData[I_SHOP_CH_ID], false) <= 0)
                    {
                        float _scrollPos = ShopListContent.AnchoredPosition;
                        _scrollPos = Mathf.Clamp(_scrollPos + ShopListContent.NodeScale, _scrollPos, 0f);
                        ShopListContent.RemoveList();
                        ShopListContent.CreateList(1);
                        ShopListContent.AnchoredPosition = _scrollPos;
                        ui.InitButton();
                    }
                }
            }
            else
            {
                ChangeShopCheckToSelect();
            }
        }

    }
    /// <summary>
    /// The separate gold field is cleared and the amount is put into the frame text by replacing
    /// the placeholder token.
    /// </summary>
    private void SetShopUserGold()
    {
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Frame/Gold").text = string.Empty;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Frame/Text").text
             = LocaleTextNames.GetLocaleText(147).Replace("【所持金額】", dt.UserGold.ToString());
    }
    /// <summary>
    /// Hides the count panel, shows the list again and restores the hard-key group saved before the
    /// panel opened.
    /// </summary>
    private void ChangeShopCheckToSelect()
    {
        isEx[IS_SHOP_CHECK] = false;
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Check", false);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Button", false);
        SetShopListActive(true);
        SetShopListText(exData[I_SHOP_CH_ID], false);

        hardKey.ResotreGroupSave(0);
    }
    /// <summary>
    /// Total gold for the chosen count: the price when buying, the sell value when selling. Three
    /// items at 120 give 360.
    /// </summary>
    private void CalcShopGold()
    {
        if (isEx[IS_SHOP_BUY])
        {
            exData[I_SHOP_CH_GOLD] = exData[I_SHOP_CH_COUNT] * dt.itemData[exData[I_SHOP_CH_ID], OriginalGameData.CONST_ITEMS_PRICE];
        }
        else
        {
            exData[I_SHOP_CH_GOLD] = exData[I_SHOP_CH_COUNT] * dt.itemData[exData[I_SHOP_CH_ID], OriginalGameData.CONST_ITEMS_SELL];
        }
    }
    private void SetShopCheckCount(int _count)
    {
        exData[I_SHOP_CH_COUNT] = _count;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Check/Count/Number").text = _count.ToString();
    }

    /// <summary>
    /// An id of -1 shows the buy or sell prompt with empty fields. In list mode, the row's name,
    /// description and held count are shown. In check mode, the count and total replace the text
    /// placeholders.
    /// </summary>
    private void SetShopListText(int _id, bool _isCheck)
    {
        if (_id == -1)
        {
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Name").text = string.Empty;
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Have").text = string.Empty;
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Count").text = string.Empty;
            if (isEx[IS_SHOP_BUY])
            {
                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Text").text = LocaleTextNames.GetLocaleText(150);
            }
            else
            {
                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Text").text = LocaleTextNames.GetLocaleText(151);
            }
        }
        else if (!_isCheck)
        {
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Name").text = GetCreateItemListNameText(_id);
            string _str = GetCreateItemListSelectText(_id);
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Text").text = _str;
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Have").text = string.Empty;
            if (isEx[IS_SHOP_BUY])
            {
                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Count").text = LocaleTextNames.GetLocaleText(157).Replace("【個数】", dt.GetItem(_id, true).ToString());
            }
            else
            {
                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Count").text = LocaleTextNames.GetLocaleText(157).Replace("【個数】", dt.GetItem(_id, false).ToString());
            }
        }
        else
        {
            string _str = string.Empty;
            if (isEx[IS_SHOP_BUY])
            {
                _str = LocaleTextNames.GetLocaleText(155);
            }
            else
            {
                _str = LocaleTextNames.GetLocaleText(156);
            }
            _str = _str.Replace("【個数】", exData[I_SHOP_CH_COUNT].ToString()).Replace("【金額】", exData[I_SHOP_CH_GOLD].ToString());
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Text").text = _str;
        }
    }
    private void SetShopListActive(bool _isActive)
    {
        // The scrollbar images and the list are switched together, so the scroll view is hidden
        // while the count panel is shown.
        ShopListHandle.enabled = _isActive;
        ShopListBar.enabled = _isActive;
        ShopListContent.gameObject.SetActive(_isActive);
    }
    /// <summary>
    /// チェイプター表示の更新
    /// </summary>
    public void ChapterUpdate(bool _isAutoSave = true)
    {
        // Refreshes the field chapter display, and the big map if it is open. A running guide is
        // rebuilt, since its target may have changed. Autosave is optional.
        SetChapter(true);
        if (isEx[IS_BIG_MAP])
        {
            SetChapter(false);
            SetBigMap();
        }
        if (isEx[IS_GUIDE])
        {
            DeleteGuide();
            RunCreateGuide(false);
        }
        if (_isAutoSave)
        {
            dt.ProcAutoSave(3, 1, 12);
        }
    }
    /// <summary>
    /// _isMin true updates the field widgets and false updates the big map's. The stored chapter is
    /// one more than the index. The gauge width is the parent width times progress / 100: a parent
    /// of 400 at 35 percent gives 140.
    /// </summary>
    private void SetChapter(bool _isMin)
    {
        // チャプター大取得
        exData[I_CHAPTER_B_ID] = dt.GetNowChapter();

        // ユーザー側数値修正
        dt.UserChapter = exData[I_CHAPTER_B_ID] + 1;


        if (_isMin)
        {
            ChapterTextMin.text = LocaleTextNames.GetLocaleText(139).Replace("【数値】", (exData[I_CHAPTER_B_ID] + 1).ToString());
        }
        else
        {
            ChapterText.text = LocaleTextNames.GetLocaleText(139).Replace("【数値】", (exData[I_CHAPTER_B_ID] + 1).ToString());
        }
        int _val = dt.GetChapterProgress(exData[I_CHAPTER_B_ID]);
        RectTransform _rTr = null;
        if (_isMin)
        {
            _rTr = ChapterRectMin;
        }
        else
        {
            _rTr = ChapterRect;
        }
        float _width = ((RectTransform)_rTr.transform.parent).sizeDelta.x;
        _rTr.sizeDelta = new Vector2(_width * ((float)_val / 100), _rTr.sizeDelta.y);


        // チャプター小取得
        exData[I_CHAPTER_S_ID] = dt.GetChapterNowChild(exData[I_CHAPTER_B_ID]);
        // ユーザー側数値修正
        dt.UserChapterSmall = exData[I_CHAPTER_S_ID];

        string _str = string.Empty;
        // A small chapter of -1 shows no text. Otherwise "%r" in the title becomes a space in
        // English and is removed in other languages.
        if (exData[I_CHAPTER_S_ID] != -1)
        {
            _str = dt.chSStr[exData[I_CHAPTER_S_ID], 0];
            if (SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language == eLocaleLanguage.EN)
            {
                _str = Util.StringReplace(_str, "%r", " ");
            }
            else
            {
                _str = Util.StringReplace(_str, "%r", string.Empty);
            }
        }

        if (_isMin)
        {
            ChapterScrollMin.SetText(_str);
        }
        else
        {
            ChapterScroll.SetText(_str);
        }

        if (_isMin)
        {
            ChapterGroupMin.alpha = dt.SysMapAlpha;
        }
    }

    /// <summary>
    /// True on the first call (both ids -1) or when either chapter id differs from the current game
    /// data.
    /// </summary>
    private bool IsCehckUpdateChapter()
    {
        if ((exData[I_CHAPTER_B_ID] == -1) && (exData[I_CHAPTER_S_ID] == -1))
        {
            return true;
        }

        if (exData[I_CHAPTER_B_ID] != dt.GetNowChapter())
        {
            return true;
        }
        if (exData[I_CHAPTER_S_ID] != dt.GetChapterNowChild(exData[I_CHAPTER_B_ID]))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Points the minimap at the map's minimap sprite, the camera and the player, and applies the
    /// saved map alpha.
    /// </summary>
    public void SetMiniMap()
    {
        MinimapCtrl.Set(MapData.EditorMinimapRender.sprite,
            Camera.main.transform,
            MainPlayer);

        MinimapGroup.alpha = dt.SysMapAlpha;
    }
    /// <summary>
    /// 大きいマップ情報をセット
    /// </summary>
    private void SetBigMap()
    {
        // The minimap sprite is scaled by the smaller of the two box ratios. A native 544 x 400
        // image gives ratios of about 2.0 and 1.39, so it becomes about 758 x 557. The frames are
        // padded by MapWindowSize on each dimension.
        OriginalTexture _ot = SingletonMonoBehaviour<OriginalTexture>.Instance;

        Image _miniImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_BigMap, "Frame/Mask/MiniMap");
        _miniImage.sprite = MapData.EditorMinimapRender.sprite;
        _miniImage.SetNativeSize();

        RectTransform _maskTr = (RectTransform)_miniImage.transform.parent;

        // 現在の比率
        RectTransform _imgRect = _miniImage.rectTransform;
        // 該当ピクセル幅からの比率
        float _rateW = DefaultMaxSizeW / _imgRect.sizeDelta.x;
        float _rateH = DefaultMaxSizeH / _imgRect.sizeDelta.y;
        float _rate = _rateW;

        if (_rateW > _rateH)
        {
            _rate = _rateH;
        }

        _imgRect.sizeDelta = new Vector2(_imgRect.sizeDelta.x * _rate, _imgRect.sizeDelta.y * _rate);
        _maskTr.sizeDelta = _imgRect.sizeDelta;

        ((RectTransform)_maskTr.parent).sizeDelta = new Vector2(_imgRect.sizeDelta.x + MapWindowSize, _imgRect.sizeDelta.y + MapWindowSize);
        ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_BigMap, "TopFrame").sizeDelta
            = new Vector2(_imgRect.sizeDelta.x + MapWindowSize, _imgRect.sizeDelta.y + MapWindowSize);

        Image _playerIcon = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_BigMap, "Frame/Mask/MiniMap/Player");

        // Icons are placed by the world position's fraction of the map's world size, times the
        // image size. On a 40-tile-wide map with 0.24 cells (9.6 units), a player at x 4.8 sits
        // halfway across. Y stays negative because tiles go down.
        float _mWidth = (MapData.MapTileWidth * MapData.CellSize.x);
        float _mHeight = (MapData.MapTileHeight * MapData.CellSize.y);

        _playerIcon.rectTransform.anchoredPosition = new Vector2(MainPlayer.localPosition.x
            / _mWidth * _imgRect.sizeDelta.x, MainPlayer.localPosition.y / _mHeight * _imgRect.sizeDelta.y);
        foreach (Transform _t in BigMapIconList)
        {
            Destroy(_t.gameObject);
        }
        BigMapIconList.Clear();

        // ゴールのアイコン表示
        if (IsCheckUseGuide())
        {
            // The goal icon uses sprite 0 at the small chapter's target tile, and is shown only
            // when the target is on this map.
            GameObject _goalIcon = Instantiate(_playerIcon.gameObject, _playerIcon.transform.parent) as GameObject;
            BigMapIconList.Add(_goalIcon.transform);
            Vector3 _goalPos = GetMapNumberPosition(dt.chSData[exData[I_CHAPTER_S_ID], (int)OriginalGameData.eChSDataPositionKind.XBG], dt.chSData[exData[I_CHAPTER_S_ID], (int)OriginalGameData.eChSDataPositionKind.YBG], 0f);
            ((RectTransform)_goalIcon.transform).anchoredPosition = new Vector2(_goalPos.x
                / _mWidth * _imgRect.sizeDelta.x, _goalPos.y / _mHeight * _imgRect.sizeDelta.y);
            _goalIcon.GetComponent<Image>().sprite = _ot.MapIconSprite[0];
        }

        // Pass 0 covers treasures and pass 1 gates. A pass is skipped when its presence flag is
        // false, and opened treasures or gates get no icon. Treasures use sprite 5 or 4 depending
        // on IsCheckTreasureHero, and gates use sprite 3.
        for (int _iI = 0; _iI < 2; _iI++)
        {
            switch (_iI)
            {
                case 0:
                    if (!CharacterManager.Instance.IsTreasureAlive) { continue; }
                    break;
                case 1:
                    if (!CharacterManager.Instance.IsGateAlive) { continue; }
                    break;
            }
            NonPlayerController[] _t = null;
            switch (_iI)
            {
                case 0:
                    _t = NpcParent.GetComponentsInChildren<TreasureController>();
                    break;
                case 1:
                    _t = NpcParent.GetComponentsInChildren<GateController>();
                    break;
            }
            if (_t == null)
            {
                continue;
            }
            int _endIndex = _t.Length;
            for (int _i = 0; _i < _endIndex; _i++)
            {
                switch (_iI)
                {
                    case 0:
                        if (_t[_i].IsCheckOpenTreasure())
                        {
                            continue;
                        }
                        break;
                    case 1:
                        if (_t[_i].IsCheckOpenGate())
                        {
                            continue;
                        }
                        break;
                }

                GameObject _obj = Instantiate(_playerIcon.gameObject, _playerIcon.transform.parent) as GameObject;
                BigMapIconList.Add(_obj.transform);

                ((RectTransform)_obj.transform).anchoredPosition = new Vector2(_t[_i].transform.localPosition.x
                    / _mWidth * _imgRect.sizeDelta.x, _t[_i].transform.localPosition.y / _mHeight * _imgRect.sizeDelta.y);
                switch (_iI)
                {
                    case 0:
                        if (_t[_i].IsCheckTreasureHero())
                        {
                            _obj.GetComponent<Image>().sprite = _ot.MapIconSprite[5];
                        }
                        else
                        {
                            _obj.GetComponent<Image>().sprite = _ot.MapIconSprite[4];
                        }
                        break;
                    case 1:
                        _obj.GetComponent<Image>().sprite = _ot.MapIconSprite[3];
                        break;
                }
                             
            }
        }
        MapLoadData _mLData = MapDataSC.GetLoadData(dt.UserMapID);
        int _iconCount = _mLData.iconData.Length;

        for(int _iconID = 0; _iconID < _iconCount; _iconID++)
        {
            // A map icon entry appears once the flag in data[1] is set. It sits at tile (data[2],
            // data[3]) and uses sprite 1 + data[0].
            if (!Evt.CheckFlag(_mLData.iconData[_iconID].data[1]))
            { continue; }
            GameObject _obj = Instantiate(_playerIcon.gameObject, _playerIcon.transform.parent) as GameObject;
            BigMapIconList.Add(_obj.transform);

            Vector3 _goalPos = GetMapNumberPosition(_mLData.iconData[_iconID].data[2], _mLData.iconData[_iconID].data[3], 0f);
            
            ((RectTransform)_obj.transform).anchoredPosition = new Vector2(_goalPos.x
                / _mWidth * _imgRect.sizeDelta.x, _goalPos.y / _mHeight * _imgRect.sizeDelta.y);
            
            _obj.GetComponent<Image>().sprite = _ot.MapIconSprite[1 + _mLData.iconData[_iconID].data[0]];
        }
    }
    private void ReleaseBigMap()
    {
        ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_BigMap, "Frame/Mask/MiniMap").sprite = null;
    }
    /// <summary>
    /// マップの移動できるデータの再取得
    /// </summary>
    private void CreateMapWalkData()
    {
        // Collision is sampled at each tile's centre, starting at (0.12, -0.12) and stepping 0.24,
        // so tile (2, 1) is tested at (0.60, -0.36). PASSABLE and OVERLAY tiles count as walkable.
        // The guide is dropped at the end because its path belongs to the old grid.
        int _mw = MapData.MapTileWidth;
        int _mh = MapData.MapTileHeight;

        IsMapWalk = null;
        IsMapWalk = new bool[_mw * _mh];

        float _wOfs = 0.24f;
        float _hOfs = _wOfs / 2f;

        Vector2 _pos = new Vector2(_hOfs, -1 * _hOfs);

        for (int _h = 0; _h < _mh; _h++)
        {
            for (int _w = 0; _w < _mw; _w++)
            {
                switch (MapData.GetAutotileCollisionAtPosition(_pos))
                {
                    case eTileCollisionType.PASSABLE:
                    case eTileCollisionType.OVERLAY:
                        IsMapWalk[_w + _h * _mw] = true; break;
                    default:
                        IsMapWalk[_w + _h * _mw] = false; break;
                }
                _pos.x += _wOfs;
            }
            _pos.x = _hOfs;
            _pos.y -= _wOfs;
        }
        DeleteGuide();
    }

    // ガイド関係処理
    private void DeleteGuide()
    {
        // Empties both path lists and destroys the arrows; Destroy takes effect at the end of the
        // frame. IS_GUIDE itself is left unchanged.
        GuideList.Clear();
        GuidePosList.Clear();
        foreach (Transform _t in GuideParent)
        {
            Destroy(_t.gameObject);
        }
        isEx[IS_GUIDE_CREATE] = false;
        isEx[IS_ASTAR_RUN] = false;
    }
    /// <summary>
    /// ガイドは使えるか
    /// </summary>
    /// <returns>使えるならtrue</returns>
    private bool IsCheckUseGuide()
    {
        // The guide needs a small chapter to be set, and its target map must be the current map.
        if ((exData[I_CHAPTER_S_ID] == -1) || (dt.UserMapID != dt.chSData[exData[I_CHAPTER_S_ID], (int)OriginalGameData.eChSDataPositionKind.MBG]))
        {
            return false;
        }
        return true;
    }
    private void ShowGuideNotUse(bool _isSysMes)
    {
        isEx[IS_GUIDE] = false;
        if (_isSysMes)
        {
            Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(140), true, 0.3f, 0, 36);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.CanselSe), 0f);


        }
    }

    private void ShowGuideNotCreate()
    {
        isEx[IS_GUIDE] = false;
        Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(141), true, 0.3f, 0, 36);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.CanselSe), 0f);
    }

    /// <summary>
    /// Does nothing while a guide exists or is being built. Otherwise it reports the guide as
    /// unusable, builds it directly when the chapter progress equals PlatformControl.GuideValue, or
    /// goes through the SDK callback.
    /// </summary>
    private void RunCreateGuide(bool _isSysMes)
    {
        // 既に作成されていたら、何も行わない
        if (isEx[IS_GUIDE_CREATE])
        {
            return;
        }

        if (isEx[IS_ASTAR_RUN])
        {
            return;
        }
        if (!IsCheckUseGuide())
        {
            ShowGuideNotUse(_isSysMes);
        }
        else
        {
            if (SingletonMonoBehaviour<OriginalGameData>.Instance.GetChapterProgress(SingletonMonoBehaviour<OriginalGameData>.Instance.GetNowChapter()) != PlatformControl.GuideValue)
            {
                PlatformControl.Instance.sdkCallBack = SDKGuideCallBack;
                PlatformControl.Instance.SDKCallBack(new System.Object[] { -9 });
            }
            else
            {
                StartCoroutine(CreateGuide());
            }
        }

    }

    /// <summary>
    /// On success the current progress is stored in GuideValue, so later requests at that progress
    /// build directly, and the guide is created. The event system is re-enabled in both cases.
    /// </summary>
    public void SDKGuideCallBack(bool result)
    {
        if (result)
        {
            PlatformControl.GuideValue = SingletonMonoBehaviour<OriginalGameData>.Instance.GetChapterProgress(SingletonMonoBehaviour<OriginalGameData>.Instance.GetNowChapter());
            StartCoroutine(CreateGuide());
        }
        else
        {
            Debug.LogError("video ad null");
        }

        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }

    /// <summary>
    /// AStar.Create fills GuidePosList with a path between the player's tile and the target tile. A
    /// path of two nodes (_count 1) removes the guide straight away.
    /// </summary>
    private IEnumerator CreateGuide()
    {
        AstarCtrl = null;
        AstarCtrl = new AStar();
        isEx[IS_ASTAR_RUN] = true;
        bool _result = AstarCtrl.Create(IsMapWalk, GetPlayerMapNumberX(), GetPlayerMapNumberY(), dt.chSData[exData[I_CHAPTER_S_ID], (int)OriginalGameData.eChSDataPositionKind.XBG], dt.chSData[exData[I_CHAPTER_S_ID], (int)OriginalGameData.eChSDataPositionKind.YBG],
        MapData.MapTileWidth, MapData.MapTileHeight, GuidePosList);
        if (!_result)
        {
            ShowGuideNotCreate();
            isEx[IS_ASTAR_RUN] = false;
        }
        else
        {
            // 生成に成功していたので表示してあげる
            int _count = GuidePosList.Count - 1;

            if (_count == 1)
            {
                isEx[IS_GUIDE] = false;
                DeleteGuide();
                yield break;
            }
            // Node 0 gets no arrow, so GuideList starts with a null to stay parallel. Arrows are
            // placed from node 1 and stop at the node on the player's tile. That node and all
            // later ones are removed, and with no match only the last node is removed. For 6 nodes
            // with no match, arrows cover 1 to 4 and both lists end with 5 entries.
            GuideList.Add(null);
            int _endIndex = _count;
            for (int _i = 1; _i < _count; _i++)
            {
                if (GuidePosList[_i].x == GetPlayerMapNumberX())
                {
                    if (GuidePosList[_i].y == GetPlayerMapNumberY())
                    {
                        _endIndex = _i;
                        break;
                    }
                }
                GameObject _obj = Instantiate(GuidePregab, GuideParent) as GameObject;
                _obj.transform.localPosition = GetMapNumberPosition(GuidePosList[_i].x, GuidePosList[_i].y, 0f);
                // Arrow rotation comes from the step from the previous node: +x rotates -90, -x
                // rotates +90, +y rotates 180, and -y keeps the prefab's rotation.
                if (GuidePosList[_i].x != GuidePosList[_i - 1].x)
                {
                    if (GuidePosList[_i].x > GuidePosList[_i - 1].x)
                    {
                        _obj.transform.Rotate(new Vector3(0, 0, -90));
                    }
                    else
                    {
                        _obj.transform.Rotate(new Vector3(0, 0, 90));
                    }
                }
                else
                {
                    if (GuidePosList[_i].y > GuidePosList[_i - 1].y)
                    {
                        _obj.transform.Rotate(new Vector3(0, 0, 180));
                    }
                }
                GuideList.Add(_obj.GetComponent<SpriteRenderer>());
            }
            for (int _i = _count; _i >= _endIndex; _i--)
            {
                GuidePosList.RemoveAt(_i);
            }
            isEx[IS_ASTAR_RUN] = false;
            isEx[IS_GUIDE_CREATE] = true;

            exData[I_PREV_GUIDE_X] = GetPlayerMapNumberX();
            exData[I_PREV_GUIDE_Y] = GetPlayerMapNumberY();

            exDataf[F_GUIDE_EFF_TIME] = Time.time + GuideEffectTime;
            ProcGuideEffect();
            yield return null;
        }
    }


    private void ProcGuide()
    {
        // 作ってなければ処理をスルー
        if (!isEx[IS_GUIDE_CREATE]) { return; }
        // 現在のガイドポジションによって減らしたり整理したり
        ProcGuidePosition();
        // 演出処理
        ProcGuideEffect();
    }

    /// <summary>
    /// Runs only when the player's tile has changed. It searches the path from the end back to node
    /// 1 for the player's tile and removes that node and every later one, along with their arrows.
    /// With nodes 0 to 4 and the player on node 3, nodes 3 and 4 go. Reaching node 1 ends the
    /// guide, and tiles off the path change nothing.
    /// </summary>
    private void ProcGuidePosition()
    {
        int _nowX = GetPlayerMapNumberX();
        int _nowY = GetPlayerMapNumberY();
        // 前回のガイドポジションから移動していなければスルー
        if (exData[I_PREV_GUIDE_X] == _nowX && exData[I_PREV_GUIDE_Y] == _nowY)
        {
            return;
        }
        exData[I_PREV_GUIDE_X] = _nowX;
        exData[I_PREV_GUIDE_Y] = _nowY;

        int _hitIndex = -1;
        int _count = GuidePosList.Count - 1;
        for (int _i = _count; _i >= 1; _i--)
        {
            if (_nowX == GuidePosList[_i].x)
            {
                if (_nowY == GuidePosList[_i].y)
                {
                    _hitIndex = _i;
                    break;
                }
            }
        }
        if (_hitIndex == -1) { return; }

        for (int _i = _count; _i >= _hitIndex; _i--)
        {
            GuidePosList.RemoveAt(_i);
            Destroy(GuideList[_i].gameObject);
            GuideList.RemoveAt(_i);
        }

        if (_hitIndex == 1)
        {
            isEx[IS_GUIDE] = false;
            DeleteGuide();
        }
    }

    /// <summary>
    /// The arrows pulse on a repeating cycle. When the deadline passes, the new deadline is the old
    /// one plus GuideEffectTime, which keeps the phase. With a 1 s period, old deadline 10.0 and
    /// now 10.2, the new deadline is 11.0 and rate is 0.2. The curve value becomes the arrows' grey
    /// level.
    /// </summary>
    private void ProcGuideEffect()
    {
        if (exDataf[F_GUIDE_EFF_TIME] <= Time.time)
        {
            exDataf[F_GUIDE_EFF_TIME] = Time.time + GuideEffectTime - (Time.time - exDataf[F_GUIDE_EFF_TIME]);
        }
        float _rate = (1f - (exDataf[F_GUIDE_EFF_TIME] - Time.time) / GuideEffectTime);
        float _col = GuideEffectCurve.Evaluate(_rate);
        Color _tmpColor = new Color(_col, _col, _col, 1f);
        int _endIndex = GuideList.Count;
        for (int _i = 0; _i < _endIndex; _i++)
        {
            if (GuideList[_i] == null) { continue; }
            GuideList[_i].color = _tmpColor;
        }
    }

    /// <summary>
    /// Inverse of GetMapNumberPosition. x 0.84 gives 3.5 and truncates to 3. y -1.32 gives -5.5,
    /// truncates toward zero to -5 and is negated to 5.
    /// </summary>
    private int GetPlayerMapNumberX()
    {
        return (int)(MainPlayer.localPosition.x / 0.24f);
    }

    private int GetPlayerMapNumberY()
    {
        return (int)(MainPlayer.localPosition.y / 0.24f) * -1;
    }

    /// <summary>
    /// A selected item that is no longer held is deselected first. The button then shows the
    /// placeholder sprite or the item's icon.
    /// </summary>
    public void SetItemButton()
    {
        // まだ持ってなかったら
        if ((dt.UserSelectItem != -1) && (dt.GetItem(dt.UserSelectItem, false) <= 0))
        {
            dt.UserSelectItem = -1;
        }

        if (dt.UserSelectItem == -1)
        {
            ItemButtonImage.sprite = ItemSpriteNonSelect;
        }
        else
        {
            ItemButtonImage.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.ItemSprite[dt.itemData[dt.UserSelectItem, 9]][dt.itemData[dt.UserSelectItem, 10]];
        }
    }

    private Image ItemButtonImage
    {
        get
        {
            if (___itemButtonImage == null)
            {
                ___itemButtonImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "ItemButton/Item");
            }
            return ___itemButtonImage;
        }
    }
    private Image ___itemButtonImage;

    private void InitPad()
    {
        PadCtrl.Init();
        ChangePad(dt.SysPadFixed);
    }

    /// <summary>
    /// Stores the mode and applies the saved pad size and position. It then switches fixed or
    /// floating behaviour and shows the front-check button only when fixed. The pad-change button
    /// gets its sprite and is dimmed to 0.5 when fixed or NonFixedPadLight when floating. Fixed
    /// mode also applies the saved alpha to the pad and the front-check button.
    /// </summary>
    private void ChangePad(bool _isFixed)
    {
        dt.SysPadFixed = _isFixed;
        PadCtrl.PadSize = dt.GetSysPadSize();
        PadCtrl.PadOption.FixedPositionX = dt.GetSysPadSizePositionX();
        PadCtrl.PadOption.FixedPositionY = dt.GetSysPadSizePositionY();
        PadCtrl.ChangePadSize();
        if (dt.SysPadFixed)
        {
            PadCtrl.InitInputSetting(false, true);
        }
        PadCtrl.PadOption.IsFixed = dt.SysPadFixed;
        PadCtrl.PadOption.IsNonInvisible = dt.SysPadFixed;
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Field, "FrontCheckButton", dt.SysPadFixed);
        PadCtrl.SetPadImageAlpha(dt.SysPadAlpha);
        PadCtrl.DoEnable(false, false);
        
        Image _padImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "PadChangeButton");
        _padImage.sprite = PadChangeSprite[dt.dataSys[OriginalGameData.CONST_SYSTEM_PAD_CHANGE]];
        if (dt.SysPadFixed)
        {
            _padImage.color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
        else
        {
            _padImage.color = new Color(NonFixedPadLight, NonFixedPadLight, NonFixedPadLight, 1f);
        }

        if (dt.SysPadFixed)
        {
            PadCtrl.InitInputSetting(false, true);
            padCtrl.SetPadAlpha(dt.SysPadAlpha);
            ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "FrontCheckButton").color = new Color(1f, 1f, 1f, dt.SysPadAlpha);
        }
    }

    /// <summary>
    /// The iOS window is always hidden here.
    /// </summary>
    private void ReviewWindowActive(bool _isActive)
    {
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "Window", _isActive);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "WindowiOS", false);
    }
    /// <summary>
    /// Opens the first review window at turn 4 and moves hard-key focus to its buttons.
    /// </summary>
    private void ReviewOn()
    {
        isEx[IS_REVIEW] = true;
        isEx[IS_REVIEW_TITLE_BACK] = false;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Review, true);
        ReviewWindowActive(true);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "CheckWindow", false);
        // レビュー処理
        exData[I_TURN_STATE] = 4;
        hardKey.SetGroup(eHardKeyButtonKind.Field_Review, 0, false, true);
    }

    /// <summary>
    /// Setting IS_TITLE makes the next Update leave for the title scene.
    /// </summary>
    private void ReviewOff()
    {
        isEx[IS_REVIEW] = false;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Review, false);

        isEx[IS_TITLE] = true;
    }

    /// <summary>
    /// First window: Yes requests a store review and stays, and No opens the check window. Check
    /// window: Yes closes the prompt and goes to title, and No returns to the first window. With
    /// hard keys, right moves the group by -1 and left by +1. Without them, B counts as No.
    /// </summary>
    private void ReviewProc()
    {
        if (!isEx[IS_REVIEW]) { return; }

        bool _result = false;
        bool _isYesNoPush = false;
        // ハードキーチェック
        if (hardKey.IsCheckEnable())
        {
            if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
            {
                hardKey.MoveGroup(-1, 0);
            }
            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
            {
                hardKey.MoveGroup(1, 0);
            }
            else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
            {
                _isYesNoPush = hardKey.GetGroupButtonYesNo(ref _result);
            }
        }
        else
        {
            if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
            {
                _isYesNoPush = true;
                _result = false;
                hardKey.SetInputKeyDelay();
            }
        }

        if (!isEx[IS_REVIEW_TITLE_BACK])
        {
            if (_isYesNoPush || ui.IsButtonEventYesNo(ref _result))
            {
                if (_result)
                {
                    Review.RequestReview(false);
                }
                else
                {
                    isEx[IS_REVIEW_TITLE_BACK] = true;
                    ReviewWindowActive(false);
                    ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "CheckWindow", true);
                }
            }
            return;
        }
        if (_isYesNoPush || ui.IsButtonEventYesNo(ref _result))
        {
            if (_result)
            {
                ReviewOff();
            }
            else
            {
                isEx[IS_REVIEW_TITLE_BACK] = false;
                ReviewWindowActive(true);
                ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "CheckWindow", false);
            }
        }
    }

    [Header("----- Timer -----")]
    [SerializeField]
    private Color TimerDefaultColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    [SerializeField]
    private Color TimerFlashMaxColor = new Color(0.62f, 0.62f, 0.62f, 1f);
    [SerializeField]
    private Color TimerDisableColor = new Color(0.3f, 0.3f, 0.3f, 1f);
    [SerializeField]
    private float TimerFlashSpeed = 0.65f;

    [SerializeField]
    private float iOSReviewButtonTime = 2f;

    /// <summary>
    /// The timer icon is shown for premium users and the ads button for others. The timer is
    /// updated in init mode and the star count is refreshed.
    /// </summary>
    public void TimerSet()
    {
        StarTimerImage.gameObject.SetActive(dt.IsPremium());
        TimerProc(true);
        AdsButton.gameObject.SetActive(!dt.IsPremium());

        SetStartCountText();
    }
    public void SetStartCountText()
    {
        StarCountText.text = dt.HeroPoint.ToString();
    }
    /// <summary>
    /// ヒーローポイント演出の処理
    /// </summary>
    private void TimerProc(bool _isInit)
    {
        // Non-premium users skip the timer. PremiumHRPRecProc reports whether recovery is running
        // and sets _isAdds when a point was gained.
        if (!dt.IsPremium()) { return; }

        bool _isAdds = false;
        bool _isResult = dt.PremiumHRPRecProc(ref _isAdds);
        if (!_isResult)
        {
            // A stopped timer is reset to zero rotation and the disabled colour, but only on init
            // or on the frame recovery stops.
            if (_isInit || isEx[IS_HRP_PROC_PREV])
            {
                StarTimerSecondRotate(0);
                StarTimerChangeColor(TimerDisableColor);
            }
        }
        else
        {
            // The gain flash rises from the default colour to the max colour, then falls back,
            // each over TimerFlashSpeed seconds of real time. With 0.5 and 0.62 at rate 0.5 while
            // rising, the colour is 0.56.
            if (isEx[IS_TIMER_FLASH])
            {
                Color _changeColor = TimerFlashMaxColor - TimerDefaultColor;
                float _rate = 1f - (exDataf[F_TIMER_FLASH_TIME] - Time.realtimeSinceStartup) / TimerFlashSpeed;

                if (exData[I_TIMER_FLASH_SIGN] == 1)
                {
                    _changeColor = TimerDefaultColor + (_changeColor * _rate);
                    if (_rate >= 1)
                    {
                        exData[I_TIMER_FLASH_SIGN] = -1;
                        exDataf[F_TIMER_FLASH_TIME] = Time.realtimeSinceStartup + TimerFlashSpeed;
                    }
                }
                else
                {
                    _changeColor = TimerFlashMaxColor - (_changeColor * _rate);
                    if (_rate >= 1)
                    {
                        isEx[IS_TIMER_FLASH] = false;
                        _changeColor = TimerDefaultColor;
                    }
                }
                StarTimerChangeColor(_changeColor);
            }
            // The second hand turns -360 * HRPRecCount / 60 degrees, so a count of 15 gives -90.
            StarTimerSecondRotate(-360 * (dt.HRPRecCount / 60f));
            if (!isEx[IS_HRP_PROC_PREV])
            {
                StarTimerChangeColor(TimerDefaultColor);
            }
            // A gain shows the "★ + 1" popup and SE only while the icon is visible, but it always
            // starts the flash.
            if (_isAdds)
            {
                if (StarTimerImage.gameObject.activeInHierarchy)
                {
                    GetItemText.SetText("★ + " + 1);
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.GetSe), 0);
                }
                exData[I_TIMER_FLASH_SIGN] = 1;

                exDataf[F_TIMER_FLASH_TIME] = Time.realtimeSinceStartup + TimerFlashSpeed;
                isEx[IS_TIMER_FLASH] = true;
            }
        }
        isEx[IS_HRP_PROC_PREV] = _isResult;
    }
    private void StarTimerSecondRotate(float _rot)
    {
        StarSecondObj.rotation = Quaternion.Euler(0f, 0f, _rot);
    }
    private void StarTimerChangeColor(Color _color)
    {
        StarTimerImage.color = _color;
        StarSecondImage.color = _color;
    }

    public void SetPadZero(bool _isActive)
    {
        isEx[IS_PAD_ZERO] = _isActive;
    }

    /// <summary>
    /// Tile to world centre: x * 0.24 + 0.12, and the same for y, negated. Tile (0, 0) gives (0.12,
    /// -0.12).
    /// </summary>
    private Vector3 GetMapNumberPosition(int _x, int _y, float _z)
    {
        return new Vector3((0.24f * (float)_x) + 0.12f, ((0.24f * (float)_y) + 0.12f) * -1f, _z);
    }

    /// <summary>
    /// 0 up, 1 down, 2 right, 3 left, and any other value faces down.
    /// </summary>
    private eAnimDir ConverteAnimDir(int _dir)
    {
        switch (_dir)
        {
            case 0: return eAnimDir.Up;
            case 1: return eAnimDir.Down;
            case 2: return eAnimDir.Right;
            case 3: return eAnimDir.Left;
            default: return eAnimDir.Down;
        }
    }

    /// <summary>
    /// The new member's PartyNumber is one above the highest existing one, or 0 when there are
    /// none: with 0, 1 and 3 taken it gets 4. It appears on the main player's tile facing down.
    /// </summary>
    public void AddParty(int _id)
    {
        int _i = 0;
        int _pNumber = -1;
        foreach (Transform _t in SubPlayerParent)
        {
            _pNumber = _t.gameObject.GetComponent<SubPlayerController>().PartyNumber;
            if (_i <= _pNumber)
            {
                _i = _pNumber + 1;
            }
        }
        GameObject _obj = Instantiate(SubPlayerPrefab) as GameObject;
        _obj.transform.SetParent(SubPlayerParent, false);

        SubPlayerController _sC = _obj.GetComponent<SubPlayerController>();
        _sC.PartyNumber = _i;
        _sC.CharaNumber = _id;
        DirectionalAnimation _sA = _obj.GetComponent<DirectionalAnimation>();
        _sA.DirectionalAnimController =
            Resources.Load<DirectionalAnimationController>(FilePath.const_charaAnimFilePath + dt.charStr[_id, OriginalGameData.CONST_ANI_KEY]);
        _sA.AnimIndex = dt.charData[_id, OriginalGameData.CONST_ANIID];

        _obj.transform.localPosition = MainPlayer.localPosition;

        _obj.gameObject.GetComponent<BaseCharacterController>().ChangePositionAfter();
        _obj.gameObject.GetComponent<DirectionalAnimation>().AnimDirection = ConverteAnimDir(1);
        _obj.GetComponent<SubPlayerController>().CharaDataListID = _id;
    }

    /// <summary>
    /// An encounter set from an event also tells the scene hold whether to fade in after the
    /// battle.
    /// </summary>
    public void SetEncount(bool _isEncount, bool _isEvent = false)
    {
        isEx[IS_ENCOUNT] = _isEncount;

        if (_isEvent)
        {
            SingletonMonoBehaviour<SceneChangeDataHold>.Instance.IsBattleAfterFadeIn = _isEncount;
        }
    }

    [SerializeField]
    private float MenuButtonFadeSpeed = 1f;
    [SerializeField]
    private float MenuButtonFadeMin = 0.5f;
    /// <summary>
    /// Fades the menu and ads buttons between enabled and disabled over MenuButtonFadeSpeed seconds
    /// by changing the alpha of their disabled colour. Enabling makes them interactable at the
    /// minimum alpha and rises to 1, then turns flashing on. Disabling turns flashing off and falls
    /// from 1 to the minimum. A deadline of -1 means the fade is finished.
    /// </summary>
    private void MenuButtonSetState(bool _isActive)
    {
        if (_isActive)
        {
            if (MenuButton.IsInteractable())
            {
                if (exDataf[F_MENU_BUTTON_FAD] < 0f)
                {
                    return;
                }
                if (exDataf[F_MENU_BUTTON_FAD] < Time.time)
                {
                    exDataf[F_MENU_BUTTON_FAD] = -1f;
                    MenuButtonSetColor(1f);
                    MenuButtonSetFlash(true);
                }
                else
                {
                    // rate is the fraction of the fade left. With speed 1, minimum 0.5 and 0.25 s
                    // left, alpha is 0.75 + 0.125 = 0.875 while rising.
                    float _rate = (exDataf[F_MENU_BUTTON_FAD] - Time.time) / MenuButtonFadeSpeed;
                    MenuButtonSetColor((1f - _rate) + (_rate * MenuButtonFadeMin));
                }
            }
            else
            {
                MenuButtonSetInteractable(true);
                MenuButtonSetColor(MenuButtonFadeMin);
                exDataf[F_MENU_BUTTON_FAD] = Time.time + MenuButtonFadeSpeed;
            }
        }
        else
        {
            if (!MenuButton.IsInteractable())
            {
                if (exDataf[F_MENU_BUTTON_FAD] < 0f)
                {
                    return;
                }
                if (exDataf[F_MENU_BUTTON_FAD] < Time.time)
                {
                    exDataf[F_MENU_BUTTON_FAD] = -1f;
                    MenuButtonSetColor(MenuButtonFadeMin);
                }
                else
                {
                    float _rate = (exDataf[F_MENU_BUTTON_FAD] - Time.time) / MenuButtonFadeSpeed;
                    MenuButtonSetColor((_rate) + ((1 - _rate) * MenuButtonFadeMin));
                }
            }
            else
            {
                MenuButtonSetFlash(false);
                MenuButtonSetInteractable(false);
                MenuButtonSetColor(1f);
                exDataf[F_MENU_BUTTON_FAD] = Time.time + MenuButtonFadeSpeed;
            }
        }
    }
    private void MenuButtonSetInteractable(bool _isActive)
    {
        MenuButton.interactable = _isActive;
        AdsButton.interactable = _isActive;
    }
    /// <summary>
    /// The ads button flashes only while it is active in the hierarchy.
    /// </summary>
    private void MenuButtonSetFlash(bool _isActive)
    {
        SingletonMonoBehaviour<ButtonFlashManager>.Instance.SetFlashEnable(MenuButton, _isActive);
        if (AdsButton.gameObject.activeInHierarchy)
        {
            SingletonMonoBehaviour<ButtonFlashManager>.Instance.SetFlashEnable(AdsButton, _isActive);
        }
    }
    /// <summary>
    /// ColorBlock is a struct, so it is copied, changed and assigned back for each button.
    /// </summary>
    private void MenuButtonSetColor(float _alpha)
    {
        MenuButtonBlock = MenuButton.colors;
        MenuButtonColor = MenuButtonBlock.disabledColor;
        MenuButtonColor.a = _alpha;
        MenuButtonBlock.disabledColor = MenuButtonColor;
        MenuButton.colors = MenuButtonBlock;
 
        MenuButtonBlock = AdsButton.colors;
        MenuButtonColor = MenuButtonBlock.disabledColor;
        MenuButtonColor.a = _alpha;
        MenuButtonBlock.disabledColor = MenuButtonColor;
        AdsButton.colors = MenuButtonBlock;
    }

    /// <summary>
    /// This and the UI properties below look up their element on first use and cache it. A null
    /// lookup is tried again on the next access.
    /// </summary>
    private Text ChapterTextMin
    {
        get
        {
            if (___chapterTextMin == null)
            {
                ___chapterTextMin = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Field, "Chapter/Window/Up/Chapter");
            }
            return ___chapterTextMin;
        }
    }
    private Text ___chapterTextMin;
    private Text ChapterText
    {
        get
        {
            if (___chapterText == null)
            {
                ___chapterText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_BigMap, "Window/Up/Chapter");
            }
            return ___chapterText;
        }
    }
    private Text ___chapterText;
    private RectTransform ChapterRectMin
    {
        get
        {
            if (___chapterRectMin == null)
            {
                ___chapterRectMin = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Field, "Chapter/Window/Up/GaugeBack/GaugeFront");
            }
            return ___chapterRectMin;
        }
    }
    private RectTransform ___chapterRectMin;
    private RectTransform ChapterRect
    {
        get
        {
            if (___chapterRect == null)
            {
                ___chapterRect = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_BigMap, "Window/Up/GaugeBack/GaugeFront");
            }
            return ___chapterRect;
        }
    }
    private RectTransform ___chapterRect;
    private ScrollText ChapterScrollMin
    {
        get
        {
            if (___chapterScrollMin == null)
            {
                ___chapterScrollMin = ui.GetUIChild<ScrollText>(UserUI.eUIKind.Canvas_Field, "Chapter/Window/Down/ScrollText");
            }
            return ___chapterScrollMin;
        }
    }
    private ScrollText ___chapterScrollMin;
    private ScrollText ChapterScroll
    {
        get
        {
            if (___chapterScroll == null)
            {
                ___chapterScroll = ui.GetUIChild<ScrollText>(UserUI.eUIKind.Canvas_BigMap, "Window/Down/ScrollText");
            }
            return ___chapterScroll;
        }
    }
    private ScrollText ___chapterScroll;
    private CanvasGroup ChapterGroupMin
    {
        get
        {
            if (___chapterGroupMin == null)
            {
                ___chapterGroupMin = ui.GetUIChild<CanvasGroup>(UserUI.eUIKind.Canvas_Field, "Chapter");
            }
            return ___chapterGroupMin;
        }
    }

    private CanvasGroup ___chapterGroupMin;
    public MinimapController MinimapCtrl
    {
        get
        {
            if (___minimapCtrl == null)
            {
                ___minimapCtrl = ui.GetUIChild<MinimapController>(UserUI.eUIKind.Canvas_Field, "MiniMap/Frame/Mask/MiniMap");
            }
            return ___minimapCtrl;
        }
    }
    private MinimapController ___minimapCtrl;
    private CanvasGroup MinimapGroup
    {
        get
        {
            if (___minimapGroup == null)
            {
                ___minimapGroup = ui.GetUIChild<CanvasGroup>(UserUI.eUIKind.Canvas_Field, "MiniMap");
            }
            return ___minimapGroup;
        }
    }
    private CanvasGroup ___minimapGroup;
    private Image StarTimerImage
    {
        get
        {
            if (___starTimerImage == null)
            {
                ___starTimerImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "TimerIcon");
            }
            return ___starTimerImage;
        }
    }
    private Image StarSecondImage
    {
        get
        {
            if (___starSecondImage == null)
            {
                ___starSecondImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "TimerIcon/SecondIcon");
            }
            return ___starSecondImage;
        }
    }
    private Transform StarSecondObj
    {
        get
        {
            if (___starSecondObj == null)
            {
                ___starSecondObj = ui.GetUIChild<Transform>(UserUI.eUIKind.Canvas_Field, "TimerIcon/SecondIcon");
            }
            return ___starSecondObj;
        }
    }
    private Image ___starTimerImage;
    private Image ___starSecondImage;
    private Transform ___starSecondObj;
    private Button AdsButton
    {
        get
        {
            if (___adsButton == null)
            {
                ___adsButton = ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Field, "AdsButton");
            }
            return ___adsButton;
        }
    }
    private Button ___adsButton;
    /// <summary>
    /// Lazily cached hard-key manager used for all gamepad and key input in this scene.
    /// </summary>
    private HardKeyManager hardKey
    {
        get
        {
            if(___hardKey == null)
            {
                ___hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
            }
            return ___hardKey;
        }
    }
    private HardKeyManager ___hardKey;
    private Text StarCountText
    {
        get
        {
            if (___starCountText == null)
            {
                ___starCountText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Field, "StarCount/Text");
            }
            return ___starCountText;
        }
    }
    private Text ___starCountText;
    /// <summary>
    /// The button found at "ItemMenu" is the one faded and flashed by the menu button methods,
    /// together with AdsButton.
    /// </summary>
    private Button MenuButton
    {
        get
        {
            if (___menuButton == null)
            {
                ___menuButton = ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Field, "ItemMenu");
            }
            return ___menuButton;
        }
    }
    private Button ___menuButton;
    /// <summary>
    /// Reused buffers for MenuButtonSetColor.
    /// </summary>
    private ColorBlock MenuButtonBlock;
    private Color MenuButtonColor;

    /// <summary>
    /// Scroll list behind the shop. OnShop and the sell-out rebuild create its rows, and OffShop
    /// removes them.
    /// </summary>
    private ScrollShopList ShopListContent
    {
        get
        {
            if (___shopListContent == null)
            {
                ___shopListContent = ui.GetUIChild<ScrollShopList>(UserUI.eUIKind.Canvas_Shop, "ScrollView/Content");
            }
            return ___shopListContent;
        }
    }
    private ScrollShopList ___shopListContent;
    private Image ShopListBar
    {
        get
        {
            if (___shopListBar == null)
            {
                ___shopListBar = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Shop, "ScrollView/Scrollbar");
            }
            return ___shopListBar;
        }
    }
    private Image ___shopListBar;
    private Image ShopListHandle
    {
        get
        {
            if (___shopListHandle == null)
            {
                ___shopListHandle = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Shop, "ScrollView/Scrollbar/Sliding Area/Handle");
            }
            return ___shopListHandle;
        }
    }
    private Image ___shopListHandle;

}
