/*
 * Chooses one grid step at a time for a character following the character ahead, or the hero when
 * IsTargetFront is false. Both public methods first refresh the target tile from
 * CharacterManager's report on that leader, then derive a one-axis direction toward it. Between
 * calls the object remembers the leader's last tile and the current target. While the leader walks
 * away, the target becomes the tile it just left, so the follower trails one tile behind. In call
 * mode the leader's current tile is the target. A jump of more than 1.5 tiles drops the target.
 */
using UnityEngine;

/// <summary>
/// 前のキャラクターが歩いた道をたどって追従する処理
/// </summary>
/// <remarks>
/// 前のキャラが離れたマスを目標にして、1マスずつ移動します。
/// </remarks>
public class FrontCharacterTraking
{
	/// <summary>到着とみなす距離</summary>
	private const float ARRIVAL_DISTANCE = 0.01f;

	/// <summary>
	/// 追従の対象を前のキャラにするか(falseなら主人公)
	/// </summary>
	public bool IsTargetFront { get; set; }

	/// <summary>
	/// 歩いている最中か
	/// </summary>
	public bool IsNowWalking { get; private set; }

	/// <summary>目標のマスの座標</summary>
	private Vector3 TargetPosition;

	/// <summary>目標のマスが決まっているか</summary>
	private bool IsTarget;

	/// <summary>前のキャラが最後にいたマスの座標</summary>
	private Vector3 FrontChipPosition;

	/// <summary>前のキャラのマスが決まっているか</summary>
	private bool IsFrontChip;

	/// <summary>呼び寄せ中か</summary>
	private bool IsCall;

	public FrontCharacterTraking()
	{
		IsTargetFront = true;
		IsNowWalking = false;
		TargetPosition = Vector3.zero;
		IsTarget = false;
		FrontChipPosition = Vector3.zero;
		IsFrontChip = false;
		IsCall = false;
	}

	//============================================================================================
	/// <summary>
	/// 追従の更新処理。移動中(目標に着いていない)ならtrueを返す
	/// </summary>
	/// <param name="_self">追従するキャラ</param>
	/// <param name="_partyNumber">隊列の番号</param>
	/// <param name="_isCall">主人公の位置まで呼び寄せるか</param>
	public bool UpdateFrontTraking(BaseCharacterController _self, int _partyNumber, bool _isCall)
	{
		IsCall = _isCall;
		UpdateTargetPosition(_self, _partyNumber);

		// 止まっている時は次の方向を決める
		if (!_self.IsNowMove)
		{
			// A new direction is chosen only while standing still, so a step in progress is not
			// redirected. The next step on arrival comes through CheckNextDirection.
			_self.MoveDirection = GetNextDirection(_self, _self.transform.position);
		}
		_self.UpdateDirectionAnimation();

		// The character counts as walking while mid-step or while a direction is still pending.
		IsNowWalking = _self.IsNowMove || _self.MoveDirection != Vector3.zero;
		return IsNowWalking;
	}

	//============================================================================================
	/// <summary>
	/// マスに着いた時に、次に移動する方向を設定します
	/// </summary>
	public void CheckNextDirection(BaseCharacterController _self, Vector3 _pos, int _partyNumber)
	{
		UpdateTargetPosition(_self, _partyNumber);
		// Sets the queued direction from the tile position handed in, not from the current
		// transform position.
		_self.NextMoveDirection = GetNextDirection(_self, _pos);
	}

	//============================================================================================
	/// <summary>
	/// 前のキャラの状態から目標のマスを更新します
	/// </summary>
	private void UpdateTargetPosition(BaseCharacterController _self, int _partyNumber)
	{
		Vector3 frontPos = Vector3.zero;
		Vector3 frontDir = Vector3.zero;
		// frontPos and frontDir receive the leader's position and heading.
		BaseCharacterController.eMoveState state = CharacterManager.Instance.GetFrontPlayerMoveState(
			_self.CharaKind, _partyNumber, ref frontPos, ref frontDir, IsTargetFront);

		Vector3 frontChip = GetChipPosition(_self, frontPos);

		// 前のキャラがマップに置かれた(1マスより遠くへ飛んだ)時は、前の目標を捨てる
		if (IsFrontChip && (frontChip - FrontChipPosition).magnitude > CharacterManager.MAP_CHIP_SIZE_UNIT * 1.5f)
		{
			IsTarget = false;
		}

		// 呼び寄せ時は前のキャラのいるマスそのもの
		if (IsCall)
		{
			TargetPosition = frontChip;
			IsTarget = true;
			return;
		}

		// 前のキャラが最後にいたマスから離れる方向へ動いている時は、そのマスを目標にする
		// (壁に向かって押し戻される移動は除く)
		if (IsFrontChip && state == BaseCharacterController.eMoveState.Move && frontDir != Vector3.zero)
		{
			Vector3 dir = frontDir.normalized;
			// A non-negative dot product means the leader lies on or beyond its last tile along
			// its heading, so it is leaving that tile rather than returning. If the tile ahead in
			// that direction collides with the map, the movement is treated as a push back from a
			// wall and no target is set.
			if (Vector3.Dot(frontPos - FrontChipPosition, dir) >= 0f &&
				!_self.IsCollisionMap(FrontChipPosition + dir * CharacterManager.MAP_CHIP_SIZE_UNIT))
			{
				TargetPosition = FrontChipPosition;
				IsTarget = true;
			}
		}

		// 前のキャラのいるマス(移動中は半分を越えたら次のマス)
		FrontChipPosition = frontChip;
		IsFrontChip = true;
	}

	//============================================================================================
	/// <summary>
	/// 指定した座標から目標のマスへ向かう方向(上下左右)を返します。着いていればzero
	/// </summary>
	private Vector3 GetNextDirection(BaseCharacterController _self, Vector3 _pos)
	{
		if (!IsTarget) { return Vector3.zero; }

		// Tile centres are compared rather than raw positions, so a follower's offset within its
		// tile does not matter.
		Vector3 diff = TargetPosition - GetChipPosition(_self, _pos);
		if (Mathf.Abs(diff.x) < ARRIVAL_DISTANCE && Mathf.Abs(diff.y) < ARRIVAL_DISTANCE) { return Vector3.zero; }

		// The larger axis wins and ties go to x. For example, a difference of (2, -2) gives (1, 0,
		// 0), and (0.5, -3) gives (0, -1, 0).
		if (Mathf.Abs(diff.x) >= Mathf.Abs(diff.y))
		{
			return new Vector3(diff.x > 0f ? 1f : -1f, 0f, 0f);
		}
		return new Vector3(0f, diff.y > 0f ? 1f : -1f, 0f);
	}

	//============================================================================================
	/// <summary>
	/// 座標が含まれるマスの中心座標を返します
	/// </summary>
	private Vector3 GetChipPosition(BaseCharacterController _self, Vector3 _pos)
	{
		int x = 0;
		int y = 0;
		_self.CheckNowPositionMapNumber(_pos, ref x, ref y);
		return _self.CorrectPositionMapChipRate(x, y);
	}
}
