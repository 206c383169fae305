/*
 * Shows up to SELECT_MAX choices on the Canvas_Select buttons, hides the unused buttons, and waits
 * for a pick. SetSelect fills the buttons and resets the cursor. Proc must then be called
 * repeatedly: it returns -1 until a tap or the A key sets decideNumber, then it hides the canvas
 * and returns the chosen index. The up and down keys move the cursor and wrap around at either
 * end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UserLibrary
{
	/// <summary>
	/// 選択肢の制御
	/// Canvas_Select の Select_0～ (ボタン、子に Text と Cursor) に選択肢を出し、
	/// タップか上下キーと A ボタンで選ばせる
	/// </summary>
	public class SelectController
	{
		// ------------------------------------------------------------
		// メンバ変数

		public const int SELECT_MAX = 4;

		private const string SELECT_PATH = "Select_";
		private const string TEXT_PATH = "/Text";
		private const string CURSOR_PATH = "/Cursor";

		private bool isProc = false;
		private int selectCount = 0;
		private int selectNumber = 0;	// カーソルの位置
		private int decideNumber = -1;	// 決定した番号

		/// <summary> 選択肢の数 </summary>
		public int SelectCount { get { return selectCount; } }

		// ------------------------------------------------------------
		// 処理

		/// <summary>
		/// 選択中かどうか
		/// </summary>
		public bool IsCheckProc()
		{
			return isProc;
		}

		/// <summary>
		/// 選択肢を出す
		/// </summary>
		public void SetSelect(string[] _texts)
		{
			UIManager ui = UIManager.Instance;

			isProc = true;
			selectCount = _texts.Length;
			selectNumber = 0;
			decideNumber = -1;

			ui.SetUIActive(UserUI.eUIKind.Canvas_Select, true);
			for (int i = 0; i < SELECT_MAX; i++)
			{
				Button button = ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Select, SELECT_PATH + i);
				// The buttons are reused between calls, so their old listeners are cleared before
				// new ones are added.
				button.onClick.RemoveAllListeners();
				button.gameObject.SetActive(i < selectCount);
				if (i >= selectCount)
				{
					continue;
				}

				// Copies i so each lambda keeps its own index. Capturing i directly would give
				// every button the value i has after the loop ends.
				int number = i;
				button.onClick.AddListener(() => { decideNumber = number; });
				ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Select, SELECT_PATH + i + TEXT_PATH).text = _texts[i];
			}
			SetCursor();
		}

		/// <summary>
		/// 選択の処理　決定した番号を返す (未決定は -1)
		/// </summary>
		public int Proc()
		{
			// A tap may already have set decideNumber through a button listener, so the keys are
			// read only while nothing is decided.
			if (decideNumber < 0)
			{
				HardKeyManager hardKey = HardKeyManager.Instance;
				if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
				{
					// Adding selectCount - 1 moves up one step and wraps around: with 3 choices,
					// position 0 goes to 2.
					selectNumber = (selectNumber + selectCount - 1) % selectCount;
					SetCursor();
					hardKey.SetInputAxisDelay();
				}
				else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
				{
					selectNumber = (selectNumber + 1) % selectCount;
					SetCursor();
					hardKey.SetInputAxisDelay();
				}
				else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
				{
					hardKey.SetInputKeyDelay();
					decideNumber = selectNumber;
				}
			}

			if (decideNumber < 0)
			{
				return -1;
			}

			isProc = false;
			UIManager.Instance.SetUIActive(UserUI.eUIKind.Canvas_Select, false);
			return decideNumber;
		}

		// カーソルを選択中の選択肢にだけ出す
		private void SetCursor()
		{
			UIManager ui = UIManager.Instance;
			for (int i = 0; i < selectCount; i++)
			{
				ui.SetUIChildActive(UserUI.eUIKind.Canvas_Select, SELECT_PATH + i + CURSOR_PATH, i == selectNumber);
			}
		}
	}
}
