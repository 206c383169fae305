/*
 * A treasure chest on the map, set up from event data and opened when the player interacts with
 * it. CreateTreasure reads the chest's settings in a fixed order from the event stream, picks the
 * closed or open animation from saved state, and may hide the chest through a show flag and a
 * random rate. OriginalMethod runs TreasureOpen, which checks an optional get condition before
 * GetTreasureItem. For Gold and HeroPoint conditions, that check goes through a consume dialog
 * instead. GetTreasureItem rolls each item, adds an extra reward, shows the result and saves the
 * chest as opened.
 */
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UserLibrary;

/// <summary>
/// 宝箱
/// </summary>
public class TreasureController : NonPlayerController
{
    #region Enum

    /// <summary>
    /// Extra reward on top of the item list, paid as TreasureValue. Normal adds nothing.
    /// </summary>
    private enum eTreaureType
    {
        Normal,
        Gold,
        Exp,
        HeroPoint,
    }

    /// <summary>
    /// Condition checked before opening, compared against GetFlagValue.
    /// </summary>
    private enum eTreasureGetFlag
    {
        None,
        Flag,
        Gold,
        Level,
        Weapon,
        Guard,
        HeroPoint,
    }

    #endregion

    /// <summary>
    /// Marker in the length or rate list that fills every entry at once: lengths become 1 and rates
    /// become 100.
    /// </summary>
    private const int ITEM_ALL_SET = -99;
    private const string GET_ITEM_TEXT_GOLD = "金币 + ";
    private const string GET_ITEM_TEXT_EXP = "经验 + ";
    private const string GET_ITEM_TEXT_HERO = "★ + ";

    [SerializeField]
    private bool IsOpen = false;

    [SerializeField]
    private int NormalAnimIndex = 0;
    [SerializeField]
    private int OpenAnimIndex = 0;
    [Header("----- Treasure Settings -----")]
    [SerializeField]
    private int TreasureID = -1;

    [Header("----- Anim -----")]
    [SerializeField]
    private string NormalAnimData = string.Empty;
    [SerializeField]
    private string OpenAnimData = string.Empty;

    [Header("----- SE -----")]
    [SerializeField]
    private int SeID = -1;

    [Header("----- Show -----")]
    [SerializeField]
    private int ShowFlag = 0;
    [SerializeField]
    [Range(0, 100)]
    private int ShowRate = 100;

    [Header("----- Item -----")]
    [SerializeField]
    private int[] ItemID = null;
    [SerializeField]
    private int[] ItemLength = null;
    [SerializeField]
    private int[] ItemRate = null;

    [Header("----- Other Treasure -----")]
    [SerializeField]
    private eTreaureType TreasureType = eTreaureType.Normal;
    [SerializeField]
    private int TreasureValue = 0;

    [Header("----- Get Flag -----")]
    [SerializeField]
    private eTreasureGetFlag GetFlag = eTreasureGetFlag.None;
    [SerializeField]
    private int GetFlagValue = 0;

    [Header("----- Wait Setting -----")]
    [SerializeField]
    private float CanselAfterWaitTime = 0.05f;
    /// <summary>
    /// Set by SetWait after the consume dialog is cancelled. While Time.time is below
    /// CanselAfterWaitEnd, IsCheckOpenTreasure returns true.
    /// </summary>
    private bool IsWait = false;
    private float CanselAfterWaitEnd = 0;

    #region Method

    protected override void Awake()
    {
        base.Awake();
        NpcKind = eNpcKind.Treasure;
    }
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Values must be read in this order: animation indexes, sound, show settings, three -1
    /// terminated lists, extra reward, condition, one more value, then two animation names. Each
    /// 2-byte read is cast to short, so the -1 and -99 markers come out negative.
    /// </summary>
    public void CreateTreasure(int _id, GEvent _evt)
    {
        this.TreasureID = _id;
        // Saved state decides whether the chest starts open, so SetAnimation shows the open look
        // for a chest already taken.
        this.IsOpen = OriginalGameData.Instance.GetTreasure(this.TreasureID);

        List<int> ItemIDList = new List<int>();

        this.NormalAnimIndex = (short)_evt.ReadEvent(2);
        this.OpenAnimIndex = (short)_evt.ReadEvent(2);

        this.SeID = (short)_evt.ReadEvent(2);
        this.ShowFlag = (short)_evt.ReadEvent(2);
        this.ShowRate = (short)_evt.ReadEvent(2);

        #region ItemList

        ItemIDList.Clear();
        int readValue = 0;
        // Item IDs are read until -1. Their count fixes the size of all three arrays.
        while (true)
        {
            readValue = (short)_evt.ReadEvent(2);
            if (readValue == -1)
            {
                break;
            }
            ItemIDList.Add(readValue);
        }
        this.ItemID = new int[ItemIDList.Count];
        this.ItemLength = new int[ItemIDList.Count];
        this.ItemRate = new int[ItemIDList.Count];

        ItemIDList.CopyTo(this.ItemID, 0);

        // Each explicit value fills the next slot. ITEM_ALL_SET fills every slot with 1 without
        // advancing Length. For two IDs, the stream 3, 2, -1 gives lengths [3, 2], and -99, -1
        // gives [1, 1]. Slots left unfilled stay 0.
        int Length = 0;
        while (true)
        {
            readValue = (short)_evt.ReadEvent(2);
            if (readValue == -1)
            {
                break;
            }
            if (readValue == ITEM_ALL_SET)
            {
                for (int i = 0; i < ItemIDList.Count; ++i)
                {
                    ItemLength[i] = 1;
                }
            }
            else
            {
                this.ItemLength[Length] = readValue;
                Length++;
            }
        }

        // Rates are filled the same way, in percent. A slot left at 0 never drops its item,
        // because Random.Range(0, 100) is never below 0.
        Length = 0;
        while (true)
        {
            readValue = (short)_evt.ReadEvent(2);
            if (readValue == -1)
            {
                break;
            }
            if (readValue == ITEM_ALL_SET)
            {
                for (int i = 0; i < ItemIDList.Count; ++i)
                {
                    ItemRate[i] = 100;
                }
            }
            else
            {
                this.ItemRate[Length] = readValue;
                Length++;
            }
        }

        #endregion

        this.TreasureType = (eTreaureType)(short)_evt.ReadEvent(2);
        this.TreasureValue = (short)_evt.ReadEvent(2);

        this.GetFlag = (eTreasureGetFlag)(short)_evt.ReadEvent(2);
        this.GetFlagValue = (short)_evt.ReadEvent(2);

        // Advances past one more 2-byte value, so the two animation names are read from the right
        // position.
        readValue = (short)_evt.ReadEvent(2);

        this.NormalAnimData = _evt.ReadEventString();
        this.OpenAnimData = _evt.ReadEventString();

        // SetAnimation needs IsOpen and both animation names, which are all set above.
        SetAnimation();
        CheckShow(_evt);
    }

    /// <summary>
    /// A set show flag always keeps the chest. Otherwise Random.Range(0, 100) gives 0 to 99, so
    /// ShowRate 100 always shows it, 0 always hides it, and 30 shows it for rolls 0 to 29.
    /// </summary>
    private void CheckShow(GEvent _evt)
    {
        if (_evt.CheckFlag(this.ShowFlag))
        {
            return;
        }

        if (Random.Range(0, 100) < this.ShowRate)
        {
            return;
        }

        gameObject.SetActive(false);
    }

    private void SetAnimation()
    {
        // The controller is loaded from Resources under CharaAnime, using the open or normal name
        // to match the index set below.
        string path = "CharaAnime/" + (IsOpen ? this.OpenAnimData : this.NormalAnimData);
        DirectionalAnimation _anim = gameObject.GetComponent<DirectionalAnimation>();
        _anim.DirectionalAnimController
            = Resources.Load<DirectionalAnimationController>(path);
        _anim.AnimIndex = IsOpen ? OpenAnimIndex : NormalAnimIndex;
        _anim.AnimDirection = eAnimDir.Down;
    }

    /// <summary>
    /// Returns true for a hidden chest, during the wait after a cancelled dialog, or once opened.
    /// The wait flag is cleared on the first call after the wait time has passed.
    /// </summary>
    public override bool IsCheckOpenTreasure()
    {
        if (!gameObject.activeSelf)
        {
            return true;
        }
        if (IsWait)
        {
            if (CanselAfterWaitEnd > Time.time)
            {
                return true;
            }
            else
            {
                IsWait = false;
            }
        }
        return this.IsOpen;
    }

    private void ShowSystemMessage(string _text)
    {
        // ポップアップでメッセージ表示
        GEvent.Instance.SetSystemMessage(false, _text, true, 0.3f, 0, -1);
    }

    public override void OriginalMethod()
    {
        TreasureOpen();
    }


    // 宝箱のフラグを取得 (bool/数値)
    private void TreasureOpen()
    {
        OriginalGameData dataOrg = SingletonMonoBehaviour<OriginalGameData>.Instance;
        GEvent _g = GEvent.Instance;

        // With no condition, control falls through to GetTreasureItem.
        switch (this.GetFlag)
        {
            // 条件なし
            case eTreasureGetFlag.None:
                break;

            // フラグ
            default:
                int _param = 0;
                int _needValue = this.GetFlagValue;
                int _key = 0;

                // Collects the player's current value into _param. Flag turns the flag's state
                // into 1 or 0 and sets the need to 1, so the greater-or-equal check below applies.
                // Gold and HeroPoint also set a key that is passed to the consume dialog.
                switch (this.GetFlag)
                {
                    case eTreasureGetFlag.Flag:
                        _param = GEvent.Instance.CheckFlag(_needValue) ? 1 : 0;
                        _needValue = 1;
                        break;

                    case eTreasureGetFlag.Gold:
                        _param = dataOrg.UserGold;
                        _key = 29;
                        break;

                    case eTreasureGetFlag.Level:
                        _param = dataOrg.GetLevel(0);
                        break;

                    case eTreasureGetFlag.Weapon:
                        _param = dataOrg.GetEquipATID(0);
                        break;

                    case eTreasureGetFlag.Guard:
                        _param = dataOrg.GetEquipDFID(0);
                        break;

                    case eTreasureGetFlag.HeroPoint:
                        _param = dataOrg.HeroPoint;
                        _key = 31;
                        break;
                }

                // Weapon and Guard need the equipped ID to equal GetFlagValue exactly. Level and
                // Flag only need _param to reach it.
                switch (this.GetFlag)
                {
                    case eTreasureGetFlag.Weapon:
                    case eTreasureGetFlag.Guard:
                        // THE装備じゃなかったら
                        if (_param != _needValue)
                        {
                            ShowSystemMessage(LocaleTextNames.GetLocaleText(144));
                            return;
                        }
                        break;

                    // option付き
                    case eTreasureGetFlag.Gold:
                    case eTreasureGetFlag.HeroPoint:
                        // The dialog takes over: confirm runs GetTreasureItem, and cancel starts
                        // the short wait. The return keeps the chest from opening right away.
                        GEvent.Instance.SetConsumeUI(false, 0, _needValue, _key,
                            () =>
                            {
                                GetTreasureItem();
                            },
                            () =>
                            {
                                SetWait();
                            }
                            );
                        return;

                    default:
                        // 足りなかったら
                        if (_param < _needValue)
                        {
                            ShowSystemMessage(LocaleTextNames.GetLocaleText(144));
                            return;
                        }
                        break;
                }
                break;
        }


        // Reached only with no condition, or when the Flag, Level, Weapon or Guard check passed.
        GetTreasureItem();
    }

    // アイテム宝箱のアイテム取得処理
    private void GetTreasureItem()
    {
        OriginalGameData dataOrg = SingletonMonoBehaviour<OriginalGameData>.Instance;
        GEvent _g = GEvent.Instance;
        
        int Length = ItemID.Length;

        List<int> _getId = new List<int>();
        List<int> _getNumber = new List<int>();
        
        // アイテム取得
        for (int i = 0; i < Length; ++i)
        {
            // An item drops when the roll is below its rate. Rate 25 drops it on rolls 0 to 24,
            // and rate 100 always drops it.
            if (Random.Range(0, 100) >= ItemRate[i])
            {
                continue;
            }
            _getId.Add(ItemID[i]);
            _getNumber.Add(ItemLength[i]);
            dataOrg.AddItem(ItemID[i], ItemLength[i]);
        }

        // Stays true for the Gold, Exp and HeroPoint types, which add a reward line to the
        // message.
        bool isTypeOtherTreasure = true;

        // その他の宝箱追加アイテム取得
        switch (TreasureType)
        {
            // 通常宝箱 追加分なし
            case eTreaureType.Normal:
                isTypeOtherTreasure = false;
                break;

            // 所持金
            case eTreaureType.Gold:
                dataOrg.UserGold += TreasureValue;
                break;

            // 経験値
            case eTreaureType.Exp:
                // Checks four party slots and skips those holding -1. Each filled member gets the
                // full TreasureValue, not a share.
                for (int i = 0; i < 4; ++i)
                {
                    if (dataOrg.dataParty[i] == -1)
                    {
                        continue;
                    }
                    dataOrg.AddExp(dataOrg.dataParty[i], TreasureValue);
                }
                break;

            case eTreaureType.HeroPoint:
                dataOrg.HeroPoint += TreasureValue;
                break;
        }

        string _text = string.Empty;
        // Template 145 is filled for each dropped item with its name and count, one line per item.
        string textOrg = LocaleTextNames.GetLocaleText(145);
        Length = _getId.Count;
        for (int i = 0; i < Length; ++i)
        {
            if (i > 0)
            {
                _text += "\n";
            }
            _text += textOrg.Replace("【GOLD or EXP or ★】", dataOrg.itemStr[_getId[i], 0])
                .Replace("【数値】", _getNumber[i].ToString());
        }

        if (isTypeOtherTreasure)
        {
            string _owText = string.Empty;
            switch (TreasureType)
            {
                case eTreaureType.Gold:
                    _owText = GET_ITEM_TEXT_GOLD;
                    break;

                case eTreaureType.Exp:
                    _owText = GET_ITEM_TEXT_EXP;
                    break;

                case eTreaureType.HeroPoint:
                    _owText = GET_ITEM_TEXT_HERO;
                    break;
            }
            // The extra reward line is preceded by a line break only when item lines come before
            // it.
            if (Length > 0)
            {
                _text += "\n";
            }
            _text += _owText + TreasureValue.ToString();
        }

        // 追加分の取得アイテムが１つもなかった場合
        if (Length == 0 && !isTypeOtherTreasure)
        {
            // A Normal chest whose rolls all missed shows message 146 in place of empty text.
            _text = LocaleTextNames.GetLocaleText(146);
        }

        ShowSystemMessage(_text);
        // IsOpen must be set before SetAnimation so the open animation loads. SetTreasureOn stores
        // it, so a later CreateTreasure reads the chest as open.
        this.IsOpen = true;

        dataOrg.SetTreasureOn(this.TreasureID);
        SetAnimation();
        // 宝箱オープンSE
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName((AUDIO.eSeName)SeID), 0);

        // mini-mapの表示対象から消す
        SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).MinimapCtrl.DestroyMinimapIcon(transform);

        // 宝箱取得時にオートセーブ
        dataOrg.ProcAutoSave(5, 1, 12, true);
    }

    /// <summary>
    /// Starts the wait window, measured from the current Time.time.
    /// </summary>
    private void SetWait()
    {
        this.IsWait = true;
        this.CanselAfterWaitEnd = Time.time + this.CanselAfterWaitTime;
    }

    /// <summary>
    /// True only when the chest's condition is HeroPoint.
    /// </summary>
    public override bool IsCheckTreasureHero()
    {
        return this.GetFlag == eTreasureGetFlag.HeroPoint;
    }

    #endregion
}
