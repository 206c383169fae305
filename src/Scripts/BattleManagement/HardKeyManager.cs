using System.Collections.Generic;
using UnityEngine;
using UserUI;

/// <summary>
/// ハードキー(ゲームパッドのボタン・スティック)入力の管理
/// ・ボタン / 軸は eHardKeyKindExtension.GetName の Input Manager 名で読む
/// ・ButtonAnimation を eHardKeyButtonKind のグループに登録し、キーで選択カーソルを動かす
/// ・ハードキーを操作するとハードキー認証(IsCheckEnable)、タッチすると解除
/// </summary>
[DisallowMultipleComponent]
public class HardKeyManager : SingletonMonoBehaviour<HardKeyManager>
{
	/// <summary>
	/// グループの状態の保存用
	/// </summary>
	private class GroupSaveData
	{
		public int Group;
		public int Index;
		public int ImageGroup;
		public int ImageNumber;
		public bool IsImageSelect;
		public bool IsEnter;
	}

	// ---------------------------------------

	/// <summary> 軸を倒したとみなす値 </summary>
	private const float AXIS_ENABLE_VALUE = 0.5f;

	/// <summary> グループのボタンの登録を待つ最大フレーム </summary>
	private const int GROUP_WAIT_FRAME = 10;

	/// <summary>
	/// ハードキーの処理を行うか (ハードキーのデバイスがない時は false)
	/// </summary>
	[SerializeField]
	private bool isProc = true;

	/// <summary>
	/// キー入力を受け付けない時間(秒)
	/// </summary>
	[SerializeField]
	private float inputKeyDelay = 0.2f;

	/// <summary>
	/// 軸入力を受け付けない時間(秒)
	/// </summary>
	[SerializeField]
	private float inputAxisDelay = 0.2f;

	/// <summary>
	/// ハードキーの処理を行うか
	/// </summary>
	public bool IsProc
	{
		get { return isProc; }
		set { isProc = value; }
	}

	// ---------------------------------------

	/// <summary> ハードキーで操作している(ハードキー認証) </summary>
	private bool isKeyMode;

	/// <summary> 入力を更新したフレーム </summary>
	private int updateFrame = -1;

	/// <summary> キー入力を受け付ける時間 </summary>
	private float inputKeyDelayTime;

	/// <summary> 軸入力を受け付ける時間 </summary>
	private float inputAxisDelayTime;

	/// <summary> CreateAxisVector で作った移動量 </summary>
	private Vector2 axisVector;

	// ---------------------------------------

	/// <summary> グループごとのボタン (HardKeyGroupIndex 順) </summary>
	private Dictionary<int, List<ButtonAnimation>> groupList = new Dictionary<int, List<ButtonAnimation>>();

	/// <summary> 選択できるボタンの作業用 </summary>
	private List<ButtonAnimation> selectList = new List<ButtonAnimation>();

	/// <summary> 今のグループ </summary>
	private int nowGroup = -1;

	/// <summary> 今のグループで選択している位置 </summary>
	private int nowIndex = -1;

	/// <summary> イメージ(選択枠の一つ上の段)のグループ </summary>
	private int imageGroup = -1;

	/// <summary> イメージの選択位置 </summary>
	private int imageNumber = -1;

	/// <summary> イメージを決定して中に入っているか </summary>
	private bool isImageSelect;

	/// <summary> 選択中のボタンを拡大表示するか </summary>
	private bool isEnter;

	/// <summary> 拡大表示を一瞬で行うか </summary>
	private bool isEnterFast;

	/// <summary> 拡大表示しているボタン </summary>
	private ButtonAnimation enterButton;

	/// <summary> グループのボタンの登録を待つ残りフレーム </summary>
	private int groupWaitFrame;

	/// <summary> 選択位置がボタン数を超えた時、最後のボタンに合わせるグループ </summary>
	private HashSet<int> missLimitGroup = new HashSet<int>();

	/// <summary> グループの状態の保存 </summary>
	private Dictionary<int, GroupSaveData> groupSave = new Dictionary<int, GroupSaveData>();

	// ---------------------------------------

	void Awake()
	{
		CheckInstance();
	}

	void Update()
	{
		UpdateInput();

		if( groupWaitFrame > 0 ) {
			groupWaitFrame--;
		}

		// リストのグループは上下で選択を動かす
		if( IsCheckEnable() && IsListGroup(nowGroup) ) {
			if( GetInputAxis(eHardKeyKind.L_AxisU) ) {
				MoveGroup(-1, 0);
			}
			else if( GetInputAxis(eHardKeyKind.L_AxisD) ) {
				MoveGroup(1, 0);
			}
		}

		// 後から登録・表示されたボタンにも拡大表示を反映
		UpdateEnter();
	}

	// ---------------------------------------
	// 入力

	/// <summary>
	/// このフレームの入力でハードキー認証を切り替える (1フレームに1回)
	/// </summary>
	private void UpdateInput()
	{
		if( updateFrame == Time.frameCount ) { return; }
		updateFrame = Time.frameCount;

		// タッチしたら解除、ハードキーを操作したら認証
		if( Input.touchCount > 0 || Input.GetMouseButtonDown(0) ) {
			isKeyMode = false;
		}
		else if( IsAnyKeyInput() ) {
			isKeyMode = true;
		}

		// 軸を戻したら次はすぐに反応させる
		if( IsAnyAxisInput() == false ) {
			inputAxisDelayTime = 0f;
		}
	}

	/// <summary> どれかのハードキーが押されたか (B は端末の戻るキーでもあり、タッチ操作のまま読まれるので数えない) </summary>
	private bool IsAnyKeyInput()
	{
		for( eHardKeyKind e = eHardKeyKind.A; e <= eHardKeyKind.L_AxisL; e++ ) {
			if( e == eHardKeyKind.B ) { continue; }
			if( e.IsAxis() ) {
				if( GetAxisValue(e) >= AXIS_ENABLE_VALUE ) { return true; }
			}
			else {
				if( Input.GetButtonDown(e.GetName()) ) { return true; }
			}
		}
		return false;
	}

	/// <summary> どれかの軸が倒されているか </summary>
	private bool IsAnyAxisInput()
	{
		for( eHardKeyKind e = eHardKeyKind.Up; e <= eHardKeyKind.L_AxisL; e++ ) {
			if( GetAxisValue(e) >= AXIS_ENABLE_VALUE ) { return true; }
		}
		return false;
	}

	/// <summary> 軸をその向きに倒している量 </summary>
	private float GetAxisValue(eHardKeyKind _key)
	{
		return Input.GetAxisRaw(_key.GetName()) * _key.GetAxisSign();
	}

	/// <summary> スティックの向きに対応する十字キー </summary>
	private eHardKeyKind GetCrossKey(eHardKeyKind _key)
	{
		switch( _key ) {
		case eHardKeyKind.L_AxisU: return eHardKeyKind.Up;
		case eHardKeyKind.L_AxisD: return eHardKeyKind.Down;
		case eHardKeyKind.L_AxisR: return eHardKeyKind.Right;
		case eHardKeyKind.L_AxisL: return eHardKeyKind.Left;
		}
		return _key;
	}

	/// <summary>
	/// ハードキー認証しているか
	/// </summary>
	public bool IsCheckEnable()
	{
		UpdateInput();
		return IsProc && isKeyMode;
	}

	/// <summary>
	/// ハードキーのデバイス(ゲームパッド)がつながっているか
	/// </summary>
	public bool IsCheckHardKeyDevice()
	{
		foreach( string name in Input.GetJoystickNames() ) {
			if( string.IsNullOrEmpty(name) == false ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// キーの入力
	/// </summary>
	/// <param name="_key"> キー </param>
	/// <param name="_input"> 入力の取り方 </param>
	/// <param name="_isDelay"> SetInputKeyDelay の待ち時間中は反応しない </param>
	/// <param name="_group"> このグループの時だけ反応 (-1 でいつでも) </param>
	public bool GetInputKey(eHardKeyKind _key, eHardKeyInput _input, bool _isDelay = true, int _group = -1)
	{
		UpdateInput();

		if( _group >= 0 && _group != nowGroup ) { return false; }
		if( _isDelay && Time.realtimeSinceStartup < inputKeyDelayTime ) { return false; }

		switch( _input ) {
		case eHardKeyInput.Down: return Input.GetButtonDown(_key.GetName());
		}
		return false;
	}

	/// <summary>
	/// 軸の入力 (スティックと十字キー、SetInputAxisDelay の待ち時間中は反応しない)
	/// </summary>
	public bool GetInputAxis(eHardKeyKind _key)
	{
		UpdateInput();

		if( Time.realtimeSinceStartup < inputAxisDelayTime ) { return false; }

		float value = Mathf.Max(GetAxisValue(_key), GetAxisValue(GetCrossKey(_key)));
		return value >= AXIS_ENABLE_VALUE;
	}

	/// <summary>
	/// キー入力をしばらく受け付けない
	/// </summary>
	public void SetInputKeyDelay()
	{
		inputKeyDelayTime = Time.realtimeSinceStartup + inputKeyDelay;
	}

	/// <summary>
	/// 軸入力をしばらく受け付けない (軸を戻すと解除)
	/// </summary>
	public void SetInputAxisDelay()
	{
		inputAxisDelayTime = Time.realtimeSinceStartup + inputAxisDelay;
	}

	/// <summary>
	/// 移動量を作成 (スティック、倒していなければ十字キー)
	/// </summary>
	public void CreateAxisVector()
	{
		UpdateInput();

		Vector2 v = new Vector2(GetAxisValue(eHardKeyKind.L_AxisR), GetAxisValue(eHardKeyKind.L_AxisU));
		if( v.magnitude < AXIS_ENABLE_VALUE ) {
			v = new Vector2(GetAxisValue(eHardKeyKind.Right), GetAxisValue(eHardKeyKind.Up));
		}
		if( v.magnitude < AXIS_ENABLE_VALUE ) {
			v = Vector2.zero;
		}
		axisVector = v;
	}

	/// <summary>
	/// CreateAxisVector で作成した移動量
	/// </summary>
	public Vector2 GetAxisVector()
	{
		return axisVector;
	}

	// ---------------------------------------
	// ボタンのグループ

	/// <summary>
	/// ボタンをグループに登録 (ButtonAnimation.Start から)
	/// </summary>
	public void EntryButton(ButtonAnimation _button)
	{
		int group = (int)_button.HardKeyGroup;

		List<ButtonAnimation> list;
		if( groupList.TryGetValue(group, out list) == false ) {
			list = new List<ButtonAnimation>();
			groupList.Add(group, list);
		}
		list.RemoveAll(b => b == null);
		if( list.Contains(_button) ) { return; }

		// HardKeyGroupIndex 順に並べる
		int index = list.Count;
		for( int i = 0; i < list.Count; i++ ) {
			if( list[i].HardKeyGroupIndex > _button.HardKeyGroupIndex ) {
				index = i;
				break;
			}
		}
		list.Insert(index, _button);

		UpdateEnter();
	}

	/// <summary>
	/// グループから破棄されたボタンを除外 (ButtonAnimation.OnDestroy から)
	/// </summary>
	public void RemoveButtonGroup(int _group)
	{
		List<ButtonAnimation> list;
		if( groupList.TryGetValue(_group, out list) ) {
			list.RemoveAll(b => b == null);
		}
	}

	/// <summary> 上下で自動的に選択を動かすリストのグループか </summary>
	private bool IsListGroup(int _group)
	{
		switch( (eHardKeyButtonKind)_group ) {
		case eHardKeyButtonKind.Common_Item_List:
		case eHardKeyButtonKind.Common_Skill_List:
		case eHardKeyButtonKind.Shop_List:
			return true;
		}
		return false;
	}

	/// <summary>
	/// グループの選択できるボタン (表示中で押せるもの、並び順)
	/// </summary>
	private List<ButtonAnimation> GetGroupButtonList(int _group)
	{
		selectList.Clear();

		List<ButtonAnimation> list;
		if( groupList.TryGetValue(_group, out list) == false ) {
			return selectList;
		}
		list.RemoveAll(b => b == null);

		foreach( ButtonAnimation button in list ) {
			if( button.gameObject.activeInHierarchy && button.SelfButton.IsInteractable() ) {
				selectList.Add(button);
			}
		}
		return selectList;
	}

	/// <summary>
	/// 選択中のボタン (無ければ null)
	/// </summary>
	private ButtonAnimation GetSelectButton()
	{
		if( nowGroup < 0 || nowIndex < 0 ) { return null; }

		List<ButtonAnimation> list = GetGroupButtonList(nowGroup);
		if( list.Count == 0 ) { return null; }

		if( nowIndex >= list.Count ) {
			if( missLimitGroup.Contains(nowGroup) == false ) { return null; }
			nowIndex = list.Count - 1;
		}
		return list[nowIndex];
	}

	/// <summary>
	/// 選択中のボタンを拡大表示、前のボタンを戻す
	/// </summary>
	private void UpdateEnter()
	{
		ButtonAnimation target = null;
		if( IsProc && isEnter ) {
			target = GetSelectButton();
		}
		if( enterButton == target ) { return; }

		if( enterButton != null ) {
			enterButton.OnButtonExit(false);
		}
		enterButton = target;
		if( target != null ) {
			target.OnButtonEnter(isEnterFast);
		}
	}

	/// <summary>
	/// 操作するグループを設定
	/// </summary>
	/// <param name="_kind"> グループ </param>
	/// <param name="_index"> 初めに選択する位置 </param>
	/// <param name="_isFast"> 拡大表示を一瞬で行う </param>
	/// <param name="_isEnter"> 選択中のボタンを拡大表示する </param>
	/// <param name="_isWait"> ボタンが登録されるまで IsGroupSetWaiting で待たせる </param>
	public void SetGroup(eHardKeyButtonKind _kind, int _index, bool _isFast, bool _isEnter, bool _isWait = false)
	{
		nowGroup = (int)_kind;
		nowIndex = _index;
		if( isImageSelect == false ) {
			imageGroup = nowGroup;
			imageNumber = nowIndex;
		}
		isEnterFast = _isFast;
		isEnter = _isEnter;
		groupWaitFrame = _isWait ? GROUP_WAIT_FRAME : 0;

		UpdateEnter();
	}

	/// <summary>
	/// グループのボタンが登録されるのを待っているか
	/// </summary>
	public bool IsGroupSetWaiting()
	{
		if( groupWaitFrame <= 0 ) { return false; }

		if( GetGroupButtonList(nowGroup).Count > 0 ) {
			groupWaitFrame = 0;
			return false;
		}
		return true;
	}

	/// <summary>
	/// 選択を動かす
	/// </summary>
	/// <param name="_add"> 動かす数 </param>
	/// <param name="_kind"> 0:今のグループのボタン 1:イメージ </param>
	/// <param name="_isLoop"> 端から反対の端へ回る </param>
	/// <param name="_isEnter"> 選択中のボタンを拡大表示する </param>
	/// <param name="_group"> このグループの時だけ動かす (-1 でいつでも) </param>
	public void MoveGroup(int _add, int _kind, bool _isLoop = false, bool _isEnter = true, int _group = -1)
	{
		if( _group >= 0 && _group != nowGroup ) { return; }

		int group = (_kind == 1) ? imageGroup : nowGroup;
		int index = (_kind == 1) ? imageNumber : nowIndex;

		int length = GetGroupButtonList(group).Count;
		if( length == 0 ) { return; }

		// 選択が無い時は先頭から
		if( index < 0 ) {
			index = 0;
		}
		else {
			index += _add;
		}

		if( _isLoop ) {
			index = ((index % length) + length) % length;
		}
		else {
			index = Mathf.Clamp(index, 0, length - 1);
		}

		if( _kind == 1 ) {
			imageNumber = index;
			nowGroup = imageGroup;
			nowIndex = index;
		}
		else {
			nowIndex = index;
			if( isImageSelect == false ) {
				imageGroup = nowGroup;
				imageNumber = nowIndex;
			}
		}
		isEnter = _isEnter;

		SetInputAxisDelay();
		UpdateEnter();
	}

	/// <summary>
	/// 今のグループか
	/// </summary>
	public bool IsCheckNowKey(int _group)
	{
		return nowGroup == _group;
	}

	/// <summary>
	/// 選択中のボタンの選択番号 (無ければ -1)
	/// </summary>
	public int GetGroupButtonSelNumber()
	{
		ButtonAnimation button = GetSelectButton();
		if( button == null ) { return -1; }
		return button.SelectNumber;
	}

	/// <summary>
	/// 選択中のボタンの固有の種類 (無ければ None)
	/// </summary>
	public eButtonUniquType GetGroupButtonType()
	{
		ButtonAnimation button = GetSelectButton();
		if( button == null ) { return eButtonUniquType.None; }
		return button.UniqueType;
	}

	/// <summary>
	/// 選択中のボタンが はい・いいえ か
	/// </summary>
	/// <param name="_isYes"> はいなら true </param>
	public bool GetGroupButtonYesNo(ref bool _isYes)
	{
		ButtonAnimation button = GetSelectButton();
		if( button == null ) { return false; }

		switch( button.ActionType ) {
		case eButtonType.Yes:
			_isYes = true;
			return true;
		case eButtonType.No:
			_isYes = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// イメージの選択位置
	/// </summary>
	public int GetGroupImageNumber()
	{
		return imageNumber;
	}

	/// <summary>
	/// イメージを決定して中に入っているか
	/// </summary>
	public bool GetGroupImageSelect()
	{
		return isImageSelect;
	}

	/// <summary>
	/// イメージの決定・解除 (解除するとイメージのグループに戻る)
	/// </summary>
	public void SetGroupImageSelect(bool _isSelect)
	{
		isImageSelect = _isSelect;
		if( _isSelect == false ) {
			nowGroup = imageGroup;
			nowIndex = imageNumber;
		}
		UpdateEnter();
	}

	/// <summary>
	/// 今のグループで選択位置がボタン数を超えた時、最後のボタンに合わせる
	/// </summary>
	public void SetMissNextLimit()
	{
		missLimitGroup.Add(nowGroup);
	}

	/// <summary>
	/// グループの状態を保存
	/// </summary>
	public void SetGroupSave(int _slot)
	{
		GroupSaveData data = new GroupSaveData();
		data.Group = nowGroup;
		data.Index = nowIndex;
		data.ImageGroup = imageGroup;
		data.ImageNumber = imageNumber;
		data.IsImageSelect = isImageSelect;
		data.IsEnter = isEnter;
		groupSave[_slot] = data;
	}

	/// <summary>
	/// 保存したグループの状態に戻す
	/// </summary>
	public void ResotreGroupSave(int _slot)
	{
		GroupSaveData data;
		if( groupSave.TryGetValue(_slot, out data) == false ) { return; }

		nowGroup = data.Group;
		nowIndex = data.Index;
		imageGroup = data.ImageGroup;
		imageNumber = data.ImageNumber;
		isImageSelect = data.IsImageSelect;
		isEnter = data.IsEnter;
		groupWaitFrame = 0;

		UpdateEnter();
	}

	/// <summary>
	/// 選択中のボタンの拡大表示を戻す (次に選択を動かすまで表示しない)
	/// </summary>
	public void InitGroupButton()
	{
		isEnter = false;
		UpdateEnter();
	}

	/// <summary>
	/// グループの状態を全て初期化 (シーンチェンジ時)
	/// </summary>
	public void InitGroup()
	{
		nowGroup = -1;
		nowIndex = -1;
		imageGroup = -1;
		imageNumber = -1;
		isImageSelect = false;
		isEnter = false;
		groupWaitFrame = 0;
		missLimitGroup.Clear();
		groupSave.Clear();

		UpdateEnter();
	}
}
