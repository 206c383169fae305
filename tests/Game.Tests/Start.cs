using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserUI;
using Xunit;

// The engine stand-in is one global player: tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Starts the game as the Player does: a fresh engine, the scenes registered, LogoScene loaded; then plays it as the
/// Player's commands do (the test classes take these with `using static Start;`).
/// </summary>
static class Start {
	public const string AXIS_X = "L_Axis_X";
	public const string AXIS_Y = "L_Axis_Y";

	/// <summary>The save folder (GAME_DATA_DIR) of the last start.</summary>
	public static string DataDir { get; private set; }

	/// <summary>A first start: an empty save folder.</summary>
	public static void Game(){
		// Each first start gets its own new folder, so no test reads another test's saves.
		Game( Path.Combine( Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString( "N" ) ) );
	}

	/// <summary>A start on the save files in _dataDir (e.g. DataDir again: the next start of the same player).</summary>
	public static void Game( string _dataDir ){
		// Each start begins from a reset engine, so only the save folder carries over from an
		// earlier start.
		Engine.Reset();
		DataDir = _dataDir;
		// Set before Engine.Start, so the scenes it starts already see this start's folder.
		Environment.SetEnvironmentVariable( "GAME_DATA_DIR", _dataDir );
		Engine.ResourcesPath = Path.Combine( AppContext.BaseDirectory, "Resources" );
		SceneContents.RegisterAll();
		Engine.Start( "LogoScene" );
	}

	public static OriginalGameData Dt { get { return OriginalGameData.Instance; } }
	public static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
	public static FieldScene Field { get { return SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field ); } }
	public static BattleScene Battle { get { return SceneManager.Instance.GetScene<BattleScene>( UserScene.eSceneKind.Battle ); } }

	/// <summary>
	/// Starts (a first start, or on the save files of _dataDir) and runs until InitScene has read the data and the
	/// title takes input
	/// </summary>
	public static OriginalGameData Title( string _dataDir = null ){
		if( _dataDir == null ){
			Game();
		}
		else {
			Game( _dataDir );
		}
		RunUntil( () => ActiveScene == "TitleScene" );
		// Reaching TitleScene is not enough for the title to take input. These 30 frames come
		// before the first Press.
		Engine.Run( 30 );
		return Dt;
	}

	/// <summary>
	/// Starts as Title does, then key A on the title until the map takes input; a first start stands on the start
	/// map's (4,4)
	/// </summary>
	public static FieldScene ToField( string _dataDir = null ){
		Title( _dataDir );
		Press( "A" );
		WaitField();
		// Only a first start has a known position. A continue stands wherever its save put it.
		if( _dataDir == null ){
			Assert.Equal( (4, 4), Tile() );
		}
		return Field;
	}

	/// <summary>Until the field is loaded and takes input</summary>
	public static void WaitField(){
		RunUntil( () => Field != null && !SceneChangeManager.Instance.IsNowSceneChange );
		// The scene change ending is not yet input. These 60 frames let the field settle before
		// the next command.
		Engine.Run( 60 );
	}

	public static void RunUntil( Func<bool> _isDone, int _frames = 900 ){
		// The condition is checked before every frame, so a condition already true runs no frames.
		// After _frames frames the assert fails.
		for( int i = 0; i < _frames && !_isDone(); i++ ){
			Engine.Run( 1 );
		}
		Assert.True( _isDone() );
	}

	/// <summary>A button pressed for a frame, then 20 frames</summary>
	public static void Press( string _button ){
		Engine.SetButton( _button, true );
		// The button is held for exactly one frame, so the game sees one press and not a hold.
		Engine.Run( 1 );
		Engine.SetButton( _button, false );
		Engine.Run( 20 );
	}

	public static void Click( GameObject _target ){
		// A failed click fails here at once, rather than in a later wait on a screen that never
		// changes.
		Assert.True( Engine.Click( _target ) );
		Engine.Run( 2 );
	}

	public static void Click( eUIKind _kind, string _path ){
		Click( UIManager.Instance.GetUIChild<Transform>( _kind, _path ).gameObject );
	}

	/// <summary>The GameObject at that hierarchy path, root name first (as the Player's click takes it)</summary>
	public static GameObject Find( string _path ){
		GameObject go = GameObject.Find( _path );
		Assert.True( go != null, _path );
		return go;
	}

	public static string TextOf( string _path ){
		return Find( _path ).GetComponent<Text>().text;
	}

	public static string TextOf( eUIKind _kind, string _path ){
		return UIManager.Instance.GetUIChild<Text>( _kind, _path ).text;
	}

	/// <summary>The message window's text</summary>
	public static string TalkText(){
		return TextOf( eUIKind.Canvas_Talk, "Window/Text" );
	}

	public static bool IsActive( eUIKind _kind ){
		return UIManager.Instance.IsUIActive( _kind );
	}

	/// <summary>The player's tile, counted from the map's top left</summary>
	public static (int x, int y) Tile(){
		Vector3 pos = Field.MainPlayer.localPosition;
		// A tile is 0.24 units wide. y is negated because rows count downward, and the cast
		// truncates. For example, (1.30, -1.0) gives (5, 4).
		return ( (int)( pos.x / 0.24f ), (int)( -pos.y / 0.24f ) );
	}

	/// <summary>
	/// Holds the stick until the player has entered _tiles more tiles (or 300 frames when something stops it), then
	/// lets go and lets the step end
	/// </summary>
	public static void Walk( string _axis, float _value, int _tiles ){
		var last = Tile();
		Engine.SetAxis( _axis, _value );
		// This counts tile changes, not distance. The 300-frame cap ends the walk when something
		// blocks the player, even if _tiles is left unmet, and does not fail.
		for( int i = 0; i < 300 && _tiles > 0; i++ ){
			Engine.Run( 1 );
			if( Tile() != last ){
				last = Tile();
				_tiles--;
			}
		}
		Engine.SetAxis( _axis, 0f );
		// After letting go, 30 frames let the step under way finish on its tile.
		Engine.Run( 30 );
	}

	// ---------------------------------------- battle

	public static Button AttackButton { get { return UIManager.Instance.GetUIChild<Button>( eUIKind.Canvas_Battle_Command, "Group1/AttackButton" ); } }

	/// <summary>
	/// A battle of the encounter table _tableKey as CharacterManager.CheckEncountArea starts it, until the commands
	/// take input
	/// </summary>
	public static void StartBattle( int _tableKey ){
		Field.SetEncount( true, false );
		// The test fails at once if CheckEncount returns false, rather than after 900 frames
		// waiting for a battle.
		Assert.True( Field.EncParent.GetComponentInChildren<EncountTable>().CheckEncount( _tableKey ) );
		RunUntil( () => Battle != null );
		WaitCommand();
	}

	/// <summary>Until the commands take input (the battle's UI is in and the buttons are enabled)</summary>
	public static void WaitCommand(){
		Engine.Run( 2 );
		RunUntil( () => AttackButton.interactable, 1500 );
	}

	/// <summary>Attacks at every command until the canvas shows (the result or the game over)</summary>
	public static void AttackUntil( eUIKind _kind ){
		for( int i = 0; i < 6000 && !IsActive( _kind ); i++ ){
			// The test clicks only when the button is shown and enabled. Between commands it just
			// runs frames, up to 6000.
			if( AttackButton.gameObject.activeInHierarchy && AttackButton.interactable ){
				Click( AttackButton.gameObject );
			}
			Engine.Run( 1 );
		}
		Assert.True( IsActive( _kind ) );
	}

	/// <summary>Key A through the result until the field takes input again</summary>
	public static void LeaveResult(){
		// At most 20 presses. Each is followed by 50 frames in all, so the result screens have
		// time to move on.
		for( int i = 0; i < 20 && ActiveScene != "FieldScene"; i++ ){
			Press( "A" );
			Engine.Run( 30 );
		}
		WaitField();
	}
}
