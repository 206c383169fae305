/*
 * Holds the conditions for starting one event: an optional overlap between two hit areas, an
 * optional flag test and an optional game-data test, plus the timers that pace it. A caller polls
 * UpdateEventer once per frame. It first tracks entry into the area, then checks the after-play
 * cooldown, the conditions and whether the same event is already playing. After that come the
 * pre-play delay and the Rate roll, and last it asks GEvent to start the event. IsHitRect gets
 * both areas through GetRectAction and turns them into bounds with GetRectArea. IsContain,
 * WaitEndTime and AfterWaitEndTime carry state between polls.
 */
using System.Collections.Generic;
using UnityEngine;
using UserLibrary;

/// <summary>
/// イベントを再生する条件(フラグ・ゲームデータ・判定領域)と、再生の管理を行うデータ
/// </summary>
[System.Serializable]
public class EventerData
{
	#region Enum

	/// <summary>
	/// 判定領域を取得する対象
	/// </summary>
	public enum eEventerRect
	{
		CreateRect,			// 自身に作成した矩形(SetNewCreateRect)
		MainPlayer,			// 主人公の当たり判定
		MainPlayerFront,	// 主人公が決定ボタンで調べる前方
		SubPlayer,			// パーティの当たり判定(TargetTriggerIndex番目)
		NonPlayer,			// NPCの当たり判定(TargetTriggerIndexのキャラ番号)
	}

	/// <summary>
	/// 判定領域の成立条件
	/// </summary>
	public enum eRectRequirement
	{
		Touch,		// 重なった
		Inside,		// 全て入った
	}

	/// <summary>
	/// 判定領域の追加条件
	/// </summary>
	public enum eRectRequirementOption
	{
		None,		// なし
		Rate,		// OptionValue(0～1)の確率で再生する
	}

	#endregion

	#region Class

	/// <summary>
	/// 判定領域の設定
	/// </summary>
	[System.Serializable]
	public class EventerRectClass
	{
		/// <summary>自身の判定領域</summary>
		public eEventerRect SelfTrigger { get; set; }
		/// <summary>相手の判定領域</summary>
		public eEventerRect TargetTrigger { get; set; }
		/// <summary>相手の番号</summary>
		public int TargetTriggerIndex { get; set; }
		/// <summary>成立条件</summary>
		public eRectRequirement CollisionType { get; set; }
		/// <summary>追加条件</summary>
		public eRectRequirementOption OptionKind { get; set; }
		/// <summary>追加条件の値</summary>
		public float OptionValue { get; set; }
		/// <summary>自身に作成した矩形</summary>
		public ExRect CreateRect { get; private set; }
		/// <summary>自身の位置(FiledEventer.SetRectAtionで設定)</summary>
		public Transform SelfTransform { get; set; }

		/// <summary>
		/// 自身の矩形を作成
		/// </summary>
		public void SetNewCreateRect(int _marginX, int _marginY, int _sizeW, int _sizeH)
		{
			CreateRect = new ExRect(_marginX, _marginY, _sizeW, _sizeH);
		}
	}

	/// <summary>
	/// フラグの条件
	/// </summary>
	[System.Serializable]
	public class EventerFlagClass
	{
		/// <summary>成立している必要があるフラグ(0なら条件なし、マイナスはOFFが条件)</summary>
		public int OnFlag { get; set; }
		/// <summary>一つでも成立していると再生しないフラグ</summary>
		public List<int> OffFlagList = new List<int>();
	}

	/// <summary>
	/// ゲームデータの条件 (OriginalGameData.IsCheckGameData の引数)
	/// </summary>
	[System.Serializable]
	public class EventerGameDataClass
	{
		public int TargetA { get; set; }
		public int DataA { get; set; }
		public int NumA { get; set; }
		public int TypeB { get; set; }
		public int DataB { get; set; }
		public int DataC { get; set; }
	}

	#endregion

	#region Property

	/// <summary>再生するシーン</summary>
	public UserScene.eSceneKind SceneKind { get; set; }
	/// <summary>イベントファイル名</summary>
	public string EventFileName { get; set; }
	/// <summary>イベント名</summary>
	public string PlayEventName { get; set; }
	/// <summary>再生すると削除されるまでの回数(0以下は削除しない)</summary>
	public int DeleteCount { get; set; }
	/// <summary>条件が成立してから再生するまでの待ち時間</summary>
	public float PlayWaitTime { get; set; }
	/// <summary>同じイベントの再生中に、重ねて再生するか</summary>
	public bool IsMutilEventPlay { get; set; }
	/// <summary>再生後、次に再生できるまでの待ち時間</summary>
	public float PlayAfterWaitTime { get; set; }
	/// <summary>再生した時に主人公の移動を止めるか</summary>
	public bool IsSuccessPlayetStop { get; set; }
	/// <summary>判定領域で再生するか</summary>
	public bool IsRect { get; set; }
	/// <summary>フラグの条件を使うか</summary>
	public bool IsFlag { get; set; }
	/// <summary>ゲームデータの条件を使うか</summary>
	public bool IsGameData { get; set; }
	/// <summary>主人公が近くにいる時のアイコン(0は表示しない)</summary>
	public int PlayerNearIcon { get; set; }
	/// <summary>今の判定領域の重なりを無視する(ワープ直後など。一度領域から出るまで再生しない)</summary>
	public bool IsContainIgnore { get; set; }

	/// <summary>判定領域の設定</summary>
	public EventerRectClass RectSetting { get; private set; }
	/// <summary>ゲームデータの条件</summary>
	public EventerGameDataClass GameDataSetting { get; private set; }
	/// <summary>フラグの条件</summary>
	public EventerFlagClass FlagSetting { get; private set; }

	#endregion

	/// <summary>判定領域に入ったまま(出るまで再生しない)</summary>
	private bool IsContain;
	/// <summary>再生前の待ちの終了時間</summary>
	private float WaitEndTime;
	/// <summary>再生後の待ちの終了時間</summary>
	private float AfterWaitEndTime;

	/// <summary>
	/// DeleteCount -1 is never decremented, because only positive counts count down. WaitEndTime -1
	/// marks the pre-play delay as not started. AfterWaitEndTime -1 is already past, so there is no
	/// cooldown at first.
	/// </summary>
	public EventerData()
	{
		SceneKind = UserScene.eSceneKind.Field;
		EventFileName = string.Empty;
		PlayEventName = string.Empty;
		DeleteCount = -1;
		RectSetting = new EventerRectClass();
		GameDataSetting = new EventerGameDataClass();
		FlagSetting = new EventerFlagClass();
		IsContain = false;
		WaitEndTime = -1f;
		AfterWaitEndTime = -1f;
	}

	#region Method

	//============================================================================================
	/// <summary>
	/// フラグの条件を設定
	/// </summary>
	/// <param name="_flag">成立している必要があるフラグ</param>
	/// <param name="_offList">一つでも成立していると再生しないフラグ</param>
	public void SetFlagClass(int _flag, List<int> _offList)
	{
		FlagSetting.OnFlag = _flag;
		// The list is cleared and refilled rather than replaced, so FlagSetting keeps the same
		// list object.
		FlagSetting.OffFlagList.Clear();
		FlagSetting.OffFlagList.AddRange(_offList);
	}

	//============================================================================================
	/// <summary>
	/// 指定した対象の判定領域と位置を取得
	/// </summary>
	public void GetRectAction(eEventerRect _kind, ref ExRect _rect, ref Vector3 _pos)
	{
		CharacterManager cm = CharacterManager.Instance;

		// CreateRect takes its position from SelfTransform, so that transform must be set before
		// this case is used. SubPlayer and NonPlayer pick their character by
		// RectSetting.TargetTriggerIndex.
		switch (_kind)
		{
			case eEventerRect.CreateRect:
				_rect = RectSetting.CreateRect;
				_pos = RectSetting.SelfTransform.localPosition;
				break;

			case eEventerRect.MainPlayer:
				_rect = cm.GetMainPlayerCollRect();
				_pos = cm.GetMainPlayerPosition();
				break;

			case eEventerRect.MainPlayerFront:
				_rect = cm.GetMainPlayerFrontCheckRect();
				_pos = cm.GetMainPlayerPosition();
				break;

			case eEventerRect.SubPlayer:
				_rect = cm.GetSubPlayerCollRect(RectSetting.TargetTriggerIndex);
				_pos = cm.GetSubPlayerPosition(RectSetting.TargetTriggerIndex);
				break;

			case eEventerRect.NonPlayer:
				_rect = cm.GetNonPlayerCollRect(RectSetting.TargetTriggerIndex);
				_pos = cm.GetNonPlayerPosition(RectSetting.TargetTriggerIndex);
				break;
		}
	}

	//============================================================================================
	/// <summary>
	/// 近くにいる時のアイコンを使うか
	/// </summary>
	public bool IsCheckIconShow()
	{
		return IsRect && PlayerNearIcon != 0;
	}

	/// <summary>
	/// 今、アイコンを表示してよいか(再生の条件が成立しているか)
	/// </summary>
	public bool IsCheckIconShow_2()
	{
		return IsCheckCondition();
	}

	//============================================================================================
	/// <summary>
	/// 条件を確認して、成立していればイベントを再生します。再生したらtrue
	/// </summary>
	/// <param name="_isDelete">削除回数に達した時にtrue</param>
	public bool UpdateEventer(ref bool _isDelete)
	{
		// 判定領域の出入り
		bool isEnter = false;
		// Leaving the area always clears IsContain, and staying inside keeps it, so after a play
		// sets it the player must step out before isEnter can be true again. With IsContainIgnore,
		// IsContain copies the current hit, so a player already inside counts as having been
		// inside. The flag is used up in this same call.
		if (IsRect)
		{
			bool isHit = IsHitRect();
			if (IsContainIgnore || !isHit) { IsContain = isHit; }
			IsContainIgnore = false;
			isEnter = isHit && !IsContain;
		}

		// 再生後の待ち時間
		if (AfterWaitEndTime > Time.time) { return false; }

		// During the cooldown the method returns before this check, so the pre-play timer is left
		// as it is. Any failure here (not entered, a condition failing, or the same event playing
		// while IsMutilEventPlay is false) resets that timer, so the delay starts over.
		if ((IsRect && !isEnter) || !IsCheckCondition() ||
			(!IsMutilEventPlay && GEvent.Instance.IsPlayingEventer(EventFileName, PlayEventName)))
		{
			WaitEndTime = -1f;
			return false;
		}

		// 再生前の待ち時間
		if (PlayWaitTime > 0f)
		{
			// The delay counts only while every check keeps passing; IsContain is not set yet, so
			// a player who stays inside keeps isEnter true. Example: PlayWaitTime 0.5, first
			// passing at Time.time 10, gives WaitEndTime 10.5, and the event plays on the first
			// passing frame at or after 10.5.
			if (WaitEndTime < 0f) { WaitEndTime = Time.time + PlayWaitTime; }
			if (WaitEndTime > Time.time) { return false; }
		}
		WaitEndTime = -1f;

		// 確率で再生しない場合も、一度領域から出るまで待つ
		IsContain = true;
		// IsContain is already set, so a failed roll also waits for leaving and re-entering.
		// Example: with OptionValue 0.3, a roll of 0.2 plays and a roll of 0.5 does not.
		if (IsRect && RectSetting.OptionKind == eRectRequirementOption.Rate &&
			Random.Range(0f, 1f) >= RectSetting.OptionValue)
		{
			return false;
		}

		// If SetEventer fails, the cooldown and delete count stay as they were, but IsContain
		// stays set.
		if (GEvent.Instance.SetEventer(EventFileName, PlayEventName, SceneKind) < 0) { return false; }

		// Example: PlayAfterWaitTime 2 and a play at Time.time 30 make polls return false until
		// Time.time reaches 32.
		AfterWaitEndTime = Time.time + PlayAfterWaitTime;
		if (IsSuccessPlayetStop) { CharacterManager.Instance.IsPlayerEventSucessStop = true; }

		// _isDelete is written only here and otherwise keeps the caller's value. Example:
		// DeleteCount 2 plays once (1, false), then again (0, true).
		if (DeleteCount > 0)
		{
			DeleteCount--;
			_isDelete = (DeleteCount == 0);
		}
		return true;
	}

	//============================================================================================
	/// <summary>
	/// フラグとゲームデータの条件が成立しているか
	/// </summary>
	private bool IsCheckCondition()
	{
		if (IsFlag)
		{
			GEvent evt = GEvent.Instance;
			if (!evt.CheckFlag(FlagSetting.OnFlag)) { return false; }
			for (int i = 0; i < FlagSetting.OffFlagList.Count; i++)
			{
				// Any flag in OffFlagList that checks true blocks the play; an empty list adds no
				// condition.
				if (evt.CheckFlag(FlagSetting.OffFlagList[i])) { return false; }
			}
		}

		if (IsGameData)
		{
			// The settings are passed in order after a leading 0, with the last argument true only
			// when SceneKind is Battle. An eventer with neither IsFlag nor IsGameData always
			// passes.
			if (!OriginalGameData.Instance.IsCheckGameData(
				0,
				GameDataSetting.TargetA,
				GameDataSetting.DataA,
				GameDataSetting.NumA,
				GameDataSetting.TypeB,
				GameDataSetting.DataB,
				GameDataSetting.DataC,
				SceneKind == UserScene.eSceneKind.Battle))
			{
				return false;
			}
		}

		return true;
	}

	//============================================================================================
	/// <summary>
	/// 自身と相手の判定領域が条件どおりに重なっているか
	/// </summary>
	private bool IsHitRect()
	{
		ExRect selfRect = new ExRect();
		ExRect targetRect = new ExRect();
		Vector3 selfPos = Vector3.zero;
		Vector3 targetPos = Vector3.zero;

		GetRectAction(RectSetting.SelfTrigger, ref selfRect, ref selfPos);
		GetRectAction(RectSetting.TargetTrigger, ref targetRect, ref targetPos);
		// An area with zero width or height on either side is never a hit, whatever the collision
		// type.
		if (selfRect.sizeW == 0 || selfRect.sizeH == 0) { return false; }
		if (targetRect.sizeW == 0 || targetRect.sizeH == 0) { return false; }

		float sx, sy, sw, sh, tx, ty, tw, th;
		GetRectArea(selfRect, selfPos, out sx, out sy, out sw, out sh);
		GetRectArea(targetRect, targetPos, out tx, out ty, out tw, out th);

		switch (RectSetting.CollisionType)
		{
			case eRectRequirement.Inside:
				// Bounds are left, bottom, right, top. Inside needs the target within the self
				// area, with shared edges allowed. Touch needs a strict overlap: self 0..4 and
				// target 4..6 on x only share an edge and do not hit.
				return sx <= tx && tw <= sw && sy <= ty && th <= sh;

			default:
				return sx < tw && tx < sw && sy < th && ty < sh;
		}
	}

	/// <summary>
	/// 矩形の範囲を座標で取得(左,下,右,上)
	/// </summary>
	private void GetRectArea(ExRect _rect, Vector3 _pos, out float _x, out float _y, out float _w, out float _h)
	{
		// Sizes and margins are in map chips scaled by MAP_CHIP_SIZE_UNIT, and the area is centred
		// on _pos and then shifted by the margin. Example with unit U and zero corrections: sizeW
		// 2, marginX 1, pos.x 10 give left 10 and right 10 + 2U.
		float width = _rect.sizeW * CharacterManager.MAP_CHIP_SIZE_UNIT;
		float height = _rect.sizeH * CharacterManager.MAP_CHIP_SIZE_UNIT;

		_x = _pos.x - width * 0.5f + _rect.marginX * CharacterManager.MAP_CHIP_SIZE_UNIT + CharacterManager.COLL_CORRECT_X;
		_y = _pos.y - height * 0.5f + _rect.marginY * CharacterManager.MAP_CHIP_SIZE_UNIT + CharacterManager.COLL_CORRECT_Y;
		_w = _x + width + CharacterManager.COLL_CORRECT_W;
		_h = _y + height + CharacterManager.COLL_CORRECT_H;
	}

	#endregion
}
