using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

/// <summary>
/// Writes an event file in the layout HpLib_Event.SetEventer reads (name count, names ending in 0x0A, per name a
/// 4-byte offset and 2-byte size, then per eventer its block count, block addresses and code; all big-endian)
/// and its string table ev_str_<file>_jp (11 header bytes, 4-byte count, strings ending in 0x0A) into the
/// Resources folder that the game reads (Engine.ResourcesPath: the test output's copy).
/// </summary>
static class EventScript {
	public static void Write( string _file, string[] _strings, params (string name, Code[] blocks)[] _eventers ){
		var names = new List<byte>();
		var bodies = new List<byte[]>();
		foreach( var e in _eventers ){
			names.AddRange( Encoding.UTF8.GetBytes( e.name ) );
			names.Add( 0x0A );
			// Each body starts with its block count.
			var body = new Code().Short( e.blocks.Length );
			var code = new List<byte>();
			foreach( Code b in e.blocks ){
				// Block addresses count from the start of the code, after the address list.
				body.Short( code.Count );
				code.AddRange( b.Bytes );
			}
			body.Bytes.AddRange( code );
			bodies.Add( body.Bytes.ToArray() );
		}

		// 名前表の終わり - 1 からの位置
		var file = new List<byte> { (byte)_eventers.Length };
		file.AddRange( names );
		// One 6-byte entry per eventer; with one eventer the first body starts at 1 + 6 = 7.
		int offset = 1 + 6 * _eventers.Length;
		foreach( byte[] body in bodies ){
			file.AddRange( BigEndian( offset, 4 ) );
			file.AddRange( BigEndian( body.Length, 2 ) );
			offset += body.Length;
		}
		foreach( byte[] body in bodies ){ file.AddRange( body ); }
		File.WriteAllBytes( Path.Combine( Engine.ResourcesPath, _file + ".bytes" ), file.ToArray() );

		// Eleven zero header bytes before the 4-byte count.
		var table = new List<byte>( new byte[ 11 ] );
		table.AddRange( BigEndian( _strings.Length, 4 ) );
		foreach( string s in _strings ){
			table.AddRange( Encoding.UTF8.GetBytes( s ) );
			table.Add( 0x0A );
		}
		File.WriteAllBytes( Path.Combine( Engine.ResourcesPath, "ev_str_" + _file + "_jp.bytes" ), table.ToArray() );
	}

	static byte[] BigEndian( int _value, int _length ){
		var bytes = new byte[ _length ];
		// Writes the most significant byte first: 290 with length 2 gives 0x01, 0x22. Higher bits
		// beyond the length are dropped.
		for( int i = 0; i < _length; i++ ){ bytes[ i ] = (byte)( _value >> ( 8 * ( _length - 1 - i ) ) ); }
		return bytes;
	}

	/// <summary>
	/// One block's code: opcodes and their arguments (strings by their 1-based number in the table).
	/// </summary>
	public class Code {
		public readonly List<byte> Bytes = new List<byte>();
		public Code Short( int _value ){ Bytes.AddRange( BigEndian( _value, 2 ) ); return this; }
		public Code Byte( int _value ){ Bytes.Add( (byte)_value ); return this; }
		public Code Finish(){ return Short( 1 ); }
		/// <summary>
		/// The block index is one byte; the flag is two.
		/// </summary>
		public Code Jump( int _block, int _flag ){ return Short( 2 ).Byte( _block ).Short( _flag ); }
		public Code Call( int _block, int _flag ){ return Short( 3 ).Byte( _block ).Short( _flag ); }
		public Code Back(){ return Short( 4 ); }
		public Code FlagOn( int _flag ){ return Short( 11 ).Short( _flag ); }
		public Code FlagOff( int _flag ){ return Short( 12 ).Short( _flag ); }
		public Code Talk( int _title, int _mes ){ return Short( 13 ).Short( _title ).Short( _mes ); }
	}
}
