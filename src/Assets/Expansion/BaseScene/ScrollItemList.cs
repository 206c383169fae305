using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// パーティーの所持アイテムのリスト
/// ノードは ButtonAnimation (選択番号 = アイテムID) と子の Text "Name" "Count"
/// </summary>
public class ScrollItemList : ScrollController
{
	/// <summary> 戦闘中のリストか (戦闘で使えるアイテムだけにする) </summary>
	public bool IsBattle { get; set; }

	/// <summary> リストに並べるアイテムID </summary>
	private List<int> itemIDList = new List<int>();

	// ---------------------------------------

	/// <summary>
	/// リストに並べるアイテムか
	/// 所持していて、戦闘中は使った時のスキルがあるもの
	/// </summary>
	/// <param name="_id"> アイテムID </param>
	public bool IsCheckItemKind(int _id)
	{
		OriginalGameData gameData = OriginalGameData.Instance;

		if( gameData.GetItem(_id) <= 0 ) {
			return false;
		}
		// In battle, an item whose column 7 in itemData is negative is left out. Outside battle,
		// every held item is listed.
		if( IsBattle && gameData.itemData[_id, 7] < 0 ) {
			return false;
		}
		return true;
	}

	protected override void SetNodeCreateLength(int _id)
	{
		// Cleared before each rebuild so IDs are not listed twice.
		itemIDList.Clear();

		int total = OriginalGameData.Instance.GetItemArrayLength();
		for( int i = 0; i < total; i++ ) {
			if( IsCheckItemKind(i) ) {
				itemIDList.Add(i);
			}
		}

		CreateLength = itemIDList.Count;
	}

	protected override void SetNodeUnique(int _index, GameObject _obj)
	{
		OriginalGameData gameData = OriginalGameData.Instance;
		// Node positions index itemIDList, so _index is a list slot and id is the item ID stored
		// there.
		int id = itemIDList[_index];

		SetNodeButton(_obj, _index, id, gameData.itemStr[id, 0]);
		_obj.transform.Find("Count").GetComponent<Text>().text = gameData.GetItem(id).ToString();
	}
}
