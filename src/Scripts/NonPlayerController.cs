using UnityEngine;

/// <summary>
/// 主人公・パーティ以外のキャラクターの基底クラス
/// </summary>
public class NonPlayerController : BaseCharacterController
{
	/// <summary>
	/// NPCの種類
	/// </summary>
	public eNpcKind NpcKind { get; set; }

	#region Method

	protected override void Awake()
	{
		base.Awake();
		CharaKind = eCharacterKind.Non;
	}

	protected override void Start()
	{
		base.Start();

		// 動かないキャラ (データで移動を持たない) はその場に立つ
		if (MoveCtrl == null && this is NonPlayerGeneric)
		{
			((NonPlayerGeneric)this).ActionKind = NonPlayerGeneric.eNonPlayerActionKind.None;
		}

		CharacterManager.Instance.EntryNonPlayer(this);
	}

	/// <summary>
	/// 追従の対象を前のキャラにするか(falseなら主人公)
	/// </summary>
	public virtual void SetTrakingTargetFront(bool _isActive)
	{
	}

	/// <summary>
	/// NPCの移動方向の更新処理
	/// </summary>
	public virtual void UpdateDirectionNpc()
	{
	}

	/// <summary>
	/// パーティ呼び寄せ時の移動処理。移動中ならtrueを返す
	/// </summary>
	public virtual bool UpdateDirectionNpc(bool _isCall)
	{
		return false;
	}

	/// <summary>
	/// 宝箱が開いているか(開けられないならtrue)
	/// </summary>
	public virtual bool IsCheckOpenTreasure()
	{
		return true;
	}

	/// <summary>
	/// ゲートが開いているか(開けられないならtrue)
	/// </summary>
	public virtual bool IsCheckOpenGate()
	{
		return true;
	}

	/// <summary>
	/// ★を使う宝箱か
	/// </summary>
	public virtual bool IsCheckTreasureHero()
	{
		return false;
	}

	/// <summary>
	/// 主人公が触れると取得されるアイテムか
	/// </summary>
	public virtual bool IsCheckCollisionItem()
	{
		return false;
	}

	/// <summary>
	/// 主人公が指定したマスの上でパネルに乗っているか
	/// </summary>
	public virtual bool IsCheckCollisionPanel(int _x, int _y)
	{
		return false;
	}

	/// <summary>
	/// 種類ごとの固有処理(宝箱を開ける、パネルを踏む等)
	/// </summary>
	public virtual void OriginalMethod()
	{
	}

	#endregion
}
