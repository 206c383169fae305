/// <summary>
/// オートセーブするファイル番号 (OriginalGameData.ProcAutoSave の _file)
/// </summary>
public static class eAutoSaveType
{
	/// <summary>広告視聴成功時 : 一般セーブ</summary>
	public const int UnityNetSuccess = 1;
}
