// The start: plays Unity's part for the game's scripts. Registers the scenes, loads LogoScene and runs
// frames, reading one command a line from standard input (DESIGN.md "The start").
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

static class Program {
	static void Main(){
		Engine.ResourcesPath = Path.Combine( AppContext.BaseDirectory, "Resources" );
		SceneContents.RegisterAll();
		SceneManager.sceneLoaded += ( _scene, _mode ) => Console.WriteLine( "[scene] " + _scene.name + " loaded" );
		Engine.Start( "LogoScene" );

		string line;
		while( ( line = Console.ReadLine() ) != null ){
			string[] arg = line.Trim().Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			if( arg.Length == 0 ){ continue; }
			switch( arg[ 0 ] ){
				case "quit":
					return;
				case "wait":
					Engine.Run( int.Parse( arg[ 1 ] ) );
					break;
				case "show":
					Console.WriteLine( "[show] " + SceneManager.GetActiveScene().name );
					break;
				default:
					Console.WriteLine( "[?] " + line );
					break;
			}
		}
	}
}
