// The start: plays Unity's part for the game's scripts. Registers the scenes, loads LogoScene and runs
// frames, reading one command a line from standard input (DESIGN.md "The start").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Main registers the scenes, starts LogoScene, then reads standard input line by line. Each
/// command becomes input set on Engine plus Engine.Run frames, so scripts see the input as they
/// would during play. Input commands set a state, run frames and clear it. click and show walk the
/// live hierarchy from Roots. All results go to standard output as lines starting with a bracketed
/// tag.
/// </summary>
static class Program {
	static void Main(){
		Engine.ResourcesPath = Path.Combine( AppContext.BaseDirectory, "Resources" );
		SceneContents.RegisterAll();
		// Subscribed before Engine.Start so that LogoScene's own load is reported too.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += ( _scene, _mode ) => Console.WriteLine( "[scene] " + _scene.name + " loaded" );
		Engine.Start( "LogoScene" );

		string line;
		// End of input gives null, which ends the program the same way quit does.
		while( ( line = Console.ReadLine() ) != null ){
			// Runs of spaces act as one separator, and a blank line yields no arguments and is
			// skipped.
			string[] arg = line.Trim().Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			if( arg.Length == 0 ){ continue; }
			switch( arg[ 0 ] ){
				case "quit":
					return;
				case "wait":
					Engine.Run( int.Parse( arg[ 1 ] ) );
					break;
				case "key":
					// 押して N フレーム、離して 1 フレーム (GetButtonUp はその 1 フレーム)
					Engine.SetButton( arg[ 1 ], true );
					Engine.Run( Frames( arg, 2 ) );
					Engine.SetButton( arg[ 1 ], false );
					Engine.Run( 1 );
					break;
				case "axis":
					Engine.SetAxis( arg[ 1 ], Number( arg[ 2 ] ) );
					Engine.Run( Frames( arg, 3 ) );
					// Unlike key and touch, no frame runs after the reset, so only the next
					// command's frames see the zero.
					Engine.SetAxis( arg[ 1 ], 0f );
					break;
				case "touch":
					// 押して N フレーム、離して 1 フレーム (Ended はその 1 フレーム)
					Engine.SetTouch( new Vector2( Number( arg[ 1 ] ), Number( arg[ 2 ] ) ) );
					Engine.Run( Frames( arg, 3 ) );
					Engine.SetTouch( null );
					Engine.Run( 1 );
					break;
				case "drag":
					// 始点で押して 1 フレーム、N フレームで終点へ動かし、離して 1 フレーム
					Vector2 from = new Vector2( Number( arg[ 1 ] ), Number( arg[ 2 ] ) );
					Vector2 to = new Vector2( Number( arg[ 3 ] ), Number( arg[ 4 ] ) );
					int frames = Frames( arg, 5 );
					Engine.SetTouch( from );
					Engine.Run( 1 );
					for( int i = 1; i <= frames; i++ ){
						// Step i moves i/frames of the way: from 0,0 to 100,0 in 4 frames gives
						// 25, 50, 75 and then exactly 100. With a count of 0 the loop is skipped
						// and the release happens at the start point.
						Engine.SetTouch( from + ( to - from ) * ( (float)i / frames ) );
						Engine.Run( 1 );
					}
					Engine.SetTouch( null );
					Engine.Run( 1 );
					break;
				case "click":
					// The path is the rest of the trimmed line after the command word, so spaces
					// inside object names are kept.
					Click( line.Trim().Substring( arg[ 0 ].Length ).Trim() );
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine( "[?] " + line );
					break;
			}
		}
	}

	static int Frames( string[] _arg, int _index ){
		// With no count given, one frame.
		return _arg.Length > _index ? int.Parse( _arg[ _index ] ) : 1;
	}

	static float Number( string _s ){
		return float.Parse( _s, CultureInfo.InvariantCulture );
	}

	/// <summary>
	/// 階層パス (ルート名から) のアクティブな GameObject にクリックを届ける
	/// </summary>
	static void Click( string _path ){
		GameObject target = FindActive( _path );
		if( target == null ){
			Console.WriteLine( "[click] no active object at " + _path );
		}
		else if( !Engine.Click( target ) ){
			Console.WriteLine( "[click] not delivered (no enabled EventSystem or raycasts blocked): " + _path );
		}
	}

	static GameObject FindActive( string _path ){
		string[] parts = _path.Split( '/', StringSplitOptions.RemoveEmptyEntries );
		if( parts.Length == 0 ){ return null; }
		// When several objects share a path, the first match across roots wins.
		foreach( Transform root in Roots() ){
			Transform found = FindActive( root, parts, 0 );
			if( found != null ){ return found.gameObject; }
		}
		return null;
	}

	static Transform FindActive( Transform _t, string[] _parts, int _index ){
		// A name mismatch or an inactive object, including one under an inactive parent, cuts off
		// the whole branch below it.
		if( _t.name != _parts[ _index ] || !_t.gameObject.activeInHierarchy ){ return null; }
		if( _index == _parts.Length - 1 ){ return _t; }
		foreach( Transform child in _t ){
			Transform found = FindActive( child, _parts, _index + 1 );
			if( found != null ){ return found; }
		}
		return null;
	}

	/// <summary>
	/// アクティブなシーン名と、読み込まれた全シーン (DontDestroyOnLoad も) のアクティブな Text を階層順に
	/// </summary>
	static void Show(){
		Console.WriteLine( "[show] " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name );
		foreach( Transform root in Roots() ){
			foreach( Text text in root.GetComponentsInChildren<Text>() ){
				if( !text.isActiveAndEnabled ){ continue; }
				// Carriage returns are dropped and newlines are printed as \n, so each Text stays
				// on one output line.
				Console.WriteLine( "[text] " + PathOf( text.transform ) + ": " + text.text.Replace( "\r", "" ).Replace( "\n", "\\n" ) );
			}
		}
	}

	static List<Transform> Roots(){
		List<Transform> roots = new List<Transform>();
		foreach( Transform t in UnityEngine.Object.FindObjectsOfType<Transform>() ){
			if( t.parent == null ){ roots.Add( t ); }
		}
		return roots;
	}

	static string PathOf( Transform _t ){
		return _t.parent == null ? _t.name : PathOf( _t.parent ) + "/" + _t.name;
	}
}
