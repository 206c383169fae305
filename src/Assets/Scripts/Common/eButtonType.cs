namespace UserUI
{
	/// <summary>
	/// ボタンの種類
	/// Yes / No は確認ウィンドウのボタン (UIManager.IsButtonEventYesNo で取得)
	/// </summary>
	public enum eButtonType
	{
		Normal,
		Yes,
		No,
	}
}
