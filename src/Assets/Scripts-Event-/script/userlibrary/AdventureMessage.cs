/*
 * Drives a paged message window: SetMessage resets the reading state, opens the window and reads
 * up to the first wait, and each later Update lets a subclass veto the frame, then reads the next
 * page or closes at the end. ReadPage copies characters into pageText and acts on % codes until a
 * wait or page break, then hands the text to ShowPage, which also stamps the time the tap delay
 * counts from.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace UserLibrary
{
	/// <summary>
	/// メッセージウィンドウの基底.
	/// Canvas_Talk の Window に題名と本文を出し、タップか A ボタンで送り、最後のページで閉じる.
	/// 本文の記号
	///   %r 改行 / %c ページ送り / %w タップ待ち / %h センタリング / %s %j 空白 /
	///   %N 直後の待ちとページ送りをしない / %is…:f 画像を出す / %ie 画像を消す / %% 「%」
	/// </summary>
	public abstract class AdventureMessage<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
	{
		// ------------------------------------------------------------
		// メンバ変数

		// Canvas_Talk の子
		public const string WINDOW_PATH = "Window";
		public const string TITLE_PATH = "Window/Title";
		public const string TEXT_PATH = "Window/Text";
		public const string TAP_WAIT_PATH = "Window/TapWait";
		public const string IMAGE_PATH = "Window/Image";

		// ページを出してからタップを受け付けるまでの時間
		private const float TAP_WAIT_TIME = 0.2f;

		/// <summary> メッセージ表示中か </summary>
		public bool IsActive { get; private set; }

		private string message = string.Empty;		// 本文 (記号込み)
		/// <summary>
		/// Always points just past the last consumed character, so a command code and its argument
		/// are consumed together.
		/// </summary>
		private int readIndex = 0;					// 次に読む位置
		private StringBuilder pageText = new StringBuilder();
		private bool isPageClear = false;			// 次の送りでページを消す
		private bool isNoWait = false;				// %N
		private bool isCenter = false;				// %h
		private float waitTimeSave = 0.0f;

		// ------------------------------------------------------------
		// 初期化

		protected void Awake()
		{
			CheckInstance();
		}

		// ------------------------------------------------------------
		// 処理

		protected void Update()
		{
			if (!IsActive)
			{
				return;
			}

			bool isGoNext = false;
			// A tap within TAP_WAIT_TIME of ShowPage is ignored so the tap that brought a page up
			// does not skip it; a page shown at 3.0 s accepts taps only after 3.2 s.
			if ((Time.time - waitTimeSave) > TAP_WAIT_TIME)
			{
				isGoNext = IsTap();
			}

			// CheckCustomScript runs on every active frame, even with no tap, so a subclass can
			// hold the window in place; false ends the frame here.
			if (!CheckCustomScript(isGoNext))
			{
				return;
			}
			if (!isGoNext)
			{
				return;
			}

			// After the last page has been shown, the next tap closes the window instead of
			// reading empty text.
			if (readIndex >= message.Length)
			{
				Close();
				return;
			}
			ReadPage();
		}

		/// <summary>
		/// メッセージを出す
		/// </summary>
		public void SetMessage(string _title, string _mes)
		{
			message = _mes;
			readIndex = 0;
			pageText.Length = 0;
			isPageClear = false;
			isNoWait = false;
			isCenter = false;
			IsActive = true;

			UIManager ui = UIManager.Instance;
			ui.SetUIChildActive(UserUI.eUIKind.Canvas_Talk, WINDOW_PATH, true);
			ui.SetUIChildActive(UserUI.eUIKind.Canvas_Talk, IMAGE_PATH, false);
			ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Talk, TITLE_PATH).text = _title;

			ReadPage();
		}

		/// <summary>
		/// 文字列の表示幅
		/// フォントの実寸は無いので、半角は文字サイズの半分、全角は文字サイズで測る
		/// </summary>
		public float GetTextWidth(string _str)
		{
			float size = UIManager.Instance.GetUIChild<Text>(UserUI.eUIKind.Canvas_Talk, TEXT_PATH).fontSize;
			float width = 0.0f;
			foreach (char c in _str)
			{
				// Code points below 0x100 and the halfwidth forms count as half width: at font
				// size 40, "Aあ" measures 20 + 40 = 60.
				bool isHalf = (c < 0x0100) || (0xFF61 <= c && c <= 0xFF9F);
				width += isHalf ? (size * 0.5f) : size;
			}

			return width;
		}

		/// <summary>
		/// エグゼ側で割り込み処理を行う場合.
		/// 送りの処理の前に毎フレーム呼ばれ、false を返すとそのフレームは送らない.
		/// </summary>
		public virtual bool CheckCustomScript(bool _isGoNext)
		{
			return true;
		}

		// 次の待ちまで本文を読む
		private void ReadPage()
		{
			UIManager.Instance.SetUIChildActive(UserUI.eUIKind.Canvas_Talk, TAP_WAIT_PATH, false);
			if (isPageClear)
			{
				isPageClear = false;
				pageText.Length = 0;
				isCenter = false;
			}

			bool isAppend = false;
			while (readIndex < message.Length)
			{
				char c = message[readIndex++];
				// A % that is the final character has no code after it, so it is printed as is.
				if (c != '%' || readIndex >= message.Length)
				{
					pageText.Append(c);
					isAppend = true;
					// Any printed character cancels a pending %N, so %N only affects waits reached
					// before the next printed character.
					isNoWait = false;
					continue;
				}

				char cmd = message[readIndex++];
				switch (cmd)
				{
					case 'r':	// 改行
						pageText.Append('\n');
						break;
					case 's':	// 空白
					case 'j':
						pageText.Append(' ');
						break;
					case 'h':	// センタリング
						isCenter = true;
						break;
					case 'N':	// 次の待ちをしない
						isNoWait = true;
						break;
					case '%':
						pageText.Append('%');
						isAppend = true;
						isNoWait = false;
						break;
					case 'w':	// タップ待ち
						if (isNoWait)
						{
							break;
						}
						ShowPage();
						return;
					case 'c':	// ページ送り
					case 'F':
						if (isNoWait)
						{
							break;
						}
						// A page break with nothing printed since this call began just clears the
						// buffer instead of showing an empty page and waiting.
						if (isAppend)
						{
							isPageClear = true;
							ShowPage();
							return;
						}
						pageText.Length = 0;
						isCenter = false;
						break;
					case 'i':	// 画像
						ReadImage();
						break;
				}
			}

			// 最後まで読んだ　新しく出す文字が無ければ閉じる
			if (!isAppend)
			{
				Close();
				return;
			}
			ShowPage();
		}

		// %is…:f 画像を出す / %ie 画像を消す
		private void ReadImage()
		{
			char cmd = message[readIndex++];
			if (cmd == 'e')
			{
				UIManager.Instance.SetUIChildActive(UserUI.eUIKind.Canvas_Talk, IMAGE_PATH, false);
				return;
			}

			// Everything between %is and the next :f is skipped, then the image child is shown.
			readIndex = message.IndexOf(":f", readIndex) + 2;
			UIManager.Instance.SetUIChildActive(UserUI.eUIKind.Canvas_Talk, IMAGE_PATH, true);
		}

		// ページを出してタップを待つ
		private void ShowPage()
		{
			UIManager ui = UIManager.Instance;
			Text text = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Talk, TEXT_PATH);
			text.text = pageText.ToString();
			text.alignment = isCenter ? TextAnchor.UpperCenter : TextAnchor.UpperLeft;
			ui.SetUIChildActive(UserUI.eUIKind.Canvas_Talk, TAP_WAIT_PATH, true);
			// Update measures TAP_WAIT_TIME from this stamp.
			waitTimeSave = Time.time;
		}

		// タップか A ボタン
		private bool IsTap()
		{
			if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked))
			{
				return true;
			}

			HardKeyManager hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
			if (!hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
			{
				return false;
			}
			hardKey.SetInputKeyDelay();
			return true;
		}

		// 閉じる
		private void Close()
		{
			IsActive = false;
			UIManager ui = UIManager.Instance;
			ui.SetUIChildActive(UserUI.eUIKind.Canvas_Talk, TAP_WAIT_PATH, false);
			ui.SetUIChildActive(UserUI.eUIKind.Canvas_Talk, IMAGE_PATH, false);
			ui.SetUIChildActive(UserUI.eUIKind.Canvas_Talk, WINDOW_PATH, false);
		}
	}
}
