/*
 * Adds adventure commands (talk, choices, sub-event calls) to HpLib_Event and passes any other
 * command number to GameOriEvent, which derived classes override. Talk and choice commands run
 * over several calls. Each call that must keep waiting moves readPosition back so the same command
 * is read again, and the last call moves it past the command's arguments. talkEventNumber and
 * selectEventNumber let only one event at a time own the message window or the choice list, and
 * other events wait for it.
 */
using UnityEngine;

namespace UserLibrary
{
	/// <summary>
	/// アドベンチャー用イベントの基底 (会話・選択肢)
	/// ゲーム独自の命令は GameOriEvent で処理する
	/// </summary>
	public abstract class AdventureEvent<T> : HpLib_Event<T> where T : SingletonMonoBehaviour<T>
	{
		// ------------------------------------------------------------
		// メンバ変数

		// 会話ウィンドウ (Canvas_Talk の子、AdventureMessage が開閉する)
		private const string TALK_WINDOW_PATH = "Window";

		// 会話中・選択中のイベント番号 (-1 = なし)
		private int talkEventNumber = -1;
		private int selectEventNumber = -1;

		/// <summary> 選択肢の制御 </summary>
		public SelectController SelCtrl { get; private set; } = new SelectController();

		// ------------------------------------------------------------
		// 処理

		/// <summary>
		/// シーンで使うイベント枠だけを再生
		/// </summary>
		public int PlayAll(UserScene.eSceneKind _e)
		{
			// Each bit of stopFlag marks a slot outside [UseEventNumberMin, UseEventNumberMax) as
			// stopped. With Min 2, Max 4 and six slots, bits 0, 1, 4 and 5 are set, which gives
			// 51.
			SetUseEventNumber(_e);

			int stopFlag = 0;
			for (int i = 0; i < EventMaxNumber; i++)
			{
				if (i < UseEventNumberMin || UseEventNumberMax <= i)
				{
					stopFlag |= (1 << i);
				}
			}

			return PlayAll(stopFlag);
		}

		/// <summary>
		/// アドベンチャーの命令　それ以外は GameOriEvent へ
		/// </summary>
		public override bool GameEvent(int _nowEvent)
		{
			switch (_nowEvent)
			{
				case 16:	// イベント呼び出し
					return ms_EV_CALL_EVENT();
				case 17:	// サブイベント終了待ち
					return ms_EV_WAIT_SUB_EVENT();
				case 18:	// 選択肢
					return ms_EV_SELECT();
			}

			return GameOriEvent(_nowEvent);
		}

		/// <summary>
		/// ゲーム独自の命令
		/// </summary>
		public virtual bool GameOriEvent(int _nowEvent)
		{
			return true;
		}

		// ---------------------
		/// 会話　メッセージが閉じるまでこの命令で待つ
		public override bool ms_EV_TALK()
		{
			// 他のイベントが会話中
			if (talkEventNumber >= 0 && talkEventNumber != playingNumber)
			{
				// Going back 2 makes this command be read again on the next call, so this event
				// waits until the other talk ends.
				readPosition[playingNumber] -= 2;
				return true;
			}

			// 会話開始
			if (talkEventNumber < 0)
			{
				talkEventNumber = playingNumber;
				OnTalkUI(true);
				base.ms_EV_TALK();
				// base.ms_EV_TALK reads the title and body numbers. Going back 6 (2 for the
				// command plus those 4) repeats the command, and later calls only check whether
				// the window has closed.
				readPosition[playingNumber] -= 6;
				return true;
			}

			// メッセージ表示中
			if (UIManager.Instance.GetUIChild<Transform>(UserUI.eUIKind.Canvas_Talk, TALK_WINDOW_PATH).gameObject.activeSelf)
			{
				readPosition[playingNumber] -= 2;
				return true;
			}

			// 会話終了　題名と本文の番号を読み飛ばす
			talkEventNumber = -1;
			readPosition[playingNumber] += 4;
			OffTalkUI();
			return false;
		}

		/// <summary> 会話開始時の UI </summary>
		public virtual void OnTalkUI(bool _isMesWin)
		{
		}

		/// <summary> 会話終了時の UI </summary>
		public virtual void OffTalkUI()
		{
		}

		// ---------------------
		/// 選択肢 (数、文字列番号…)　選んだ番号をジャンプ番号にする (命令 5 で分岐)
		public bool ms_EV_SELECT()
		{
			// 他のイベントが選択中
			if (selectEventNumber >= 0 && selectEventNumber != playingNumber)
			{
				readPosition[playingNumber] -= 2;
				return true;
			}

			// 選択肢を出す
			if (selectEventNumber < 0)
			{
				selectEventNumber = playingNumber;
				exdata[0] = (short)ReadEvent(2);
				string[] texts = new string[exdata[0]];
				for (int i = 0; i < exdata[0]; i++)
				{
					texts[i] = ReadEventString();
				}
				SelCtrl.SetSelect(texts);
				// Goes back over the command, the count and one text number of width 2 per choice.
				// With 3 choices that is 4 + 6 = 10.
				readPosition[playingNumber] -= 4 + (2 * exdata[0]);
				return true;
			}

			// 選択待ち
			exdata[0] = SelCtrl.Proc();
			if (exdata[0] < 0)
			{
				readPosition[playingNumber] -= 2;
				return true;
			}

			// 決定　選択肢のデータを読み飛ばす
			selectEventNumber = -1;
			// readPosition is just past the command here, so this skips the count and the text
			// numbers: 2 + 2 × 3 = 8 for 3 choices. The chosen index then becomes the jump number
			// for a later branch.
			readPosition[playingNumber] += 2 + (2 * SelCtrl.SelectCount);
			SetJumpNumber(exdata[0]);
			return false;
		}

		// ---------------------
		/// フラッシュ (一回)
		public void FlashSet(Color _c0, Color _c1, float _time)
		{
			FlashSet(_c0, _c1, _time, true);
		}
	}
}
