/*
 * Controls a party member that follows the main character. Awake marks it as a sub character, and
 * Start registers it with CharacterManager. Each update goes to its own FrontCharacterTraking
 * helper, using PartyNumber as the slot, and the helper's result is returned unchanged.
 */
using UnityEngine;

/// <summary>
/// 主人公呼びキャラ用のクラス
/// </summary>
public class SubPlayerController : BaseCharacterController
{
    #region SerializeField

    [SerializeField]
    [Range(0, 10)]
    [Tooltip("隊列の番号を設定してください。\n番号が若い順に整列されます。")]
    /// <summary>
    /// 主人公呼ばれキャラの隊列番号
    /// </summary>
    private int partyNumber = 0;

    #endregion

    private bool IsInitHide = false;
    private float HidePrevAlpha = 0;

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

    public int CharaDataListID { get; set; }

    #endregion

    #region Method
    protected override void Awake()
    {
        base.Awake();
        CharaKind = eCharacterKind.Sub;
    }

    protected override void Start()
    {
        base.Start();

        // Registration comes after base.Start, so the base setup has already run.
        CharacterManager.Instance.EntrySubPlayer(this);
    }

    /// <summary>
    /// 次に移動する方向の設定処理
    /// </summary>
    protected override void UpdateNextDirectionSubPlayer(Vector3 _pos)
    {
        this.FrontTraking.CheckNextDirection(this, _pos, this.PartyNumber);
    }

    public override void ChangePartyNumber(int _number)
    {
        this.PartyNumber = _number;
    }

    public override int GetPartyNumber()
    {
        return PartyNumber;
    }

    /// <summary>
    /// 主人公よびキャラの更新処理
    /// </summary>
    public override bool UpdateDirectionSubPlayer(bool _isCall)
    {
        bool isMoving = this.FrontTraking.UpdateFrontTraking(this, this.PartyNumber, _isCall);

        // While IsInitHide is set, OffHide is called as soon as the helper reports that the
        // character is walking.
        if (IsInitHide && this.FrontTraking.IsNowWalking)
        {
            OffHide();
        }

        return isMoving;
    }

    public void OnHide()
    {

    }

    public void OffHide()
    {

    }

    public void SetTrakingTargetFront(bool _isActive)
    {
        this.FrontTraking.IsTargetFront = _isActive;
    }

    #endregion
}
