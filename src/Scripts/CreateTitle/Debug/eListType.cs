/// <summary>
/// ScrollController のリストの作り方
/// </summary>
public enum eListType
{
	/// <summary> データ一件にノード一つ </summary>
	Normal,
	/// <summary> 決まった数のノードを使い回し、LimitInfiniteNodeLength 件までスクロールで表示 </summary>
	LimitInfinite,
}
