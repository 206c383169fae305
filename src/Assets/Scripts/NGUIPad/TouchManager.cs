/*
 * Collects touch or left-mouse input once per frame into ten per-finger slots indexed by fingerId.
 * Each slot keeps flags for began, held, ended and moved. Every public query calls UpdateTouch
 * first, and the Time.frameCount guard stops repeat calls in the same frame from clearing the
 * one-frame Began and Ended flags. This also lets callers that run before this component's Update
 * see this frame's input. Mouse input is read only when there are no touches, and it uses slot 0.
 */
using UnityEngine;

/// <summary>
/// タッチ(マウス)入力の管理
/// 番号は指の番号(fingerId)、マウスは 0
/// 座標はスクリーン座標(左下が原点)
/// </summary>
[DisallowMultipleComponent]
public class TouchManager : SingletonMonoBehaviour<TouchManager>
{
	/// <summary>
	/// タッチの状態
	/// </summary>
	public enum eTouchState
	{
		/// <summary> 触れた瞬間 </summary>
		Began,
		/// <summary> 触れている間(触れた瞬間も含む) </summary>
		Hold,
		/// <summary> 離した瞬間 </summary>
		Ended,
		/// <summary> 離した瞬間で、触れた位置からほとんど動いていない </summary>
		Clicked,
	}

	/// <summary>
	/// 一本の指の情報
	/// </summary>
	private class TouchData
	{
		/// <summary>
		/// IsBegan and IsEnded last one frame. IsHold lasts from press until release. IsFind means
		/// the finger was reported this frame.
		/// </summary>
		public bool IsHold;
		public bool IsBegan;
		public bool IsEnded;
		public bool IsMoved;
		public bool IsFind;
		public Vector2 Position;
		public Vector2 PositionInit;
	}

	// ---------------------------------------

	/// <summary> 扱う指の数 </summary>
	private const int TOUCH_LENGTH = 10;

	/// <summary> クリックとみなす移動量(画面幅に対する割合) </summary>
	private const float CLICK_DISTANCE_RATE = 0.05f;

	/// <summary> 指ごとの情報 </summary>
	private TouchData[] touchList;

	/// <summary> 最後に更新したフレーム </summary>
	private int updateFrame = -1;

	/// <summary> GetTouch で最後に見つかった指の番号 </summary>
	public int TouchTargetIndex { get; private set; }

	// ---------------------------------------

	void Awake()
	{
		CheckInstance();
		CreateTouchList();
		TouchTargetIndex = 0;
	}

	void Update()
	{
		UpdateTouch();
	}

	/// <summary>
	/// 指ごとの情報を作成
	/// </summary>
	private void CreateTouchList()
	{
		if( touchList != null ) { return; }

		touchList = new TouchData[TOUCH_LENGTH];
		for( int i = 0; i < TOUCH_LENGTH; i++ ) {
			touchList[i] = new TouchData();
		}
	}

	// ---------------------------------------

	/// <summary>
	/// このフレームの入力を取り込む(1フレームに1回)
	/// </summary>
	private void UpdateTouch()
	{
		// A second call in the same frame returns here, so that frame's flags are kept.
		if( updateFrame == Time.frameCount ) { return; }
		updateFrame = Time.frameCount;

		CreateTouchList();

		for( int i = 0; i < TOUCH_LENGTH; i++ ) {
			// Only the one-frame flags are reset. IsHold, IsMoved and the positions carry over to
			// the next frame.
			touchList[i].IsBegan = false;
			touchList[i].IsEnded = false;
			touchList[i].IsFind = false;
		}

		int count = Input.touchCount;
		if( count > 0 ) {
			for( int i = 0; i < count; i++ ) {
				Touch touch = Input.GetTouch(i);
				// A fingerId outside 0 to 9 has no slot and is ignored.
				if( touch.fingerId < 0 || touch.fingerId >= TOUCH_LENGTH ) { continue; }

				switch( touch.phase ) {
				case TouchPhase.Began:
					SetBegan( touch.fingerId, touch.position );
					break;
				case TouchPhase.Moved:
				case TouchPhase.Stationary:
					SetMove( touch.fingerId, touch.position );
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					SetEnded( touch.fingerId, touch.position );
					break;
				}
			}
		}
		else {
			Vector2 pos = Input.mousePosition;
			if( Input.GetMouseButtonDown(0) ) {
				SetBegan( 0, pos );
			}
			else if( Input.GetMouseButton(0) ) {
				SetMove( 0, pos );
			}
			// This is not an else-if, so a press and a release in the same frame both register.
			// SetEnded then sees IsHold set by SetBegan and can report a click.
			if( Input.GetMouseButtonUp(0) ) {
				SetEnded( 0, pos );
			}
		}

		// 離した知らせが来ないまま消えた指は離したことにする
		for( int i = 0; i < TOUCH_LENGTH; i++ ) {
			TouchData data = touchList[i];
			// A held slot that was not reported this frame is ended here, so a lost finger cannot
			// stay held.
			if( data.IsHold && data.IsFind == false ) {
				data.IsHold = false;
				data.IsEnded = true;
			}
		}
	}

	/// <summary> 触れた </summary>
	private void SetBegan( int _index, Vector2 _pos )
	{
		TouchData data = touchList[_index];
		data.IsFind = true;
		data.IsHold = true;
		data.IsBegan = true;
		data.IsMoved = false;
		data.Position = _pos;
		data.PositionInit = _pos;
	}

	/// <summary> 触れている </summary>
	private void SetMove( int _index, Vector2 _pos )
	{
		TouchData data = touchList[_index];
		// 触れた瞬間を取りこぼしていた時
		if( data.IsHold == false ) {
			SetBegan( _index, _pos );
			return;
		}
		data.IsFind = true;
		data.Position = _pos;
		// IsMoved stays true until the next SetBegan, even if the finger comes back. Example: on a
		// 1080-pixel-wide screen the limit is 54 pixels.
		if( Vector2.Distance( data.Position, data.PositionInit ) > Screen.width * CLICK_DISTANCE_RATE ) {
			data.IsMoved = true;
		}
	}

	/// <summary> 離した </summary>
	private void SetEnded( int _index, Vector2 _pos )
	{
		TouchData data = touchList[_index];
		data.IsFind = true;
		// An end with no hold recorded means the press and the release came between updates. The
		// start is moved to the release point, so this counts as a click.
		if( data.IsHold == false ) {
			// 触れた瞬間に離した
			data.PositionInit = _pos;
			data.IsMoved = false;
		}
		data.IsHold = false;
		data.IsEnded = true;
		data.Position = _pos;
		if( Vector2.Distance( data.Position, data.PositionInit ) > Screen.width * CLICK_DISTANCE_RATE ) {
			data.IsMoved = true;
		}
	}

	/// <summary> 指が状態に当てはまるか </summary>
	private bool IsCheckState( TouchData _data, eTouchState _state )
	{
		switch( _state ) {
		case eTouchState.Began:		return _data.IsBegan;
		case eTouchState.Hold:		return _data.IsHold;
		case eTouchState.Ended:		return _data.IsEnded;
		// A click is a release whose finger never went past the movement limit.
		case eTouchState.Clicked:	return _data.IsEnded && _data.IsMoved == false;
		}
		return false;
	}

	// ---------------------------------------

	/// <summary>
	/// どれかの指が状態に当てはまるか
	/// </summary>
	public bool GetTouch( eTouchState _state )
	{
		UpdateTouch();
		for( int i = 0; i < TOUCH_LENGTH; i++ ) {
			// The lowest-numbered matching finger wins. TouchTargetIndex changes only when a match
			// is found.
			if( IsCheckState( touchList[i], _state ) ) {
				TouchTargetIndex = i;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 領域内の指が状態に当てはまるか
	/// </summary>
	public bool GetTouch( eTouchState _state, Rect _rect )
	{
		return GetTouch( _state, _rect, -1 );
	}

	/// <summary>
	/// 領域内の指が状態に当てはまるか
	/// </summary>
	/// <param name="_index"> 指の番号 -1 でどの指でも </param>
	public bool GetTouch( eTouchState _state, Rect _rect, int _index )
	{
		UpdateTouch();
		for( int i = 0; i < TOUCH_LENGTH; i++ ) {
			// An _index of -1 checks every finger. Otherwise only that one slot is tested.
			if( _index >= 0 && _index != i ) { continue; }

			TouchData data = touchList[i];
			// Position is the last reported point, so for Ended it is the release point.
			if( IsCheckState( data, _state ) && _rect.Contains( data.Position ) ) {
				TouchTargetIndex = i;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 触れ始めた位置
	/// </summary>
	public Vector2 GetPositonInit( int _index )
	{
		UpdateTouch();
		return touchList[_index].PositionInit;
	}

	/// <summary>
	/// 触れ始めた位置から今の位置までの距離
	/// </summary>
	public float GetDistanceInit( int _index )
	{
		UpdateTouch();
		TouchData data = touchList[_index];
		return Vector2.Distance( data.Position, data.PositionInit );
	}

	/// <summary>
	/// 触れ始めた位置から見た今の位置の角度(ラジアン 上が 0、右回りが +)
	/// </summary>
	public float GetAngleStart( int _index )
	{
		UpdateTouch();
		TouchData data = touchList[_index];
		Vector2 v = data.Position - data.PositionInit;
		// Atan2 takes (x, y) instead of (y, x), so straight up is 0. Example: v = (1, 0) gives
		// π/2.
		return Mathf.Atan2( v.x, v.y );
	}

	/// <summary>
	/// 触れ始めた位置を置き換える(パッドを画面内に収めた時など)
	/// </summary>
	public void SetPositionInitException( int _index, Vector2 _pos )
	{
		UpdateTouch();
		// The new start point changes later results of GetDistanceInit and GetAngleStart, and it
		// changes the click test.
		touchList[_index].PositionInit = _pos;
	}
}
