/// <summary>
/// マップに表示するアイコンの読込データ
/// </summary>
[System.Serializable]
public struct sMapLoadIconData
{
	/// <summary>0:種類 1:表示フラグ 2:X 3:Y</summary>
	public int[] data;
}
