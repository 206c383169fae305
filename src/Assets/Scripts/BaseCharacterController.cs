/*
 * Drives a grid-based character on a tile map whose cells are 0.24 world units apart. Awake snaps
 * the character to the centre of its cell. Start finds the animation and move components. Each
 * frame, an outside caller runs UpdateMovement. It begins a step when MoveDirection is set, and
 * CheckNextMovePosition picks the next cell centre as MoveTargetPosition. The character moves
 * toward that target at the move component's speed, snaps to it on overshoot and chains into
 * NextMoveDirection. After the move, DoCollision pushes it back out of blocked tiles.
 * IsCollisionMap samples the collision rectangle against the map, and every grid calculation
 * shares the conversion pair CheckNowPositionMapNumber and CorrectPositionMapChipRate.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CreativeSpore.RpgMapEditor.DirectionalAnimation))]
public class BaseCharacterController : MonoBehaviour
{
    /// <summary>
    /// Movement states for characters; the shown methods do not read or write this enum.
    /// </summary>
    public enum eMoveState
    {
        Move,   //移動可能な状態
        Stop,   //待機状態も含め移動が出来ない状態
        Coll,   //コリジョンに当たって動けない状態
    }

    /// <summary>
    /// Role of a character, which UpdateMovement switches on: Main gets input handling, encounters,
    /// event stops and the map-edge test; Sub always copies the main player's speed and skips map
    /// collision; Non does the same only while IsNowFrontTraking returns true.
    /// </summary>
    public enum eCharacterKind
    {
        Main,
        Sub,
        Non,
        Object, //全てのキャラクターに全判定を行うオブジェクト
    }

    #region MonoBehaviourMethod
    /// <summary>
    /// The value is never used; the attribute exists so that right-clicking the field in the
    /// Inspector offers the four ContextMenuItem methods named here.
    /// </summary>
    [SerializeField, 
        ContextMenuItem("座標をマップに合わせます", "PositionMapCorrect"), 
        ContextMenuItem("通常用の移動スクリプトをアタッチします", "AttachBaseCharacterMove"), 
        ContextMenuItem("加速・減速用の移動スクリプトをアタッチします", "AttachCharacterMoveCustom"), 
        ContextMenuItem("移動スクリプトを削除します。", "RemoveMoveScript"), 
		Tooltip("インスペクターからメソッドを呼び出すためだけのダミー変数です。\n" +
            "右クリックをして使用したい処理を選択してください。")]
    protected byte selectMethod = 0;
    /// <summary>
    /// Converts the current position to cell numbers, stores them in nowMapNumberX/Y, then moves
    /// the transform to that cell's centre.
    /// </summary>
    public void PositionMapCorrect()
    {
        CheckNowPositionMapNumber(transform.position, ref nowMapNumberX, ref nowMapNumberY);
        transform.position = CorrectPositionMapChipRate(nowMapNumberX, nowMapNumberY);
    }
    /// <summary>
    /// Switches the move component to T and removes the other type U. Nothing happens if T is
    /// already present. If U is present, it is removed first and MoveCtrl is cleared so it stops
    /// pointing at the removed component. MoveCtrl is then refreshed from the newly added T only
    /// when it is null, so an existing reference to some other component is kept.
    /// </summary>
    protected void AttachMoveScript<T, U>()
        where T : BaseCharacterMove
        where U : BaseCharacterMove
    {
        if(Util.GetSafeComponentTypeof<T>(gameObject) != null) { return; }
        if (Util.GetSafeComponentTypeof<U>(gameObject) != null)
        {
            Util.RemoveComponent<U>(gameObject, true);
            MoveCtrl = null;
        }
        Util.AddSafeComponent<T>(gameObject, false);
        if (MoveCtrl == null)
            MoveCtrl = (BaseCharacterMove)Util.GetSafeComponent<T>(gameObject);
    }
    protected void AttachBaseCharacterMove()
    {
        AttachMoveScript<BaseCharacterMove, CharacterMoveCustom>();
    }
    protected void AttachCharacterMoveCustom()
    {
        AttachMoveScript<CharacterMoveCustom, BaseCharacterMove>();
    }
    /// <summary>
    /// Removes both move component types; MoveCtrl is not cleared here, so UpdateMovement keeps
    /// whatever reference it had until Start or AttachMoveScript sets it again.
    /// </summary>
    protected void RemoveMoveScript()
    {
        Util.RemoveComponent<BaseCharacterMove>(gameObject, true);
        Util.RemoveComponent<CharacterMoveCustom>(gameObject, true);
    }
    #endregion
    #region PublicParameter
    /// <summary>
    /// Designer-assigned number in the range -1 to 999; -1 is the default.
    /// </summary>
    [SerializeField, 
        Range(-1, 999),
		Tooltip("キャラクターの指定番号です。")]
    protected int charaNumber = -1;
    public int CharaNumber
    {
        get { return charaNumber; }
        set { charaNumber = value; }
    }
    #region CollisionSettings

    /// <summary>
    /// When false, UpdateMovement never calls DoCollision, so the character can pass through
    /// blocked tiles.
    /// </summary>
    [Header("CollisionSettings"), Space]
    [SerializeField, 
		Tooltip("衝突判定を行うかどうかの判定です。")]
    protected bool isColl = true;
    public bool IsColl
    {
        get { return isColl; }
        set { isColl = value; }
    }

    /// <summary>
    /// Size and offset in grid cells, written for a character facing down. GetCollRect passes the
    /// current facing to ExRect.Get, so every collision test uses the rectangle for the present
    /// direction.
    /// </summary>
    [SerializeField, 
		Tooltip("衝突判定用の矩形を設定してください。\n" +
        "数値はマス目の数で指定してください。\n" +
        "キャラクターが下を向いている時を基準として設定されます。")]
    protected ExRect collRect = new ExRect(0, 0, 1, 1);
    public ExRect CollRect
    {
        get { return collRect; }
        set { collRect = value; }
    }

    /// <summary>
    /// Before Start assigns AnimCtrl, GetAnimDirection falls back to down, so calls made during
    /// Awake use the rectangle exactly as it was entered.
    /// </summary>
    public ExRect GetCollRect()
    {
        return CollRect.Get(GetAnimDirection());
    }
    #endregion

    #region OtherSettings

    /// <summary>
    /// When true the animation keeps playing while standing still; when false
    /// UpdateDirectionAnimation plays it only for a non-zero direction.
    /// </summary>
    [Header("OtherSettings"), Space]
    [SerializeField, 
		Tooltip("移動していない時もアニメーションを再生するかどうかの判定です。")]
    protected bool isIdleAnimation = true;
    public bool IsIdleAnimation
    {
        get { return isIdleAnimation; }
        set { isIdleAnimation = value; }
    }

    /// <summary>
    /// Optional; SetVisible toggles it together with the main sprite, and a null value is skipped.
    /// </summary>
    [SerializeField, 
		Tooltip("影を使用する場合はスプライトをアタッチしてください。")]
    private SpriteRenderer shadowSprite;
    public SpriteRenderer ShadowSprite
    {
        get { return shadowSprite; }
        set { shadowSprite = value; }
    }
    #endregion


    /// <summary>
    /// Assigned in Start or GetDirectionalAnimationClass; IsVisible, SetVisible and
    /// UpdateDirectionAnimation dereference it without a null check, so they must not run before it
    /// is set.
    /// </summary>
    public CreativeSpore.RpgMapEditor.DirectionalAnimation AnimCtrl
    { get; protected set; }

    /// <summary>
    /// Prefers CharacterMoveCustom over BaseCharacterMove (see Start); while it is null,
    /// UpdateMovement returns before any movement.
    /// </summary>
    public BaseCharacterMove MoveCtrl
    { get; protected set; }

    /// <summary>
    /// Set to -1 by Init; the shown code reads it nowhere else.
    /// </summary>
    public int CtrlIndex { get; set; }

    public eCharacterKind CharaKind { get; set; }

    /// <summary>
    /// True while a step toward MoveTargetPosition is in progress; UpdateMovement only begins a new
    /// step from MoveDirection when this is false.
    /// </summary>
    public bool IsNowMove { get; set; }

    /// <summary>
    /// Wraps the public nowMapNumberX field, which Init and PositionMapCorrect fill from the
    /// transform position.
    /// </summary>
    public int NowMapNumberX
    {
        get { return nowMapNumberX; }
        set { nowMapNumberX = value; }
    }

    public int NowMapNumberY
    {
        get { return nowMapNumberY; }
        set { nowMapNumberY = value; }
    }

    /// <summary>
    /// Centre of the cell being walked to, with the cross axis kept at the character's own
    /// coordinate (see GetNextMovePosition). CheckNextMovePosition overwrites it even when it
    /// returns false.
    /// </summary>
    public Vector3 MoveTargetPosition { get; set; }

    /// <summary>
    /// Copy of MoveDirection from the last frame that actually moved; DoCollision compares it when
    /// deciding on the bump sound.
    /// </summary>
    public Vector3 PrevMoveDirection { get; set; }

    /// <summary>
    /// Direction of the current step. Zero means no step is requested; when UpdateMovement reaches
    /// the target, NextMoveDirection replaces it.
    /// </summary>
    public Vector3 MoveDirection { get; set; }

    /// <summary>
    /// Direction queued for after the current cell is reached; UpdateDirection always writes it,
    /// and it is cleared whenever movement stops for a reason other than a plain arrival.
    /// </summary>
    public Vector3 NextMoveDirection { get; set; }

    /// <summary>
    /// Number of cells one step covers in GetNextMovePosition; it is reset to 1 whenever a step
    /// stops. The automatic sidestep search in CheckNextMovePosition runs only when it is 1.
    /// </summary>
    public int MoveLength
    {
        get { return moveLength; }
        set { moveLength = value; }
    }

    /// <summary>
    /// Last position accepted as free of collision; DoCollision restores its axes when the new
    /// position hits the map.
    /// </summary>
    public Vector3 PrevPosition { get; set; }

    /// <summary>
    /// Reads the main sprite's enabled state only; setting it also switches the shadow through
    /// SetVisible.
    /// </summary>
    public bool IsVisible
    {
        get { return AnimCtrl.TargetSpriteRenderer.enabled; }
        set { SetVisible(value); }
    }

    /// <summary>
    /// When set, a failed step start keeps MoveDirection so that the next frame tries the same
    /// direction again, and the event stop in UpdateMovement is skipped.
    /// </summary>
    public bool IsWaitHolding { get; set; }

    /// <summary>
    /// While true, the parameterless UpdateDirectionAnimation leaves the facing unchanged.
    /// </summary>
    public bool IsMoveDirHolding { get; set; }

    /// <summary>
    /// Set when CheckNextMovePosition turns the character to slide around a wall. While it is set,
    /// the early-turn snap for Main in UpdateMovement is skipped; it is cleared when the target
    /// cell is reached.
    /// </summary>
    public bool IsMoveMapCollChangeDir { get; set; }

    /// <summary>
    /// Saved sidestep from CheckNextMovePosition: -1 none, 0 up, 1 down, 2 right, 3 left.
    /// </summary>
    public int FrontCollDirSave { get; set; }

    /// <summary>
    /// Column x (codes 0/1) or row y (codes 2/3) where the saved sidestep was chosen; the save is
    /// reused only when the current cell matches it within 0.001.
    /// </summary>
    public float FrontCollDirSaveF { get; set; }

    public Vector3 FrontCollDirSaveVec { get; set; }

    /// <summary>
    /// Realtime deadline before a sidestep may start; -1 means no wait is running.
    /// CheckNextMovePosition sets it to the current time plus the system direction time.
    /// </summary>
    public float FrontCollWaitTimeSave { get; set; }

    public float FrontCollWaitTimeSave_After { get; set; }


    #endregion

    #region PrivateParameter

    /// <summary>
    /// Public and NonSerialized, so it is recomputed at runtime rather than stored in the scene.
    /// </summary>
    [NonSerialized]
    public int nowMapNumberX;
    [NonSerialized]
    public int nowMapNumberY;
    /// <summary>
    /// Default of 1 cell per step, the only length for which the sidestep search runs.
    /// </summary>
    private int moveLength = 1;
    /// <summary>
    /// Number of sample points per axis in IsCollisionMap, giving a 6 by 6 grid of 36 tile lookups
    /// for each test.
    /// </summary>
    const int DO_COLL_MAP_DIVISION = 6;

    /// <summary>
    /// Set when the main character begins a step while already overlapping another player; while it
    /// is set, CheckNextMovePosition skips the other-player test so the character can walk out of
    /// the overlap. UpdateMovement clears it once the overlap ends.
    /// </summary>
    private bool IsOtherPlayerCollBreak = false;

    #endregion

    #region MonoBehaviourMethod

    /*-----------Awake-----------*/

    protected virtual void Awake()
    {
        // Init fills nowMapNumberX/Y from the current position. The cell-centre snap that follows
        // depends on them, and MoveTargetPosition, which Init leaves at zero, is then replaced by
        // the snapped position.
        Init();
        transform.position = CorrectPositionMapChipRate(nowMapNumberX, nowMapNumberY);
        MoveTargetPosition = transform.position;
        PrevPosition = transform.position;
    }

    //座標を変更した後に移動状態をリセットする
    public void ChangePositionAfter()
    {
        // Call after teleporting the transform: it makes the new position both the target and the
        // collision fallback and clears every pending direction, sidestep save and wait timer, so
        // the next UpdateMovement does not continue or revert the old step.
        IsNowMove = false;
        MoveTargetPosition = transform.position;
        PrevPosition = transform.position;
        MoveDirection = Vector3.zero;
        NextMoveDirection = Vector3.zero;
        IsWaitHolding = false;
        IsMoveDirHolding = false;
        IsMoveMapCollChangeDir = false;
        FrontCollDirSave = -1;
        FrontCollDirSaveF = -1f;
        FrontCollDirSaveVec = Vector3.zero;
        FrontCollWaitTimeSave = -1f;
        FrontCollWaitTimeSave_After = -1f;
        IsOtherPlayerCollBreak = false;
    }

    /*-----------Update-----------*/
    
    public virtual void UpdateMovement()
    {
        // Main refreshes its facing every frame; when the manager reports that an event stopped
        // the player, the step and queued direction are cancelled and the target is pulled onto
        // the current position, unless IsWaitHolding is set.
        switch (CharaKind)
        {
            case eCharacterKind.Main:
                UpdateDirectionAnimation();
                if (!IsWaitHolding && CharacterManager.Instance.IsPlayerEventSucessStop)
                {
                    StopMove();
                    NextMoveDirection = Vector3.zero;
                    MoveTargetPosition = transform.position;
                }
                break;
        }
        // With no move component, or one reporting IsMove false, nothing below runs, including
        // collision.
        if (MoveCtrl == null) { return; }
        if (!MoveCtrl.IsMove) { return; }

        // Clears the overlap bypass as soon as the character no longer touches another player.
        if(IsOtherPlayerCollBreak && 
            (!CharacterManager.Instance.CheckCollisionOtherPlayer(this)))
        {
            IsOtherPlayerCollBreak = false;
        }
        // Starts a new step when a direction is requested and none is running. If
        // CheckNextMovePosition refuses the cell, the character stays put; MoveDirection survives
        // only when IsWaitHolding is set, so the attempt repeats next frame.
        if (MoveDirection.sqrMagnitude > 0f && !IsNowMove)
        {
            IsNowMove = true;
            if (CharaKind == eCharacterKind.Main &&
                    CharacterManager.Instance.CheckCollisionOtherPlayer(this))
            {
                IsOtherPlayerCollBreak = true;
            }
            if (!CheckNextMovePosition(transform.position, MoveDirection))
            {
                if (!IsWaitHolding)
                {
                    MoveDirection = Vector3.zero;
                    MoveLength = 1;
                }
                MoveTargetPosition = transform.position;
                IsNowMove = false;
            }
        }
        // Followers (Sub always, Non while tracking) copy the main player's current speed; all
        // other characters let their move component accelerate or decelerate from IsNowMove.
        bool isCallMove = false;

        if (CharaKind == eCharacterKind.Sub)
            isCallMove = true;
        else if (CharaKind == eCharacterKind.Non && IsNowFrontTraking()) 
            isCallMove = true;

        if (!isCallMove)
            MoveCtrl.RunMoveSpeed(IsNowMove);
        else
            MoveCtrl.NowSpeed = CharacterManager.Instance.GetMainPlayerMoveSpeed();

        // Followers update their speed even when idle; everything after this needs a running step.
        if (!IsNowMove) { return; }
        PrevMoveDirection = MoveDirection;

        // Normalised copies are compared against the four axis vectors; a diagonal or zero
        // direction matches none of them, so the overshoot test never fires for it.
        Vector2 moveDir = MoveDirection.normalized;
        Vector2 nextMoveDir = NextMoveDirection.normalized;
        // Tentative position for this frame, before overshoot and collision correction.
        Vector3 updatePos = transform.position + MoveDirection * MoveCtrl.NowSpeed * Time.deltaTime;

        //移動目標座標との差分
        float addDelta = 0f;

        // Detects passing the target along the travel axis. Example: y=0.12, target y=0.36, speed
        // 1.2, deltaTime 0.25 gives updatePos.y 0.42, so isPositionOVer is true and addDelta is
        // 0.06, the distance travelled past the target.
        bool isPositionOVer = false;
        if (moveDir == Vector2.up)
        {
            if (MoveTargetPosition.y <= updatePos.y)
            {
                addDelta = updatePos.y - MoveTargetPosition.y;
                isPositionOVer = true;
            }
        }
        else if (moveDir == Vector2.down)
        {
            if (MoveTargetPosition.y >= updatePos.y)
            {
                addDelta = MoveTargetPosition.y - updatePos.y;
                isPositionOVer = true;
            }
        }
        else if (moveDir == Vector2.right)
        {
            if (MoveTargetPosition.x <= updatePos.x)
            {
                addDelta = updatePos.x - MoveTargetPosition.x;
                isPositionOVer = true;
            }
        }
        else if (moveDir == Vector2.left)
        {
            if (MoveTargetPosition.x >= updatePos.x)
            {
                addDelta = MoveTargetPosition.x - updatePos.x;
                isPositionOVer = true;
            }
        }
        if (CharaKind == eCharacterKind.Main)
        {
            // For the main character a queued turn to a different direction is handled early. If
            // the target is still farther than MoveChangeDirDis away, it is moved back one cell
            // (0.24) toward where the step began and treated as reached. The character snaps back
            // to the cell it was leaving and turns at once; otherwise it finishes the step first.
            if (!IsMoveMapCollChangeDir && !isPositionOVer && 
                nextMoveDir != Vector2.zero && moveDir != nextMoveDir)
            {
                Vector3 mTPos = MoveTargetPosition;
                if (moveDir == Vector2.up)
                {
                    if (Mathf.Abs(MoveTargetPosition.y - updatePos.y) >
                        CharacterManager.Instance.MoveChangeDirDis)
                    {
                        mTPos.y -= 0.24f;
                        isPositionOVer = true;
                    }
                }
                else if (moveDir == Vector2.down)
                {
                    if (Mathf.Abs(MoveTargetPosition.y - updatePos.y) >
                        CharacterManager.Instance.MoveChangeDirDis)
                    {
                        mTPos.y += 0.24f;
                        isPositionOVer = true;
                    }
                }
                else if (moveDir == Vector2.right)
                {
                    if (Mathf.Abs(MoveTargetPosition.x - updatePos.x) >
                        CharacterManager.Instance.MoveChangeDirDis)
                    {
                        mTPos.x -= 0.24f;
                        isPositionOVer = true;
                    }
                }
                else if (moveDir == Vector2.left)
                {
                    if (Mathf.Abs(MoveTargetPosition.x - updatePos.x) >
                        CharacterManager.Instance.MoveChangeDirDis)
                    {
                        mTPos.x += 0.24f;
                        isPositionOVer = true;
                    }
                }
                MoveTargetPosition = mTPos;
            }
        }

        //座標を超えていたら座標に戻し、速度に座標との差分を加算します。
        if (isPositionOVer)
        {
            // Arrival at the cell: the wall-slide flag ends here, and the position is snapped
            // exactly to the target, which also becomes the collision fallback.
            IsMoveMapCollChangeDir = false;

            updatePos = MoveTargetPosition;
            PrevPosition = updatePos;
            bool isBreak = false;
            if (CharaKind == eCharacterKind.Main)
            {
                // The manager can ask to halt before anything else happens; the early return skips
                // the transform write, so this frame's step is not applied to the transform even
                // though PrevPosition already holds the target.
                UpdateToNPCPlaySe(Vector3.zero, Vector3.zero);
                CharacterManager.Instance.MoveChipCenterCheck();
                //エンカウント判定

                if(CharacterManager.Instance.IsNextUpdateStop)
                {
                    return;
                }
                // An encounter stops the character exactly on the reached cell and discards the
                // leftover distance and any queued direction.
                if(IsCheckEncount())
                {
                    isBreak = true;
                    StopMove();
                    MoveTargetPosition = updatePos;
                    IsNowMove = false;
                    NextMoveDirection = Vector3.zero;
                    IsWaitHolding = false;
                    IsMoveDirHolding = false;
                    MoveLength = 1;
                    addDelta = 0f;
                }
            }
            if (!isBreak)
            {
                // Followers compute their next direction themselves at each cell centre through
                // UpdateNextDirectionSubPlayer; the result replaces the queued one.
                if (CharaKind == eCharacterKind.Sub)
                {
                    NextMoveDirection = Vector3.zero;
                    UpdateNextDirectionSubPlayer(updatePos);
                    nextMoveDir = NextMoveDirection;
                }
                else if (CharaKind == eCharacterKind.Non && IsNowFrontTraking()) 
                {
                    NextMoveDirection = Vector3.zero;
                    UpdateNextDirectionSubPlayer(updatePos);
                    nextMoveDir = NextMoveDirection;
                }

                // With nothing queued the step simply ends at the cell centre.
                if (nextMoveDir == Vector2.zero)
                {
                    StopMove();
                    IsWaitHolding = false;
                    IsMoveDirHolding = false;
                    MoveLength = 1;
                }
                else
                {
                    //次に移動可能かどうか
                    if (!CheckNextMovePosition(updatePos, nextMoveDir))
                    {
                        // Blocked next cell: the character stays on the reached centre and the
                        // carried distance is dropped. NextMoveDirection is zero afterwards, so
                        // the assignment below also clears MoveDirection.
                        MoveTargetPosition = updatePos;
                        IsNowMove = false;
                        NextMoveDirection = Vector3.zero;
                        IsWaitHolding = false;
                        IsMoveDirHolding = false;
                        MoveLength = 1;
                        addDelta = 0f;
                    }
                    // May be a sidestep direction chosen inside CheckNextMovePosition instead of
                    // the queued one.
                    MoveDirection = NextMoveDirection;
                    // Carries the overshoot into the next step so speed is not lost at cell
                    // boundaries; in the 0.06 example with a right turn queued, the character ends
                    // the frame 0.06 right of the cell centre.
                    if (addDelta > 0f)
                    {
                        Vector3 pos = nextMoveDir;
                        pos *= addDelta;
                        updatePos += pos;
                    }
                }
            }
        }
        // Written before the collision pass so that DoCollision tests the new position and can
        // revert it.
        transform.position = updatePos;

        //コリジョン判定
        if (IsColl)
        {
            // Followers (Sub, or Non while tracking) skip map collision entirely.
            bool iDC = true;
            switch (CharaKind)
            {
                case eCharacterKind.Sub:
                    iDC = false;
                    break;

                case eCharacterKind.Non:
                    if(IsNowFrontTraking())
                    {
                        iDC = false;
                    }
                    break;
            }
            if (iDC)
            {
                DoCollision();
            }
        }
    }

	/// <summary>
	/// Falls back to down until AnimCtrl exists, which keeps GetCollRect usable during Awake.
	/// </summary>
	public Vector2 GetAnimDirection()
	{
		if (AnimCtrl == null) return Vector2.down;
		return AnimCtrl.GetAnimDirection();
	}

    public void OutPutCollRect(ref int _x, ref int _y, ref int _w, ref int _h)
    {
    }

    /// <summary>
    /// Returns true only when the debug cancel is off, the manager allows encounters and the
    /// current area triggers one.
    /// </summary>
    bool IsCheckEncount()
    {
        if(SingletonMonoBehaviour<DebugController>.Instance.IsDebugEncountCansel)
        {
            return false;
        }

        if (CharacterManager.Instance.IsNonEncount)
        {
            return false;
        }
        
        bool isEncount = CharacterManager.Instance.CheckEncountArea();

        return isEncount;
    }


    /// <summary>
    /// Hook called whenever the main character's edge-of-map test in IsCollisionMap hits; empty
    /// here.
    /// </summary>
    public virtual void MapCollSeOnceDisable()
    {
    }

	/// <summary>
	/// Red wire box shows the direction-adjusted collision rectangle; a blue line to
	/// MoveTargetPosition appears only while a non-zero target differs from the position.
	/// </summary>
	protected virtual void OnDrawGizmos()
	{
		var collRect = GetCollRect();

		Gizmos.color = new Color(1f, 0f, 0f);
        DrawGizmosCube(true, collRect);

        if(MoveTargetPosition != Vector3.zero && transform.position != MoveTargetPosition)
        {
            Gizmos.color = new Color(0f, 0f, 1f);
            Gizmos.DrawLine(transform.position, MoveTargetPosition);
        }
	}

    /// <summary>
    /// The wire box applies the same half-cell offset for even sizes that IsCollisionMap uses, so
    /// it matches the tested area apart from the 0.01 inset there; the solid box omits that offset.
    /// </summary>
    protected void DrawGizmosCube(bool _isWire, ExRect _rect)
    {
        if(_isWire)
        {
            Gizmos.DrawWireCube(new Vector3(
                transform.position.x + _rect.marginX * 0.24f + (_rect.sizeW % 2 == 0 ? 0.12f : 0f),
                transform.position.y + _rect.marginY * 0.24f - (_rect.sizeH % 2 == 0 ? 0.12f : 0f),
                transform.position.z),
                new Vector3(
                _rect.sizeW * 0.24f,
                _rect.sizeH * 0.24f,
                0)
            );
        }
        else
        {
            Gizmos.DrawCube(new Vector3(
                transform.position.x + _rect.marginX * 0.24f,
                transform.position.y + _rect.marginY * 0.24f,
                transform.position.z),
            new Vector3(
                _rect.sizeW * 0.24f,
                _rect.sizeH * 0.24f,
                0)
            );
        }
    }
    #endregion
    #region PublicMethod

    /// <summary>
    /// Resets all movement state; FrontColl values of -1 mean nothing saved.
    /// </summary>
    protected virtual void Init()
    {
        CtrlIndex = -1;
        IsNowMove = false;
        // Runs from Awake before Start has assigned AnimCtrl, so the cell is computed with the
        // rectangle for facing down unless a derived class set AnimCtrl earlier.
        CheckNowPositionMapNumber(transform.position, ref nowMapNumberX, ref nowMapNumberY);

        //障害物として検知、ほかのキャラと同じ座標を目指した場合の検知に使用
        MoveTargetPosition = Vector3.zero;

        MoveDirection = Vector3.zero;
        NextMoveDirection = Vector3.zero;
        PrevPosition = transform.position;

        //移動方向維持
        IsWaitHolding = false;

        //移動方向転換をループ地ならないようにする
        IsMoveDirHolding = false;

        //マップコリジョンに当たった時の方向転換中フラグ
        IsMoveMapCollChangeDir = false;

        FrontCollDirSave = -1;
        FrontCollDirSaveF = -1f;
        FrontCollDirSaveVec = Vector3.zero;

        FrontCollWaitTimeSave = -1f;
        FrontCollWaitTimeSave_After = -1f;

        IsOtherPlayerCollBreak = false;
    }

    // いっぺんにnowMapNumberを変更する
    public void CheckNowPositionMapNumber(Vector3 _pos, ref int _x, ref int _y)
    {
        // Cell numbers depend on the collision rectangle: an even width or height adds 0.12 to the
        // x quotient or subtracts it from the y quotient, both already in cell units.
        ExRect eEct = GetCollRect();

        float calX = (eEct.sizeW % 2 != 0) ? 0.0f : (0.24f * 0.5f);
        float calY = (eEct.sizeH % 2 != 0) ? 0.0f : (0.24f * 0.5f);

        // The int cast truncates toward zero. Example with odd sizes: x 0.36 gives 1.5, so 1; y
        // -0.36 gives -1.5, so -1; CorrectPositionMapChipRate(1, -1) returns (0.36, -0.36) again.
        _x = (int)((_pos.x / 0.24f) + calX);
        _y = (int)((_pos.y / 0.24f) - calY);

        //小数点付き値で計算すると、0.4999~0.0001の値になって
        //矩形の位置がおかしいので、マイナス域になった時のみint型にした時点で真逆の数に
        if (_pos.x < 0)
        {
            // Truncation toward zero puts the cells on both sides of zero into cell 0, so negative
            // x shifts down by one: x -0.12 gives -0.5, cast 0, corrected to -1, whose centre is
            // again -0.12.
            _x--;
        }
        // The y axis grows upward and cell centres sit 0.12 below each row line, so positive y is
        // rounded up: y 0.12 gives 0.5, cast 0, becomes 1, whose centre is 0.24 - 0.12 = 0.12.
        if (_pos.y > 0)
        {
            _y++;
        }
    }

    //マスの番号から、そのマスの座標を返します
    public Vector3 CorrectPositionMapChipRate(int _x, int _y)
    {
        // Inverse of CheckNowPositionMapNumber: x centres sit half a cell right of the grid line,
        // y centres half a cell below it, and z is forced to 0.
        float calX = 0.12f;
        float calY = 0.12f;

        return new Vector3(_x * 0.24f + calX,
                           _y * 0.24f - calY,
                           0f);
    }

    //次の移動先を計算するメソッド
    protected Vector3 GetNextMovePosition(Vector3 _pos, Vector3 _dir)
    {
        // Local variables shadow the fields, so finding the next cell does not change the
        // character's stored cell numbers.
        int nowMapNumberX = 0;
        int nowMapNumberY = 0;

        CheckNowPositionMapNumber(_pos, ref nowMapNumberX, ref nowMapNumberY);

        Vector2 moveDir = _dir.normalized;

        // Moves MoveLength cells along the axis. Example: (0.36, -0.36) going right with
        // MoveLength 1 goes from cell (1, -1) to (2, -1), giving centre x 0.60 with y kept at
        // -0.36.
        if (moveDir == Vector2.up)
        {
            nowMapNumberY += MoveLength;
        }
        else if (moveDir == Vector2.down)
        {
            nowMapNumberY -= MoveLength;
        }
        else if (moveDir == Vector2.right)
        {
            nowMapNumberX += MoveLength;
        }
        else if (moveDir == Vector2.left)
        {
            nowMapNumberX -= MoveLength;
        }
        Vector3 moveTargetPos = CorrectPositionMapChipRate(nowMapNumberX, nowMapNumberY);

        // Only the travel axis is snapped to the cell grid; a direction matching no axis returns
        // the current cell's centre unchanged on both axes.
        if (moveDir == Vector2.up || moveDir == Vector2.down)
        {
            //縦方向、キャラから見た時の左右を座標合わせると、左右のぶれが無くなる
            moveTargetPos.x = _pos.x;
        }
        else if (moveDir == Vector2.left || moveDir == Vector2.right)
        {
            //横方向
            moveTargetPos.y = _pos.y;
        }

        return moveTargetPos;
    }

    /// <summary>
    /// CharacterMoveCustom is looked up first, so when both move types are attached the custom one
    /// is used.
    /// </summary>
    protected virtual void Start()
    {
        AnimCtrl = Util.GetSafeComponent<CreativeSpore.RpgMapEditor.DirectionalAnimation>(gameObject);
        MoveCtrl = Util.GetSafeComponent<CharacterMoveCustom>(gameObject);
        if (MoveCtrl == null)
            MoveCtrl = Util.GetSafeComponent<BaseCharacterMove>(gameObject);
    }

    //派生先で使用する。コンポネントが消された時の保険
    protected void GetDirectionalAnimationClass()
    {
        // Re-fetches the animation component only when the reference is null.
        if (AnimCtrl == null)
            AnimCtrl = Util.GetSafeComponent<CreativeSpore.RpgMapEditor.DirectionalAnimation>(gameObject);
    }

    /// <summary>
    /// Resolves map overlap one axis at a time. First only y returns to PrevPosition, keeping the x
    /// movement. If that still collides, only x returns, keeping the y movement. If both single
    /// reverts still collide, the whole PrevPosition is restored. Any hit also stops the current
    /// step.
    /// </summary>
    protected virtual void DoCollision()
    {
		Vector3 currPos = transform.position;
		if (IsCollisionMap(currPos))
        {
            //移動してしまった座標
            Vector3 tempPos = transform.position;

			// Xは移動していないのに衝突しているので、Yだけ戻す
			currPos.y = this.PrevPosition.y;
			if (IsCollisionMap(currPos) == false)
            {
                tempPos.y = this.PrevPosition.y;
            }
            // Yを戻しても衝突しているので、Xだけ戻す
            else
            {
				currPos = transform.position;
				currPos.x = this.PrevPosition.x;
				if (IsCollisionMap(currPos) == false)
				{
                    tempPos.x = this.PrevPosition.x;
				}
                // XもYも戻して衝突しているので、どちらも戻す
                else
                {
                    tempPos = this.PrevPosition;
                }
            }
            transform.position = tempPos;

            // Stopping clears MoveDirection, so the next UpdateMovement will not resume the step
            // until a direction is supplied again.
            StopMove();

            //移動後の移動方向が現在位置の方向と近似であれば効果音を鳴らす
            if (CharaKind == eCharacterKind.Main)
            {
                // The bump sound plays only for the main character, only when no sidestep is
                // saved, and only if the last step direction matches FrontCollDirSaveVec.
                if(FrontCollDirSave == -1)
                {
                    if(PrevMoveDirection.normalized == FrontCollDirSaveVec.normalized)
                    {
                        CollisionToNPCPlaySe(transform.position, PrevMoveDirection.normalized);
                    }
                }
            }
        }
        PrevPosition = transform.position;
    }

    /// <summary>
    /// Returns true when any sample point of the collision rectangle placed at _pos lies on a tile
    /// whose type is neither NOT_COLLIDABLE nor OVERLAY; for the main character, leaving the map
    /// bounds also counts.
    /// </summary>
    public bool IsCollisionMap(Vector3 _pos)
    {
		Vector3 calCurrPos = Vector3.zero;

        var collRect = GetCollRect();

        float calSizeW = collRect.sizeW * 0.24f;
        float calSizeH = collRect.sizeH * 0.24f;

        // Start corner relative to _pos. Example: width 1, margin 0 gives size 0.24 and start
        // -0.12, so the box spans ±0.12. Width 2 gives start -0.24 + 0.12 = -0.12 and size 0.48,
        // reaching 0.36 into the right-hand cell.
        float calStartX = -calSizeW * 0.5f + collRect.marginX * 0.24f 
            + ((collRect.sizeW % 2 == 0) ? 0.12f : 0.0f);
        float calStartY = -calSizeH * 0.5f + collRect.marginY * 0.24f 
            - ((collRect.sizeH % 2 == 0) ? 0.12f : 0.0f);

        //ひとまず、0.01ずらして計算
        //8の倍数で表現されたマップだと2px微妙なので
        //これをやる時はdiv数をいじる必要あり
        calStartX += 0.01f;
        calStartY += 0.01f;
        // With the 0.01 inset on each side, the outermost samples stay inside the box's own cells
        // instead of touching a neighbour's edge.
        calSizeW += -0.02f;
        calSizeH += -0.02f;

        //メインプレイヤーは塗りつぶし範囲で判定
        if ( CharaKind == eCharacterKind.Main)
        {
            // With the debug flag the main character ignores both the bounds check and the tile
            // samples.
            if(SingletonMonoBehaviour<DebugController>.Instance.IsDebugMainPlayerColl)
            {
                return false;
            }
            // Map bounds: the left and top edges come from the AutoTileMap transform; the right
            // edge adds tile width times cell width and the bottom edge subtracts tile height
            // times cell height. Any part of the rectangle outside these counts as a collision.
            float aMPosValue = CreativeSpore.RpgMapEditor.AutoTileMap.Instance.transform.position.x;
            if (aMPosValue > _pos.x + calStartX)
            {
                MapCollSeOnceDisable();
                return true;
            }
            aMPosValue += CreativeSpore.RpgMapEditor.AutoTileMap.Instance.MapTileWidth * CreativeSpore.RpgMapEditor.AutoTileMap.Instance.CellSize.x;
            if (aMPosValue < _pos.x + calStartX + calSizeW)
            {
                MapCollSeOnceDisable();
                return true;
            }
            aMPosValue = CreativeSpore.RpgMapEditor.AutoTileMap.Instance.transform.position.y;
            if (aMPosValue < _pos.y + calStartY + calSizeH)
            {
                MapCollSeOnceDisable();
                return true;
            }
            aMPosValue -= CreativeSpore.RpgMapEditor.AutoTileMap.Instance.MapTileHeight * CreativeSpore.RpgMapEditor.AutoTileMap.Instance.CellSize.y;
            if (aMPosValue > _pos.y + calStartY)
            {
                MapCollSeOnceDisable();
                return true;
            }
        }

        //塗りつぶし判定で通っていなければさらに細かい判定を行う
        for (int i = 0; i < DO_COLL_MAP_DIVISION; i++)
        {
            // Samples at fractions i/5 of the box on each axis, 0, 0.2 through 1, so both edges
            // are included; for the width 1 box the x offsets run from -0.11 to 0.11 in steps of
            // 0.044.
            for(int j = 0; j < DO_COLL_MAP_DIVISION; j++)
            {
                calCurrPos.x = _pos.x +
                    Mathf.Lerp(calStartX,
                               calStartX + calSizeW,
                               ((float)i / (DO_COLL_MAP_DIVISION - 1)));

                calCurrPos.y = _pos.y +
                    Mathf.Lerp(calStartY,
                               calStartY + calSizeH,
                               ((float)j / (DO_COLL_MAP_DIVISION - 1)));

                CreativeSpore.RpgMapEditor.eTileCollisionType collType =
                    CreativeSpore.RpgMapEditor.AutoTileMap.Instance.GetAutotileCollisionAtPosition(calCurrPos);

                //非塗りつぶし範囲がオーバーレイだったので無視
                if (collType != CreativeSpore.RpgMapEditor.eTileCollisionType.NOT_COLLIDABLE &&
                        collType != CreativeSpore.RpgMapEditor.eTileCollisionType.OVERLAY)
                {
                    return true;
                }
            }
        }

        // Every sample was free or overlay, so the position is passable.
        return false;
    }

    //移動可能かどうか判定します
    //移動不可能であればfalse、移動可能であればtrueを返します。
    protected bool CheckNextMovePosition(Vector3 _pos, Vector3 _dir)
    {
        //1つ先のマスの座標を格納する変数
        MoveTargetPosition = GetNextMovePosition(_pos, _dir);

        // The sidestep search below runs only for the main character taking single-cell steps; the
        // other-player test at the end runs for every kind.
        if(CharaKind == eCharacterKind.Main)
        {
            if (MoveLength == 1)
            {
                // A negative system direction time switches the sidestep search off; the for loop
                // runs once so that each break jumps straight to the other-player test.
                float optionTime = SingletonMonoBehaviour<OriginalGameData>.Instance.GetSysDirTime();

                //方向転換中は待たせない
                for (int i = 0; i < 1; i++)
                {
                    if (optionTime < 0f)
                    {
                        break;
                    }
                    if (IsCollisionMap(MoveTargetPosition))
                    {
                        CharacterManager cM = CharacterManager.Instance;

                        //次のマスに移動する前に
                        //移動しようとした座標がイベント矩形上であるかの判定
                        //一つでも当たっていたらイベント処理を行わない
                        if(cM.CheckMainFrontEventRect(true))
                        {
                            // If the blocked cell holds an event rectangle, no sidestep is
                            // attempted and the method continues with the other-player test
                            // instead.
                            break;
                        }
                        // The first blocked attempt starts a realtime wait of optionTime seconds;
                        // until it expires the method falls through without turning.
                        if (FrontCollWaitTimeSave < 0)
                        {
                            FrontCollWaitTimeSave = Time.realtimeSinceStartup + optionTime;
                        }
                        if (FrontCollWaitTimeSave > Time.realtimeSinceStartup)
                        {
                            break;
                        }
                        else
                        {
                            // After the wait, a non-zero FrontCollRunKind from the manager also
                            // prevents the sidestep.
                            if (cM.FrontCollRunKind != 0)
                            {
                                break;
                            }
                        }

                        // movePos starts at the blocked target and is stepped back one cell below,
                        // so it refers to the current cell; pl is +1 or -1 so that adding 0.24 *
                        // pl looks one cell ahead in the travel direction.
                        Vector3 movePos = MoveTargetPosition;

                        int i2;
                        int maxCnt = cM.FrontCollCheckAround;

                        bool isBreak = false;
                        bool isReverse = false;
                        bool isChk = false;

                        float moveDirF;

                        int pl = 1;

                        // Horizontal travel: searches vertically for a way around the wall, and
                        // the else branch does the same with axes swapped.
                        if (Mathf.Abs(_dir.x) > Mathf.Abs(_dir.y))
                        {
                            if (_dir.x > 0f)
                            {
                                movePos.x -= 0.24f;
                            }
                            else
                            {
                                movePos.x += 0.24f;
                                pl = -1;
                            }

                            bool isSaveMove = false;
                            // Reuses the vertical choice saved at this same column, up for 0 and
                            // down for 1, without searching again, as long as the current column
                            // still matches FrontCollDirSaveF.
                            if (FrontCollDirSave == 0 || FrontCollDirSave == 1)
                            {
                                //movePos.yでは1移動前のフレームを取得してしまう
                                if (Mathf.Abs(movePos.x - FrontCollDirSaveF)
                                        < 0.001f)
                                {
                                    isSaveMove = true;
                                    isBreak = true;
                                    if (FrontCollDirSave == 1)
                                    {
                                        isReverse = true;
                                    }
                                }
                            }
                            if (!isSaveMove)
                            {
                                FrontCollDirSave = -1;
                                FrontCollDirSaveF = -1f;
                                moveDirF = movePos.y;
                                // For each distance i2 up to FrontCollCheckAround, the cell i2
                                // rows above is tested, then the cell i2 rows below, together with
                                // the cell one step ahead of each. At i2 1, a free cell whose
                                // ahead cell is also free picks that side. If the cell above is
                                // blocked while the cell below is free, down is chosen. If both
                                // are blocked, isBreak stays false and the method returns false.
                                // If FrontCollCheckAround is 0 or less, the loop never runs, with
                                // the same false result.
                                for (i2 = 1; i2 <= maxCnt; i2++)
                                {
                                    movePos.y = moveDirF;
                                    movePos.y += 0.24f * i2;
                                    if (i2 == 1)
                                    {
                                        if (IsCollisionMap(movePos))
                                        {
                                            isChk = true;
                                        }
                                        else
                                        {
                                            movePos.x += 0.24f * pl;
                                            if (!IsCollisionMap(movePos))
                                            {
                                                isBreak = true;
                                                isReverse = false;
                                                break;
                                            }
                                            movePos.x -= 0.24f * pl;
                                        }
                                    }
                                    else
                                    {
                                        // From i2 2 on, a blocked vertical cell or a free diagonal
                                        // ends the search; note that the upper half selects up and
                                        // the lower half selects down in either case.
                                        if (IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = false;
                                            break;
                                        }
                                        movePos.x += 0.24f * pl;
                                        if (!IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = false;
                                            break;
                                        }
                                        movePos.x -= 0.24f * pl;
                                    }

                                    movePos.y = moveDirF;
                                    movePos.y -= 0.24f * i2;
                                    if (i2 == 1)
                                    {
                                        if (IsCollisionMap(movePos))
                                        {
                                            if (isChk)
                                            {
                                                break;
                                            }
                                            isBreak = true;
                                            isReverse = false;
                                            break;
                                        }
                                        movePos.x += 0.24f * pl;
                                        if (!IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = true;
                                            break;
                                        }
                                        movePos.x -= 0.24f * pl;

                                        if (isChk)
                                        {
                                            isBreak = true;
                                            isReverse = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = true;
                                            break;
                                        }
                                        movePos.x += 0.24f * pl;
                                        if (!IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = true;
                                            break;
                                        }
                                        movePos.x -= 0.24f * pl;
                                    }
                                    // Reaching the last distance without a decision defaults to
                                    // up.
                                    if (i2 == maxCnt)
                                    {
                                        isBreak = true;
                                        isReverse = false;
                                        break;
                                    }
                                }
                            }
                            // When a vertical direction was found, the base IsInputVectorRevers
                            // always returns true, so only a derived override returning false lets
                            // the turn happen; otherwise the method falls through to the
                            // other-player test.
                            if (isBreak)
                            {
                                int appVX = 0;
                                int appVY = 1;
                                if (isReverse)
                                {
                                    appVY *= -1;
                                }
                                if (!IsInputVectorRevers(appVX, appVY))
                                {
                                    // Saves the column and chosen side so later attempts at this
                                    // wall reuse the same direction.
                                    FrontCollDirSaveF = movePos.x;
                                    FrontCollDirSave = 0;
                                    Vector2 dV = Vector2.up;
                                    if (isReverse)
                                    {
                                        FrontCollDirSave = 1;//0 * -1
                                        dV = Vector2.down;
                                    }
                                    UpdateDirectionAnimation(dV);
                                    MoveDirection = dV;
                                    NextMoveDirection = dV;
                                    IsMoveMapCollChangeDir = true;
                                    // Re-runs the check with the new direction from the same
                                    // position, which rewrites MoveTargetPosition for the turned
                                    // step; that call may itself try a horizontal sidestep.
                                    return CheckNextMovePosition(_pos, dV);
                                }
                            }
                            else
                            {
                                // No free side found within range: the step is refused.
                                return false;
                            }
                        }
                        else
                        {
                            // Vertical travel mirrors the horizontal case: the search runs
                            // sideways, the save uses codes 2 (right) and 3 (left), and
                            // FrontCollDirSaveF holds the row y.
                            if (_dir.y > 0f)
                            {
                                movePos.y -= 0.24f;
                            }
                            else
                            {
                                movePos.y += 0.24f;
                                pl = -1;
                            }

                            bool isSaveMove = false;
                            if (FrontCollDirSave == 2 || FrontCollDirSave == 3)
                            {
                                //movePos.yでは1移動前のフレームを取得してしまう
                                if (Mathf.Abs(movePos.y - FrontCollDirSaveF)
                                        < 0.001f)
                                {
                                    isSaveMove = true;
                                    isBreak = true;
                                    if (FrontCollDirSave == 3)
                                    {
                                        isReverse = true;
                                    }
                                }
                            }
                            if (!isSaveMove)
                            {
                                FrontCollDirSave = -1;
                                FrontCollDirSaveF = -1f;
                                moveDirF = movePos.x;
                                for (i2 = 1; i2 <= maxCnt; i2++)
                                {
                                    movePos.x = moveDirF;
                                    movePos.x += 0.24f * i2;
                                    if (i2 == 1)
                                    {
                                        if (IsCollisionMap(movePos))
                                        {
                                            isChk = true;
                                        }
                                        else
                                        {
                                            movePos.y += 0.24f * pl;
                                            if (!IsCollisionMap(movePos))
                                            {
                                                isBreak = true;
                                                isReverse = false;
                                                break;
                                            }
                                            movePos.y -= 0.24f * pl;
                                        }
                                    }
                                    else
                                    {
                                        if (IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = false;
                                            break;
                                        }
                                        movePos.y += 0.24f * pl;
                                        if (!IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = false;
                                            break;
                                        }
                                        movePos.y -= 0.24f * pl;
                                    }


                                    movePos.x = moveDirF;
                                    movePos.x -= 0.24f * i2;
                                    if (i2 == 1)
                                    {
                                        if (IsCollisionMap(movePos))
                                        {
                                            if (isChk)
                                            {
                                                break;
                                            }
                                            isBreak = true;
                                            isReverse = false;
                                            break;
                                        }
                                        movePos.y += 0.24f * pl;
                                        if (!IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = true;
                                            break;
                                        }
                                        movePos.y -= 0.24f * pl;

                                        if (isChk)
                                        {
                                            isBreak = true;
                                            isReverse = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = true;
                                            break;
                                        }
                                        movePos.y += 0.24f * pl;
                                        if (!IsCollisionMap(movePos))
                                        {
                                            isBreak = true;
                                            isReverse = true;
                                            break;
                                        }
                                        movePos.y -= 0.24f * pl;
                                    }
                                    if (i2 == maxCnt)
                                    {
                                        isBreak = true;
                                        isReverse = false;
                                        break;
                                    }
                                }
                            }
                            // The mirror of the block above: IsInputVectorRevers is asked about
                            // (±1, 0), and a false answer turns the character right or left.
                            if (isBreak)
                            {
                                int appVX = 1;
                                int appVY = 0;
                                if (isReverse)
                                {
                                    appVX *= -1;
                                }
                                if (!IsInputVectorRevers(appVX, appVY))
                                {
                                    FrontCollDirSaveF = movePos.y;
                                    FrontCollDirSave = 2;
                                    Vector2 dV = Vector2.right;
                                    if (isReverse)
                                    {
                                        dV = Vector2.left;
                                        FrontCollDirSave = 3;//2 * -1
                                    }
                                    UpdateDirectionAnimation(dV);
                                    MoveDirection = dV;
                                    NextMoveDirection = dV;
                                    IsMoveMapCollChangeDir = true;
                                    return CheckNextMovePosition(_pos, dV);
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
        }

        //他のプレイヤーとコリジョン判定を行わない状態になっていた場合は、戻り値trueを返す
        if(IsOtherPlayerCollBreak)
        {
            // While the overlap bypass is active, other players never block the step.
            return true;
        }
        // Runs after MoveTargetPosition has been set to the next cell; when another player blocks,
        // the main character plays the NPC bump hook and the step is refused.
        if (CharacterManager.Instance.CheckCollisionOtherPlayer(this))
        {
            if (CharaKind == eCharacterKind.Main)
            {
                CollisionToNPCPlaySe(_pos, _dir);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Base answer true means the sidestep in CheckNextMovePosition is never taken unless a derived
    /// class returns false for the proposed direction.
    /// </summary>
    protected virtual bool IsInputVectorRevers(int _x, int _y)
    {
        return true;
    }

    /// <summary>
    /// Hook for the main character's bump against another player or a wall; empty here.
    /// </summary>
    protected virtual void CollisionToNPCPlaySe(Vector3 _pos, Vector3 _dir)
	{
	}

    /// <summary>
    /// Hook called each time the main character reaches a cell centre, always with zero vectors;
    /// empty here.
    /// </summary>
    protected virtual void UpdateToNPCPlaySe(Vector3 _pos, Vector3 _dir)
    {
    }

    /// <summary>
    /// Hook in which a follower writes its next direction into NextMoveDirection at each cell
    /// centre; empty here, so followers stop after one cell.
    /// </summary>
    protected virtual void UpdateNextDirectionSubPlayer(Vector3 _pos)
    {
    }

    /// <summary>
    /// Base false means Non characters use their own speed and full map collision unless
    /// overridden.
    /// </summary>
    public virtual bool IsNowFrontTraking()
    {
        return false;
    }

    public virtual void AddParty(int _number)
    {
    }

    public virtual void DelParty()
    {
    }

    public virtual void ChangePartyNumber(int _number)
    {
    }

    /// <summary>
    /// -1 marks a character that is not in the party.
    /// </summary>
    public virtual int GetPartyNumber()
    {
        return -1;
    }

    //Spriteのローカル座標を指定
    public void SetSpritePos(float _x, float _y)
    {
        // Expects a child named "Sprite"; Transform.Find returns null when it is missing, and the
        // next line would then throw.
        Transform t = transform.Find("Sprite");
        t.localPosition = new Vector3(_x, _y, t.localPosition.z);
    }

    //Spriteのローカル座標を相対加算
    public void AddSpritePos(float _x, float _y)
    {
        // Adds to the child's current local offset instead of replacing it; z is kept.
        Transform t = transform.Find("Sprite");
        t.localPosition = new Vector3(t.localPosition.x + _x, t.localPosition.y + _y, t.localPosition.z);
    }

    /// <summary>
    /// Needs AnimCtrl, so it must not run before Start; the shadow follows only when one is
    /// assigned.
    /// </summary>
    public virtual void SetVisible(bool _value)
    {
        AnimCtrl.TargetSpriteRenderer.enabled = _value;

        if (ShadowSprite != null)
            ShadowSprite.enabled = _value;
    }

    /// <summary>
    /// Leaves NextMoveDirection and MoveTargetPosition untouched; callers clear those themselves
    /// when the stop must also discard the queue.
    /// </summary>
    public void StopMove()
    {
        MoveDirection = Vector3.zero;
        IsNowMove = false;
    }

    //移動方向を指定可能
    public virtual void UpdateDirection(Vector3 _dir)
    {
        // The new direction always becomes the queued one, but it only starts a step at once when
        // the character is idle; mid-step it takes effect when UpdateMovement reaches the current
        // cell.
        NextMoveDirection = _dir;
        if(!IsNowMove)
        {
            MoveDirection = _dir;
        }
        UpdateDirectionAnimation();
    }

    //移動方向を独自で計算するメソッド
    //サブプレイヤーのみ派生
    public virtual bool UpdateDirectionSubPlayer(bool _isCall)
    {
        // Base implementation does nothing and reports true.
        return true;
    }

    public void UpdateDirectionAnimation()
    {
        // Skips the facing update while IsMoveDirHolding is set.
        if (!IsMoveDirHolding)
        {
            UpdateDirectionAnimation(MoveDirection);
        }
    }

    public void UpdateDirectionAnimation(Vector3 _dir)
    {
        // Plays the animation always when idle animation is on, otherwise only for a non-zero
        // direction.
        if (IsIdleAnimation)
        {
            AnimCtrl.IsPlaying = true;
        }
        else
        {
            AnimCtrl.IsPlaying = _dir.sqrMagnitude > 0f;
        }

        // Any direction with a component beyond ±0.001 is passed on to SetAnimDirection; a zero or
        // near-zero vector leaves the previous facing in place.
        if (_dir.y > 0.001f)
        {
            AnimCtrl.SetAnimDirection(_dir);
        }
        else if (_dir.y < -0.001f)
        {
            AnimCtrl.SetAnimDirection(_dir);
        }
        else if (_dir.x > 0.001f)
        {
            AnimCtrl.SetAnimDirection(_dir);
        }
        else if (_dir.x < -0.001f)
        {
            AnimCtrl.SetAnimDirection(_dir);
        }
    }
    #endregion
}
