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
	public static void Game(){
		Engine.Reset();
		Environment.SetEnvironmentVariable( "GAME_DATA_DIR", Path.Combine( Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString( "N" ) ) );
		Engine.ResourcesPath = Path.Combine( AppContext.BaseDirectory, "Resources" );
		SceneContents.RegisterAll();
		Engine.Start( "LogoScene" );
	}
}
