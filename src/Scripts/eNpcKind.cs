/// <summary>
/// NPCの種類
/// </summary>
public enum eNpcKind
{
	Normal,		// 通常のキャラクター
	Treasure,	// 宝箱
	Panel,		// パネル
}
