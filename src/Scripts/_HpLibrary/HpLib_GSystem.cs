using System.Text;
using UnityEngine;

namespace UserLibrary
{
	/// <summary>
	/// ライブラリ共通処理 (リソースの読み込み、バイト列の読み出し、文字コード変換)
	/// </summary>
	public class HpLib_GSystem : SingletonMonoBehaviour<HpLib_GSystem>
	{
		// Shift-JIS (.NET ではコードページの登録が必要)
		private static Encoding shiftJis = null;
		private static Encoding ShiftJis
		{
			get
			{
				if (shiftJis == null)
				{
					Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
					shiftJis = Encoding.GetEncoding("shift_jis");
				}
				return shiftJis;
			}
		}

		// 不正なバイト列で例外を出す UTF-8
		private static readonly Encoding utf8Check = new UTF8Encoding(false, true);

		void Awake()
		{
			CheckInstance();
		}

		/// <summary>
		/// Resources のファイル(TextAsset)をバイト列で取得
		/// </summary>
		public byte[] GetLoadResourceBuffer(string _fileName)
		{
			TextAsset asset = Resources.Load<TextAsset>(_fileName);
			return asset.bytes;
		}

		/// <summary>
		/// _pos から _len バイトをビッグエンディアンで読む
		/// </summary>
		public int ConnectRead(byte[] _buffer, int _pos, int _len)
		{
			int val = 0;
			for (int i = 0; i < _len; i++)
			{
				val <<= 8;
				val |= _buffer[_pos + i] & 0x0FF;
			}

			return val;
		}

		/// <summary>
		/// _pos から _len バイトを Shift-JIS の文字列にする
		/// </summary>
		public string ByteShiftJis(byte[] _buffer, int _pos, int _len)
		{
			return ShiftJis.GetString(_buffer, _pos, _len);
		}

		/// <summary>
		/// UTF-8 として読めれば UTF-8、読めなければ Shift-JIS の文字列にする
		/// </summary>
		public static string GetEncodingString(byte[] _buffer)
		{
			try
			{
				return utf8Check.GetString(_buffer);
			}
			catch (DecoderFallbackException)
			{
				return ShiftJis.GetString(_buffer);
			}
		}
	}
}
