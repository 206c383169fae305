/// <summary>
/// その他のテキストID (LocaleTextNames.GetLocaleText に渡す)
/// </summary>
public static class eText_Etc
{
	/// <summary>広告動画が見れませんでした</summary>
	public const int UnityNetNotLoad = LocaleTextNames.BILL_VIDEO_MES_NON_WATCH_ID;

	/// <summary>広告動画の見逃しにより報酬を取得できませんでした</summary>
	public const int UnityNetSkip = LocaleTextNames.BILL_VIDEO_MES_SKIP_ID;

	/// <summary>広告動画の取得失敗により報酬を取得できませんでした</summary>
	public const int UnityNetFail = LocaleTextNames.BILL_VIDEO_MES_FAILED_ID;

	/// <summary>★を1個獲得しました</summary>
	public const int UnityNetSuccess = LocaleTextNames.BILL_VIDEO_MES_SUCCESS_ID;
}
