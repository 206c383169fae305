using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.RpgMapEditor;

/// <summary>
/// シーンをまたいでフィールドのデータを預かる (戦闘・メニューの間、フィールドのキャラ達をここの子にして残す)
/// </summary>
public class SceneChangeDataHold : SingletonMonoBehaviour<SceneChangeDataHold>
{
	// 預かっているオブジェクト (戻す時は名前で探す)
	private List<Transform> holdList = new List<Transform>();

	/// <summary> 預けた時のマップ番号 </summary>
	public int MapID { get; set; }
	/// <summary> 預けた時のマップデータ </summary>
	public AutoTileMapData MapPrevData { get; set; }
	/// <summary> 預けた時のタイルセット </summary>
	public AutoTileset TileSetPrevData { get; set; }
	/// <summary> 預けた時に鳴っていた BGM </summary>
	public string SaveFieldBgm { get; set; } = string.Empty;
	/// <summary> 戦闘から戻った後のフェードインをフィールド側でするか </summary>
	public bool IsBattleAfterFadeIn { get; set; }

	void Awake(){
		CheckInstance();
	}

	// ----------------------------------------

	/// <summary>
	/// _target (と子) を預かる。シーンが変わっても消えない
	/// </summary>
	public void DataHold(Transform _target)
	{
		// With false, the local position, rotation and scale are kept as they were rather than the
		// world ones.
		_target.SetParent(transform, false);
		holdList.Add(_target);
	}

	/// <summary>
	/// _target と同じ名前で預かっている物を返す (無ければ null)
	/// </summary>
	public Transform GetChild(Transform _target)
	{
		foreach (Transform _t in holdList)
		{
			// Matches by name only, so with duplicate names the one held first is returned.
			if (_t.name == _target.name) { return _t; }
		}
		return null;
	}

	/// <summary>
	/// _parent と同じ名前で預かっている物の子のうち、T を持つ物を _parent の子に戻す
	/// </summary>
	public void ChangeChildParent<T>(Transform _parent) where T : Component
	{
		Transform _hold = GetChild(_parent);
		// Children are collected first because reparenting while walking a Transform's children
		// changes that walk.
		List<Transform> _moveList = new List<Transform>();
		foreach (Transform _t in _hold)
		{
			if (_t.GetComponent<T>() != null) { _moveList.Add(_t); }
		}
		foreach (Transform _t in _moveList)
		{
			_t.SetParent(_parent, false);
		}
	}

	/// <summary>
	/// 預かっている物を全て捨てる
	/// </summary>
	public void AllDataClear()
	{
		foreach (Transform _t in holdList)
		{
			// Destroy takes effect at the end of the frame, but the list is emptied now.
			Destroy(_t.gameObject);
		}
		holdList.Clear();
	}
}
