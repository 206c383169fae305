using System.Collections.Generic;

/// <summary>
/// 端末のローカル通知。
/// ここには通知サービスが無いので、設定された許可と予約を覚えておくだけの置き換え (通知は出ない)。
/// </summary>
public static class LocalNotification
{
	/// <summary> 予約した通知一つ分 </summary>
	private struct Entry
	{
		public string Title;
		public string Text;
		public long Second;		// 何秒後に出すか
	}

	private static readonly List<Entry> entryList = new List<Entry>();

	private static bool isPermission;		// 通知の許可を取ったか

	// ----------------------------------------

	/// <summary> 通知の許可を取る </summary>
	public static void NotificationOK()
	{
		isPermission = true;
	}

	/// <summary> 通知を予約する (配列の同じ番号で一つ) </summary>
	public static void SetNotification(string[] _title, string[] _text, long[] _second)
	{
		for (int i = 0; i < _title.Length; i++)
		{
			entryList.Add(new Entry { Title = _title[i], Text = _text[i], Second = _second[i] });
		}
	}

	/// <summary> 予約中の通知を全て消す </summary>
	public static void DeleteNotification()
	{
		entryList.Clear();
	}

	/// <summary> アプリに戻った時: 予約していた通知はもう要らないので消す </summary>
	public static void Notification_Resume()
	{
		DeleteNotification();
	}
}
