/// <summary>
/// オートセーブのタイミング番号 (OriginalGameData.ProcAutoSave の _tim)
/// </summary>
public static class eSaveDataSlot
{
	/// <summary>★獲得時の上書きセーブ</summary>
	public const int OverWrite8 = 8;
}
