using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class LogoSceneTests {
	[Fact]
	public void LogoFadesThenInitSceneLoadsThroughLoadingManager(){
		Start.Game();
		Image back = GameObject.Find( "Canvas/Back" ).GetComponent<Image>();
		string loaded = null;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += ( _scene, _mode ) => loaded = _scene.name;

		Engine.Run( 5 );
		Assert.InRange( back.color.a, 0.01f, 0.99f );
		Assert.Equal( "LogoScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name );

		Engine.Run( 60 );
		Assert.Equal( "InitScene", loaded );
		Assert.Equal( "InitScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name );
		Assert.Null( GameObject.Find( "LogoScene" ) );
		Assert.NotNull( SingletonMonoBehaviour<LoadingManager>.Instance );
		Assert.Empty( Engine.Errors );
	}
}
