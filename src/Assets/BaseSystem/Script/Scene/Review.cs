/// <summary>
/// ストアレビューの依頼。
/// ここにはストアのレビュー機能が無いので、依頼は何もしない置き換え。
/// </summary>
public static class Review
{
	/// <summary> レビューを依頼する </summary>
	/// <param name="_isStorePage">ストアのページを開くなら true</param>
	public static void RequestReview(bool _isStorePage)
	{
	}
}
