/*
 * Runs compiled event scripts as small bytecode interpreters, one per slot up to EventMaxNumber,
 * on a singleton MonoBehaviour whose subclasses supply GameEvent and EntryMessage. SetEventer
 * loads a named eventer from a shared open-file table into a free slot, copying its bytecode,
 * block address table and string table. DeleteEventer frees the slot and releases the file once no
 * slot's owner bit remains on it. PlayAll calls Play for each active slot, and Play reads 2-byte
 * opcodes and dispatches them until a case ends that slot's turn. Handlers that must wait rewind
 * readPosition so the same opcode is read again on the next turn, while system message, telop and
 * flash state is shared by every slot and MainProc reports whether a message or telop still
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

using UserLibrary;

namespace UserLibrary
{
	public abstract class HpLib_Event<T> : SingletonMonoBehaviour<T> where T : SingletonMonoBehaviour<T>
	{
		#region Using
		/// <summary>
		/// Read once by Init at Awake to size every per-slot array. Slot numbers double as bit
		/// positions in openFileUse and in the PlayAll stop mask, and the ceiling of 30 keeps them
		/// below bit 31.
		/// </summary>
		[SerializeField, Tooltip("同時再生可能なイベント数を設定してください。\nプレイ中の変更は反映されません。\n数が増えるほど負荷が増えるので、3～5辺りを推奨します。"), Range(0, 30)]
		protected int eventMaxNumber = 5;
		public int EventMaxNumber { get { return eventMaxNumber; } set { eventMaxNumber = value; } }

		[SerializeField, Tooltip("イベント中で実時間で待機させる場合、\nTimeScaleの影響を受けるかどうかの判定です。\nチェックを入れると影響を受けます。")]
		protected bool isWaitRealTimeScale = default(bool);
		public bool IsWaitRealTimeScale { get { return isWaitRealTimeScale; } set { isWaitRealTimeScale = value; } }

		#endregion Using

		#region Custom

		#region CustomParameter

		// SystemMessage
		[Header("----- SystemMessage -----")]
		public const int SYS_MES_SP_DEFAULT = 0;
		public const int SYS_MES_SP_WINDOW = 1;

		/// <summary>
		/// Indexed by the SYS_MES_SP_* constants through the _spriteKind argument of
		/// SetSystemMessage.
		/// </summary>
		[SerializeField]
		private Sprite[] SystemMessageSprite = default(Sprite[]);
		/// <summary>
		/// Used when SetSystemMessage is called with a font size of -1.
		/// </summary>
		[SerializeField]
		private int SystemMessageDefFontSize = 42;

		// File
		public const int EVENT_MAX_COUNT = 30;
		/// <summary>
		/// Size of the three parallel open-file arrays below: entry i holds a file name, its bytes
		/// and a bitmask of the eventer slots using it.
		/// </summary>
		public const int OPEN_EVENT_MAX_COUNT = 62;
		/// <summary>
		/// ef and f hold 32 flags per int, so 20 ints give 640 flags. Flag n lives in ef[n &gt;&gt;
		/// 5] at bit n &amp; 31.
		/// </summary>
		public const int EVENT_BOOL_LENGTH = 20;

		private string[] openFileName = new string[OPEN_EVENT_MAX_COUNT];
		protected byte[][] openFileData = new byte[OPEN_EVENT_MAX_COUNT][];
		/// <summary>
		/// Bit k set means eventer slot k uses the file; bit 31 marks a file opened through the
		/// public OpenEventFile overloads.
		/// </summary>
		private int[] openFileUse = new int[OPEN_EVENT_MAX_COUNT];

		/// <summary>
		/// Recomputed by GetPlayingCount as the number of active slots.
		/// </summary>
		protected int nowActivereadPosition = 0;
		/// <summary>
		/// These per-slot arrays are allocated by Init with EventMaxNumber entries each and indexed
		/// by slot number.
		/// </summary>
		protected string[] eventerFileName = null;
		protected string[] eventerEventerName = null;
		protected bool[] isEventActive = null;


		// Eventer
		[NonSerialized]
		public int[] ef = new int[EVENT_BOOL_LENGTH];	// flag of System
		[NonSerialized]
		public int[] t = new int[5];
		[NonSerialized]
		public int[] f = new int[EVENT_BOOL_LENGTH];	// flag of Game

		/// <summary>
		/// Per-slot block address table: offsets into eventerData that serve as targets for jumps,
		/// block calls and number checks.
		/// </summary>
		protected int[]	blockNumber = null;
		protected int[][] blockAdress = null;

		/// <summary>
		/// Each slot's own copy of its eventer bytecode; readPosition is the offset of the next
		/// byte to read in it.
		/// </summary>
		protected byte[][] eventerData = null;
		protected int[] readPosition = null;
		/// <summary>
		/// Per-slot return-address stack for block calls, 16 entries deep, with subBlockDeep as its
		/// stack pointer.
		/// </summary>
		protected int[][] backupAddressFromSubEvent = null;
		protected int[] subBlockDeep = null;
		/// <summary>
		/// Frame countdown for opcode 9; zero means no frame wait is in progress.
		/// </summary>
		protected int[] waitTimer = null;
		/// <summary>
		/// Seconds to wait for opcode 10, with -1 meaning idle; waitRealTimerHold keeps the
		/// Time.time at which the wait began.
		/// </summary>
		protected float[] waitRealTimer = null;
		protected float[] waitRealTimerHold = null;

		/// <summary>
		/// Temporary table read by ms_EV_CHECK_NUMBER; jumpNumber, set through SetJumpNumber,
		/// selects its entry.
		/// </summary>
		protected byte[] jumpAdress = null;
		protected int jumpNumber = 0;
		/// <summary>
		/// Slot used by ReadEvent, ReadBuffer, ReadEventString and every handler. Play sets it
		/// before dispatching, so these calls only read the intended slot during or after Play.
		/// </summary>
		protected int playingNumber = 0;

		/// <summary>
		/// At -2, opcode 8 may start a sub-event; at 0 or more it holds the running sub-event's
		/// slot; at -1, opcode 8 skips its operands. Init sets -2, while ms_EV_FINISH and
		/// DeleteAllEventer set -1.
		/// </summary>
		protected int nowSubEvent = -2;

		/// <summary>
		/// Written by GetEventerName as a side result; callers read it right after each call.
		/// </summary>
		protected string checkEventerName = string.Empty;	// 呼び出しの為に読んだ名前列
		private string readEventStringBuf = string.Empty;

		/// <summary>
		/// Per-slot string table filled by SetEventStringData; ReadEventString indexes it with an
		/// id from the bytecode that counts from 1.
		/// </summary>
		private string[][] eventStringData = null;
		/// <summary>
		/// Scratch operand buffers shared by all handlers; each opcode overwrites them, so their
		/// values don't carry over from one opcode to the next.
		/// </summary>
		protected int[]	exdata = new int[EVENT_BOOL_LENGTH];
		protected float[] exdataf = new float[EVENT_BOOL_LENGTH];
		protected string[] exmoji = new string[10];
		protected bool[] isex = new bool[EVENT_BOOL_LENGTH];
		private int[] ex2 = new int[10];

		// WaitEvent
		private UnityEngine.UI.Image ___sysMesTapWaitImage = default(UnityEngine.UI.Image);
		private UnityEngine.UI.Image ___telopTapWaitImage = default(UnityEngine.UI.Image);

		// UseEvent
		protected int	UseEventNumberMin = -1;
		/// <summary>
		/// Half-open slot range [min, max) set by SetUseEventNumber for the scene-aware SetEventer
		/// and DeleteAllEventer.
		/// </summary>
		protected int	UseEventNumberMax = -1;		// EventMaxNumber基準


		// Flash
		private bool IsFlash = default(bool);
		private bool IsFlashOnce = default(bool);
		private Color FlashNowColor = default(Color);
		private Color FlashColor_0 = default(Color);
		private Color FlashColor_1 = default(Color);
		/// <summary>
		/// FlashProcTime is the flash length and FlashProcEndTime the Time.time at which it ends;
		/// FlashProc derives alpha from their ratio.
		/// </summary>
		private float FlashProcTime = default(float);
		private float FlashProcEndTime = default(float);
		private UnityEngine.UI.Image ___flashImage;

		#endregion CustomParameter

		#region CustomProperty

		// CustomBase
		protected int PrevEventNumber { get; set; }
		/// <summary>
		/// Set by opcode 14 and cleared by opcode 15 and by Init.
		/// </summary>
		public bool IsInputDisable { get; set; }

		// SystemMessage
		public bool IsSysMes { get; set; }
		/// <summary>
		/// True when the message was started by opcode 300, so the script advances it with opcode
		/// 301; false when MainProc advances it.
		/// </summary>
		private bool IsSysMesEvent { get; set; }
		/// <summary>
		/// Minimum seconds a message stays before any dismissal is checked; SysMesWaitTimeSave is
		/// the Time.time that span counts from.
		/// </summary>
		private float SysMesWaitTime { get; set; }
		private float SysMesWaitTimeSave { get; set; }
		/// <summary>
		/// Bit 0x01 dismisses on a click or an A/B key press, 0x02 on a touch end or A/B, and 0x04
		/// after SysMesWaitOptionValue seconds.
		/// </summary>
		private int SysMesWaitOption { get; set; }
		private float SysMesWaitOptionValue { get; set; }
		private bool IsSysMesTapWait { get; set; }
		/// <summary>
		/// Looked up once through UIManager and cached in the backing field.
		/// </summary>
		private Image SysMesWaitImage
		{
			get
			{
				if (___sysMesTapWaitImage == null)
				{
					___sysMesTapWaitImage = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_SystemMessage, "Window/TapWait");
				}

				return ___sysMesTapWaitImage;
			}
		}

		// Telop
		public bool IsTelop { get; set; }
		/// <summary>
		/// Telop state mirrors the system message state above, with TelopProc taking the place of
		/// SystemMessageProc.
		/// </summary>
		private bool IsTelopEvent { get; set; }
		private float TelopWaitTime { get; set; }
		private float TelopWaitTimeSave { get; set; }
		private int TelopWaitOption { get; set; }
		private float TelopWaitOptionValue { get; set; }
		private bool IsTelopTapWait { get; set; }
		/// <summary>
		/// Cached after the first UIManager lookup, like SysMesWaitImage.
		/// </summary>
		private Image TelopTapWaitImage
		{
			get
			{
				if (___telopTapWaitImage == null)
				{
					___telopTapWaitImage = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Telop, "Window/TapWait");
				}

				return ___telopTapWaitImage;
			}
		}

		// Flash
		private Image FlashImage
		{
			get
			{
				if (___flashImage == null)
				{
					___flashImage = SingletonMonoBehaviour<UIManager>.Instance.GetUI<UnityEngine.UI.Image>(UserUI.eUIKind.Canvas_Flash);
				}

				return ___flashImage;
			}
			// FlashProc assigns null here so the next flash performs a fresh lookup.
			set
			{
				___flashImage = value;
			}
		}

		#endregion CustomProperty
		#endregion Custom

		#region Base
		protected HpLib_Event()
		{
		}

		/// <summary>
		/// CheckInstance runs before Init, and Init sizes the slot arrays from the EventMaxNumber
		/// value current at this moment.
		/// </summary>
		protected void Awake()
		{
			CheckInstance();
			Init();
		}

		protected void Init()
		{
			// Custom
			InitSystemMessage();
			InitTelop();
			// System
			jumpNumber = 0;
			nowActivereadPosition = 0;
			// -2 allows the first opcode 8 to start a sub-event.
			nowSubEvent = -2;
			checkEventerName = string.Empty;

			// イベントメモリ単位設定
			eventerFileName = new string[EventMaxNumber];
			eventerEventerName = new string[EventMaxNumber];
			isEventActive = new bool[EventMaxNumber];
			blockNumber = new int[EventMaxNumber];
			blockAdress = new int[EventMaxNumber][];
			eventerData = new byte[EventMaxNumber][];
			readPosition = new int[EventMaxNumber];
			// 最大16の入れ子が可能
			backupAddressFromSubEvent = new int[EventMaxNumber][];
			for (int i = 0; i < EventMaxNumber; i++)
			{
				// Each slot gets its own 16-entry return stack; a 17th nested block call indexes
				// past it and throws IndexOutOfRangeException.
				backupAddressFromSubEvent[i] = new int[16];
			}
			subBlockDeep = new int[EventMaxNumber];
			waitTimer = new int[EventMaxNumber];
			waitRealTimer = new float[EventMaxNumber];
			for (int i = 0; i < EventMaxNumber; i++)
			{
				// -1 marks that no real-time wait is in progress for ms_EV_WAIT_TIME.
				waitRealTimer[i] = -1.0f;
			}
			waitRealTimerHold = new float[EventMaxNumber];

			IsInputDisable = false;

			eventStringData = new string[EventMaxNumber][];
		}
		#endregion Base

		#region Convert
		/// <summary>
		/// Reads a signed 2-byte value and scales it by 0.01: bytes 0x00 0x96 give 150, which
		/// becomes 1.5.
		/// </summary>
		protected float GetReadEventFloatShort()
		{
			return (float)(((Int16)ReadEvent(2)) * 0.01f);
		}

		/// <summary>
		/// _count is the number of decimal places: a raw 25 gives 2.5 with _count 1 and 0.025 with
		/// _count 3. Any count outside 1 to 5 returns the raw integer unscaled.
		/// </summary>
		protected float GetReadEventFloatShort(int _count)
		{
			float ret = 0;
			float val = 0;
			switch (_count)
			{
				case 1:
					val = (Int16)ReadEvent(2);
					val *= 0.1f;
					ret = val;
					break;
				case 2:
					val = (Int16)ReadEvent(2);
					val *= 0.01f;
					ret = val;
					break;
				case 3:
					val = (Int16)ReadEvent(2);
					val *= 0.001f;
					ret = val;
					break;
				case 4:
					val = (Int16)ReadEvent(2);
					val *= 0.0001f;
					ret = val;
					break;
				case 5:
					val = (Int16)ReadEvent(2);
					val *= 0.00001f;
					ret = val;
					break;
				default:
					ret = (Int16)ReadEvent(2);
					break;
			}

			return ret;
		}

		/// <summary>
		/// Signed 4-byte variant with two decimal places.
		/// </summary>
		protected float GetReadEventFloatInt()
		{
			return (float)(((Int32)ReadEvent(4)) * 0.01f);
		}

		/// <summary>
		/// Same decimal-place scaling as the short overload, applied to a signed 4-byte value.
		/// </summary>
		protected float GetReadEventFloatInt(int _count)
		{
			float ret = 0;
			float val = 0;
			switch (_count)
			{
				case 1:
					val = (Int32)ReadEvent(4);
					val *= 0.1f;
					ret = val;
					break;
				case 2:
					val = (Int32)ReadEvent(4);
					val *= 0.01f;
					ret = val;
					break;
				case 3:
					val = (Int32)ReadEvent(4);
					val *= 0.001f;
					ret = val;
					break;
				case 4:
					val = (Int32)ReadEvent(4);
					val *= 0.0001f;
					ret = val;
					break;
				case 5:
					val = (Int32)ReadEvent(4);
					val *= 0.00001f;
					ret = val;
					break;
				default:
					ret = (Int32)ReadEvent(4);
					break;
			}

			return ret;
		}
		/// <summary>
		/// Reads one byte; only the value 1 counts as true.
		/// </summary>
		public bool GetReadEventBool()
		{
			return (byte)ReadEvent(1) == 1 ? true : false;
		}
		#endregion Convert

		#region UseEventNumber
		/// <summary>
		/// Field scenes use slots 0 to 2 and Battle scenes slots 3 up to EventMaxNumber, so field
		/// and battle eventers never share a slot; other scenes use every slot. The Field range
		/// requires EventMaxNumber to be at least 3.
		/// </summary>
		protected void SetUseEventNumber(UserScene.eSceneKind _e)
		{
			switch (_e)
			{
				case UserScene.eSceneKind.Field:
					UseEventNumberMin = 0;
					UseEventNumberMax = 3;
					break;
				case UserScene.eSceneKind.Battle:
					UseEventNumberMin = 3;
					UseEventNumberMax = EventMaxNumber;
					break;
				default:
					UseEventNumberMin = 0;
					UseEventNumberMax = EventMaxNumber;
					break;
			}
		}
		#endregion UseEventNumber

		#region ReverseEvent
		/// <summary>
		/// Moves the current slot's read position back by _value bytes so those bytes are read
		/// again on the next Play.
		/// </summary>
		public void ReverseNowEvent(int _value)
		{
			readPosition[playingNumber] -= _value;
		}
		#endregion ReverseEvent

		#region EventSystem
		/// <summary>
		/// Returns false while a system message or telop still shows, and true when neither blocks.
		/// A message started by a script is only reported here, because opcode 301 advances it; any
		/// other message is advanced here through SystemMessageProc, and the telop is handled the
		/// same way.
		/// </summary>
		public virtual bool MainProc()
		{
			if (IsSysMesEvent)
			{
				if (IsSysMes)
				{
					return false;
				}
			}
			else
			{
				if (SystemMessageProc())
				{
					return false;
				}
			}

			if (IsTelopEvent)
			{
				if (IsTelop)
				{
					return false;
				}
			}
			else
			{
				if (TelopProc())
				{
					return false;
				}
			}

			return true;
		}

		#region OpenFile

		// openFileData
		public virtual int OpenEventFile(string _fileName)
		{
			// Loads the bytes through HpLib_GSystem, then registers them under the file name.
			byte[] buffer = SingletonMonoBehaviour<HpLib_GSystem>.Instance.GetLoadResourceBuffer(_fileName);
			Debug.LogError("----" + _fileName);
			return OpenEventFile(_fileName, buffer);
		}
		public virtual int OpenEventFile(string _fileName, byte[] _buffer)
		{
			// 31 is the owner bit for files opened outside any eventer slot, since slot numbers
			// stay below 30.
			return OpenEventFile(_fileName, _buffer, 31);
		}
		/// <summary>
		/// Takes the first empty entry in the open-file table and returns its index, or -1 for a
		/// null or empty name or a full table. It doesn't look for an existing entry with the same
		/// name, so opening a name twice uses two entries, and lookups by name find only the first.
		/// </summary>
		private int OpenEventFile(string _fileName, byte[] _buffer, int _eventNumber)//Use
		{
			if (_fileName == null)
			{
				return -1;
			}

			if (_fileName.Equals(string.Empty))
			{
				return -1;
			}

			for (int i = 0; i < OPEN_EVENT_MAX_COUNT; i++)
			{
				if (openFileName[i] == null || openFileName[i].Equals(string.Empty))
				{
					openFileName[i] = _fileName;
					openFileData[i] = _buffer;
					openFileUse[i] |= (1 << _eventNumber);
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Frees only the first entry whose name matches.
		/// </summary>
		public virtual void ReleaseEventFile(string _fileName)
		{
			for (int i = 0; i < OPEN_EVENT_MAX_COUNT; i++)
			{
				if (openFileName[i] == null)
				{
					continue;
				}

				if (!openFileName[i].Equals(_fileName))
				{
					continue;
				}

				ReleaseEventFile(i);
				break;
			}
		}

		/// <summary>
		/// Clears the name, the data and the owner mask. Running slots keep their own copied
		/// eventerData, so only later lookups by name are affected.
		/// </summary>
		public virtual void ReleaseEventFile(int _fileNumber)
		{
			openFileName[_fileNumber] = null;
			openFileData[_fileNumber] = null;
			openFileUse[_fileNumber] = 0;
		}
		#endregion OpenFile

		/// <summary>
		/// Returns the index of the first open entry with this name. If there is none and _doMake
		/// is true, it loads the file and opens it with _eventNumber as its first owner bit. An
		/// entry that already exists gets no new owner bit.
		/// </summary>
		protected virtual int GetEventFileData(string _fileName, int _eventNumber, bool _doMake)
		{
			for (int i = 0; i < OPEN_EVENT_MAX_COUNT; i++)
			{
				if (openFileName[i] == null)
				{
					continue;
				}

				if (!openFileName[i].Equals(_fileName))
				{
					continue;
				}

				return i;
			}

			if (!_doMake)
			{
				return -1;
			}

			byte[] buffer = SingletonMonoBehaviour<HpLib_GSystem>.Instance.GetLoadResourceBuffer(_fileName);
			return OpenEventFile(_fileName, buffer, _eventNumber);
		}

		/// <summary>
		/// Matches an active slot on both the file name and the eventer name.
		/// </summary>
		public bool IsPlayingEventer(string _fileName, string _eventerName)
		{
			for (int i = 0; i < EventMaxNumber; i++)
			{
				if (!isEventActive[i])
				{
					continue;
				}

				if (!eventerFileName[i].Equals(_fileName))
				{
					continue;
				}

				if (!eventerEventerName[i].Equals(_eventerName))
				{
					continue;
				}

				return true;
			}

			return false;
		}

		// イベント名一覧取得
		public void CreateEventNameList(string _fileName, List<string> _nameList)
		{
			// Only the first inactive slot is used, to choose the owner bit for opening the file,
			// and the loop breaks after one pass, so nothing is added when every slot is active.
			for (int i = 0; i < EventMaxNumber; i++)
			{
				if (isEventActive[i])
				{
					continue;
				}

				int fd = GetEventFileData(_fileName, i, true);
				byte[] buffer = openFileData[fd];
				int pos = 0;

				// The file starts with a one-byte name count followed by that many names, each
				// ending in 0x0A.
				int nameNumber = (byte)SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos++, 1);
				for (int j = 0; j < nameNumber; j++)
				{
					pos = GetEventerName(buffer, pos);
					_nameList.Add(checkEventerName);
				}
				break;
			}
		}

		/// <summary>
		/// Loads the named eventer into the first inactive slot and returns that slot. It returns
		/// -1 when every slot is busy or when any step throws, such as a missing file whose index
		/// of -1 fails on openFileData.
		/// </summary>
		public virtual int SetEventer(string _fileName, string _eventerName)
		{
			int i;
			try
			{
				int[] data = new int[5];

				for (i = 0; i < EventMaxNumber; i++)
				{
					if (isEventActive[i])
					{
						continue;
					}

					int fd = GetEventFileData(_fileName, i, true);
					byte[] buffer = openFileData[fd];
					int pos = 0;

					// 今読んでいるI/Oファイルの名前を保存
					eventerFileName[i] = _fileName;
					eventerEventerName[i] = _eventerName;

					// Walks every name; when a name appears twice, the last match wins.
					int nameNumber = (byte)SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos++, 1);
					int findNumber = -1;
					for (int j = 0; j < nameNumber; j++)
					{
						pos = GetEventerName(buffer, pos);
						if (_eventerName.Equals(checkEventerName))
						{
							findNumber = j;
						}
					}
					// After the names comes one 6-byte entry per name, a 4-byte offset followed by
					// a 2-byte size; this step moves to the matched entry.
					pos += (6 * findNumber);

					data[1] = (Int32)SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos, 4);
					pos += 4;
					data[2] = (Int32)SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos, 2) & 0xFFFF;
					pos += 2;

					// data[0] keeps its initial 0, so this first step moves pos back to the end of
					// the name list, and the next step advances it by data[1] − 1.
					pos += ((6 * data[0]) - (6 * findNumber) - 6);
					pos += (data[1] - (1 + (data[0] * 6)));

					// ここから各読み込み開始
					blockNumber[i] = SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos, 2);
					pos += 2;

					blockAdress[i] = null;
					blockAdress[i] = new int[blockNumber[i]];
					for (int j = 0; j < blockNumber[i]; j++)
					{
						blockAdress[i][j] = (Int16)SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos, 2);
						pos += 2;
					}

					eventerData[i] = null;
					// data[2] also covers the block header, so the bytecode length is data[2]
					// minus 2 minus 2 per block: for data[2] of 100 and 3 blocks, that is 92
					// bytes.
					eventerData[i] = new byte[data[2] - (2 + (2 * blockNumber[i]))];

					Array.Copy(buffer, pos, eventerData[i], 0, data[2] - (2 + (2 * blockNumber[i])));

					// A fresh eventer starts at offset 0 of its own copy with an empty call stack.
					readPosition[i] = 0;

					isEventActive[i] = true;
					subBlockDeep[i] = 0;
					// Loads the slot's string table from a separate resource named after the file
					// and the language.
					SetEventStringData(i, _fileName);
					break;
				}

				// i reaches EventMaxNumber only when the loop found no free slot and never broke
				// out.
				if (i == EventMaxNumber)
				{
					return -1;
				}
			}
			catch
			{
				return -1;
			}

			return i;
		}

		/// <summary>
		/// Same loading as the two-argument overload, but it only searches the scene's slot range
		/// from SetUseEventNumber and returns -1 when that range has no free slot.
		/// </summary>
		public virtual int SetEventer(string _fileName, string _eventerName, UserScene.eSceneKind _e)
		{
			int i;
			try
			{
				int[] data = new int[5];

				SetUseEventNumber(_e);

				for (i = UseEventNumberMin; i < UseEventNumberMax; i++)
				{
					if (isEventActive[i])
					{
						continue;
					}

					int fd = GetEventFileData(_fileName, i, true);
					byte[] buffer = openFileData[fd];
					int pos = 0;

					// 今読んでいるI/Oファイルの名前を保存
					eventerFileName[i] = _fileName;
					eventerEventerName[i] = _eventerName;

					int nameNumber = (byte)SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos++, 1);
					int findNumber = -1;
					for (int j = 0; j < nameNumber; j++)
					{
						pos = GetEventerName(buffer, pos);
						if (_eventerName.Equals(checkEventerName))
						{
							findNumber = j;
						}
					}
					pos += (6 * findNumber);

					data[1] = (Int32)SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos, 4);
					pos += 4;
					data[2] = (Int32)SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos, 2) & 0xFFFF;
					pos += 2;

					pos += ((6 * data[0]) - (6 * findNumber) - 6);
					pos += (data[1] - (1 + (data[0] * 6)));

					// ここから各読み込み開始
					blockNumber[i] = SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos, 2);
					pos += 2;

					blockAdress[i] = null;
					blockAdress[i] = new int[blockNumber[i]];
					for (int j = 0; j < blockNumber[i]; j++)
					{
						blockAdress[i][j] = (Int16)SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(buffer, pos, 2);
						pos += 2;
					}

					eventerData[i] = null;
					eventerData[i] = new byte[data[2] - (2 + (2 * blockNumber[i]))];

					Array.Copy(buffer, pos, eventerData[i], 0, data[2] - (2 + (2 * blockNumber[i])));

					readPosition[i] = 0;

					isEventActive[i] = true;
					subBlockDeep[i] = 0;
					SetEventStringData(i, _fileName);
					break;
				}

				if (i == UseEventNumberMax)
				{
					return -1;
				}
			}
			catch
			{
				return -1;
			}

			return i;
		}

		private const int read_count = 4;
		/// <summary>
		/// The string resource holds a 4-byte count at offset 11, followed from offset 15 by UTF-8
		/// lines ending in 0x0A; line k becomes entry k−1.
		/// </summary>
		private void SetEventStringData(int _index, string _fileName)
		{
			int p = 11;

			HpLib_GSystem gs = SingletonMonoBehaviour<HpLib_GSystem>.Instance;
			eLocaleLanguage lang = SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language;
			byte[] data = gs.GetLoadResourceBuffer("ev_str_" + _fileName + lang.GetEventName());

			int max_str = (int)(gs.ConnectRead(data, p, read_count));
			if (_fileName + lang.GetEventName() == "ev_2_cn")
			{
				max_str = 414;
			}
			else if (_fileName + lang.GetEventName() == "ev_3_cn")
			{
				max_str = 179;
			}
			else if (_fileName + lang.GetEventName() == "ev_4_cn")
			{
				max_str = 137;
			}

			p += read_count;

			// Lines beyond max_str throw IndexOutOfRangeException, which the outer catch logs, so
			// the later lines are dropped while the earlier ones stay.
			eventStringData[_index] = new string[max_str];

			int cnt = 0;
			int point = 0;

			int max = data.Length;

			bool isCN = lang == eLocaleLanguage.CN;

			try
			{
				for (int i = p; i < max; i++)
				{
					// cnt counts the bytes since the line start, terminator included, so cnt − 1
					// is the text length; an empty line gives cnt 1.
					cnt++;

					if (data[i] == 0x0A)
					{
						if (cnt <= 1)
						{
							eventStringData[_index][point] = string.Empty;
						}
						else
						{
							try
							{
								eventStringData[_index][point] = Encoding.UTF8.GetString(data, p, cnt - 1);
								if (isCN)
								{
									// In the CN language, the ideographic comma is replaced with
									// an ASCII comma.
									eventStringData[_index][point] = eventStringData[_index][point].Replace("、", ",");
								}
							}
							catch (Exception ex)
							{
								Debug.Log(ex);
								// A line that fails to decode becomes a dash, so the indices of
								// later lines still line up.
								eventStringData[_index][point] = "-";
							}
						}

						point++;
						p = i + 1;
						cnt = 0;
					}
				}
			}
			catch (Exception ex)
			{
				Debug.Log(ex);
			}
		}

		/// <summary>
		/// Scans to the next 0x0A, decodes the bytes before it into checkEventerName and returns
		/// the position just after the terminator. If the scan runs off the buffer, the catch
		/// leaves checkEventerName unchanged and returns the position reached.
		/// </summary>
		protected virtual int GetEventerName(byte[] _buffer, int _pos)
		{
			int pos = 0;
			int nameCount = 0;

			try
			{
				pos = _pos;
				while ((Mathf.Abs((_buffer[pos++] & 0x0FF))) != 0x0A)
				{
					// Nothing
				}

				nameCount = pos - _pos - 1;
				checkEventerName = SingletonMonoBehaviour<HpLib_GSystem>.Instance.ByteShiftJis(_buffer, _pos, nameCount);

				byte[] local = new byte[nameCount];
				Array.Copy(_buffer, _pos, local, 0, nameCount);
				checkEventerName = HpLib_GSystem.GetEncodingString(local);
			}
			catch
			{
			}

			return pos;
		}

		/// <summary>
		/// Frees every slot and sets nowSubEvent to -1, which makes later opcode 8 instructions
		/// skip instead of starting a sub-event until Init runs again.
		/// </summary>
		public virtual void DeleteAllEventer()
		{
			nowSubEvent = -1;
			for (int i = 0; i < EventMaxNumber; i++)
			{
				DeleteEventer(i);
			}
		}

		/// <summary>
		/// Frees only the scene's slot range and leaves nowSubEvent unchanged.
		/// </summary>
		public virtual void DeleteAllEventer(UserScene.eSceneKind _e)
		{
			SetUseEventNumber(_e);
			for (int i = UseEventNumberMin; i < UseEventNumberMax; i++)
			{
				DeleteEventer(i);
			}
		}

		/// <summary>
		/// Empties the slot and removes its owner bit from its open file, and frees the file entry
		/// once no bits remain. An empty slot's null name matches no open file, so no mask changes.
		/// </summary>
		public virtual void DeleteEventer(int _evtNumber)
		{
			blockNumber[_evtNumber] = 0;
			blockAdress[_evtNumber] = null;
			eventerData[_evtNumber] = null;
			isEventActive[_evtNumber] = false;
			eventStringData[_evtNumber] = null;

			int fd = GetEventFileData(eventerFileName[_evtNumber], _evtNumber, false);
			if (fd >= 0)
			{
				openFileUse[fd] &= (Int32.MaxValue) ^ (1 << _evtNumber);
				if (openFileUse[fd] == 0)
				{
					ReleaseEventFile(fd);
				}
			}
		}

		public virtual string GetFileName(int _num)
		{
			return eventerFileName[_num];
		}

		public virtual string GetEventerName(int _num)
		{
			return eventerEventerName[_num];
		}

		/// <summary>
		/// Reads _readByte bytes big-endian from the current slot and advances past them: bytes
		/// 0x01 0x2C give 300. Callers cast to short for signed 2-byte values, so 0xFF 0xFF becomes
		/// -1, while ReadEvent(4) fills the whole int.
		/// </summary>
		public virtual int ReadEvent(int _readByte)
		{
			int val = 0;
			for (int i = 0; i < _readByte; i++)
			{
				val <<= 8;
				val |= eventerData[playingNumber][readPosition[playingNumber] + i] & 0x0FF;
			}
			readPosition[playingNumber] += _readByte;

			return val;
		}

		// dstに_lengthを指定して、コピーします
		public virtual void ReadBuffer(byte[] _dst, int _pos, int _length)
		{
			Array.Copy(eventerData[playingNumber], readPosition[playingNumber], _dst, _pos, _length);
			readPosition[playingNumber] += _length;
		}

		/// <summary>
		/// String operands are 2-byte ids counted from 1, so id 1 is the first line of the slot's
		/// string table.
		/// </summary>
		public string ReadEventString()
		{
			readEventStringBuf = eventStringData[playingNumber][ReadEvent(2) - 1];
			return readEventStringBuf;
		}

		public virtual int PlayAll()
		{
			return PlayAll(0);
		}

		/// <summary>
		/// Bit i of _stopFlag skips slot i. The returned count is taken before each Play runs, so a
		/// slot that finishes during this call still counts.
		/// </summary>
		public virtual int PlayAll(int _stopFlag)
		{
			int count = 0;

			for (int i = 0; i < EventMaxNumber; i++)
			{
				if (isEventActive[i] && ((_stopFlag & (1 << i)) == 0))
				{
					Play(i);
					count++;
				}
			}

			return count;
		}

		public virtual int GetPlayingCount()
		{
			nowActivereadPosition = 0;
			for (int i = 0; i < EventMaxNumber; i++)
			{
				if (isEventActive[i])
				{
					nowActivereadPosition++;
				}
			}

			return nowActivereadPosition;
		}

		/// <summary>
		/// Runs one slot until a case ends its turn; returns false only when the slot is inactive.
		/// </summary>
		public virtual bool Play(int _evtNumber)
		{
			int EvenetNumber;

			if (!isEventActive[_evtNumber])
			{
				return false;
			}
			playingNumber = _evtNumber;

			while (true)
			{
				// Each opcode is a signed 2-byte number; PrevEventNumber keeps the exact value so
				// the range handlers can tell their sub-commands apart.
				EvenetNumber = (short)ReadEvent(2);
				PrevEventNumber = EvenetNumber;

				/**
				 * 100番台は予約してBGM
				 * 200番台は予約してSE
				 * 300番台は予約してSystemMessage
				 * 350番台は予約してFade
				 * 400番台は予約してCamera
				 * 900番台は予約してTelop
				 * 950番台は予約してFlash
				 */
				if (100 <= EvenetNumber && EvenetNumber < 200) { EvenetNumber = 100; }
				else if (200 <= EvenetNumber && EvenetNumber < 300) { EvenetNumber = 200; }
				else if (300 <= EvenetNumber && EvenetNumber < 350) { EvenetNumber = 300; }
				else if (350 <= EvenetNumber && EvenetNumber < 400) { EvenetNumber = 350; }
				else if (400 <= EvenetNumber && EvenetNumber < 500) { EvenetNumber = 400; }
				else if (900 <= EvenetNumber && EvenetNumber < 950) { EvenetNumber = 900; }
				else if (950 <= EvenetNumber && EvenetNumber < 1000) { EvenetNumber = 950; }

				// Each range collapses to one case: 205 becomes 200, and PlayEventSE then switches
				// on the original 205. Codes 500 to 899, codes of 1000 and above, and negative
				// codes reach GameEvent unchanged.
				switch (EvenetNumber)
				{
					// Opcode 0 ends the turn and does nothing else.
					case 0:
						{
							break;
						}
					case 1:
						{
							// A handler that returns false makes the loop continue with the next
							// opcode in the same turn; one that returns true breaks out and ends
							// the slot's turn until the next Play.
							if (!ms_EV_FINISH()) { continue; }
							break;
						}
					case 2:
						{
							if (!ms_EV_JUMP()) { continue; }
							break;
						}
					case 3:
						{
							if (!ms_EV_CALL_BLOCK()) { continue; }
							break;
						}
					case 4:
						{
							if (!ms_EV_BACK_BLOCK()) { continue; }
							break;
						}
					case 6:
						{
							if (!ms_EV_START_EVENT()) { continue; }
							break;
						}
					case 7:
						{
							if (!ms_EV_CHANGE_EVENT()) { continue; }
							break;
						}
					case 8:
						{
							if (!ms_EV_START_SUB_EVENT()) { continue; }
							break;
						}
					case 9:
						{
							if (!ms_EV_WAIT()) { continue; }
							break;
						}
					case 10:
						{
							if (!ms_EV_WAIT_TIME()) { continue; }
							break;
						}
					case 11:
						{
							exdata[0] = (short)ReadEvent(2);
							if (!ms_EV_EF_ON(exdata[0])) { continue; }
							break;
						}
					case 12:
						{
							exdata[0] = (short)ReadEvent(2);
							if (!ms_EV_EF_OFF(exdata[0])) { continue; }
							break;
						}
					case 5:
						{
							if (!ms_EV_CHECK_NUMBER()) { continue; }
							break;
						}
					// Opcodes 14 and 15 read no operands and end the turn.
					case 14:
						{
							IsInputDisable = true;
							break;
						}
					case 15:
						{
							IsInputDisable = false;
							break;
						}
					case 13:
						{
							if (!ms_EV_TALK()) { continue; }
							break;
						}
					// BGM依頼
					case 100:
						{
							if (!PlayEventBGM()) { continue; }
							break;
						}
					// SE依頼
					case 200:
						{
							if (!PlayEventSE()) { continue; }
							break;
						}
					// システムメッセージ依頼
					case 300:
						{
							if (!PlayEventSystemMessage()) { continue; }
							break;
						}
					// フェード依頼
					case 350:
						{
							if (!PlayEventFade()) { continue; }
							break;
						}
					// カメラ依頼
					case 400:
						{
							if (!PlayEventCamera()) { continue; }
							break;
						}
					// テロップ依頼
					case 900:
						{
							if (!PlayEventTelop()) { continue; }
							break;
						}
					// フラッシュ依頼
					case 950:
						{
							if (!PlayEventFlash()) { continue; }
							break;
						}
					default:
						{
							if (!GameEvent(EvenetNumber)) { continue; }
							break;
						}
				}
				break;
			}

			return true;
		}

		/// <summary>
		/// Handles every opcode not mapped above, reads its own operands with ReadEvent and follows
		/// the same return rule: false to continue, true to end the turn.
		/// </summary>
		public abstract bool GameEvent(int _nowEvent);

		// メッセージ
		public virtual bool ms_EV_TALK()
		{
			// Opcode 13 operands are two string ids, the title first and then the text.
			exmoji[0] = ReadEventString();
			exmoji[1] = ReadEventString();

			return ms_EV_TALK(exmoji[0], exmoji[1]);
		}

		// メッセージ
		public virtual bool ms_EV_TALK(string _title, string _mes)
		{
			EntryMessage(_title, _mes);
			return true;
		}
		/// <summary>
		/// Receives the title and text decoded for opcode 13.
		/// </summary>
		public abstract void EntryMessage(string _title, string _mes);

		// 終了
		public virtual bool ms_EV_FINISH()
		{
			// Finishing the running sub-event sets -1, which lets eventers held at opcode 8 move
			// on. Returning true ends the turn because the slot's data is gone.
			if (playingNumber == nowSubEvent)
			{
				nowSubEvent = -1;
			}

			DeleteEventer(playingNumber);
			return true;
		}

		// ジャンプ
		public virtual bool ms_EV_JUMP(int _jump, int _flag)
		{
			// _jump is a block index, not a byte offset. Returning false keeps reading in the same
			// turn, from the new position when the jump was taken.
			if (CheckFlag(_flag))
			{
				readPosition[playingNumber] = blockAdress[playingNumber][_jump];
			}

			return false;
		}

		// ブロックコール
		public virtual bool ms_EV_CALL_BLOCK()
		{
			// Operands are a one-byte block index and a 2-byte flag condition, where 0 means
			// always. The return address pushed is the position just after these operands.
			exdata[0] = (byte)ReadEvent(1);
			exdata[1] = (short)ReadEvent(2);

			if ((exdata[1] == 0) || CheckFlag(exdata[1]))
			{
				backupAddressFromSubEvent[playingNumber][subBlockDeep[playingNumber]] = readPosition[playingNumber];
				subBlockDeep[playingNumber]++;
				readPosition[playingNumber] = blockAdress[playingNumber][exdata[0]];
			}

			return false;
		}

		// ブロックバック
		public virtual bool ms_EV_BACK_BLOCK()
		{
			// Returning with an empty stack restarts the eventer from offset 0.
			if (subBlockDeep[playingNumber] <= 0)
			{
				readPosition[playingNumber] = 0;
				return false;
			}

			subBlockDeep[playingNumber]--;
			readPosition[playingNumber] = backupAddressFromSubEvent[playingNumber][subBlockDeep[playingNumber]];

			return false;
		}

		public virtual int GetDeep(int _evtNumber)
		{
			return subBlockDeep[playingNumber];
		}

		// イベントエリア設定関数
		public int StartSetEventer(string _fileName, string _jumpEventerName, int _checkFlag)
		{
			// Returns -1 without loading when the flag condition fails. An empty file name means
			// the current slot's file; a null name throws on Equals.
			if ((_checkFlag != 0) && !CheckFlag(_checkFlag))
			{
				return -1;
			}
			if (_fileName.Equals(string.Empty))
			{
				_fileName = eventerFileName[playingNumber];
			}

			return SetEventer(_fileName, _jumpEventerName);
		}

		// スタートイベント
		public virtual bool ms_EV_START_EVENT()
		{
			// Operands are a file string id, an eventer string id and a 2-byte flag. The new
			// eventer runs in another slot, and this one carries on in the same turn.
			exmoji[0] = ReadEventString();
			exmoji[1] = ReadEventString();
			exdata[0] = (short)ReadEvent(2);

			StartSetEventer(exmoji[0], exmoji[1], exdata[0]);
			return false;
		}

		public virtual bool ms_EV_CHANGE_EVENT()
		{
			exmoji[0] = ReadEventString();
			exmoji[1] = ReadEventString();
			exdata[0] = (short)ReadEvent(2);
			// The new eventer takes a different slot because this one is still active at that
			// point. If this slot was the sub-event, the role passes to the new slot, or becomes
			// -1 when loading failed.
			int eventNumber = StartSetEventer(exmoji[0], exmoji[1], exdata[0]);
			if (nowSubEvent == playingNumber)
			{
				nowSubEvent = eventNumber;
			}

			DeleteEventer(playingNumber);
			// True ends the turn because this slot was just freed.
			return true;
		}

		public virtual bool ms_EV_START_SUB_EVENT()
		{
			// While a sub-event runs, rewinding two bytes makes this opcode retry on the next
			// turn, so the eventer waits here. At -1 the operands are skipped and nothing starts;
			// otherwise the sub-event starts and its slot, or -1 on failure, is recorded.
			if (nowSubEvent >= 0)
			{
				readPosition[playingNumber] -= 2;
				return true;
			}
			else if (nowSubEvent == -1)
			{
				ReadEventString();
				ReadEventString();
				ReadEvent(2);
				return false;
			}
			else
			{
				exmoji[0] = ReadEventString();
				exmoji[1] = ReadEventString();
				exdata[0] = (short)ReadEvent(2);
				nowSubEvent = StartSetEventer(exmoji[0], exmoji[1], exdata[0]);
			}

			return false;
		}

		// 指定フレーム待機
		public virtual bool ms_EV_WAIT()
		{
			// The operand is a 2-byte frame count. On the first turn it is stored, and the two
			// rewinds put readPosition back on the opcode. Each later turn re-reads the opcode and
			// decrements the count; at zero, the +2 skips the operand. A count of 3 ends four
			// turns, and the fifth turn runs past the opcode.
			if (waitTimer[playingNumber] > 0)
			{
				waitTimer[playingNumber]--;
				if (waitTimer[playingNumber] <= 0)
				{
					readPosition[playingNumber] += 2;
					return true;
				}
			}
			else
			{
				waitTimer[playingNumber] = (short)ReadEvent(2);
				readPosition[playingNumber] -= 2;
			}
			readPosition[playingNumber] -= 2;
			return true;
		}

		public virtual bool ms_EV_WAIT_TIME()
		{
			// Same rewind pattern as ms_EV_WAIT, but the operand is seconds with two decimals (150
			// gives 1.5), measured from the Time.time stored when the wait began.
			if (waitRealTimer[playingNumber] > 0)
			{
				float time;

				if (IsWaitRealTimeScale)
				{
					time = Time.time;
				}
				else
				{
					time = Time.time;
				}

				if ((time - waitRealTimerHold[playingNumber]) >= waitRealTimer[playingNumber])
				{
					// Resetting to -1 makes the next opcode 10 start a new wait.
					waitRealTimer[playingNumber] = -1.0f;
					readPosition[playingNumber] += 2;
					return true;
				}
			}
			else
			{
				waitRealTimer[playingNumber] = GetReadEventFloatShort(2);
				readPosition[playingNumber] -= 2;
				if (IsWaitRealTimeScale)
				{
					waitRealTimerHold[playingNumber] = Time.time;
				}
				else
				{
					waitRealTimerHold[playingNumber] = Time.time;
				}
			}
			readPosition[playingNumber] -= 2;
			return true;
		}

		public virtual bool ms_EV_EF_ON(int _num)
		{
			// Flag 37 sets bit 5 of ef[1]; flags must stay below 640 to fit in ef.
			ef[_num >> 5] |= (1 << (_num & 0x1F));
			return false;
		}

		public virtual bool ms_EV_EF_OFF(int _num)
		{
			// XOR with all 32 bits set keeps every bit except the target one, so the AND clears
			// only that flag.
			ef[_num >> 5] &= (int)((Int64)4294967295 ^ (1 << (_num & 0x1F)));
			return false;
		}

		// ジャンプ番号チェック
		public virtual bool ms_EV_CHECK_NUMBER()
		{
			int i;
			// Operands are a 2-byte count and that many one-byte block indices, and the entry at
			// jumpNumber picks the block. With indices 4, 7 and 9 and a jumpNumber of 1, the
			// eventer continues at block 7; jumpNumber must be below the count.
			int aryNum = (short)ReadEvent(2);

			jumpAdress = new byte[aryNum];
			for (i = 0; i < aryNum; i++)
			{
				jumpAdress[i] = (byte)ReadEvent(1);
			}

			readPosition[playingNumber] = blockAdress[playingNumber][((jumpAdress[jumpNumber]) & 0x0FF)];

			jumpAdress = null;
			return false;
		}

		public virtual void SetJumpNumber(int _number)
		{
			jumpNumber = _number;
		}

		/// <summary>
		/// 0 always passes. A positive number passes when that ef flag is set and a negative number
		/// when it is clear, so -37 passes while flag 37 is off.
		/// </summary>
		public virtual bool CheckFlag(int _num)
		{
			if (_num == 0)
			{
				return true;
			}

			if (_num > 0)
			{
				if ((ef[(_num >> 5)] & (1 << (_num & 0x1F))) != 0)
				{
					return true;
				}
			}
			else
			{
				_num *= -1;
				if ((ef[(_num >> 5)] & (1 << (_num & 0x1F))) != 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Starts an eventer from the current file using one string id and a flag. It returns true,
		/// ending the turn, only when the eventer couldn't start, which includes a failing flag.
		/// </summary>
		public bool ms_EV_CALL_EVENT()
		{
			exmoji[1] = ReadEventString();
			exdata[0] = (short)ReadEvent(2);

			if (StartSetEventer(string.Empty, exmoji[1], exdata[0]) < 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Holds the eventer on this opcode while a sub-event runs; otherwise it continues in the
		/// same turn.
		/// </summary>
		public bool ms_EV_WAIT_SUB_EVENT()
		{
			if (nowSubEvent >= 0)
			{
				readPosition[playingNumber] -= 2;
			}
			else
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Operand order matches ms_EV_CALL_BLOCK: a one-byte block index, then a 2-byte flag.
		/// </summary>
		public bool ms_EV_JUMP()
		{
			exdata[0] = (byte)ReadEvent(1);
			exdata[1] = (short)ReadEvent(2);

			return ms_EV_JUMP(exdata[0], exdata[1]);
		}
		#endregion EventSystem

		#region CutomCheckEvent

		#region CutomCheckNext
		public bool IsCheckNowEventPlaying()
		{
			// Reflects the count stored by the latest IsPlayEventAll.
			return t[3] > 0;
		}
		/// <summary>
		/// Plays every active slot once and keeps the previous and current play counts in t[4] and
		/// t[3].
		/// </summary>
		public void IsPlayEventAll()
		{
			t[4] = t[3];
			t[3] = PlayAll();
		}
		#endregion CutomCheckNext

		#region EventerBGM
		public bool PlayEventBGM()
		{
			// Each sub-command reads all its operands before checking the BGM id, so an unknown id
			// is skipped without misaligning the stream. Every path returns true, which ends the
			// turn.
			switch (PrevEventNumber)
			{
					case 100:
					{
						exdata[0] = (short)ReadEvent(2);
						if (!Util.IsEnumDefined<AUDIO.eBgmName>(exdata[0]))
						{
							break;
						}

						SingletonMonoBehaviour<AudioManager>.Instance.PlayBgm(((AUDIO.eBgmName)exdata[0]).GetName(), -1f, -1f);
						break;
					}
					case 101:
					{
						exdata[0] = (short)ReadEvent(2);
						// Two extra values with two decimals each, passed to PlayBgm after the
						// name.
						exdataf[0] = GetReadEventFloatShort(2);
						exdataf[1] = GetReadEventFloatShort(2);
						if (!Util.IsEnumDefined<AUDIO.eBgmName>(exdata[0]))
						{
							break;
						}

						SingletonMonoBehaviour<AudioManager>.Instance.PlayBgm(((AUDIO.eBgmName)exdata[0]).GetName(), exdataf[0], exdataf[1]);
						break;
					}
					case 102:
					{
						SingletonMonoBehaviour<AudioManager>.Instance.ChangeBgmVolume(GetReadEventFloatShort(2));
						break;
					}
					case 103:
					{
						SingletonMonoBehaviour<AudioManager>.Instance.IsBgmMute = true;
						break;
					}
					case 104:
					{
						SingletonMonoBehaviour<AudioManager>.Instance.IsBgmMute = false;
						break;
					}
					case 105:
					{
						SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
						break;
					}
					case 106:
					{
						SingletonMonoBehaviour<AudioManager>.Instance.FadeOutBgm(GetReadEventFloatShort(2), -1f);
						break;
					}
					case 107:
					{
						exdata[0] = (short)ReadEvent(2);
						if (!Util.IsEnumDefined<AUDIO.eBgmName>(exdata[0]))
						{
							break;
						}

						SingletonMonoBehaviour<AudioManager>.Instance.LoadBgm(((AUDIO.eBgmName)exdata[0]).GetName());
						break;
					}
					case 108:
					{
						// Reads ids until the first negative one, such as 0xFFFF, then loads every
						// valid name in one call; ids that aren't BGM names are dropped.
						List<string> load_list = new List<string>();
						while (true)
						{
							exdata[0] = (short)ReadEvent(2);
							if (exdata[0] < 0)
							{
								break;
							}
							if (Util.IsEnumDefined<AUDIO.eBgmName>(exdata[0]))
							{
								load_list.Add(((AUDIO.eBgmName)exdata[0]).GetName());
							}
						}
						SingletonMonoBehaviour<AudioManager>.Instance.LoadBgm(load_list.ToArray(), false);
						break;
					}
					case 109:
					{
						SingletonMonoBehaviour<AudioManager>.Instance.LoadBgmMaxCount = (short)ReadEvent(2);
						break;
					}
					case 110:
					{
						SingletonMonoBehaviour<AudioManager>.Instance.DeleteBgm((short)ReadEvent(2));
						break;
					}
					case 111:
					{
						SingletonMonoBehaviour<AudioManager>.Instance.ResetBgm();
						break;
					}
			}

			return true;
		}
		#endregion EventerBGM

		#region EventerSE
		public bool PlayEventSE()
		{
			// Same layout as PlayEventBGM for sound effects; 202 reads its volume with the
			// two-decimal overload.
			switch (PrevEventNumber)
			{
				case 200:
				{
					exdata[0] = (short)ReadEvent(2);
					if (!Util.IsEnumDefined<AUDIO.eSeName>(exdata[0]))
					{
						break;
					}

					SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(((AUDIO.eSeName)exdata[0]).GetName(), 0);
					break;
				}
				case 201:
				{
					exdata[0] = (short)ReadEvent(2);
					exdataf[0] = GetReadEventFloatShort(2);
					if (!Util.IsEnumDefined<AUDIO.eSeName>(exdata[0]))
					{
						break;
					}

					SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(((AUDIO.eSeName)exdata[0]).GetName(), exdataf[0]);
					break;
				}
				case 202:
				{
					SingletonMonoBehaviour<AudioManager>.Instance.ChangeSeVolume(GetReadEventFloatShort());
					break;
				}
				case 203:
				{
					SingletonMonoBehaviour<AudioManager>.Instance.IsSeMute = true;
					break;
				}
				case 204:
				{
					SingletonMonoBehaviour<AudioManager>.Instance.IsSeMute = false;
					break;
				}
				case 205:
				{
					exdata[0] = (short)ReadEvent(2);
					if (!Util.IsEnumDefined<AUDIO.eSeName>(exdata[0]))
					{
						break;
					}

					SingletonMonoBehaviour<AudioManager>.Instance.LoadSe(((AUDIO.eSeName)exdata[0]).GetName());
					break;
				}
				case 206:
				{
					// The id list ends at the first negative value, as in opcode 108.
					List<string> load_list = new List<string>();
					while (true)
					{
						exdata[0] = (short)ReadEvent(2);
						if (exdata[0] < 0)
						{
							break;
						}
						if (Util.IsEnumDefined<AUDIO.eSeName>(exdata[0]))
						{
							load_list.Add(((AUDIO.eSeName)exdata[0]).GetName());
						}
					}
					SingletonMonoBehaviour<AudioManager>.Instance.LoadSe(load_list.ToArray(), false);
					break;
				}
				case 207:
				{
					SingletonMonoBehaviour<AudioManager>.Instance.LoadSeMaxCount = (short)ReadEvent(2);
					break;
				}
				case 208:
				{
					SingletonMonoBehaviour<AudioManager>.Instance.DeleteSe((short)ReadEvent(2));
					break;
				}
				case 209:
				{
					SingletonMonoBehaviour<AudioManager>.Instance.ResetSe();
					break;
				}
			}

			return true;
		}
		#endregion EventerSE

		#region EventerSystemMessage
		public bool PlayEventSystemMessage()
		{
			// 300 shows a message from a string id, 301 holds the eventer by rewinding while the
			// message shows, and 302 sets a wait option with a one-decimal value. The eventer only
			// waits where a 301 appears in the script.
			switch (PrevEventNumber)
			{
				case 300:
					{
						string str = ReadEventString();
						SetSystemMessage(true, str, true);
						break;
					}
				case 301:
					{
						SystemMessageProc();
						break;
					}
				case 302:
					{
						SetSystemMessageWaitOption((short)ReadEvent(2), GetReadEventFloatShort(1));
						break;
					}
			}

			return true;
		}

		/* 時間待機 */
		public void SetSystemMessage(bool _isEvent, string _str, bool _isActive, float _time = 0.0f, int _spriteKind = SYS_MES_SP_DEFAULT, int _fontSize = -1)
		{
			// The wait options are reset to tap only on every call, so a 302 only affects a
			// message if it runs after that message's 300.
			IsSysMes = true;
			IsSysMesEvent = _isEvent;

			InitSystemMessageWaitOption();
			if (_fontSize == -1)
			{
				// _spriteKind indexes SystemMessageSprite, and a font size of -1 selects
				// SystemMessageDefFontSize.
				SingletonMonoBehaviour<UIManager>.Instance.SetSystemMessage(_str, _isActive, SystemMessageSprite[_spriteKind], SystemMessageDefFontSize);
			}
			else
			{
				SingletonMonoBehaviour<UIManager>.Instance.SetSystemMessage(_str, _isActive, SystemMessageSprite[_spriteKind], _fontSize);
			}
			// Backdating the start by _time counts that many seconds as already shown: with _time
			// 0.3, the 0.5 s minimum ends 0.2 s later.
			SysMesWaitTimeSave = Time.time - _time;
			IsSysMesTapWait = false;
			SysMesWaitImage.gameObject.SetActive(false);
		}

		/// <summary>
		/// Returns true while the message still blocks, and false once it is dismissed or when no
		/// message shows. For a script-owned message, the two-byte rewind makes opcode 301 re-read
		/// on each turn.
		/// </summary>
		public bool SystemMessageProc()
		{
			if (!IsSysMes)
			{
				return false;
			}

			// No input can dismiss the message within the first SysMesWaitTime seconds.
			if ((Time.time - SysMesWaitTimeSave) <= SysMesWaitTime)
			{
				if (IsSysMesEvent)
				{
					readPosition[playingNumber] -= 2;
				}
				return true;
			}

			bool IsWait = false;
         
			// Options combine, and any enabled condition dismisses the message. The tap-wait image
			// appears the first time a tap option is checked.
			if ((SysMesWaitOption & 0x01) > 0)
			{
				if (!IsSysMesTapWait)
				{
					IsSysMesTapWait = true;
					SysMesWaitImage.gameObject.SetActive(true);
				}
				IsWait = SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked);
				if (!IsWait)
				{
					IsWait = SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)
					|| SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down);
					if (IsWait)
					{
						SingletonMonoBehaviour<HardKeyManager>.Instance.SetInputKeyDelay();
					}
				}
			}

			if ((SysMesWaitOption & 0x02) > 0)
			{
				if (!IsSysMesTapWait)
				{
					IsSysMesTapWait = true;
					SysMesWaitImage.gameObject.SetActive(true);
				}
				if (!IsWait)
				{
					IsWait = SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Ended);
					if (!IsWait)
					{
						IsWait = SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)
						|| SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down);
						if (IsWait)
						{
							SingletonMonoBehaviour<HardKeyManager>.Instance.SetInputKeyDelay();
						}
					}
				}
			}

			if ((SysMesWaitOption & 0x04) > 0)
			{
				if (!IsWait)
				{
					// The timeout counts from the same backdated start as the minimum wait, so a
					// value of 3.0 dismisses the message about 3 s after it was shown.
					if ((Time.time - SysMesWaitTimeSave) > SysMesWaitOptionValue)
					{
						IsWait = true;
					}
				}
			}

			if (!IsWait)
			{
				if (IsSysMesEvent)
				{
					readPosition[playingNumber] -= 2;
				}
				return true;
			}

			UIManager ui = SingletonMonoBehaviour<UIManager>.Instance;
			// After dismissal the message is hidden and the UI buttons are reset. The 301 turn
			// still ends, and the next turn moves past that opcode.
			IsSysMes = false;
			ui.OffSystemmessage();
			ui.InitButton();
			return false;
		}

		public void InitSystemMessage()
		{
			IsSysMes = false;
			IsSysMesEvent = false;
			SysMesWaitTime = 0.5f;
			SysMesWaitTimeSave = 0.0f;
			InitSystemMessageWaitOption();
			IsSysMesTapWait = false;
		}

		public void InitSystemMessageWaitOption()
		{
			// The default is bit 0x01, dismissal on a click or a key press.
			SysMesWaitOption = 0x1;
			SysMesWaitOptionValue = 0.0f;
		}

		/// <summary>
		/// A positive _option n sets bit n−1 and a negative one clears it, so 3 enables the timeout
		/// and -1 disables click dismissal. The sign is removed first, so both 3 and -3 store
		/// _value as the timeout.
		/// </summary>
		public void SetSystemMessageWaitOption(int _option, float _value)
		{
			if (_option > 0)
			{
				SysMesWaitOption |= (1 << (_option - 1));
			}
			else if (_option < 0)
			{
				_option *= -1;
				SysMesWaitOption &= (0xFFFF ^ (1 << (_option - 1)));
			}
			
			if(_option == 3)
			{
				SysMesWaitOptionValue = _value;
			}
		}
		#endregion EventerSystemMessage

		#region EventerFade
		public bool PlayEventFade()
		{
			// 350 fades in and 351 fades out over a one-decimal time (15 gives 1.5 s); 352 sets
			// the color from a Util.colorList index.
			switch (PrevEventNumber)
			{
				case 350:
					{
						FadeIn(GetReadEventFloatShort(1));
						break;
					}
				case 351:
					{
						FadeOut(GetReadEventFloatShort(1));
						break;
					}
				case 352:
					{
						SetFadeColor(Util.colorList[(short)ReadEvent(2)]);
						break;
					}
			}

			return true;
		}

		public void FadeIn(float _time)
		{
			SingletonMonoBehaviour<UIManager>.Instance.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade).FadeIn(_time);
		}
		public void FadeIn(float _time, Action _action)
		{
			SingletonMonoBehaviour<UIManager>.Instance.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade).FadeIn(_time, _action);
		}

		public void FadeOut(float _time)
		{
			SingletonMonoBehaviour<UIManager>.Instance.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade).FadeOut(_time);
		}
		public void FadeOut(float _time, Action _action)
		{
			SingletonMonoBehaviour<UIManager>.Instance.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade).FadeOut(_time, _action);
		}

		public void SetFadeColor(Color _color)
		{
			SingletonMonoBehaviour<UIManager>.Instance.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade).SetFadeColor(_color);
		}
		#endregion EventerFade

		#region EventerCamera
		public bool PlayEventCamera()
		{
			// Zoom values have two decimals and durations one decimal; 403 reads a character kind
			// and then a number to pick the tracking target.
			switch (PrevEventNumber)
			{
				case 400:
					{
						SetCameraZoom(GetReadEventFloatShort(2));
						break;
					}
				case 401:
					{
						SetCameraZoomFade(GetReadEventFloatShort(2), GetReadEventFloatShort(1), null);
						break;
					}

				case 402:
					{
						SetCameraRotation((short)ReadEvent(2), GetReadEventFloatShort(1));
						break;
					}

				case 403:
					{
						SetCameraTrakingTarget((short)ReadEvent(2), (short)ReadEvent(2));
						break;
					}
				case 404:
					{
                        SetCameraTrakingOn();
						break;
					}
				case 405:
					{
						SetCameraTrakingOff();
						break;
					}
				case 406:
					{
						SetCameraTrakingLate(GetReadEventFloatShort(2));
						break;
					}
			}

			return true;
		}

		public virtual void SetCameraZoom(float _zoom)
		{
			Camera.main.gameObject.GetComponent<BaseCamera>().SetZoom(_zoom);
		}

		/// <summary>
		/// The coroutine runs on this singleton, so Unity stops it if this object is deactivated or
		/// destroyed.
		/// </summary>
		public virtual void SetCameraZoomFade(float _zoom, float _time, Action _action)
		{
			StartCoroutine(Camera.main.gameObject.GetComponent<BaseCamera>().SetZoomFade(_zoom, _time, _action));
		}

		public virtual void SetCameraRotation(int _count, float _time)
		{
			StartCoroutine(Camera.main.gameObject.GetComponent<BaseCamera>().SetRotation(_count, _time));
		}

		public void SetCameraTrakingTarget(int _kind, int _number)
		{
			Camera.main.gameObject.GetComponent<MoveCamera>().TrakingSetting.TargetObject = CharacterManager.Instance.GetCharCtrlClass(_kind, _number).gameObject.transform;
		}

		public void SetCameraTrakingOn()
		{
			Camera.main.gameObject.GetComponent<MoveCamera>().TrakingSetting.IsMove = true;
		}

		public void SetCameraTrakingOff()
		{
			Camera.main.gameObject.GetComponent<MoveCamera>().TrakingSetting.IsMove = false;
		}

		public void SetCameraTrakingLate(float _late)
		{
			Camera.main.gameObject.GetComponent<MoveCamera>().TrakingSetting.LateSpeed = _late;
		}
		#endregion EventerCamera

		#region EventerTelop
		public bool PlayEventTelop()
		{
			// 900 reads a string id and then six signed 2-byte values in parameter order, x, y, w,
			// h, a and a color index, because C# evaluates arguments left to right. 901 waits like
			// 301, and 902 sets wait options like 302.
			switch (PrevEventNumber)
			{
				case 900:
					{
						SetTelop(true, ReadEventString(), true, (short)ReadEvent(2),(short)ReadEvent(2), (short)ReadEvent(2), (short)ReadEvent(2), (short)ReadEvent(2), (short)ReadEvent(2));

						break;
					}
				case 901:
					{
						TelopProc();
						break;
					}
				case 902:
					{
						SetTelopWaitOption((short)ReadEvent(2), GetReadEventFloatShort(1));
						break;
					}
			}

			return true;
		}

		public void SetTelop(bool _isEvent, string _str, bool _isActive, int _x ,int _y, int _w, int _h, int _a, int _color)
		{
			// Unlike SetSystemMessage, the start isn't backdated, so the 0.5 s minimum always
			// starts now.
			IsTelop = true;
			IsTelopEvent = _isEvent;

            InitTelopWaitOption();
			SingletonMonoBehaviour<UIManager>.Instance.SetTelop(_str, _isActive, _x, _y, _w, _h, _a, Util.colorList[_color]);

			TelopWaitTimeSave = Time.time;
			IsTelopTapWait = false;
			TelopTapWaitImage.gameObject.SetActive(false);
		}

		/// <summary>
		/// Same dismissal rules as SystemMessageProc, except that a key press doesn't call
		/// SetInputKeyDelay and the UI buttons aren't reset.
		/// </summary>
		public bool TelopProc()
		{
			if (!IsTelop)
			{
				return false;
			}

			if ((Time.time - TelopWaitTimeSave) <= TelopWaitTime)
			{
				if (IsTelopEvent)
				{
					readPosition[playingNumber] -= 2;
				}
				return true;
			}

			bool IsWait = false;

			if ((TelopWaitOption & 0x01) > 0)
			{
				if (!IsTelopTapWait)
				{
					IsTelopTapWait = true;
					TelopTapWaitImage.gameObject.SetActive(true);
				}
				IsWait = SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked);
				if (!IsWait)
				{
					IsWait = SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)
					|| SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down);
				}
			}

			if ((TelopWaitOption & 0x02) > 0)
			{
				if (!IsTelopTapWait)
				{
					IsTelopTapWait = true;
					TelopTapWaitImage.gameObject.SetActive(true);
				}
				if (!IsWait)
				{
					IsWait = SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Ended);
					if (!IsWait)
					{
						IsWait = SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)
						|| SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down);
					}
				}
			}

			if ((TelopWaitOption & 0x04) > 0)
			{
				if (!IsWait)
				{
					if ((Time.time - TelopWaitTimeSave) > TelopWaitOptionValue)
					{
						IsWait = true;
					}
				}
			}

			if (!IsWait)
			{
				if (IsTelopEvent)
				{
					readPosition[playingNumber] -= 2;
				}
				return true;
			}
			IsTelop = false;
			SingletonMonoBehaviour<UIManager>.Instance.OffTelop();
			return false;
		}

		public void InitTelop()
		{
			IsTelop = false;
			IsTelopEvent = false;
			TelopWaitTime = 0.5f;
			TelopWaitTimeSave = 0.0f;
			InitTelopWaitOption();
			IsTelopTapWait = false;
		}

		public void InitTelopWaitOption()
		{
			TelopWaitOption = 0x1;
			TelopWaitOptionValue = 0.0f;
		}

		/// <summary>
		/// The bit rules match SetSystemMessageWaitOption, including storing _value for both 3 and
		/// -3.
		/// </summary>
		public void SetTelopWaitOption(int _option, float _value)
		{
			if (_option > 0)
			{
				TelopWaitOption |= (1 << (_option - 1));
			}
			else if (_option < 0)
			{
				_option *= -1;
				TelopWaitOption &= (0xFFFF ^ (1 << (_option - 1)));
			}
			
			if(_option == 3)
			{
				TelopWaitOptionValue = _value;
			}
		}
		#endregion EventerTelop

		#region EventerFlash
		public bool PlayEventFlash()
		{
			// 950 reads two Util.colorList indices as unsigned 2-byte values and a one-decimal
			// duration, then starts a one-shot flash.
			switch (PrevEventNumber)
			{
				case 950:
					{
						FlashSet(UserLibrary.Util.colorList[ReadEvent(2)], UserLibrary.Util.colorList[ReadEvent(2)], GetReadEventFloatShort(1), true);

						break;
					}
			}

			return true;
		}

		public void FlashSet(Color _c0, Color _c1, float _time, bool _isOnce)
		{
			// Shows the flash canvas and records the timing that FlashProc later uses to fade and
			// hide it.
			IsFlash = true;
			IsFlashOnce = _isOnce;
			FlashNowColor = _c0;
			FlashColor_0 = _c0;
			FlashColor_1 = _c1;
			FlashProcTime = _time;
			FlashProcEndTime = Time.time + _time;
			SingletonMonoBehaviour<UIManager>.Instance.SetUIActive(UserUI.eUIKind.Canvas_Flash, true);
			// Starts fully transparent, so nothing shows before the first FlashProc.
			FlashImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}

		public void FlashProc()
		{
			if (!IsFlash)
			{
				return;
			}

			// Once the end time passes, the canvas is hidden and the cached image is dropped.
			if (FlashProcEndTime <= Time.time)
			{
				IsFlash = false;
				SingletonMonoBehaviour<UIManager>.Instance.SetUIActive(UserUI.eUIKind.Canvas_Flash, false);
				FlashImage = null;
				return;
			}

			/* alphaの判定はimage -0.5fしてます*/

			if (!IsFlashOnce)
			{
			}
			else
			{
				// Alpha is the remaining fraction minus 0.5: with a 1 s flash it is 0.5 at the
				// start, 0 halfway through, and 0 or below for the second half.
				FlashNowColor.a = ((FlashProcEndTime - Time.time) / FlashProcTime) - 0.5f;
				FlashImage.color = FlashNowColor;
			}
		}
		#endregion EventerFlash
		#endregion CutomCheckEvent
	}
}
