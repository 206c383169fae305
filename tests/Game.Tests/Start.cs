using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

// The engine stand-in is one global player: tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Starts the game as the Player does: a fresh engine, the scenes registered, LogoScene loaded.
/// </summary>
static class Start {
	/// <summary>The save folder (GAME_DATA_DIR) of the last start.</summary>
	public static string DataDir { get; private set; }

	/// <summary>A first start: an empty save folder.</summary>
	public static void Game(){
		Game( Path.Combine( Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString( "N" ) ) );
	}

	/// <summary>A start on the save files in _dataDir (e.g. DataDir again: the next start of the same player).</summary>
	public static void Game( string _dataDir ){
		Engine.Reset();
		DataDir = _dataDir;
		Environment.SetEnvironmentVariable( "GAME_DATA_DIR", _dataDir );
		Engine.ResourcesPath = Path.Combine( AppContext.BaseDirectory, "Resources" );
		SceneContents.RegisterAll();
		Engine.Start( "LogoScene" );
	}
}
