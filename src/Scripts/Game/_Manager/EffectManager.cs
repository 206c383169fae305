// EffectManager.cs
using UnityEngine;
using System.Collections.Generic;
using System;
using Library_SpriteStudio;
using Library_SpriteStudio.Data;
using UserLibrary;


public partial class EffectManager : SingletonMonoBehaviour< EffectManager >
{
	//--------------------------------------------------
	//Private Variables 
	//--------------------------------------------------
	
	const string EFF_PREFAB_PATH = "Effects/";
	
	/// <summary>
	/// Start looks up children named View_0, View_1 and so on, but only for list entries whose
	/// ViewObject was left empty.
	/// </summary>
	const string VIEW_OBJECT_PATH = "View_";
	
	
	/// <summary>
	/// GetUserData compares these codes against a key's user data text; a key with no text is
	/// treated as USER_DATA_KIND_SE.
	/// </summary>
	const int USER_DATA_KIND_SE = 0;
	const int USER_DATA_KIND_DAMAGE = 1;
	const int USER_DATA_KIND_SHAKE = 2;
	const int USER_DATA_KIND_FLASH = 3;
	const int USER_DATA_KIND_EVENT_WAIT = 4;
	
	/// <summary>
	/// IsCheckSceneKind treats SCENE_KIND_ALL as a wildcard on both sides: a query with it matches
	/// every view, and a view stored with it matches every query.
	/// </summary>
	public const int SCENE_KIND_ALL = 0;
	public const int SCENE_KIND_FIELD = 1;
	public const int SCENE_KIND_BATTLE = 2;
	
	/// <summary>
	/// GetTrakingTarget assigns a target for this kind and for no other.
	/// </summary>
	public const int TRAKING_KIND_CAMERA = 0;
	
	[SerializeField]
	GameObject effectView;
	public GameObject EffectView
	{
		get { return effectView; }
		set { effectView = value; }
	}
	
	[SerializeField]
	public EffectData EffectDataSC;
	
	[Serializable]
	public class EffectViewClass
	{
		[SerializeField]
		GameObject viewObject;
		
		[SerializeField]
		bool isView;
		
		[SerializeField]
		bool isWaiting;
		
		[SerializeField]
		float delayTime;
		
		[SerializeField]
		public bool IsBattle = true;
		[SerializeField]
		public int SceneKind;
		
		public bool IsEventWait = true;
		public bool IsPause;
		public bool IsTraking;
		public Transform TrakingTarget;
		
		bool IsTrakingPause;
		int TrakingKind;
		float TrakingPrevPosX;
		float TrakingPrevPosY;
		float TrakingX;
		float TrakingY;
		
		/// <summary>
		/// SceneKind defaults to SCENE_KIND_ALL, so a freshly created slot matches any scene until
		/// CreateEffect stores the caller's kind.
		/// </summary>
		public EffectViewClass( GameObject _obj,
													bool _isView = false,
													bool _isWait = false,
													float _delay = 0f,
													bool _isBattle = true,
													int _sceneKind = 0 )
		{
			ViewObject = _obj;
			IsView = _isView;
			IsWaiting = _isWait;
			DelayTime = _delay;
			IsBattle = _isBattle;
			SceneKind = _sceneKind;
			IsEventWait = true;
			IsPause = false;
			IsTraking = false;
			TrakingTarget = null;
		}
		
		public GameObject ViewObject
		{
			get { return viewObject; }
			set { viewObject = value; }
		}
		
		public bool IsView
		{
			get { return isView; }
			set { isView = value; }
		}

		public bool IsWaiting
		{
			get { return isWaiting; }
			set { isWaiting = value; }
		}
		
		public float DelayTime
		{
			get { return delayTime; }
			set { delayTime = value; }
		}
		
		/// <summary>
		/// Example: a view stored with kind 2 (battle) matches queries 0 and 2 but not query 1; a
		/// view stored with kind 0 matches queries 0, 1 and 2.
		/// </summary>
		public bool IsCheckSceneKind( int _sceneKind )
		{
			if ( _sceneKind == SCENE_KIND_ALL )
			{
				return true;
			}
			else if ( SceneKind == SCENE_KIND_ALL )
			{
				return true;
			}
			else if ( SceneKind == _sceneKind )
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// For any kind other than TRAKING_KIND_CAMERA, TrakingTarget stays null. TrakingSet and
		/// TrakingProc then read its position, so callers must pass the camera kind.
		/// </summary>
		void GetTrakingTarget()
		{
			switch ( TrakingKind )
			{
			case TRAKING_KIND_CAMERA:
				TrakingTarget = null;
				TrakingTarget = Camera.main.transform;
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// The offset from target to view is recorded here. Example: camera at (10, 5) and view at
		/// (3, 2) give TrakingX = 7 and TrakingY = 3. A later camera move to (12, 5) puts the view
		/// at (5, 2).
		/// </summary>
		public void TrakingSet( int _kind )
		{
			IsTraking = true;
			IsTrakingPause = false;
			TrakingTarget = null;
			TrakingKind = _kind;
			GetTrakingTarget();
			TrakingPrevPosX = TrakingTarget.localPosition.x;
			TrakingPrevPosY = TrakingTarget.localPosition.y;
			TrakingX = TrakingPrevPosX - ViewObject.transform.localPosition.x;
			TrakingY = TrakingPrevPosY - ViewObject.transform.localPosition.y;
		}
		
		public void TrakingRelease()
		{
			IsTraking = false;
			TrakingTarget = null;
		}
		
		/// <summary>
		/// The view is moved only when the target's x or y changed since the last call. The offset
		/// from TrakingSet is kept and z is left untouched.
		/// </summary>
		public void TrakingProc()
		{
			if ( IsTrakingPause == true )
			{
				return;
			}
			if ( TrakingPrevPosX != TrakingTarget.localPosition.x ||
					TrakingPrevPosY != TrakingTarget.localPosition.y )
			{
				TrakingPrevPosX = TrakingTarget.localPosition.x;
				TrakingPrevPosY = TrakingTarget.localPosition.y;
				ViewObject.transform.localPosition =
						new Vector3( TrakingPrevPosX - TrakingX,
													TrakingPrevPosY - TrakingY,
													ViewObject.transform.localPosition.z );
			}
		}
		
		public void TrakingPauseOn()
		{
			IsTrakingPause = true;
		}
		
		/// <summary>
		/// Camera.main is re-read here, so a camera swapped during the pause is followed. The
		/// stored previous position and offset still apply, so the view jumps to the new camera
		/// position minus the offset on the next TrakingProc.
		/// </summary>
		public void TrakingPauseOff()
		{
			GetTrakingTarget();
			IsTrakingPause = false;
		}
	}

	/// <summary>
	/// These are pooled view slots. A slot is reused when IsView is false and removed only by
	/// DataClear. Removal shifts positions, which is why callers hold IndexList handles instead of
	/// positions in this list.
	/// </summary>
	[SerializeField]
	List< EffectViewClass > viewList = new List< EffectViewClass >();
	List< EffectViewClass > ViewList
	{
		get { return viewList; }
		set { viewList = value; }
	}
	
	/// <summary>
	/// Maps each handle returned by CreateEffect (the root's ListIndex) to a position in ViewList.
	/// A negative entry marks a free handle that can be handed out again.
	/// </summary>
	List< int > IndexList = new List< int >();
	
	/// <summary>
	/// Scratch list for DataClear. It holds the removed ViewList positions in descending order.
	/// </summary>
	List< int > RemoveIndexList = new List< int >();
	
	/// <summary>
	/// _index is a handle from CreateEffect, not a ViewList position. A freed handle holds a
	/// negative value and would index out of range.
	/// </summary>
	public EffectViewClass GetViewList( int _index )
	{
		return ViewList[ IndexList[ _index ] ];
	}
	
	[Header("----- View Layer -----")]
	
	[SerializeField]
	float BattlePositionZ;
	
	/// <summary>
	/// Indexed by data.data[5] of the effect entry, and only for field effects (not battle ones) in
	/// CreateEffect.
	/// </summary>
	[SerializeField]
	float[] ViewLayerList;


	[Header("----- Multi -----")]
	
	// マルチプレイ時に時間をずらす
	[SerializeField]
	float mutilPlayDelayTime = 0.12f;
	public float MutiPlayDelayTime
	{
		get { return mutilPlayDelayTime; }
		set { mutilPlayDelayTime = value; }
	}
	
	[Header("----- Combo -----")]
	
	// コンボで同じ位置に来るエフェクトを少しずらす用
	[SerializeField]
	float comboDelayTime = 0.23f;
	public float ComboDelayTime
	{
		get { return comboDelayTime; }
		set { comboDelayTime = value; }
	}
	
	[SerializeField]
	float comboRndPosMin = -1.0f;
	public float ComboRndPosMin
	{
		get { return comboRndPosMin; }
		set { comboRndPosMin = value; }
	}
	
	[SerializeField]
	float comboRndPosMax = 1.0f;
	public float ComboRndPosMax
	{
		get { return comboRndPosMax; }
		set { comboRndPosMax = value; }
	}
	
	
	[SerializeField]
	float FieldPositionZ = -0.5f;
	
	[Header("----- User Data -----")]
	
	[SerializeField]
	float EffectShakeTime = 0.5f;
	
	[SerializeField]
	float EffectFlashTime = 0.5f;
	

	/// <summary>
	/// IsListCreate stays false until Start runs. Until then, every method that checks it returns
	/// early, and CreateEffect returns -1.
	/// </summary>
	void Awake()
	{
		CheckInstance();
		
		IsListCreate = false;
	}
	
	void Start()
	{
		if ( IsListCreate == false )
		{
			int len = ViewList.Count;
			for ( int i = 0; i < len; i++ )
			{
				if ( ViewList[ i ].ViewObject == null )
				{
					// The child must exist directly under this object. Otherwise Find returns null
					// and reading gameObject throws.
					ViewList[ i ].ViewObject = transform.Find( VIEW_OBJECT_PATH + i ).gameObject;
				}
			}
			IsListCreate = true;
		}
		
		// Only views whose scene kind matches TrakingSceneKind are moved by LateUpdate; it starts
		// as field.
		TrakingSceneKind = SCENE_KIND_FIELD;
	}
	
	
	/// <summary>
	/// シーンをキーにデータをクリアする
	/// ※例えばシーンから戻る時に使用する.
	/// </summary>
	public void DataClear( int _sceneKind )
	{
		if ( IsListCreate == false )
		{
			return;
		}
		
		int i;
		int len = ViewList.Count;
		
		RemoveIndexList.Clear();
		
		// Walking backwards keeps the lower positions valid while RemoveAt shifts the tail. It
		// also leaves RemoveIndexList sorted descending, which the remapping below relies on.
		for ( i = len - 1; i >= 0; i-- )
		{
			if ( ViewList[ i ].IsCheckSceneKind( _sceneKind ) == true )
			{
				Destroy( ViewList[ i ].ViewObject );
				ViewList.RemoveAt( i );
				RemoveIndexList.Add( i );
			}
		}
		
		if ( ViewList.Count == 0 )
		{
			IndexList.Clear();
		}
		else if ( RemoveIndexList.Count > 0 )
		{
			len = RemoveIndexList.Count;
			
			int j;
			int len2 = IndexList.Count;
			// Each handle is lowered by the number of removed positions below it. Example: with 5
			// views and positions 3 and 1 removed, RemoveIndexList is [3, 1]. Handle value 4
			// passes both and becomes 2, value 2 passes only 1 and becomes 1, and value 0 is
			// unchanged.
			for ( i = 0; i < len2; i++ )
			{
				int plus = 0;
				// The inner loop runs from the end of RemoveIndexList, which is its smallest
				// position, so it stops at the first removed position above the handle's value.
				for ( j = len - 1; j >= 0; j-- )
				{
					if ( IndexList[ i ] < RemoveIndexList[ j ] )
					{
						break;
					}
					else if ( IndexList[ i ] == RemoveIndexList[ j ] )
					{
						// The plus subtracted afterwards can push this below -1, for example 3
						// becomes -2. Any negative value still counts as a free handle.
						IndexList[ i ] = -1;
						break;
					}
					plus++;
				}
				IndexList[ i ] -= plus;
			}
		}
	}
	
	/// リストから再生
	//  return int ( インデックス番号 List.ListIndex と同じ - ScriptSpriteStudioRoot参照 )
	public int CreateEffectDataList( int _id,
									Vector2 _pos,
									bool _isLoop,
									int _delayCount,
									int _comboCount,
									int _sceneKind,
									bool _isBattle = true,
									bool _isLost = true )
	{
		return CreateEffect( _id,
												 _pos,
												 _isLoop,
												 _delayCount,
												 _comboCount,
												 _sceneKind,
												 _isBattle,
												 _isLost );
	}
	
	// CreateEffectData 内で呼び出す
	// return int ( インデックス番号 List.ListIndex と同じ - ScriptSpriteStudioRoot参照 )
	public int CreateEffect( int _id,
							Vector2 _pos,
							bool _isLoop,
							int _delayCount,
							int _comboCount,
							int _sceneKind,
							bool _isBattle = true,
							bool _isLost = true )
	{
		if ( IsListCreate == false )
		{
			return -1;
		}
		// Every later use of data.data reads fixed positions: 1 animation, 2 speed, 3 and 4 scale,
		// 5 layer, 6 depth, 7 prefab key.
		sEffectData data = EffectDataSC.GetEffectData( _id );
		
		int ViewIndex = -1;
		int ListIndex = -1;
		
		int viewLen = ViewList.Count;
		
		int indexLen = IndexList.Count;
		// Looks for a handle that points at a valid slot whose effect has ended (IsView false), so
		// that both the handle and the slot are reused.
		for ( int i = 0; i < indexLen; i++ )
		{
			if ( IndexList[ i ] < 0 )
			{
				continue;
			}
			else if ( IndexList[ i ] >= viewLen )
			{
				continue;
			}
			else if ( ViewList[ IndexList[ i ] ].IsView == false )
			{
				ViewIndex = IndexList[ i ];
				ListIndex = i;
				break;
			}
		}
		// No reusable slot was found. A new view is instantiated from EffectView and appended, but
		// no handle is assigned yet.
		if ( ViewIndex == -1 )
		{
			GameObject createObj = Instantiate( EffectView );
			createObj.transform.SetParent( transform, false );
			
			ViewList.Add( new EffectViewClass( createObj, false, false, 0f ) );
			ViewIndex = ViewList.Count - 1;
		}
		ViewList[ ViewIndex ].IsView = true;
		
		
		GameObject eff = Instantiate( EffectDataSC.GetEffect( data.data[ 7 ] ) );
		eff.transform.SetParent( ViewList[ ViewIndex ].ViewObject.transform, false );
		
		Script_SpriteStudio_Root root = eff.GetComponent< Script_SpriteStudio_Root >();
		
		// ListIndex（IndexList への登録番号） が -1 の場合は空きがないので
		// 新規登録をする.
		if ( ListIndex < 0 )
		{
			// IndexList is first padded to the length of ViewList. Example: handles [0, 1] with a
			// third view just added become [0, 1, -1]. The loop below then picks handle 2, and
			// IndexList[2] is set to 2.
			viewLen = ViewList.Count;
			if ( indexLen < viewLen )
			{
				while ( IndexList.Count < viewLen )
				{
					IndexList.Add( -1 );
				}
				indexLen = IndexList.Count;
			}
			
			for ( int i = 0; i < indexLen; i++ )
			{
				if ( IndexList[ i ] < 0 )
				{
					ListIndex = i;
					break;
				}
			}
			
			if ( ListIndex == -1 )
			{
				ListIndex = indexLen;
				IndexList.Add( -1 );
			}
		}
		
		// リストの登録番号を保持しておく.
		root.ListIndex = ListIndex;
		
		// The handle now points at the slot. PlayEnd and GetUserData read this mapping back
		// through root.ListIndex.
		IndexList[ ListIndex ] = ViewIndex;
		
		// The effect is hidden and held at its start until PlayWaitingAnimetion clears IsWaiting
		// and plays it.
		root.FlagHideForce = true;
		root.FlagAnimationStopInitial = true;
		
		root.IndexAnimation = data.data[ 1 ];
		root.FlagPingpong = false;
		
		// The stored value is a percentage. For example, 150 gives a rate of 1.5, further
		// multiplied by the debug speed in battle when that debug switch is on.
		root.RateSpeedInitial = data.data[ 2 ] / 100f;
		
		if ( _isBattle == true )
		{
			if ( SingletonMonoBehaviour< DebugController >.Instance.IsDebugBattleSpeedEffect == true )
			{
				root.RateSpeedInitial *= SingletonMonoBehaviour< DebugController >.Instance.DebugBattleSpeed;
			}
		}
		
		// A play count of 0 is set for looping effects and 1 otherwise.
		root.TimesPlay = ( _isLoop == true ) ? ( 0 ) : ( 1 );
		
		// Example: a battle value of 500 gives 500 / 1000 = 0.5, and a field value of 5000 gives
		// 5000 / 10000 = 0.5. Only x and y of the view are scaled.
		float scale = ( _isBattle == true ) ?
					( data.data[ 3 ] / 1000f ) :
					( data.data[ 4 ] / 10000f );
		
		ViewList[ ViewIndex ].ViewObject.transform.localScale =
							new Vector3( scale,
													 scale,
													 ViewList[ ViewIndex ].ViewObject.transform.localScale.z );
		
		// With PlayEnd attached, the slot is freed when the animation ends. Without it, the slot
		// stays marked in use until RequestDestory attaches PlayEnd.
		if ( _isLost == true )
		{
			root.FunctionPlayEnd = PlayEnd;
		}
		else
		{
			root.FunctionPlayEnd = null;
		}
		
		root.FunctionUserData = GetUserData;
		
		// コンボ用
		if ( _comboCount > 0 )
		{
			// Combo hits get a random offset on each axis within ComboRndPosMin..ComboRndPosMax,
			// so repeated hits at one point do not overlap exactly.
			_pos.x += UnityEngine.Random.Range( ComboRndPosMin, ComboRndPosMax );
			_pos.y += UnityEngine.Random.Range( ComboRndPosMin, ComboRndPosMax );
		}
		
		// Example of depth for a field effect: FieldPositionZ -0.5, a layer value of 0.1 and
		// data[6] = 20 give z = -0.5 + 0.1 + 0.002 = -0.398.
		float z = ( _isBattle == true ) ? ( BattlePositionZ ) : ( FieldPositionZ );
		if ( _isBattle == false )
		{
			z += ViewLayerList[ data.data[ 5 ] ];
		}
		
		ViewList[ ViewIndex ].ViewObject.transform.localPosition =
							new Vector3( _pos.x,
													 _pos.y,
													 z + ( data.data[ 6 ] * 0.0001f ) );
		
		// Example with the default settings: delay count 2 and combo count 1 give 2 × 0.12 + 1 ×
		// 0.23 = 0.47 seconds before PlayWaitingAnimetion shows the effect.
		ViewList[ ViewIndex ].DelayTime = ( _delayCount * MutiPlayDelayTime );
		ViewList[ ViewIndex ].DelayTime += ( _comboCount * ComboDelayTime );
		
		ViewList[ ViewIndex ].IsBattle = _isBattle;
		ViewList[ ViewIndex ].SceneKind = _sceneKind;
		
		ViewList[ ViewIndex ].TrakingRelease();
		
		// The animation is started and stopped at once, so the root is prepared but stays stopped
		// and hidden while IsWaiting is true.
		root.AnimationPlay( -1, -1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty );
		
		root.AnimationStop();
		
		ViewList[ ViewIndex ].IsWaiting = true;
		ViewList[ ViewIndex ].IsEventWait = true;
		ViewList[ ViewIndex ].IsPause = false;
		
		// This equals ListIndex. Callers pass it to the *Index methods, which translate it through
		// IndexList.
		return root.ListIndex;
	}
	
	// 再生待ちを始める
	public void PlayWaitingAllAnimetion( int _sceneKind )
	{
		if ( IsListCreate == false )
		{
			return;
		}
		// Loops over ViewList positions directly. Slots whose effect already ended are skipped
		// inside because their IsWaiting is false.
		int len = ViewList.Count;
		for ( int i = 0; i < len; i++ )
		{
			PlayWaitingAnimetion( i, _sceneKind );
		}
	}
	
	// 再生待ちを始める
	public void PlayWaitingAnimetionIndex( int _index, int _sceneKind )
	{
		// Translates the caller's handle into a ViewList position before starting playback.
		PlayWaitingAnimetion( IndexList[ _index ], _sceneKind );
	}
	
	// 再生待ちを始める
	void PlayWaitingAnimetion( int _index, int _sceneKind )
	{
		if ( ViewList[ _index ].IsCheckSceneKind( _sceneKind ) == false )
		{
			return;
		}
		
		// Playback starts once per CreateEffect: IsWaiting is cleared before playing, so later
		// calls do nothing for this slot.
		if ( ViewList[ _index ].IsWaiting == true )
		{
			ViewList[ _index ].IsWaiting = false;
			
			// Finds the first root under the view. Reused slots receive each new effect as another
			// child of the same view.
			Script_SpriteStudio_Root m_eff = ViewList[ _index ].ViewObject.GetComponentInChildren< Script_SpriteStudio_Root >();
			
			if ( ViewList[ _index ].DelayTime > 0 )
			{
				// DelayTime and a lambda that un-hides and plays the effect are passed to
				// Util.DelayMethodTime, which is run as a coroutine on this manager.
				StartCoroutine( Util.DelayMethodTime( ViewList[ _index ].DelayTime, () =>
				{
					m_eff.FlagHideForce = false;
					m_eff.AnimationPlay( -1, -1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty );
				} ) );
			}
			else
			{
				m_eff.FlagHideForce = false;
				m_eff.AnimationPlay( -1, -1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty );
			}
		}
	}
	
	// 一時停止をする
	public void PauseOn( int _sceneKind )
	{
		if ( IsListCreate == false )
		{
			return;
		}
		int len = ViewList.Count;
		for ( int i = 0; i < len; i++ )
		{
			PauseOn( i, _sceneKind );
		}
	}

	// 一時停止をする
	public void PauseOnIndex( int _index, int _sceneKind )
	{
		PauseOn( IndexList[ _index ], _sceneKind );
	}

	// 一時停止をする
	void PauseOn( int _index, int _sceneKind )
	{
		if ( ViewList[ _index ].IsCheckSceneKind( _sceneKind ) == false )
		{
			return;
		}
		
		// Only effects that are shown, already released from waiting and not yet paused are
		// paused, so repeated PauseOn calls have no further effect.
		if ( ViewList[ _index ].IsWaiting == false &&
				ViewList[ _index ].IsPause == false &&
				ViewList[ _index ].IsView == true )
		{
			ViewList[ _index ].IsPause = true;
			
			Script_SpriteStudio_Root m_eff = ViewList[ _index ].ViewObject.GetComponentInChildren< Script_SpriteStudio_Root >();
			
			m_eff.FlagHideForce = true;
			m_eff.AnimationStop();
		}
	}

	// 一時停止を解除をする
	public void PauseOff( int _sceneKind )
	{
		if ( IsListCreate == false )
		{
			return;
		}
		int len = ViewList.Count;
		for ( int i = 0; i < len; i++ )
		{
			PauseOff( i, _sceneKind );
		}
	}
	
	// 一時停止を解除をする
	public void PauseOffIndex( int _index, int _sceneKind )
	{
		PauseOff( IndexList[ _index ], _sceneKind );
	}
	
	// 一時停止を解除をする
	void PauseOff( int _index, int _sceneKind )
	{
		if ( ViewList[ _index ].IsCheckSceneKind( _sceneKind ) == false )
		{
			return;
		}
		
		// This mirrors PauseOn: only a paused, shown effect that is no longer waiting is resumed,
		// by un-hiding it and playing it again.
		if ( ViewList[ _index ].IsWaiting == false &&
				ViewList[ _index ].IsPause == true &&
				ViewList[ _index ].IsView == true )
		{
			ViewList[ _index ].IsPause = false;
			
			Script_SpriteStudio_Root m_eff = ViewList[ _index ].ViewObject.GetComponentInChildren< Script_SpriteStudio_Root >();
			
			m_eff.FlagHideForce = false;
			m_eff.AnimationPlay( -1, -1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty );
		}
	}
	
	public void RequestDestoryIndex( int _index, int _sceneKind )
	{
		RequestDestory( IndexList[ _index ], _sceneKind );
	}
	
	void RequestDestory( int _index, int _sceneKind )
	{
		// Guards against a stale position past the end of the list. A negative value from a freed
		// handle is not caught here.
		if ( ViewList.Count - 1 < _index )
		{
			return;
		}
		
		if ( ViewList[ _index ].IsCheckSceneKind( _sceneKind ) == false )
		{
			return;
		}
		
		// A slot whose effect has already ended and is not waiting has nothing left to stop.
		if ( ViewList[ _index ].IsView == false &&
				ViewList[ _index ].IsWaiting == false )
		{
			return;
		}
		
		Script_SpriteStudio_Root m_eff = ViewList[ _index ].ViewObject.GetComponentInChildren< Script_SpriteStudio_Root >();
		
		ViewList[ _index ].IsWaiting = false;
		// A play end is requested and the effect is hidden. If it was still waiting, clearing
		// IsWaiting keeps PlayWaitingAnimetion from showing it.
		m_eff.StatusIsRequestPlayEnd = true;
		m_eff.FlagHideForce = true;
		
		// Effects created with _isLost false have no end callback. Attaching PlayEnd here makes
		// sure the slot is still freed.
		if ( m_eff.FunctionPlayEnd == null )
		{
			m_eff.FunctionPlayEnd = PlayEnd;
		}
	}
	
	bool PlayEnd( Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl )
	{
		// The root's ListIndex is mapped back to its slot. Clearing IsView lets CreateEffect reuse
		// both the slot and the handle.
		int ViewIndex = IndexList[ InstanceRoot.ListIndex ];
		ViewList[ ViewIndex ].IsView = false;
		ViewList[ ViewIndex ].IsEventWait = false;
		
		return false;
	}

	void GetUserData( Script_SpriteStudio_Root InstanceRoot,
		string PartsName,
		int PartsID,
		int AnimationNo,
		int FrameNoDecode,
		int FrameNoKeyData,
		AttributeUserData Data,
		bool FlagWayBack )
	{
		int ViewIndex = IndexList[ InstanceRoot.ListIndex ];
		
		bool IsBattle = ViewList[ ViewIndex ].IsBattle;
		
		// With no text, the default kind is a sound effect. Text must be a decimal integer string,
		// because Convert.ToInt32 throws on anything else.
		int kind = USER_DATA_KIND_SE;
		if ( Data.IsText == true )
		{
			kind = Convert.ToInt32( Data.Text );
		}
		
		int val = 0;
		if ( Data.IsNumber == true )
		{
			// The number is truncated toward zero by the int cast. It serves as the sound id, the
			// shake value, or the packed flash colour, depending on the kind.
			val = ( int )Data.Number;
		}
		
		switch ( kind )
		{
		case USER_DATA_KIND_SE:
			SingletonMonoBehaviour< AudioManager >.Instance.PlaySe( ( ( AUDIO.eSeName )val ).GetName() );
			break;
			
		case USER_DATA_KIND_DAMAGE:
			// Damage numbers and shakes are applied only for effects created with _isBattle true;
			// field effects skip them.
			if ( IsBattle == true )
			{
				SingletonMonoBehaviour< SceneManager >.
					Instance.GetScene< BattleScene >( UserScene.eSceneKind.Battle ).ViewDamageNumber();
			}
			break;
			
		case USER_DATA_KIND_SHAKE:
			if ( IsBattle == true )
			{
				UIManager uiMgr = SingletonMonoBehaviour< UIManager >.Instance;
				
				RectTransform m_bgRect =
					uiMgr.GetUIChild< RectTransform >( UserUI.eUIKind.Canvas_Battle_BackGround, "BackImage" );
				RectTransform m_enemyRect =
					uiMgr.GetUIChild< RectTransform >( UserUI.eUIKind.Canvas_Battle_EnemyParent, "EnemyImage" );
				RectTransform m_enemyShadow =
					uiMgr.GetUIChild< RectTransform >( UserUI.eUIKind.Canvas_Battle_EnemyParent, "EnemyShadow" );
				
				// The starting anchored positions of the background, enemy and shadow are passed
				// with one setter per rect. Util.MultiShakeProc receives val and EffectShakeTime
				// and is run as a coroutine.
				StartCoroutine( Util.MultiShakeProc( val, EffectShakeTime, new Vector2[] {
						m_bgRect.anchoredPosition,
						m_enemyRect.anchoredPosition,
						m_enemyShadow.anchoredPosition
					},
					new Action< float, float >[] {
						( _x, _y ) =>
						{
							m_bgRect.anchoredPosition = new Vector2( _x, _y );
						},
						( _x, _y ) =>
						{
							m_enemyRect.anchoredPosition = new Vector2( _x, _y );
						},
						( _x, _y ) =>
						{
							m_enemyShadow.anchoredPosition = new Vector2( _x, _y );
						}
					}
				));
			}
			break;
			
		case USER_DATA_KIND_FLASH:
			// val is read as 0xRRGGBB. For example, 0xFF8000 gives red 255 / 255 = 1, green 128 /
			// 255 ≈ 0.502 and blue 0, while alpha keeps the Color constructor's default of 1.
			SingletonMonoBehaviour< GEvent >.Instance.FlashSet(
					new Color( ( ( val >> 16 ) & 0xFF ) / 255f, ( ( val >> 8 ) & 0xFF ) / 255f, ( val & 0xFF ) / 255f ),
					default( Color ),
					EffectFlashTime );
			break;
			
		case USER_DATA_KIND_EVENT_WAIT:
			// This clears the wait flag before the animation ends. PlayEnd clears it as well at
			// the end.
			ViewList[ ViewIndex ].IsEventWait = false;
			break;
		}
	}
	
	// 追跡を設定する
	public void TrakingSet( int _sceneKind, int _trakingKind )
	{
		if ( IsListCreate == false )
		{
			return;
		}
		int len = ViewList.Count;
		for ( int i = 0; i < len; i++ )
		{
			TrakingSet( i, _sceneKind, _trakingKind );
		}
	}

	// 追跡を設定する
	public void TrakingSetIndex( int _index, int _sceneKind, int _trakingKind )
	{
		TrakingSet( IndexList[ _index ], _sceneKind, _trakingKind );
	}

	// 追跡を設定する
	void TrakingSet( int _index, int _sceneKind, int _trakingKind )
	{
		if ( ViewList[ _index ].IsCheckSceneKind( _sceneKind ) == false )
		{
			return;
		}
		
		ViewList[ _index ].TrakingSet( _trakingKind );
	}

	// 追跡を解除する
	public void TrakingRelease( int _sceneKind )
	{
		if ( IsListCreate == false )
		{
			return;
		}
		int len = ViewList.Count;
		for ( int i = 0; i < len; i++ )
		{
			TrakingRelease( i, _sceneKind );
		}
	}
	
	// 追跡を解除する
	public void TrakingReleaseIndex( int _index, int _sceneKind )
	{
		TrakingRelease( IndexList[ _index ], _sceneKind );
	}
		
	// 追跡を解除する
	void TrakingRelease( int _index, int _sceneKind )
	{
		if ( ViewList[ _index ].IsCheckSceneKind( _sceneKind ) == false )
		{
			return;
		}
		
		// 追跡解除
		ViewList[ _index ].TrakingRelease();
	}
	

	// 追跡を一時停止をする
	public void TrakingPauseOn( int _sceneKind )
	{
		if ( IsListCreate == false )
		{
			return;
		}
		int len = ViewList.Count;
		for ( int i = 0; i < len; i++ )
		{
			TrakingPauseOn( i, _sceneKind );
		}
	}

	// 追跡を一時停止をする
	public void TrakingPauseOnIndex( int _index, int _sceneKind )
	{
		TrakingPauseOn( IndexList[ _index ], _sceneKind );
	}

	// 追跡を一時停止をする
	void TrakingPauseOn( int _index, int _sceneKind )
	{
		if ( ViewList[ _index ].IsCheckSceneKind( _sceneKind ) == false )
		{
			return;
		}
		else if ( ViewList[ _index ].IsTraking == false )
		{
			return;
		}
		
		ViewList[ _index ].TrakingPauseOn();
	}

	// 追跡を一時停止を解除をする
	public void TrakingPauseOff( int _sceneKind )
	{
		if ( IsListCreate == false )
		{
			return;
		}
		int len = ViewList.Count;
		for ( int i = 0; i < len; i++ )
		{
			TrakingPauseOff( i, _sceneKind );
		}
	}
	
	// 追跡を一時停止を解除をする
	public void TrakingPauseOffIndex( int _index, int _sceneKind )
	{
		TrakingPauseOff( IndexList[ _index ], _sceneKind );
	}
	
	// 追跡を一時停止を解除をする
	void TrakingPauseOff( int _index, int _sceneKind )
	{
		if ( ViewList[ _index ].IsCheckSceneKind( _sceneKind ) == false )
		{
			return;
		}
		else if ( ViewList[ _index ].IsTraking == false )
		{
			return;
		}
		
		ViewList[ _index ].TrakingPauseOff();
	}
	
	void LateUpdate()
	{
		if ( IsListCreate == false )
		{
			return;
		}
		// Running in LateUpdate follows camera moves made in Update during the same frame. A view
		// is moved only if it is shown, not waiting, not paused, tracking, and matches
		// TrakingSceneKind.
		int len = ViewList.Count;
		for ( int i = 0; i < len; i++ )
		{
			if ( ViewList[ i ].IsWaiting == true )
			{
				continue;
			}
			if ( ViewList[ i ].IsView == false )
			{
				continue;
			}
			if ( ViewList[ i ].IsPause == true )
			{
				continue;
			}
			else if ( ViewList[ i ].IsTraking == false )
			{
				continue;
			}
			else if ( ViewList[ i ].IsCheckSceneKind( TrakingSceneKind ) == false )
			{
				continue;
			}
			
			ViewList[ i ].TrakingProc();
		}
	}
	
	/// <summary>
	/// Start sets this to SCENE_KIND_FIELD. It filters which tracking views LateUpdate moves, with
	/// SCENE_KIND_ALL matching them all.
	/// </summary>
	public int TrakingSceneKind
	{
		get;
		set;
	}
	
	public void SetPositionIndex( int _index, int _sceneKind, Vector3 _pos )
	{
		SetPosition( IndexList[ _index ], _sceneKind, _pos );
	}
	
	void SetPosition( int _index, int _sceneKind, Vector3 _pos )
	{
		if ( ViewList[ _index ].IsCheckSceneKind( _sceneKind ) == false )
		{
			return;
		}
		
		// Only x and y are replaced. The depth set by CreateEffect from the layer and order values
		// is kept.
		ViewList[ _index ].ViewObject.transform.localPosition =
							new Vector3( _pos.x,
													 _pos.y,
													 ViewList[ _index ].ViewObject.transform.localPosition.z );
	}


	/// <summary>
	/// Set false in Awake and true at the end of Start, after missing view objects have been found.
	/// </summary>
	bool IsListCreate
	{
		get;
		set;
	}

}
