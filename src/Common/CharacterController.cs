/*
 * Keeps one manager alive across scene loads, holding the main player, party members, NPCs, field
 * eventers, panel groups and encounter areas, and driving their per-frame facing (DoUpdate) and
 * movement (DoFixedUpdate). Collision tests share eight scratch properties: a SetCollData variant
 * fills either the Self* or the Other* box, then a Do*Collision method compares them, so the self
 * box must be filled before any other box is tested. Methods that take a type number (0 main, 1
 * party, 2 NPC) and a character number resolve the character through GetCharCtrlClass. Each Entry*
 * registration stores the element's list position in CtrlIndex, and removals and sorts renumber
 * it. MapChange clears the NPC, eventer and encounter lists but keeps the main player and the
 * party.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityGame;
using CreativeSpore.RpgMapEditor;

/// <summary>
/// キャラ制御管理の基幹クラスです。
/// </summary>
/// <remarks>
/// このクラスは、シーン上に常に存在させます。
/// マップ移動が発生すると、キャラの制御データ等がリセットされます。
/// 最初のマップ出現時に主人公がいない場合は、このクラスがマップ移動のタイミングで削除されます。
/// </remarks>
public partial class CharacterManager : MonoBehaviour
{
	//============================================================================================
	void OnDestroy()
	{
		// Detach from sceneLoaded so the static event no longer calls back into a destroyed
		// object.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
	}
	void OnSceneLoaded(UnityEngine.SceneManagement.Scene _scene, UnityEngine.SceneManagement.LoadSceneMode _mode)
	{
		// Additive loads are ignored; only a Single-mode load triggers the duplicate purge.
		if (_mode != UnityEngine.SceneManagement.LoadSceneMode.Single) { return; }
		// Any manager that is not the registered Instance is destroyed here, including the current
		// one after UndoDontDestroyOnLoad has set Instance to null.
		if (Instance != this) { DestroyImmediate(this.gameObject); }
	}

	//============================================================================================
	/// <summary>
	/// Awakeメソッドが呼ばれた時の処理です。
	/// </summary>
	void Awake()
	{
		// Removing before adding keeps a single subscription even if Awake runs more than once on
		// the same object.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;

		// The first manager becomes Instance and survives scene loads; any later one is destroyed
		// at once, although Init below still runs on it.
		if (Instance == null) {
			// 選択対象を破棄させないようにして初期化
			DontDestroyOnLoad(this.gameObject);
			Instance = this;
		} else {
			// 自身を破棄
			DestroyImmediate(this.gameObject);
		}
		Init();
	}

	//============================================================================================
	/// <summary>
	/// マネージャーの初期化処理を行います。
	/// </summary>
	void Init()
	{
		// Resets character references and per-map flags only; CtrlEncounter and CtrlPanelGroup are
		// left as they are.
		CtrlMain = null;
		CtrlSub = null;
		CtrlNon = null;
		CtrlEventer = null;
		MainPlayerMoveVector = Vector3.zero;
		IsPlayerEventSucessStop = false;
		IsNonEncount = false;
		IsTreasureAlive = false;
		IsFieldItemAlive = false;
		IsGateAlive = false;
		IsPanelAlive = false;
		IsMinimapUpdate = false;
		IsNextUpdateStop = false;
	}

	//============================================================================================
	#region [制御データ参照用]

	/// <summary>
	/// 指定した対象の衝突判定に必要な情報取得
	/// </summary>
	void SetCollData(bool _isSelf, BaseCharacterController _ctrl)
	{
		// Builds one axis-aligned box that covers both the current position and
		// MoveTargetPosition, so a character is tested over its whole step. After the branches,
		// width and height hold the right and top edge coordinates, not sizes.
		var nowPos = _ctrl.transform.position;
		var nextPos = _ctrl.MoveTargetPosition;
		var collRect = _ctrl.GetCollRect();

		float width = collRect.sizeW * MAP_CHIP_SIZE_UNIT;
		float height = collRect.sizeH * MAP_CHIP_SIZE_UNIT;
		// Even-sized rects are shifted by half a chip (right in x, down in y) so they line up with
		// chip centres; for sizeW 2, width is 0.48 and x becomes -0.24 + 0.12 = -0.12 relative to
		// the position.
		float x = -width * 0.5f + collRect.marginX * MAP_CHIP_SIZE_UNIT + (collRect.sizeW % 2 == 0 ? MAP_CHIP_SIZE_UNIT_HALF : 0);
		float y = -height * 0.5f + collRect.marginY * MAP_CHIP_SIZE_UNIT - (collRect.sizeH % 2 == 0 ? MAP_CHIP_SIZE_UNIT_HALF : 0);

		// Worked example with sizeW 1, marginX 0: x = -0.12 and width = 0.24. Moving from 1.00 to
		// 1.24 gives a right edge of 1.24 - 0.12 + 0.24 = 1.36 and a left edge of 1.00 - 0.12 =
		// 0.88.
		if (nowPos.x < nextPos.x) {
			width = nextPos.x + x + width;
			x = nowPos.x + x;
		} else {
			width = nowPos.x + x + width;
			x = nextPos.x + x;
		}
		if (nowPos.y < nextPos.y) {
			height = nextPos.y + y + height;
			y = nowPos.y + y;
		} else {
			height = nowPos.y + y + height;
			y = nextPos.y + y;
		}

		// Because W and H are edges, the corrections move the low edge in by 0.01 and the high
		// edge in by 0.02, so two boxes that only share an edge do not register as overlapping.
		x += COLL_CORRECT_X;
		y += COLL_CORRECT_Y;
		width += COLL_CORRECT_W;
		height += COLL_CORRECT_H;

		// The result goes into the shared Self* or Other* properties that the Do*Collision methods
		// compare.
		if(_isSelf)
		{
			SelfCollX = x;
			SelfCollY = y;
			SelfCollW = width;
			SelfCollH = height;
		}
		else
		{
			OtherCollX = x;
			OtherCollY = y;
			OtherCollW = width;
			OtherCollH = height;
		}
	}

	/// <summary>
	/// 指定した対象の衝突判定に必要な情報取得(移動先を考慮しない一発取り)
	/// </summary>
	void SetCollData(bool _isSelf, EncountData _data)
	{
		// With nextPos equal to nowPos, both branch pairs take the else path and the box is just
		// the static rect around the encounter area's position.
		var nowPos = _data.transform.position;
		var nextPos = nowPos;
		var collRect = _data.CollRect;

		float width = collRect.sizeW * MAP_CHIP_SIZE_UNIT;
		float height = collRect.sizeH * MAP_CHIP_SIZE_UNIT;
		float x = -width * 0.5f + collRect.marginX * MAP_CHIP_SIZE_UNIT + (collRect.sizeW % 2 == 0 ? MAP_CHIP_SIZE_UNIT_HALF : 0);
		float y = -height * 0.5f + collRect.marginY * MAP_CHIP_SIZE_UNIT - (collRect.sizeH % 2 == 0 ? MAP_CHIP_SIZE_UNIT_HALF : 0);

		if (nowPos.x < nextPos.x) {
			width = nextPos.x + x + width;
			x = nowPos.x + x;
		} else {
			width = nowPos.x + x + width;
			x = nextPos.x + x;
		}
		if (nowPos.y < nextPos.y) {
			height = nextPos.y + y + height;
			y = nowPos.y + y;
		} else {
			height = nowPos.y + y + height;
			y = nextPos.y + y;
		}

		x += COLL_CORRECT_X;
		y += COLL_CORRECT_Y;
		width += COLL_CORRECT_W;
		height += COLL_CORRECT_H;

		if (_isSelf) {
			SelfCollX = x;
			SelfCollY = y;
			SelfCollW = width;
			SelfCollH = height;
		} else {
			OtherCollX = x;
			OtherCollY = y;
			OtherCollW = width;
			OtherCollH = height;
		}
	}

	/// <summary>
	/// 指定した対象の衝突判定に必要な情報取得(前方判定)
	/// </summary>
	void SetCollDataFrontEvent()
	{
		// Builds a box for the tile band in front of the main player from its animation direction.
		// Here SelfCollY is the top and SelfCollH the bottom, the reverse of SetCollData, to match
		// the reversed Other* values from SetCollDataEvent.
		var nowPos = CtrlMain.transform.localPosition;
		var direct = CtrlMain.GetAnimDirection();
		// Ties go to the vertical case, and a zero direction counts as facing down because
		// direct.y <= 0.
		if(Mathf.Abs(direct.y) >= Mathf.Abs(direct.x))
		{
			if(direct.y <= 0)
			{
				// Facing down at y = -1.20: H = -1.20 - 0.12 - 0.24 = -1.56 and Y = -1.56 + 0.36 =
				// -1.20, so the box runs 0.36 below the player and spans 0.36 to either side in x.
				SelfCollH = (nowPos.y - MAP_CHIP_SIZE_UNIT_HALF) - MAP_CHIP_SIZE_UNIT;
				SelfCollY = SelfCollH + (MAP_CHIP_SIZE_UNIT_HALF + MAP_CHIP_SIZE_UNIT);
			}
			else
			{
				SelfCollY = (nowPos.y + MAP_CHIP_SIZE_UNIT_HALF) + MAP_CHIP_SIZE_UNIT;
				SelfCollH = SelfCollY - (MAP_CHIP_SIZE_UNIT_HALF + MAP_CHIP_SIZE_UNIT);
			}

			SelfCollX = nowPos.x - (MAP_CHIP_SIZE_UNIT_HALF + MAP_CHIP_SIZE_UNIT);
			SelfCollW = SelfCollX + (MAP_CHIP_SIZE_UNIT_HALF + MAP_CHIP_SIZE_UNIT) * 2;
		}
		else
		{
			// Facing right, the box runs from the player's x to x + 0.36; facing left, from x -
			// 0.36 to x. Vertically it spans 0.36 above and below in both cases.
			if(direct.x >= 0)
			{
				SelfCollW = (nowPos.x + MAP_CHIP_SIZE_UNIT_HALF) + MAP_CHIP_SIZE_UNIT;
				SelfCollX = SelfCollW - (MAP_CHIP_SIZE_UNIT_HALF + MAP_CHIP_SIZE_UNIT);
			}
			else
			{
				SelfCollX = (nowPos.x - MAP_CHIP_SIZE_UNIT_HALF) - MAP_CHIP_SIZE_UNIT;
				SelfCollW = SelfCollX + (MAP_CHIP_SIZE_UNIT_HALF + MAP_CHIP_SIZE_UNIT);
			}

			SelfCollY = nowPos.y + (MAP_CHIP_SIZE_UNIT_HALF + MAP_CHIP_SIZE_UNIT);
			SelfCollH = SelfCollY - (MAP_CHIP_SIZE_UNIT_HALF + MAP_CHIP_SIZE_UNIT) * 2;
		}

		SelfCollX += COLL_CORRECT_X;
		SelfCollW += COLL_CORRECT_W;
		// With Y as the top and H as the bottom, subtracting the corrections pulls the top down by
		// 0.01 and the bottom up by 0.02, which shrinks the box inward.
		SelfCollY -= COLL_CORRECT_Y;	// Yは反転させる
		SelfCollH -= COLL_CORRECT_H;
	}

	#endregion

	//============================================================================================
	#region [衝突判定用]

	/// <summary>
	/// プレイヤー側の衝突判定を行います。
	/// </summary>
	bool DoPlayerCollision(BaseCharacterController _other)
	{
		// Inactive objects and characters with collision turned off never block.
		if (!_other.gameObject.activeSelf) { return false; }
		if (!_other.IsColl) { return false; }

		// Only the other side is filled here; the caller must already have set the Self* box.
		SetCollData(false, _other);

		// The test is strict on one side and inclusive on the other, with the box corrections
		// making sure a shared edge alone is not a hit.
		if (SelfCollW > OtherCollX && SelfCollX <= OtherCollW &&
			SelfCollH > OtherCollY && SelfCollY <= OtherCollH)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// エンカウント側の衝突判定を行います。
	/// </summary>
	bool DoEncountCollision(EncountData _data)
	{
		// Encounter areas have no IsColl flag, so only the active state is checked.
		if (!_data.gameObject.activeSelf) { return false; }

		SetCollData(false, _data);

		if (SelfCollW > OtherCollX && SelfCollX <= OtherCollW &&
			SelfCollH > OtherCollY && SelfCollY <= OtherCollH)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// プレイヤー側の衝突判定を行います。(事前検査用)
	/// </summary>
	bool DoFrontEventCollision(Vector3 _pos, ExRect _rect, bool _isCollCheckOnly = false)
	{
		// SetCollDataEvent leaves Other* with Y as the top and H as the bottom, and this
		// comparison relies on that orientation.
		SetCollDataEvent(_pos, _rect);

		if(!_isCollCheckOnly)
		{
			// The normal mode expects the Self* box from SetCollDataFrontEvent (top in Y, bottom
			// in H), so the y test is written with reversed inequalities.
			if (SelfCollW > OtherCollX && SelfCollX < OtherCollW &&
				SelfCollH < OtherCollY && SelfCollY > OtherCollH)
			{
				return true;
			}
		}
		else
		{
			// The check-only mode pairs with CheckMainFrontEventRect, which fills Self* through
			// SetCollData in that mode; it widens the self bounds by the corrections and uses
			// inclusive comparisons.
			if (SelfCollW + COLL_CORRECT_X >= OtherCollX && SelfCollX - COLL_CORRECT_X <= OtherCollW &&
				SelfCollH + COLL_CORRECT_Y >= OtherCollY && SelfCollY - COLL_CORRECT_Y <= OtherCollH)
			{
				return true;
			}
		}

		return false;
	}
	#endregion

	//============================================================================================
	#region [スクリプト用メソッド群]

	/// <summary>
	/// 指定したキャラのBaseCharacterMoveクラス情報を取得
	/// </summary>
	BaseCharacterMove GetCharMoveClass(int _type, int _index)
	{
		// Same type numbering as GetCharCtrlClass: 0 returns the main player's move component,
		// while 1 and 2 search by CharaNumber (not list position), take the first match and return
		// null when nothing matches.
		switch (_type)
		{
			case 0:
				return Util.GetSafeComponent<BaseCharacterMove>(CtrlMain.gameObject);
			case 1:
				for (int i = CtrlSub.Count, j = 0; j < i; j++)
				{
					if (CtrlSub[j].CharaNumber == _index)
					{
						return Util.GetSafeComponent<BaseCharacterMove>(CtrlSub[j].gameObject);
					}
				}
				break;
			case 2:
				for (int i = CtrlNon.Count, j = 0; j < i; j++)
				{
					if (CtrlNon[j].CharaNumber == _index)
					{
						return Util.GetSafeComponent<BaseCharacterMove>(CtrlNon[j].gameObject);
					}
				}
				break;
		}
		return null;
	}

	//============================================================================================
	/// <summary>
	/// 管理しているデータを破棄
	/// </summary>
	public void DataClear()
	{
		// Full reset used when leaving the field; CtrlEncounter is created at declaration, so it
		// needs no null check.
		CtrlMain = null;
		if (CtrlSub != null) { CtrlSub.Clear(); }
		if (CtrlNon != null) { CtrlNon.Clear(); }
		if (CtrlEventer != null) { CtrlEventer.Clear(); }
		CtrlEncounter.Clear();
		MainPlayerMoveVector = Vector3.zero;
	}

	//============================================================================================
	/// <summary>
	/// マップ情報の変更による、一部データ破棄
	/// </summary>
	public void MapChange()
	{
		// Keeps CtrlMain and CtrlSub, because the player and the party carry over between maps
		// while NPCs, eventers and encounter areas belong to the map.
		if (CtrlNon != null) { CtrlNon.Clear(); }
		if (CtrlEventer != null) { CtrlEventer.Clear(); }
		CtrlEncounter.Clear();
		MainPlayerMoveVector = Vector3.zero;
	}

	//============================================================================================
	/// <summary>
	/// シーン変更時に登録解除する場合に使用
	/// </summary>
	public void UndoDontDestroyOnLoad()
	{
		// Once Instance is null, the next Single-mode load destroys this object in OnSceneLoaded,
		// and a new manager's Awake can register itself.
		Instance = null;
	}

	//============================================================================================
	// ゲーム内の制御開始

	/// <summary>
	/// 更新処理
	/// </summary>
	public void DoUpdate()
	{
		// 先行読込みのマップチップかチェック情報を初期化
		IsMainPlayerFrontRect = false;

		// 変数初期化
		int i;
		// Order per frame: main player facing, then party, NPCs and eventers, then queued
		// deletions, then the front-event icon check.
		int count = 0;

		// プレイヤー
		if(CtrlMain != null)
		{
			// Drops the stored input exactly once after an event stop, so the player does not keep
			// walking on the old direction.
			if(IsPlayerEventSucessStop)
			{
				MainPlayerMoveVector = Vector3.zero;
				IsPlayerEventSucessStop = false;
			}
			CtrlMain.UpdateDirection(MainPlayerMoveVector);
		}

		// パーティ
		if (CtrlSub != null)
		{
			count = CtrlSub.Count;
			for (i = 0; i < count; i++)
			{
				CtrlSub[i].UpdateDirectionSubPlayer(false);
			}
		}

		// NPC
		if (CtrlNon != null)
		{
			count = CtrlNon.Count;
			for (i = 0; i < count; i++)
			{
				CtrlNon[i].UpdateDirectionNpc();
			}
		}

		// イベント実行位置制御
		if (CtrlEventer != null)
		{
			count = CtrlEventer.Count;
			for (i = 0; i < count; i++)
			{
				CtrlEventer[i].UpdateEventer();
			}
		}

		// Deletions queued in ListDeleter run only after the loops, whose cached counts would go
		// stale if an element were removed mid-loop. Clearing the delegate makes each queued
		// action run once.
		if(ListDeleter != null)
		{
			ListDeleter();
			ListDeleter = null;
		}

		// 移動前チェックを行い、オブジェクトがあった場合は、先行して振り向き制御を行う
		CheckMainFrontEventRect();
	}

	//============================================================================================
	/// <summary>
	/// 更新処理(前回分の引きずり回避)
	/// </summary>
	public void DoUpdateEventNow()
	{
		// 事前にイベント実行オブジェクトを更新
		AllHideEventIcon();

		// イベント実行位置制御
		if(CtrlEventer != null)
		{
			// Hides every event icon first, then updates eventers only, without touching
			// characters or running the front check, so icon state from the previous frame is not
			// carried over.
			int count = CtrlEventer.Count;
			for (int j = 0; j < count; j++)
			{
				CtrlEventer[j].UpdateEventer();
			}
		}

		if (ListDeleter != null)
		{
			ListDeleter();
			ListDeleter = null;
		}
	}

	//============================================================================================
	/// <summary>
	/// キャラクターの移動を行います。Updateの後に呼ぶ。
	/// </summary>
	public void DoFixedUpdate()
	{
		// A one-shot snap of the main player to the centre of its chip. Example: x = 0.50 gives jx
		// = (int)(0.50 / 0.24) = 2 and a new x of 2 * 0.24 + 0.12 = 0.60.
		if(IsNextUpdateStop)
		{
			IsNextUpdateStop = false;
			int jx = (int)(CtrlMain.transform.localPosition.x / MAP_CHIP_SIZE_UNIT);
			// Map rows run downward in negative world y, so y is negated before the chip index is
			// taken and negated back afterwards; y = -0.50 becomes -0.60.
			int jy = (int)(CtrlMain.transform.localPosition.y * -1f / MAP_CHIP_SIZE_UNIT);
			CtrlMain.transform.localPosition = new Vector3(jx * MAP_CHIP_SIZE_UNIT + MAP_CHIP_SIZE_UNIT_HALF, (jy * MAP_CHIP_SIZE_UNIT + MAP_CHIP_SIZE_UNIT_HALF) * -1f, CtrlMain.transform.localPosition.z);
			// After the snap, the main player and party lose queued moves and the input vector is
			// cleared.
			SetCharacterMoveStopParty();
			SetMainPlayerMoveDirection(Vector2.zero);
		}

		// 先行読込みのマップチップかチェック情報を初期化
		IsMainPlayerFrontRect = false;

		// 変数初期化
		int i;
		int count = 0;

		// プレイヤー
		if (CtrlMain != null)
		{
			// The main player moves before the party and the NPCs, so followers read positions
			// already updated this step.
			CtrlMain.UpdateMovement();
		}

		// パーティ
		if (CtrlSub != null)
		{
			count = CtrlSub.Count;
			for (i = 0; i < count; i++)
			{
				CtrlSub[i].UpdateMovement();
			}
		}

		// NPC
		if (CtrlNon != null)
		{
			count = CtrlNon.Count;
			for (i = 0; i < count; i++)
			{
				CtrlNon[i].UpdateMovement();
			}
		}
	}

	// ゲーム内の制御終わり
	//============================================================================================


	//============================================================================================
	// 各キャラ・イベントを登録

	/// <summary>
	/// マップ登録（Startで呼ぶ）
	/// </summary>
	public void EntryMainPlayer(MainPlayerController _obj)
	{
		// The first registration wins; a later player is ignored until DataClear or Init clears
		// CtrlMain.
		if (CtrlMain != null) { return; }

		CtrlMain = _obj;
	}

	/// <summary>
	/// 同行者登録（Startで呼ぶ）
	/// </summary>
	public void EntrySubPlayer(SubPlayerController _obj)
	{
		// The new member first gets its append position as CtrlIndex, then the sort by PartyNumber
		// renumbers every CtrlIndex.
		if (CtrlSub == null) { CtrlSub = new List<SubPlayerController>(); }

		CtrlSub.Add(_obj);
		int index = CtrlSub.Count - 1;
		CtrlSub[index].CtrlIndex = index;
		SubPlayerPartySort();
	}

	/// <summary>
	/// キャラ制御クラス登録（Startで呼ぶ）
	/// </summary>
	public void EntryNonPlayer(NonPlayerController _obj)
	{
		// The list is created on first use and CtrlIndex records the append position that
		// RemoveNonPlayer keeps up to date.
		if (CtrlNon == null) { CtrlNon = new List<NonPlayerController>(); }

		CtrlNon.Add(_obj);
		int index = CtrlNon.Count - 1;
		CtrlNon[index].CtrlIndex = index;
	}

	/// <summary>
	/// キャラ制御クラス登録（Startで呼ぶ）
	/// </summary>
	public void EntryEventer(FiledEventer _obj)
	{
		if (CtrlEventer == null) { CtrlEventer = new List<FiledEventer>(); }

		CtrlEventer.Add(_obj);
		int index = CtrlEventer.Count - 1;
		CtrlEventer[index].CtrlIndex = index;
	}

	/// <summary>
	/// エンカウントデータ登録
	/// </summary>
	public void EntryEncountData(EncountData _enc)
	{
		// Encounter areas store no list index here; CreateEncountTable and OnEncount identify them
		// by their own CtrlIndex.
		CtrlEncounter.Add(_enc);
	}
	#endregion

	//============================================================================================
	#region [再配置用メソッド群]

	/// <summary>
	/// 指定したキャラを削除（list使用）
	/// </summary>
	public void RemoveSubPlayer(int _index)
	{
		if (CtrlSub == null) { return; }

		// Removing from a List shifts later elements down, so their CtrlIndex values are
		// renumbered from _index on. Removing index 1 of 4 turns the old positions 2 and 3 into 1
		// and 2. An out-of-range _index throws from RemoveAt.
		int lastIndex = CtrlSub.Count - 1;
		CtrlSub.RemoveAt(_index);
		if(lastIndex == _index) { return; }

		for(int i = _index; i < CtrlSub.Count; i++)
		{
			CtrlSub[i].CtrlIndex = i;
		}
	}

	/// <summary>
	/// 指定したキャラを削除（list使用）
	/// </summary>
	public void RemoveNonPlayer(int _index)
	{
		if (CtrlNon == null) { return; }

		int lastIndex = CtrlNon.Count - 1;
		CtrlNon.RemoveAt(_index);
		if (lastIndex == _index) { return; }

		for (int i = _index; i < CtrlNon.Count; i++)
		{
			CtrlNon[i].CtrlIndex = i;
		}
	}

	/// <summary>
	/// 指定したイベント制御クラスを削除（list使用）
	/// </summary>
	public void RemoveEventer(int _index)
	{
		if (CtrlEventer == null) { return; }

		int lastIndex = CtrlEventer.Count - 1;
		CtrlEventer.RemoveAt(_index);
		if (lastIndex == _index) { return; }

		for (int i = _index; i < CtrlEventer.Count; i++)
		{
			CtrlEventer[i].CtrlIndex = i;
		}
	}

	/// <summary>
	/// 隊列の順番を変更します。
	/// </summary>
	[ContextMenu("隊列の順番を変更します。")]
	public void ChangePartySort()
	{
		// Does nothing with fewer than two members, as there is nothing to reorder.
		if (CtrlSub == null) { return; }
		if (CtrlSub.Count <= 1) { return; }

		SubPlayerPartySort();
	}

	/// <summary>
	/// パーティクラスをパーティ番号で並び変える
	/// </summary>
	public void SubPlayerPartySort()
	{
		if (CtrlSub == null) { return; }
		if (CtrlSub.Count <= 1) { return; }

		// The comparator returns the PartyNumber difference, so members end up in ascending party
		// order, and CtrlIndex is then rewritten to match the new positions.
		Util.SortList(CtrlSub, (SubPlayerController a, SubPlayerController b) => { return a.PartyNumber - b.PartyNumber; });
		for (int i = 0; i < CtrlSub.Count; i++)
		{
			CtrlSub[i].CtrlIndex = i;
		}
	}
	#endregion

	//============================================================================================
	#region [独自メソッド群]

	/// <summary>
	/// プレイヤー移動方向設定
	/// </summary>
	public void SetMainPlayerMoveDirection(Vector3 _dir)
	{
		MainPlayerMoveVector = _dir;
	}

	/// <summary>
	/// 自分の対象者の移動状態を取得
	/// </summary>
	public BaseCharacterController.eMoveState GetFrontPlayerMoveState(BaseCharacterController.eCharacterKind _kind, int _ctrlIndex, ref Vector3 _frontPos, ref Vector3 _frontDir, bool _isTargetFront)
	{
		// 自分の対象者のクラスと座標を取得
		BaseCharacterController targetClass = null;
		// Finds the character the caller follows. Party index 0 follows the main player and index
		// n follows party n-1; NPC index 0 follows the last party member, or the main player when
		// there is no party, and NPC n follows NPC n-1. Without _isTargetFront the target is
		// always the main player.
		if (_isTargetFront)
		{
			if(_kind == BaseCharacterController.eCharacterKind.Sub)
			{
				if (_ctrlIndex == 0) { targetClass = CtrlMain; }
				else { targetClass = CtrlSub[_ctrlIndex - 1]; }
			}
			else if(_kind == BaseCharacterController.eCharacterKind.Non)
			{
				if (_ctrlIndex == 0)
				{ 
					int subCount = 0;
					if (CtrlSub != null)
					{
						subCount = CtrlSub.Count;
					}

					if (subCount > 0) { targetClass = CtrlSub[CtrlSub.Count - 1];  }
					else { targetClass = CtrlMain; }
				}
				else { targetClass = CtrlNon[_ctrlIndex - 1]; }
			}
		}
		else { targetClass = CtrlMain; }
		_frontPos = targetClass.transform.position;
		_frontDir = targetClass.MoveDirection;
		// Move while the target is walking, Stop when it stands on its own target position, and
		// Coll when it has a target it is not at but is not moving.
		if (targetClass.IsNowMove) { return BaseCharacterController.eMoveState.Move; }
		if (_frontPos == targetClass.MoveTargetPosition) { return BaseCharacterController.eMoveState.Stop; }
		return BaseCharacterController.eMoveState.Coll;
	}
	#endregion

	//============================================================================================
	#region [移動専用処理部]

	/// <summary>
	/// 指定した対象キャラの衝突判定の計算
	/// </summary>
	public bool CheckCollisionOtherPlayer(BaseCharacterController _self)
	{
		// Characters with collision off never report a hit.
		if (!_self.IsColl) { return false; }

		// 更新除外判定
		if (_self.CharaKind == BaseCharacterController.eCharacterKind.Sub) { return false; }
		// Party members never collide, and an NPC that is currently following someone is exempt
		// too.
		if (_self.CharaKind == BaseCharacterController.eCharacterKind.Non && _self.IsNowFrontTraking()) { return false; }

		// 無効の場合は何もしない(デバッグも含む)
		if (_self.CharaKind == BaseCharacterController.eCharacterKind.Main)
		{
			// For the main player, the debug switch or an empty NPC list ends the check early; the
			// main player tests against NPCs only.
			if (SingletonMonoBehaviour<DebugController>.Instance.IsDebugMainPlayerColl) { return false; }
			if (CtrlNon == null) { return false; }
			if (CtrlNon.Count == 0) { return false; }
		}

		// The self box is filled once, and each DoPlayerCollision call below overwrites only the
		// Other* box.
		SetCollData(true, _self);

		int i;
		int count = 0;
		if (_self.CharaKind != BaseCharacterController.eCharacterKind.Main)
		{
			// A non-main character is blocked by the main player and by any party member before
			// the NPCs are checked.
			if (DoPlayerCollision(CtrlMain)) { return true; }

			if (CtrlSub != null)
			{
				count = CtrlSub.Count;
				for (i = 0; i < count; i++)
				{
					if (DoPlayerCollision(CtrlSub[i])) { return true; }
				}
			}
		}

		bool isMain = false;
		if (_self.CharaKind == BaseCharacterController.eCharacterKind.Main)
		{
			isMain = true;
		}

		count = CtrlNon.Count;
		for (i = 0; i < count; i++)
		{
			// Skips the NPC entry whose CtrlIndex equals the caller's, so an NPC does not collide
			// with itself.
			if (CtrlNon[i].CtrlIndex == _self.CtrlIndex) { continue; }

			// The main player passes through NPCs that are following in its party.
			if(isMain && CtrlNon[i].IsNowFrontTraking()) { continue; }

			if (DoPlayerCollision(CtrlNon[i]))
			{
				// While field-item handling is active, touching an item NPC runs its action
				// instead of blocking, and the scan goes on to the remaining NPCs.
				if(isMain && IsFieldItemAlive && CtrlNon[i].IsCheckCollisionItem())
				{
					CtrlNon[i].OriginalMethod();
				}
				else { return true; }
			}
		}

		return false;
	}

	//============================================================================================
	/// <summary>
	/// 移動処理から決定を押された場合の対象を走査 
	/// </summary>
	public void SetMainPlayerActionConfirm(bool _isAction)
	{
		// Stores the confirm state on the main player; the NPC scan below runs only on a press
		// while treasure or gate handling is active.
		if (CtrlMain == null) { return; }

		CtrlMain.IsFrontCheck = _isAction;
		if(!_isAction) { return; }

		if(!IsTreasureAlive && !IsGateAlive) { return; }

		if(CtrlNon == null) { return; }
		int count = CtrlNon.Count;

		var coll = CtrlMain.GetFrontCheckRect();
		var width = coll.sizeW * MAP_CHIP_SIZE_UNIT;
		var height = coll.sizeH * MAP_CHIP_SIZE_UNIT;
		// The player's front-check box is centred on its local position, with no even-size offset
		// and no move target, unlike SetCollData.
		var x = -width * 0.5f + coll.marginX * MAP_CHIP_SIZE_UNIT;
		var y = -height * 0.5f + coll.marginY * MAP_CHIP_SIZE_UNIT;

		width = CtrlMain.transform.localPosition.x + x + width;
		x = CtrlMain.transform.localPosition.x + x;
		height = CtrlMain.transform.localPosition.y + y + height;
		y = CtrlMain.transform.localPosition.y + y;

		x += COLL_CORRECT_X;
		y += COLL_CORRECT_Y;
		width += COLL_CORRECT_W;
		height += COLL_CORRECT_H;

		for (int k = 0; k < count; k++)
		{
			// NPCs for which both IsCheckOpenTreasure and IsCheckOpenGate are true are skipped.
			if (CtrlNon[k].IsCheckOpenTreasure() && CtrlNon[k].IsCheckOpenGate()) { continue; }
			SetCollData(false, CtrlNon[k]);
			if (width > OtherCollX && x <= OtherCollW && height > OtherCollY && y <= OtherCollH)
			{
				// Only the first overlapping NPC has its action run, so at most one action fires
				// per press.
				CtrlNon[k].OriginalMethod();
				break;
			}
		}
	}
	#endregion

	//============================================================================================
	#region [スクリプト取得用メソッド群(2次利用不可想定)]

	/// <summary>
	/// プレイヤーの移動速度の取得
	/// </summary>
	public float GetMainPlayerMoveSpeed()
	{
		if (CtrlMain == null) { return 0f; }
		return CtrlMain.MoveCtrl.GetMoveSpeedNotInit();
	}

	//============================================================================================
	/// <summary>
	/// パーティーの人数の取得
	/// </summary>
	public int GetSubPlayerLength()
	{
		if (CtrlSub == null) { return 0; }
		return CtrlSub.Count;
	}

	//============================================================================================
	/// <summary>
	/// パーティーのコリジョン情報の取得
	/// </summary>
	public ExRect GetSubPlayerCollRect(int _index)
	{
		// Returns a default ExRect only when no party list exists; an index out of range still
		// throws.
		if (CtrlSub == null) { return new ExRect(); }
		return CtrlSub[_index].GetCollRect();
	}

	//============================================================================================
	/// <summary>
	/// パーティーの配置位置の取得
	/// </summary>
	public Vector3 GetSubPlayerPosition(int _index)
	{
		if (CtrlSub == null) { return new Vector3(); }
		return CtrlSub[_index].transform.position;
	}

	//============================================================================================
	/// <summary>
	/// 読込済みNPCの人数の取得
	/// </summary>
	public int GetNonPlayerLength()
	{
		if (CtrlNon == null) { return 0; }
		return CtrlNon.Count;
	}

	//============================================================================================
	/// <summary>
	/// NPCのコリジョン情報の取得（ここではキャラIDで検索を行う。2次利用不可想定）
	/// </summary>
	public ExRect GetNonPlayerCollRect(int _index)
	{
		// Searches by CharaNumber, not list position, and returns a default ExRect when nothing
		// matches.
		for (int i = GetNonPlayerLength(), j = 0; j < i; j++)
		{
			if (CtrlNon[j].CharaNumber == _index)
			{
				return CtrlNon[j].GetCollRect();
			}
		}
		return new ExRect();
	}

	//============================================================================================
	/// <summary>
	/// NPCの配置位置の取得（ここではキャラIDで検索を行う。2次利用不可想定）
	/// </summary>
	public Vector3 GetNonPlayerPosition(int _index)
	{
		for (int i = GetNonPlayerLength(), j = 0; j < i; j++)
		{
			if (CtrlNon[j].CharaNumber == _index)
			{
				return CtrlNon[j].transform.position;
			}
		}
		return new Vector3();
	}
	#endregion

	//============================================================================================
	#region [エンカウント用]

	/// <summary>
	/// エンカウント制御データをリストクリア
	/// </summary>
	public void EncountListClear()
	{
		CtrlEncounter.Clear();
	}

	//============================================================================================
	/// <summary>
	/// 現在のマップに対応するエンカウント制御データを生成
	/// </summary>
	public void CreateEncountData(UserLibrary.GEvent _evt)
	{
		// Reads records from the event stream as 16-bit values cast to short: each record starts
		// with a map ID and -1 ends the list. Only records whose ID equals the current map create
		// an EncountData under EncParent, which reads its own fields through SetData.
		var field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field) as FieldScene;
		int mapID = SingletonMonoBehaviour<OriginalGameData>.Instance.UserMapID;
		CtrlEncounter.Clear();

		int mapCount = (short)_evt.ReadEvent(2);
		int id;
		while (true)
		{
			id = (short)_evt.ReadEvent(2);
			if(id == -1) { break; }
			if(mapID == id)
			{
				GameObject basePre = (GameObject)Instantiate(field.EncountDataPre);
				basePre.transform.SetParent(field.EncParent, false);
				EncountData ctrl = basePre.GetComponent<EncountData>();
				ctrl.SetData(_evt);
				CtrlEncounter.Add(ctrl);
			}
			// Every record is consumed up to and including its -999 marker, both for skipped maps
			// and after SetData, so the next read starts at the next record's map ID.
			while (true)
			{
				if((short)_evt.ReadEvent(2) == -999) { break; }
			}
		}
	}

	//============================================================================================
	/// <summary>
	/// エンカウント制御データをリストクリアまたは重複しないようにIDリストにして、敵エンカウントのデータを生成、処理メソッドに値を渡す
	/// </summary>
	public void CreateEncountTable(UserLibrary.GEvent _evt)
	{
		// Collects distinct CtrlIndex values in order of first appearance; areas with indices 3,
		// 1, 3 give [3, 1], which goes with the event to a new EncountTable.
		List<int> idList = new List<int>();
		int count = CtrlEncounter.Count;
		int id = -1;
		for (int i = 0; i < count; i++)
		{
			id = CtrlEncounter[i].CtrlIndex;
			if (!idList.Contains(id)) { idList.Add(id); }
		}

		var field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field) as FieldScene;
		GameObject basePre = (GameObject)Instantiate(field.EncountTabPre);
		basePre.transform.SetParent(field.EncParent, false);
		EncountTable ctrl = basePre.GetComponent<EncountTable>();
		ctrl.EntryTableData(_evt, idList);
	}

	//============================================================================================
	/// <summary>
	/// エンカウント制御データと主人公が衝突しているかのチェック
	/// </summary>
	public bool CheckEncountArea()
	{
		// The main player's box includes its move target, so an area is entered as soon as a step
		// toward it starts.
		SetCollData(true, CtrlMain);
		for (int i = CtrlEncounter.Count, j = 0; j < i; j++)
		{
			// Only the first overlapping area counts: if its random check fails, the method
			// returns false without looking at other areas.
			if (DoEncountCollision(CtrlEncounter[j]))
			{
				if (CtrlEncounter[j].CheckRndCount())
				{
					var field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field) as FieldScene;
					// The encounter state is set first and reverted when the table's CheckEncount
					// rejects this area's index.
					field.SetEncount(true, false);
					var tab = field.EncParent.GetComponentInChildren<EncountTable>();
					if (!tab.CheckEncount(CtrlEncounter[j].CtrlIndex)) { field.SetEncount(false, false); return false; }
					return true;
				}
				return false;
			}
		}
		return false;
	}

	//============================================================================================
	/// <summary>
	/// バトル方法の決定を行う
	/// </summary>
	public void OnEncount(int _id)
	{
		// Marks the encounter as decided, releases the player-stop flag, then asks the table about
		// the area whose CtrlIndex equals _id and reverts the state if the table rejects it.
		var field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field) as FieldScene;
		field.SetEncount(true, true);
		SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.IsPlayerStopEvent = false;
		int index = -1;
		for (int i = CtrlEncounter.Count, j = 0; j < i; j++)
		{
			if (CtrlEncounter[j].CtrlIndex == _id) { index = j; break; }
		}

		var tab = field.EncParent.GetComponentInChildren<EncountTable>();
		if (!tab.CheckEncount(CtrlEncounter[index].CtrlIndex)) { field.SetEncount(false, true); }
	}
	#endregion

	//============================================================================================
	#region [イベント用]

	/// <summary>
	/// イベント判定のコリジョン用データ取得
	/// </summary>
	public bool CheckMainFrontEventRect(bool _isCollCheckOnly = false)
	{
		// Clearing this flag re-enables AllHideEventIcon for its next call.
		IsAllEventIconHide = false;
		if (CtrlEventer == null) { return false; }

		int count = CtrlEventer.Count;
		if (count == 0) { return false; }

		// The normal mode tests the tile band the player faces, shows or hides each eventer's
		// emotion icon and returns false. The check-only mode tests the player's current and
		// target box and returns true on the first hit.
		if(!_isCollCheckOnly)
		{
			// プレイヤーの進行方向のデータセット
			SetCollDataFrontEvent();
		}
		else
		{
			// プレイヤーの現在位置からのデータセット
			SetCollData(true, CtrlMain);
		}

		// 当たり判定範囲を取得
		ExRect checkRect = new ExRect();
		Vector3 checkPosition = new Vector3();

		for (int i = 0; i < count; i++)
		{
			// 制御下にあるイベントのキャラのコリジョンデータを取得
			if (!CtrlEventer[i].EvData.IsCheckIconShow()) { continue; }
			CtrlEventer[i].EvData.GetRectAction(CtrlEventer[i].EvData.RectSetting.SelfTrigger, ref checkRect, ref checkPosition);
			// A rect of zero width or height means the eventer has no trigger area and is skipped.
			if(checkRect.sizeW == 0 || checkRect.sizeH == 0) { continue; }

			if (CtrlEventer[i].EvData.IsCheckIconShow_2() && DoFrontEventCollision(checkPosition, checkRect, _isCollCheckOnly))
			{
				if(!_isCollCheckOnly) { CtrlEventer[i].EmoCtrl.OnEmotion(); }
				else { return true; }
			}
			else
			{
				if (!_isCollCheckOnly && CtrlEventer[i].EmoCtrl.IsCheckActive()) { CtrlEventer[i].EmoCtrl.OffEmotion(); }
			}
		}
		return false;
	}

	//============================================================================================
	/// <summary>
	/// マップ内のアイコン稼働状態のリセット処理
	/// </summary>
	public void AllHideEventIcon()
	{
		// Runs once until CheckMainFrontEventRect clears the flag, so repeated calls in the same
		// state do nothing.
		if(IsAllEventIconHide) { return; }
		IsAllEventIconHide = true;

		if(CtrlEventer == null) { return; }

		int count = CtrlEventer.Count;
		if (count == 0) { return; }

		for (int i = 0; i < count; i++)
		{
			if (!CtrlEventer[i].EvData.IsCheckIconShow()) { continue; }
			if (CtrlEventer[i].EmoCtrl.IsCheckActive()) { CtrlEventer[i].EmoCtrl.OffEmotion(); }
		}
	}

	#endregion

	//============================================================================================
	#region [外部情報取得用メソッド群]

	// 外部から下記のメソッドで指定することで、キャラの操作とイベントの発行を行うようにしてもらう

	/// <summary>
	/// パーティー解除
	/// </summary>
	public void DelParty(int _id)
	{
		if (CtrlSub == null) { return; }
		int count = CtrlSub.Count;
		int removeIndex = -1;
		int removeParNum = -1;
		// Scans from the end, so when several members share the ID the last one in list order is
		// removed.
		for (int i = count - 1; i >= 0; i--)
		{
			if (CtrlSub[i].CharaDataListID != _id) { continue; }
			removeIndex = i;
			removeParNum = CtrlSub[i].PartyNumber;
			break;
		}
		if (removeIndex == -1) { return; }
		// Closes the gap in party numbers: removing number 1 from 0, 1, 2, 3 turns 2 and 3 into 1
		// and 2.
		for (int i = 0; i < count; i++)
		{
			if (i == removeIndex) { continue; }
			if (CtrlSub[i].PartyNumber > removeParNum)
			{
				CtrlSub[i].PartyNumber -= 1;
			}
		}
		// The object is taken before RemoveSubPlayer shifts the list, so the right GameObject is
		// destroyed.
		GameObject obj = CtrlSub[removeIndex].gameObject;
		RemoveSubPlayer(removeIndex);
		Destroy(obj);
	}

	//============================================================================================
	/// <summary>
	/// 移動中にマス目の中心に存在するかを確認する
	/// </summary>
	public void MoveChipCenterCheck()
	{
		// パネル制御中じゃない場合は何もしない
		if(!IsPanelAlive) { return; }

		// Works on chip coordinates, with y negated as in DoFixedUpdate; it needs CtrlPanelGroup
		// and CtrlNon set whenever IsPanelAlive is true, since neither is null-checked here.
		int jx = (int)(CtrlMain.transform.localPosition.x / MAP_CHIP_SIZE_UNIT);
		int jy = (int)(CtrlMain.transform.localPosition.y * -1f / MAP_CHIP_SIZE_UNIT);

		int i;
		int count;

		// Every panel group runs PushBefore, then each NPC on the player's chip runs its action,
		// then every group runs PushAfter, so panel changes are framed by one before/after pair.
		count = CtrlPanelGroup.Count;
		for (i = 0; i < count; i++)
		{
			CtrlPanelGroup[i].PushBefore();
		}

		count = CtrlNon.Count;
		for (i = 0; i < count; i++)
		{
			if(!CtrlNon[i].IsCheckCollisionPanel(jx, jy)) { continue; }
			CtrlNon[i].OriginalMethod();
		}

		count = CtrlPanelGroup.Count;
		for (i = 0; i < count; i++)
		{
			CtrlPanelGroup[i].PushAfter();
		}
	}

	//============================================================================================
	/// <summary>
	/// 指定したキャラの制御クラスを取得する。
	/// </summary>
	public BaseCharacterController GetCharCtrlClass(int _type, int _index)
	{
		// Type 0 returns CtrlMain even when it is null. Types 1 and 2 search by CharaNumber and
		// return the first match; a missing list, no match or an unknown type gives null.
		switch (_type)
		{
			case 0: // プレイヤー
				return CtrlMain;
			case 1: // パーティ
				if (CtrlSub == null) { break; }
				for (int i = CtrlSub.Count, j = 0; j < i; j++)
				{
					if (CtrlSub[j].CharaNumber == _index)
					{
						return CtrlSub[j];
					}
				}
				break;
			case 2: // エネミー
				if (CtrlNon == null) { break; }
				for (int i = CtrlNon.Count, j = 0; j < i; j++)
				{
					if (CtrlNon[j].CharaNumber == _index)
					{
						return CtrlNon[j];
					}
				}
				break;
		}

		return null;
	}

	//============================================================================================
	/// <summary>
	/// 指定したキャラの座標を取得する。
	/// </summary>
	public Vector3 GetCharacterPosition(int _type, int _index)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		if(ctrl == null) { return Vector3.zero; }
		return ctrl.transform.localPosition;
	}

	//============================================================================================
	/// <summary>
	/// 向きの番号から方向ベクトルを取得する。
	/// </summary>
	public Vector3 GetCharacterDirection(int _dir)
	{
		// 0 is up (+y), 1 down, 2 right and 3 left; any other number gives a zero vector.
		switch (_dir)
		{
			case 0:
				return new Vector3(0, 1, 0);
			case 1:
				return new Vector3(0, -1, 0);
			case 2:
				return new Vector3(1, 0, 0);
			case 3:
				return new Vector3(-1, 0, 0);
			default:
				return Vector3.zero;
		}
	}

	//============================================================================================
	/// <summary>
	/// キャラの移動に関する情報を入力する
	/// </summary>
	public void SetCharacterMove(int _type, int _index, int _dir, int _dis, int _holdDir = -1)
	{
		// Queues a scripted walk of _dis chips. A _holdDir from 0 to 3 fixes the facing during the
		// walk; any other value faces the move direction.
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		ctrl.IsNowMove = false;
		ctrl.MoveLength = _dis;
		ctrl.MoveDirection = GetCharacterDirection(_dir);
		ctrl.NextMoveDirection = Vector3.zero;
		ctrl.IsWaitHolding = true;
		if (0 <= _holdDir && _holdDir < 4)
		{
			ctrl.UpdateDirectionAnimation(GetCharacterDirection(_holdDir));
			ctrl.IsMoveDirHolding = true;
		}
		else { ctrl.UpdateDirectionAnimation(); }
	}

	//============================================================================================
	/// <summary>
	/// キャラの移動に関する情報を座標を指定して入力する
	/// </summary>
	public void SetCharacterMovePos(int _type, int _index, int _x, int _y, int _holdDir = -1)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);

		// 座標は反転させて計算する為、先に反転させておく
		_y *= -1;

		// The script's y is already negated, so chip coordinates compare directly with
		// NowMapNumberX/Y.
		var target = ctrl.CorrectPositionMapChipRate(_x, _y);
		ctrl.CheckNowPositionMapNumber(ctrl.transform.position, ref ctrl.nowMapNumberX, ref ctrl.nowMapNumberY);

		int x = _x - ctrl.NowMapNumberX;
		int y = _y - ctrl.NowMapNumberY;

		int dir;

		// Only the larger axis is walked, and ties go to horizontal. From chip (2, -3) to script
		// (5, 4), which is (5, -4) after negation: x = 3 and y = -1, so the walk is 3 chips to the
		// right and the vertical offset stays.
		if (Mathf.Abs(x) >= Mathf.Abs(y))
		{
			ctrl.MoveLength = Mathf.Abs(x);
			if (x > 0) { dir = (int)MapChipType.Direction.Right; } else { dir = (int)MapChipType.Direction.Left; }
		}
		else
		{
			ctrl.MoveLength = Mathf.Abs(y);
			if (y > 0) { dir = (int)MapChipType.Direction.Down; } else { dir = (int)MapChipType.Direction.Up; }
		}

		ctrl.IsNowMove = false;
		ctrl.NextMoveDirection = Vector3.zero;
		ctrl.IsWaitHolding = true;
		ctrl.MoveDirection = GetCharacterDirection(dir);
		if (0 <= _holdDir && _holdDir < 4)
		{
			ctrl.UpdateDirectionAnimation(GetCharacterDirection(_holdDir));
			ctrl.IsMoveDirHolding = true;
		}
		else { ctrl.UpdateDirectionAnimation(); }
	}

	//============================================================================================
	/// <summary>
	/// キャラの座標を入力する
	/// </summary>
	public bool SetCharacterPosition(int _type, int _index, int _x, int _y)
	{
		// Teleports to a chip, with the script's y negated to match the downward map rows.
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);

		// 座標移動
		var beforePos = ctrl.transform.position;

		ctrl.NowMapNumberX = _x;
		ctrl.NowMapNumberY = -_y;

		ctrl.transform.position = ctrl.CorrectPositionMapChipRate(ctrl.NowMapNumberX, ctrl.NowMapNumberY);
		ctrl.MoveTargetPosition = ctrl.transform.position;

		// 配置先が他キャラクター配置先に被る場合は前回の位置にもどす
		if (ctrl.gameObject.activeSelf && CheckCollisionOtherPlayer(ctrl))
		{
			ctrl.transform.position = beforePos;
			ctrl.MoveTargetPosition = beforePos;
			return false;
		}
		// PrevPosition is updated only after a successful placement.
		ctrl.PrevPosition = ctrl.MoveTargetPosition;

		// ミニマップ更新
		if (_type == (int)BaseCharacterController.eCharacterKind.Main)
		{
			// Moving the main player requests a minimap refresh and sets IsContainIgnore on every
			// eventer.
			IsMinimapUpdate = true;

			if (CtrlEventer != null)
			{
				for (int i = CtrlEventer.Count, j = 0; j < i; j++)
				{
					CtrlEventer[j].EvData.IsContainIgnore = true;
				}
			}
		}

		return true;
	}

	//============================================================================================
	/// <summary>
	/// キャラの座標を他者のキャラの座標に移動させる
	/// </summary>
	public void SetCharaPosToChara(int _s_type, int _s_index, int _d_type, int _d_index)
	{
		BaseCharacterController s_ctrl = GetCharCtrlClass(_s_type, _s_index);
		BaseCharacterController d_ctrl = GetCharCtrlClass(_d_type, _d_index);

		// Copies the target's local position, then ChangePositionAfter lets the moved character
		// update its own state.
		s_ctrl.transform.localPosition = d_ctrl.transform.localPosition;

		s_ctrl.ChangePositionAfter();

		// ミニマップ更新
		if (_s_type == (int)BaseCharacterController.eCharacterKind.Main)
		{
			IsMinimapUpdate = true;
		}
	}

	//============================================================================================
	/// <summary>
	/// キャラの向きを入力する
	/// </summary>
	public void ChangeDir(int _type, int _index, int _dir)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		ctrl.UpdateDirectionAnimation(GetCharacterDirection(_dir));
	}

	//============================================================================================
	/// <summary>
	/// キャラの向きを入力する
	/// </summary>
	public void ChangeDirWayMainPlayer(int _type, int _index)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);

		// Turns the character toward the main player along the larger axis, with ties going
		// horizontal. When both positions are equal the vector is zero and the character faces
		// left.
		Vector2 dir = CtrlMain.transform.position - ctrl.transform.position;
		bool isXChange = Mathf.Abs(dir.x) >= Mathf.Abs(dir.y) ? true : false;
		if(isXChange)
		{
			if (dir.x > 0)
			{
				ctrl.UpdateDirectionAnimation(new Vector3(1, 0, 0));
			}
			else
			{
				ctrl.UpdateDirectionAnimation(new Vector3(-1, 0, 0));
			}
		}
		else
		{
			if (dir.y > 0)
			{
				ctrl.UpdateDirectionAnimation(new Vector3(0, 1, 0));
			}
			else
			{
				ctrl.UpdateDirectionAnimation(new Vector3(0, -1, 0));
			}
		}
	}

	//============================================================================================
	/// <summary>
	/// 指定した対象のActive状態を変更
	/// </summary>
	public bool SetActive(int _type, int _index, bool _isActive)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		// An unknown character counts as success. Activation is refused when the character would
		// overlap another, while deactivation always succeeds.
		if (ctrl == null) { return true; }

		// アクティブ時
		if (_isActive)
		{
			if(CheckCollisionOtherPlayer(ctrl)) { return false; }
		}

		ctrl.gameObject.SetActive(_isActive);
		return true;
	}

	//============================================================================================
	/// <summary>
	/// キャラの移動速度を変更する
	/// </summary>
	public void SetCharacterMoveSpeed(int _type, int _index, float _speed)
	{
		BaseCharacterMove ctrl = GetCharMoveClass(_type, _index);
		ctrl.Speed = _speed;
	}

	//============================================================================================
	/// <summary>
	/// キャラは移動中か?
	/// </summary>
	public bool IsCharacterMoving(int _type, int _index)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		// An unknown character is reported as moving; otherwise any nonzero MoveDirection counts
		// as moving.
		if (ctrl == null) { return true; }

		return ctrl.MoveDirection != Vector3.zero;
	}

	//============================================================================================
	/// <summary>
	/// 全パーティーをプレイヤーの位置に移動させる。移動しきった場合に真を返す
	/// </summary>
	public bool IsPartyCall(bool _isAfterDisable = true)
	{
		// Meant to be called repeatedly: each call advances every active member toward the player
		// with following turned off, and returns true only when none of them reported that it is
		// still moving.
		bool result = true;
		int i;
		int count = 0;

		// パーティを移動
		if (CtrlSub != null)
		{
			count = CtrlSub.Count;
			for (i = 0; i < count; i++)
			{
				if (!CtrlSub[i].gameObject.activeSelf) { continue; }

				CtrlSub[i].SetTrakingTargetFront(false);
				// A member that has arrived is hidden when _isAfterDisable is true.
				if(CtrlSub[i].UpdateDirectionSubPlayer(true)) { result = false; }
				else if(_isAfterDisable)
				{
					CtrlSub[i].gameObject.SetActive(false);
				}
			}
		}

		// NPCのパーティを移動
		if (CtrlNon != null)
		{
			count = CtrlNon.Count;
			for (i = 0; i < count; i++)
			{
				if (!CtrlNon[i].gameObject.activeSelf) { continue; }

				if (!CtrlNon[i].IsNowFrontTraking()) { continue; }

				CtrlNon[i].SetTrakingTargetFront(false);
				// Following NPCs are always hidden on arrival, regardless of _isAfterDisable.
				if (CtrlNon[i].UpdateDirectionNpc(true)) { result = false; }
				else
				{
					CtrlNon[i].gameObject.SetActive(false);
				}
			}
		}

		// 移動しきった場合は連結を再設定する
		if(result)
		{
			// Once everyone has arrived, following is switched back on for every party member and
			// following NPC.
			if (CtrlSub != null)
			{
				count = CtrlSub.Count;
				for (i = 0; i < count; i++)
				{
					CtrlSub[i].SetTrakingTargetFront(true);
				}
			}

			// NPCのパーティの連結を再設定
			if (CtrlNon != null)
			{
				count = CtrlNon.Count;
				for (i = 0; i < count; i++)
				{
					if (!CtrlNon[i].IsNowFrontTraking()) { continue; }

					CtrlNon[i].SetTrakingTargetFront(true);
				}
			}
		}

		return result;
	}

	//============================================================================================
	/// <summary>
	/// キャラの移動を停止させる
	/// </summary>
	public void SetCharacterMoveStop(int _type, int _index)
	{
		// Clears queued direction and direction holds and sets MoveLength to one chip; for the
		// main player the stored input vector is cleared too.
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		ctrl.NextMoveDirection = Vector3.zero;
		ctrl.MoveLength = 1;
		ctrl.IsWaitHolding = false;
		ctrl.IsMoveDirHolding = false;

		if(_type == (int)BaseCharacterController.eCharacterKind.Main)
		{
			SetMainPlayerMoveDirection(Vector2.zero);
		}
	}

	//============================================================================================
	/// <summary>
	/// 主人公とパーティーの移動を停止させる
	/// </summary>
	public void SetCharacterMoveStopParty()
	{
		// Applies the same stop values as SetCharacterMoveStop to the main player and then to each
		// party member, but leaves the input vector as it is.
		if (CtrlMain == null) { return; }
		CtrlMain.NextMoveDirection = Vector3.zero;
		CtrlMain.MoveLength = 1;
		CtrlMain.IsWaitHolding = false;
		CtrlMain.IsMoveDirHolding = false;

		if (CtrlSub == null) { return; }
		for (int i = CtrlSub.Count, j = 0; j < i; j++)
		{
			CtrlSub[j].NextMoveDirection = Vector3.zero;
			CtrlSub[j].MoveLength = 1;
			CtrlSub[j].IsWaitHolding = false;
			CtrlSub[j].IsMoveDirHolding = false;
		}
	}

	//============================================================================================
	/// <summary>
	/// キャラアニメーションの変更
	/// </summary>
	public void ChangeCharacterAnimation(int _type, int _index, int _animID, string _set = "")
	{
		var ctrl = GetCharCtrlClass(_type, _index);
		DirectionalAnimation charanime = ctrl.gameObject.GetComponent<DirectionalAnimation>();
		// An empty _set keeps the current animation controller; otherwise a controller is loaded
		// from Resources at CHARA_ANIME_DATA_PATH plus _set.
		if(!string.IsNullOrEmpty(_set))
		{
			charanime.DirectionalAnimController = Resources.Load<DirectionalAnimationController>(CHARA_ANIME_DATA_PATH + _set);
		}
		charanime.AnimIndex = _animID;
	}

	//============================================================================================
	/// <summary>
	/// キャラの拡大率を入力する
	/// </summary>
	public void SetCharacterScale(int _type, int _index, float _scaleX = 1, float _scaleY = 1)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		// Z scale stays at 1, so only the 2D size changes.
		ctrl.transform.localScale = new Vector3(_scaleX, _scaleY, 1);
	}

	//============================================================================================
	/// <summary>
	/// キャラの回転を入力する
	/// </summary>
	public void SetCharacterRotate(int _type, int _index, float _rot = 0)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		ctrl.transform.rotation = Quaternion.Euler(0, 0, _rot);
	}
	#endregion

	//============================================================================================
	#region [パーティ加入脱退処理]

	/// <summary>
	/// NPCのパーティ加入
	/// </summary>
	public void AddNpcParty(int _index)
	{
		// The new member gets one more than the highest party number among following NPCs, or 0
		// when there are none; numbers 0 and 2 give 3.
		BaseCharacterController ctrl = GetCharCtrlClass(2, _index);

		int count = CtrlNon.Count;
		int num = 0;
		for (int i = 0; i < count; i++)
		{
			if(CtrlNon[i].IsNowFrontTraking() && num < CtrlNon[i].GetPartyNumber() + 1)
			{
				num = CtrlNon[i].GetPartyNumber() + 1;
			}
		}
		ctrl.AddParty(num);
	}

	/// <summary>
	/// NPCのパーティ脱退
	/// </summary>
	public void DelNpcParty(int _index)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(2, _index);

		ctrl.DelParty();
	}

	/// <summary>
	/// パーティーの順番を変更
	/// </summary>
	public void ChangePartyNumber(int _type, int _index, int _num)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		// Swaps party numbers: whichever member already holds _num receives the caller's old
		// number. With A at 1 and B at 3, moving A to 3 leaves A at 3 and B at 1. CtrlSub is not
		// re-sorted here.
		int changeNum = ctrl.GetPartyNumber();

		int exType = -1;

		switch(_type)
		{
			case 1:
				for (int i = 0; i < CtrlSub.Count; i++)
				{
					if (CtrlSub[i].GetPartyNumber() == _num) { exType = i; break; }
				}
				break;
			case 2:
				for (int i = 0; i < CtrlNon.Count; i++)
				{
					if (!CtrlNon[i].IsNowFrontTraking()) { continue; }

					if (CtrlNon[i].GetPartyNumber() == _num) { exType = i; break; }
				}
				break;
		}

		ctrl.ChangePartyNumber(_num);
		if(exType != -1)
		{
			switch (_type)
			{
				case 1:
					CtrlSub[exType].ChangePartyNumber(changeNum);
					break;
				case 2:
					CtrlNon[exType].ChangePartyNumber(changeNum);
					break;
			}
		}
	}
	#endregion

	//============================================================================================
	#region [キャラ表示調整用]

	/// <summary>
	/// キャラの画像位置を指定する
	/// </summary>
	public void SetCharacterSpritePos(int _type, int _index, float _x, float _y)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		ctrl.SetSpritePos(_x, _y);
	}

	/// <summary>
	/// キャラの画像位置を加算する
	/// </summary>
	public void AddCharacterSpritePos(int _type, int _index, float _x, float _y)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		ctrl.AddSpritePos(_x, _y);
	}

	/// <summary>
	/// 全パーティーのActive状態を変更し、必要に応じて主人公の位置に呼び寄せる
	/// </summary>
	public void AllSubPlayerActive(bool _isActive, bool _isCall)
	{
		if (CtrlSub == null) { return; }
		// Each member is shown or hidden, and when shown or called it is also placed on the main
		// player's position.
		for (int i = CtrlSub.Count, j = 0; j < i; j++)
		{
			CtrlSub[j].gameObject.SetActive(_isActive);
			if (_isActive || _isCall)
			{
				CtrlSub[j].transform.localPosition = CtrlMain.transform.localPosition;
				CtrlSub[j].ChangePositionAfter();
			}
		}
	}

	/// <summary>
	/// 指定したキャラの衝突判定の有無を変更する
	/// </summary>
	public void SetCharacterCollision(int _type, int _index, bool _isActive)
	{
		BaseCharacterController ctrl = GetCharCtrlClass(_type, _index);
		if (ctrl == null) { return; }

		ctrl.IsColl = _isActive;
	}

	/// <summary>
	/// パーティーの非表示状態を解除する
	/// </summary>
	public void SubCharacterOffHide()
	{
		if (CtrlSub == null) { return; }
		for (int i = CtrlSub.Count, j = 0; j < i; j++)
		{
			CtrlSub[j].OffHide();
		}
	}
	#endregion

	//============================================================================================
	#region [キャラクターイベント起動チェック事前特殊演出]

	/// <summary>
	/// イベント判定のコリジョン用データ取得
	/// </summary>
	private void SetCollDataEvent(Vector3 _pos, ExRect _rect)
	{
		// Box around a fixed position with no even-size offset and no move target.
		float width = _rect.sizeW * MAP_CHIP_SIZE_UNIT;
		float height = _rect.sizeH * MAP_CHIP_SIZE_UNIT;
		float x = -width * 0.5f + _rect.marginX * MAP_CHIP_SIZE_UNIT;
		float y = -height * 0.5f + _rect.marginY * MAP_CHIP_SIZE_UNIT;

		width = _pos.x + x + width;
		x = _pos.x + x;
		height = _pos.y + y + height;
		y = _pos.y + y;

		x += COLL_CORRECT_X;
		y += COLL_CORRECT_Y;
		width += COLL_CORRECT_W;
		height += COLL_CORRECT_H;

		// 相手部分のコリジョン情報の取得(Yは反転させる)
		OtherCollX = x;
		// The Y and H slots are stored reversed (Y is the top and H the bottom), matching the
		// orientation SetCollDataFrontEvent gives the self box.
		OtherCollY = height;
		OtherCollW = width;
		OtherCollH = y;
	}


	#endregion

	//============================================================================================
	#region [maincontrollerから呼ばれる想定]

	/// <summary>現在地を記憶</summary>
	private ExRect ___mainPlayerFrontRect = new ExRect();

	/// <summary>無効時の値格納用</summary>
	private ExRect ___mainPlayerFrontRectNon = new ExRect();

	/// <summary>取得したチェック状況</summary>
	private bool IsMainPlayerFrontRect = false;

	//============================================================================================
	/// <summary>
	/// CharacterManagerのみで先行取得する場合(内部用)
	/// </summary>
	public ExRect GetMainPlayerFrontCheckRect()
	{
		// Cached per update step: DoUpdate and DoFixedUpdate reset IsMainPlayerFrontRect, so
		// CtrlMain.GetFrontCheckRect is called at most once between resets.
		if (IsMainPlayerFrontRect)
		{
			if (!CtrlMain.IsFrontCheck) { return ___mainPlayerFrontRectNon; }
			return ___mainPlayerFrontRect;
		}

		IsMainPlayerFrontRect = true;
		___mainPlayerFrontRect = CtrlMain.GetFrontCheckRect();
		___mainPlayerFrontRectNon = ___mainPlayerFrontRect;
		// The disabled variant has zero width and height and is returned whenever the main
		// player's IsFrontCheck is off.
		___mainPlayerFrontRectNon.sizeW = 0;
		___mainPlayerFrontRectNon.sizeH = 0;

		if (!CtrlMain.IsFrontCheck) { return ___mainPlayerFrontRectNon; }

		return ___mainPlayerFrontRect;
	}

	//============================================================================================
	/// <summary>
	/// 現在地を取得
	/// </summary>
	public Vector3 GetMainPlayerPosition()
	{
		return CtrlMain.transform.localPosition;
	}

	//============================================================================================
	/// <summary>
	/// 自分の判定情報を取得
	/// </summary>
	public ExRect GetMainPlayerCollRect()
	{
		return CtrlMain.GetCollRect();
	}
	#endregion

	//============================================================================================
	#region [パーティ管理]

	/// <summary>
	/// パーティの向きを指定の向きに合わせる
	/// </summary>
	public void SetPartyDirHold(bool _isHold, int _dir)
	{
		// Holding turns the main player and every party member to _dir; releasing only clears the
		// hold flags and leaves each facing as it is.
		if(_isHold) { CtrlMain.UpdateDirectionAnimation(GetCharacterDirection(_dir)); }
		CtrlMain.IsMoveDirHolding = _isHold;

		if (CtrlSub == null) { return; }
		for (int i = CtrlSub.Count, j = 0; j < i; j++)
		{
			if (_isHold) { CtrlSub[j].UpdateDirectionAnimation(GetCharacterDirection(_dir)); }
			CtrlSub[j].IsMoveDirHolding = _isHold;
		}
	}
	#endregion
}
