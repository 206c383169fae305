using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップのアイテムのリスト
/// 買う : ShopKind のビットに種類(itemData[,1])が入っている、値段のあるアイテム
/// 売る : 所持していて、売値のあるアイテム
/// ノードは ButtonAnimation (選択番号 = アイテムID) と子の Text "Name" "Price"
/// </summary>
public class ScrollShopList : ScrollController
{
	/// <summary> 陳列するアイテムの種類 (種類 n はビット n-1) </summary>
	public int ShopKind { get; set; }

	/// <summary> 売るリストか </summary>
	private bool isSell;

	/// <summary> リストに並べるアイテムID </summary>
	private List<int> itemIDList = new List<int>();

	// ---------------------------------------

	/// <param name="_id"> 0:買う 1:売る </param>
	protected override void SetNodeCreateLength(int _id)
	{
		OriginalGameData gameData = OriginalGameData.Instance;

		// Any _id other than 1 builds the buy list.
		isSell = (_id == 1);
		itemIDList.Clear();

		int total = gameData.GetItemArrayLength();
		for( int i = 0; i < total; i++ ) {
			if( isSell ) {
				if( gameData.GetItem(i) > 0 && gameData.itemData[i, OriginalGameData.CONST_ITEMS_SELL] > 0 ) {
					itemIDList.Add(i);
				}
			}
			else {
				// Kind n is tested against bit n-1. For example, ShopKind 5 (binary 101) stocks
				// kinds 1 and 3.
				if( (ShopKind & (1 << (gameData.itemData[i, 1] - 1))) != 0 && gameData.itemData[i, OriginalGameData.CONST_ITEMS_PRICE] > 0 ) {
					itemIDList.Add(i);
				}
			}
		}

		// SetNodeUnique looks up itemIDList by node index, so the node count must equal this
		// list's count.
		CreateLength = itemIDList.Count;
	}

	protected override void SetNodeUnique(int _index, GameObject _obj)
	{
		OriginalGameData gameData = OriginalGameData.Instance;
		int id = itemIDList[_index];

		// The sell list shows the sell price and the buy list shows the buy price, matching the
		// filter used above.
		int price = gameData.itemData[id, isSell ? OriginalGameData.CONST_ITEMS_SELL : OriginalGameData.CONST_ITEMS_PRICE];
		SetNodeButton(_obj, _index, id, gameData.itemStr[id, 0]);
		_obj.transform.Find("Price").GetComponent<Text>().text = price.ToString();
	}
}
