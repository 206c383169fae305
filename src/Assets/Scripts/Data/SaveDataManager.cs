/*
 * Reads and writes one binary file per file number and data kind under
 * Application.persistentDataPath. SaveGameData first offers the request to AllSaveLoad, then asks
 * GetSaveDataSize for a buffer length and lets DataReadWrite fill or read a byte buffer, so the
 * subclass decides the layout. The protected helpers pack int, short and string arrays big-endian
 * into that buffer and return the next offset, so a subclass can chain them one after another.
 * Writes to the system file (number 0) are refused until OriginalGameData.SystemSaveDataWriteOK is
 * true.
 */
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// セーブデータ管理の基底
/// ファイル番号とデータの種類ごとに一つのファイルを Application.persistentDataPath に読み書きする
/// </summary>
public class SaveDataManager<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
{
	/// <summary>
	/// 文字列一つ分のバイト数
	/// </summary>
	protected const int SAVE_STRING_SIZE = 100;

	/// <summary>
	/// システムセーブのファイル番号
	/// </summary>
	const int SYSTEM_FILE_NUMBER = 0;

	protected void Awake()
	{
		CheckInstance();
		Init();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected virtual void Init()
	{
	}

	// ----------------------------------------
	// 継承先で決めるデータの中身
	// ----------------------------------------

	/// <summary>
	/// 複数の種類をまとめて読み書きする
	/// まとめて処理したら true
	/// </summary>
	protected virtual bool AllSaveLoad(bool _isSave, int _fileNumber, int _dataKind)
	{
		return false;
	}

	/// <summary>
	/// データのバイト数 (無い種類は -1)
	/// </summary>
	protected virtual int GetSaveDataSize(int _fileNumber, int _dataKind)
	{
		return -1;
	}

	/// <summary>
	/// バッファとデータの読み書き
	/// </summary>
	protected virtual void DataReadWrite(bool _isSave, int _fileNumber, int _dataKind, byte[] _buffer)
	{
	}

	// ----------------------------------------
	// セーブとロード
	// ----------------------------------------

	/// <summary>
	/// セーブ(_isSave == true)またはロード
	/// ロードはファイルが無ければ今のデータのまま
	/// </summary>
	/// <param name="_isSave">true:セーブ false:ロード</param>
	/// <param name="_fileNumber">ファイル番号</param>
	/// <param name="_dataKind">データの種類</param>
	public void SaveGameData(bool _isSave, int _fileNumber, int _dataKind)
	{
		// If the subclass handled this request as a batch, the single-file path below is skipped.
		if (AllSaveLoad(_isSave, _fileNumber, _dataKind)) return;

		int size = GetSaveDataSize(_fileNumber, _dataKind);
		// A negative size means the subclass has no data for this kind, so nothing is read or
		// written.
		if (size < 0) return;

		string path = GetSaveFilePath(_fileNumber, _dataKind);
		// A new buffer is all zero, so on save any bytes DataReadWrite leaves untouched are
		// written as zeros.
		byte[] buffer = new byte[size];

		if (_isSave)
		{
			// システムデータは読み込みが済むまで書き込まない
			if (_fileNumber == SYSTEM_FILE_NUMBER && !OriginalGameData.SystemSaveDataWriteOK) return;

			DataReadWrite(true, _fileNumber, _dataKind, buffer);
			File.WriteAllBytes(path, buffer);
		}
		else
		{
			if (!File.Exists(path)) return;

			byte[] data = File.ReadAllBytes(path);
			// A short file leaves the rest of the buffer zero, and a long one is cut to size. For
			// example, a 10-byte file with size 16 leaves 6 zero bytes, which DataReadWrite reads
			// as zero values.
			System.Array.Copy(data, buffer, System.Math.Min(data.Length, size));
			DataReadWrite(false, _fileNumber, _dataKind, buffer);
		}
	}

	/// <summary>
	/// コルーチンでのセーブ・ロード
	/// 呼んだ時点のデータを処理し、次のフレームで終了処理を呼ぶ
	/// </summary>
	/// <param name="_endAction">終了時の処理</param>
	public IEnumerator AsyncSaveGameData(bool _isSave, int _fileNumber, int _dataKind, System.Action _endAction = null)
	{
		// The whole save or load runs at once, before the first yield; only _endAction waits a
		// frame.
		SaveGameData(_isSave, _fileNumber, _dataKind);
		yield return null;

		if (_endAction != null) _endAction();
	}

	/// <summary>
	/// セーブデータがあるかどうか
	/// </summary>
	public bool IsCheckSaveData(int _fileNumber, int _dataKind)
	{
		return File.Exists(GetSaveFilePath(_fileNumber, _dataKind));
	}

	/// <summary>
	/// ファイル番号と種類ごとのファイルパス
	/// </summary>
	string GetSaveFilePath(int _fileNumber, int _dataKind)
	{
		// Example: file 2, kind 5 gives "save_2_5.dat".
		return Path.Combine(Application.persistentDataPath, "save_" + _fileNumber + "_" + _dataKind + ".dat");
	}

	// ----------------------------------------
	// バッファの読み書き (ビッグエンディアン)
	// ----------------------------------------

	/// <summary>
	/// int配列の読み書き
	/// </summary>
	/// <returns>次の書き込み位置</returns>
	protected int SaveDataWriteReadInt(bool _isSave, int[] _data, int _length, byte[] _buffer, int _index = 0)
	{
		for (int i = 0; i < _length; i++)
		{
			if (_isSave)
			{
				int v = _data[i];
				// Most significant byte first: 0x01020304 is stored as 01 02 03 04. Each cast
				// keeps the low 8 bits, so negative values round-trip.
				_buffer[_index] = (byte)(v >> 24);
				_buffer[_index + 1] = (byte)(v >> 16);
				_buffer[_index + 2] = (byte)(v >> 8);
				_buffer[_index + 3] = (byte)v;
			}
			else
			{
				// The first byte shifted by 24 fills the sign bit again. Each value takes 4 bytes,
				// so the returned index is _index + 4 * _length.
				_data[i] = (_buffer[_index] << 24) | (_buffer[_index + 1] << 16) | (_buffer[_index + 2] << 8) | _buffer[_index + 3];
			}
			_index += 4;
		}
		return _index;
	}

	/// <summary>
	/// short配列の読み書き
	/// </summary>
	/// <returns>次の書き込み位置</returns>
	protected int SaveDataWriteReadShort(bool _isSave, short[] _data, int _length, byte[] _buffer, int _index = 0)
	{
		for (int i = 0; i < _length; i++)
		{
			if (_isSave)
			{
				short v = _data[i];
				_buffer[_index] = (byte)(v >> 8);
				_buffer[_index + 1] = (byte)v;
			}
			else
			{
				// The cast back to short restores negatives. For example, FF FE becomes 0xFFFE,
				// which is -2.
				_data[i] = (short)((_buffer[_index] << 8) | _buffer[_index + 1]);
			}
			_index += 2;
		}
		return _index;
	}

	/// <summary>
	/// 文字列配列の読み書き
	/// 一つ SAVE_STRING_SIZE バイトの UTF-8 、余りは 0 埋め
	/// </summary>
	/// <returns>次の書き込み位置</returns>
	protected int SaveDataWriteReadString(bool _isSave, string[] _data, int _length, byte[] _buffer, int _index = 0)
	{
		for (int i = 0; i < _length; i++)
		{
			if (_isSave)
			{
				byte[] bytes = Encoding.UTF8.GetBytes(_data[i]);
				int count = bytes.Length;
				// When the text is too long, count steps back over UTF-8 continuation bytes
				// (10xxxxxx) to a lead byte, so a multi-byte character is never split.
				// bytes[count] is in range here because count is below bytes.Length.
				if (count > SAVE_STRING_SIZE)
				{
					// 文字の途中で切らない
					count = SAVE_STRING_SIZE;
					while (count > 0 && (bytes[count] & 0xC0) == 0x80) count--;
				}
				System.Array.Copy(bytes, 0, _buffer, _index, count);
				// The zero padding up to SAVE_STRING_SIZE is what the load side treats as the end
				// of the text.
				System.Array.Clear(_buffer, _index + count, SAVE_STRING_SIZE - count);
			}
			else
			{
				// Finds the first zero inside this slot. IndexOf returns -1 when there is none,
				// which makes count negative, and that means the slot is full text.
				int count = System.Array.IndexOf(_buffer, (byte)0, _index, SAVE_STRING_SIZE) - _index;
				if (count < 0) count = SAVE_STRING_SIZE;
				_data[i] = Encoding.UTF8.GetString(_buffer, _index, count);
			}
			// Each string always takes exactly SAVE_STRING_SIZE bytes, however long its text is.
			_index += SAVE_STRING_SIZE;
		}
		return _index;
	}
}
