using UnityEngine;

public partial class CharacterManager : MonoBehaviour
{
	/// <summary>
	/// GetCharCtrlClass で指定するキャラクターの種類
	/// </summary>
	public enum eCharacterType
	{
		/// <summary>
		/// Field is for NPCs placed on the map, as opposed to party members.
		/// </summary>
		Main,	// 主人公
		Sub,	// パーティ
		Field,	// フィールドのキャラクター(NPC)
	}
}
