using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// パーティーキャラの習得スキルのリスト (OriginalGameData.btSK_PL)
/// ノードは ButtonAnimation (選択番号 = スキルID) と子の Text "Name"、Image "Ready"
/// </summary>
public class ScrollSkillList : ScrollController
{
	/// <summary> 戦闘中のリストか (使えるスキルに Ready を表示) </summary>
	public bool IsBattle { get; set; }

	/// <summary> 沈黙中か (スキルを使えない) </summary>
	public bool IsSilence { get; set; }

	/// <summary> リストのキャラ (パーティー内の番号) </summary>
	private int partyIndex;

	/// <summary> リストに並べるスキルの btSK_PL の添字 </summary>
	private List<int> skillIndexList = new List<int>();

	// ---------------------------------------

	/// <param name="_id"> パーティー内の番号 </param>
	protected override void SetNodeCreateLength(int _id)
	{
		OriginalGameData gameData = OriginalGameData.Instance;

		// Stored for SetNodeUnique, which receives only the node index and not the party member.
		partyIndex = _id;
		skillIndexList.Clear();
		for( int i = 0; i < OriginalGameData.BT_COUNT_NOW_AC; i++ ) {
			// A negative skill ID in field 0 marks an empty slot. List positions skip such slots,
			// so skillIndexList maps each node back to its btSK_PL slot.
			if( gameData.btSK_PL[partyIndex, i, 0] >= 0 ) {
				skillIndexList.Add(i);
			}
		}

		CreateLength = skillIndexList.Count;
	}

	protected override void SetNodeUnique(int _index, GameObject _obj)
	{
		OriginalGameData gameData = OriginalGameData.Instance;
		int skill = skillIndexList[_index];
		int id = gameData.btSK_PL[partyIndex, skill, 0];

		SetNodeButton(_obj, _index, id, gameData.skillStr[id, 0]);

		// 戦闘中、今使えるスキル
		bool isReady = IsBattle && IsSilence == false
			&& gameData.btSK_PL[partyIndex, skill, (int)OriginalGameData.eBATTLE_SkillType.Range] == 1;
		// Set on every node build, so a reused node never keeps an earlier Ready mark. Silence,
		// being outside battle, or a Range value other than 1 hides it.
		_obj.transform.Find("Ready").gameObject.SetActive(isReady);
	}
}
