/*
 * Follows the boot path: Start.Game plays the logo and the loads, Title() boots to the title
 * either on defaults or from the saves in a data folder, and Press or Click goes on from there. A
 * save written during one test's run is read back by booting again with Start.DataDir, which is
 * how the new-game and locale tests check what persisted. The last test creates, plays and frees
 * an effect through EffectManager.
 */
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserLibrary;
using Xunit;
using static Start;

/// <summary>
/// Jobs 1-3 as the Player runs them: the logo, the boot load in InitScene, the title, and into the field.
/// </summary>
public class BootTests {
	[Fact]
	public void LogoFadesThenInitSceneLoadsThroughLoadingManager(){
		Start.Game();
		Image back = GameObject.Find( "Canvas/Back" ).GetComponent<Image>();
		string loaded = null;
		// Records the name of each scene loaded, so the test can tell InitScene was loaded and not
		// only made active.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += ( _scene, _mode ) => loaded = _scene.name;

		Engine.Run( 5 );
		// After 5 frames the logo's back image is partly transparent, so the fade is under way.
		Assert.InRange( back.color.a, 0.01f, 0.99f );
		Assert.Equal( "LogoScene", ActiveScene );

		// 20 frames in all: InitScene is loaded and the logo objects are gone, while
		// LoadingManager lives under DontDestroyObject.
		Engine.Run( 15 );
		Assert.Equal( "InitScene", loaded );
		Assert.Equal( "InitScene", ActiveScene );
		Assert.Null( GameObject.Find( "LogoScene" ) );
		Assert.NotNull( GameObject.Find( "DontDestroyObject/Manager/LoadingManager" ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void BootReadsTheDataListsAndShowsTheTitleOnDefaults(){
		// Without a data folder the boot reads the Japanese lists and uses the first-start
		// defaults.
		OriginalGameData dt = Title();
		Assert.Equal( "斬撃", dt.skillStr[ 0, 0 ] );
		Assert.Equal( "ポーション", dt.itemStr[ 0, 0 ] );
		Assert.Equal( LocaleManager.eLocaleLanguage.JP, LocaleManager.Instance.m_now_language );
		// DontDestoryCreator のマネージャー
		Assert.NotNull( GameObject.Find( "DontDestroyObject/Manager/AudioManager(Clone)" ).GetComponent<AudioManager>() );
		Assert.NotNull( GameObject.Find( "DontDestroyObject/Library/admob(Clone)" ).GetComponent<AdMobManager>() );
		// 初回起動: セーブ無しの初期値と開始マップ
		Assert.Equal( 0.7f, dt.SysBgmVol );
		Assert.Equal( 0, dt.dataParty[ 0 ] );
		Assert.Equal( InitSceneContent.START_MAP_ID, dt.UserMapID );
		Assert.NotNull( SceneManager.Instance.GetScene<TitleScene>( UserScene.eSceneKind.Title ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void KeyAOnTheTitleLoadsFieldSceneWithTheStartMap(){
		Title();
		Press( "A" );
		// 100 frames after A are enough for the field and its map load.
		Engine.Run( 100 );

		Assert.Equal( "FieldScene", ActiveScene );
		Assert.NotNull( Field );
		// LoadingMapData ran to its end
		Assert.False( SceneChangeManager.Instance.IsNowSceneChange );
		Assert.Equal( InitSceneContent.START_MAP_ID, SceneChangeDataHold.Instance.MapID );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void AfterASaveNewGameAsksTwice_NoKeepsTheSave_YesYesStartsCleanOnTheStartMap(){
		ToField();
		// Makes the data differ from a new game (a moved tile, a party member, items, gold and
		// flag 301), then autosaves it.
		Walk( AXIS_X, 1f, 2 );
		Dt.dataParty[ 1 ] = 1;
		Dt.dataItem[ 0 ] = 3;
		Dt.UserGold = 40;
		GEvent.Instance.ms_EV_EF_ON( 301 );
		Dt.ProcAutoSave( -1 );

		// Rebooting from Start.DataDir reads that save, so the title offers Continue.
		Title( Start.DataDir );
		Assert.Equal( LocaleTextNames.GetLocaleText( LocaleTextNames.TITLE_CMD_CONTINUE_ID ), TextOf( "Canvas/Command/Continue/Text" ) );
		Assert.Null( GameObject.Find( "Canvas/Command/Transfor" ) );
		Click( Find( "Canvas/Command/NewGame" ) );
		Assert.Equal( LocaleTextNames.GetLocaleText( LocaleTextNames.TITLE_NEWGAME_CHECK_ID ), TextOf( "Canvas/Check/Text" ) );
		Click( Find( "Canvas/Check/No" ) );
		Assert.Null( GameObject.Find( "Canvas/Check" ) );
		// No closes the check and keeps the party and the gold.
		Assert.Equal( ( 1, 40 ), ( (int)Dt.dataParty[ 1 ], Dt.UserGold ) );

		Click( Find( "Canvas/Command/NewGame" ) );
		Click( Find( "Canvas/Check/Yes" ) );
		Assert.Equal( LocaleTextNames.GetLocaleText( LocaleTextNames.TITLE_NEWGAME_CHECK_2_ID ), TextOf( "Canvas/Check/Text" ) );
		// A second Yes is needed; the new game then restores the start map, the tile (4, 4), an
		// empty party slot, no items or gold, and flag 301 off.
		Click( Find( "Canvas/Check/Yes" ) );
		WaitField();
		Assert.Equal( InitSceneContent.START_MAP_ID, Dt.UserMapID );
		Assert.Equal( (4, 4), Tile() );
		Assert.Equal( ( -1, 0, 0 ), ( (int)Dt.dataParty[ 1 ], Dt.GetItem( 0 ), Dt.UserGold ) );
		Assert.False( GEvent.Instance.CheckFlag( 301 ) );

		// 前のセーブは消えている
		Title( Start.DataDir );
		Assert.Equal( ( -1, 0 ), ( (int)Dt.dataParty[ 1 ], Dt.UserGold ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void BootReadsTheSaveFilesOfTheLastStart(){
		OriginalGameData dt = Title();
		// The EN locale and the map and gold are saved in separate calls; booting from the folder
		// restores both, with the English lists loaded.
		dt.dataLocale[ 0 ] = (int)LocaleManager.eLocaleLanguage.EN;
		dt.SaveGameData( true, 0, 1 );
		dt.UserMapID = 1;
		dt.UserGold = 120;
		dt.SaveGameData( true, 1, 12 );

		dt = Title( Start.DataDir );
		Assert.Equal( LocaleManager.eLocaleLanguage.EN, LocaleManager.Instance.m_now_language );
		Assert.Equal( "Slash", dt.skillStr[ 0, 0 ] );
		Assert.Equal( "Potion", dt.itemStr[ 0, 0 ] );
		Assert.Equal( 1, dt.UserMapID );
		Assert.Equal( 120, dt.UserGold );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void AnEffectWaitsThenPlaysOnceAndFreesItsView(){
		Title();
		EffectManager eff = EffectManager.Instance;

		// The effect waits unplayed; after 40 frames its view is shown.
		int id = eff.CreateEffectDataList( 8, Vector2.zero, false, 0, 0, EffectManager.SCENE_KIND_ALL, false );
		Engine.Run( 40 );
		Assert.True( eff.GetViewList( id ).IsView );

		// 30 コマ 30 fps の仮のエフェクト
		eff.PlayWaitingAnimetionIndex( id, EffectManager.SCENE_KIND_ALL );
		// 70 frames after play starts, the view is freed and no longer waits.
		Engine.Run( 70 );
		Assert.False( eff.GetViewList( id ).IsView );
		Assert.False( eff.GetViewList( id ).IsEventWait );
		Assert.Empty( Engine.Errors );
	}
}
