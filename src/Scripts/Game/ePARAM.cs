/// <summary>
/// キャラクターのパラメータ (OriginalGameData.dataChara の添字)
/// </summary>
public static class ePARAM
{
	/// <summary>レベル</summary>
	public const int LV = (int)OriginalGameData.eCharaData.LEVEL;
}
