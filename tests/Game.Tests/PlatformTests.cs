using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserLibrary;
using UserUI;
using Xunit;
using static Start;

/// <summary>
/// Jobs 18-20, 22 and 23 as the Player runs them: language, the debug menu (Canvas_Debug of LogoScene's persistent
/// managers, ev_debug for its Event page), ads and the platform bridge, frame rate and safe area, buttons; then the
/// rules they rest on.
/// </summary>
public class PlatformTests {
	/// <summary>
	/// Debug menu paths; a list entry is LIST plus its index.
	/// </summary>
	const string DEBUG = "DontDestroyObject/Canvas_Debug/Debug/";
	const string LIST = "/MainView/Viewport/Content/Node";

	/// <summary>
	/// Clicks an object of the debug menu (path under Canvas_Debug/Debug), then runs two frames
	/// </summary>
	static void Debug( string _path ){
		Click( Find( DEBUG + _path ) );
	}

	/// <summary>
	/// Plays an eventer of ev_debug from the debug menu's Event page (0 FLAG_1, 1 AD_INTERSTITIAL, 2 LONG_TALK), closes
	/// the menu and returns the talk it shows
	/// </summary>
	static string PlayDebugEvent( int _node ){
		// Opens the menu, goes to the Event page, plays the entry, then closes the menu. The talk
		// shows only after the close, within the 60 frames.
		Debug( "Off/Debug" );
		Debug( "On/Event" );
		Debug( "Event" + LIST + _node );
		Debug( "On/Close" );
		Engine.Run( 60 );
		return TalkText();
	}

	/// <summary>
	/// Warps to map _map from the open debug menu's Map page, then back to its top page
	/// </summary>
	static void DebugWarp( int _map ){
		Debug( "On/Field" );
		Debug( "Field/Map" );
		Debug( "Map" + LIST + _map );
		// 120 frames cover the map change.
		Engine.Run( 120 );
		Debug( "Map/Back" );
		Debug( "Field/Back" );
	}

	// ---------------------------------------- 18 language

	[Fact]
	public void ASavedLanguageChangesTheLocaleTextsAndTheEventStringsRead_EnglishIsBrokenAtWordEnds(){
		ToField();
		Assert.Equal( "メニュー", TextOf( "Canvas_Field/ItemMenu/Text" ) );
		string jp = PlayDebugEvent( 2 );
		Assert.StartsWith( "これは長い一行の文章で", jp );
		// Japanese is not broken into lines; English is broken at word ends.
		Assert.DoesNotContain( "\n", jp );

		// the system file's language setting, read by LocaleManager.InitSetting at the next start
		Dt.dataLocale[ 0 ] = (int)LocaleManager.eLocaleLanguage.EN;
		// Writes the system file so the restart reads EN.
		Dt.SaveGameData( true, 0, 1 );
		ToField( Start.DataDir );
		Assert.Equal( LocaleManager.eLocaleLanguage.EN, LocaleManager.Instance.m_now_language );
		Assert.Equal( "Menu", TextOf( "Canvas_Field/ItemMenu/Text" ) );
		Assert.Equal( "Yes", TextOf( eUIKind.Canvas_HeroPoint, "Window/Yes/Text" ) );
		string en = PlayDebugEvent( 2 );
		Assert.Contains( "\n", en );
		Assert.Equal( "This is one long line of text, written to see whether the message window breaks it at the ends of words.", en.Replace( "\n", "" ).Trim() );
		Assert.Empty( Engine.Errors );
	}

	// ---------------------------------------- 19 debug menu

	[Fact]
	public void TheDebugMenuWarpsToAnotherMap_CloseLetsTheFieldGoOn(){
		ToField();
		Assert.Equal( 0, Dt.UserMapID );
		Debug( "Off/Debug" );
		Assert.True( DebugController.Instance.IsCheckDebugProc() );
		Debug( "On/Field" );
		Debug( "Field/Map" );
		Assert.Equal( "1 : map_1", TextOf( DEBUG + "Map" + LIST + "1/Text" ) );
		Debug( "Map" + LIST + "1" );
		Engine.Run( 120 );
		Assert.Equal( 1, Dt.UserMapID );

		Debug( "Map/Back" );
		Debug( "Field/Back" );
		Debug( "On/Close" );
		Assert.False( DebugController.Instance.IsCheckDebugProc() );
		Engine.Run( 60 );
		// the house's start event plays once the menu is closed
		Assert.Equal( "静かな家だ。", TalkText() );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void DebugPagesToggleAFlag_AddTheChosenCountOfAnItem_AndASliderSetsTheEncounterSteps(){
		ToField();
		Debug( "Off/Debug" );
		Debug( "On/Flag" );
		Debug( "Flag" + LIST + "0" );
		Assert.True( GEvent.Instance.CheckFlag( 1 ) );
		Debug( "Flag" + LIST + "0" );
		Assert.False( GEvent.Instance.CheckFlag( 1 ) );

		Debug( "Flag/Back" );
		Debug( "On/Item" );
		Debug( "Item" + LIST + "0" );
		// A click adds the chosen count, which starts at 0. Plus10 and Minus1 then change what the
		// next click adds.
		Assert.Equal( 0, Dt.GetItem( 0 ) );
		Debug( "Item/Plus10" );
		Debug( "Item" + LIST + "0" );
		Assert.Equal( 10, Dt.GetItem( 0 ) );
		Assert.Equal( "0：ポーション\n所持数：10個", TextOf( DEBUG + "Item" + LIST + "0/Text" ) );
		Debug( "Item/Minus1" );
		Debug( "Item" + LIST + "0" );
		Assert.Equal( 9, Dt.GetItem( 0 ) );

		// a press in the middle of the slider (10 .. 60 steps)
		Debug( "Item/Back" );
		// The middle of 10 .. 60 is 35.
		Debug( "On/Field" );
		Debug( "Field/EncLowMin/Slider" );
		Assert.Equal( 35, DebugController.Instance.DebugEncLowMin );
		Assert.Equal( "35 歩", TextOf( DEBUG + "Field/EncLowMin/Value" ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void ADebugSaveSlotIsLoadedBackThroughTheTitle_AnEmptySlotCannotBeLoaded(){
		ToField();
		Debug( "Off/Debug" );
		DebugWarp( 1 );
		// slot 0 of the list is the game's own slot 1 (the autosave writes it too): save on 1
		Debug( "On/Save" );
		Debug( "Save" + LIST + "1" );
		Debug( "Save/Back" );
		DebugWarp( 0 );
		Assert.Equal( 0, Dt.UserMapID );

		Debug( "On/Load" );
		// Slot 2 was never saved, so it cannot be loaded.
		Assert.False( Find( DEBUG + "Load" + LIST + "2" ).GetComponent<Button>().interactable );
		Debug( "Load" + LIST + "1" );
		// Loading sets the map at once and then goes to the title. Continuing from the title must
		// keep map 1.
		Assert.Equal( 1, Dt.UserMapID );
		RunUntil( () => ActiveScene == "TitleScene" );
		Engine.Run( 60 );
		Debug( "Load/Back" );
		Debug( "On/Close" );
		Engine.Run( 30 );
		Press( "A" );
		WaitField();
		Assert.Equal( 1, Dt.UserMapID );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheEncounterPageListsTheTablesAndStartsABattleWithTheChosenOne(){
		ToField();
		Debug( "Off/Debug" );
		Debug( "On/Field" );
		Debug( "Field/Enc" );
		// table key 0: Slime or Bat, key 1: Golem
		Assert.Equal( "管理番号：0\n敵番号：1\n", TextOf( DEBUG + "Enc" + LIST + "1/Text" ) );
		Assert.Equal( "管理番号：1\n敵番号：2\n", TextOf( DEBUG + "Enc" + LIST + "2/Text" ) );
		Debug( "Enc" + LIST + "2" );
		Debug( "Enc/Back" );
		Debug( "Field/Back" );
		Debug( "On/Close" );
		RunUntil( () => ActiveScene == "BattleScene" );
		Assert.Empty( Engine.Errors );
	}

	// ---------------------------------------- 20 ads and platform

	[Fact]
	public void AnInterstitialRequestReturnsToPlayWithNothingGiven(){
		ToField();
		int gold = Dt.UserGold;
		int heroPoint = Dt.HeroPoint;
		Assert.Equal( "広告のあと、ゲームに戻った。", PlayDebugEvent( 1 ) );
		Assert.False( AdMobManager.IsNowInterstitialDisplay() );
		Assert.Equal( gold, Dt.UserGold );
		Assert.Equal( heroPoint, Dt.HeroPoint );
		Assert.False( Dt.IsPremium() );
		Assert.True( Find( "Canvas_Field/AdsButton" ).activeInHierarchy );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheFieldsAdButtonAsksForAVideoForAStar_NotAvailableGivesNothing_UnityAdsSaysItCannotLoad(){
		ToField();
		int heroPoint = Dt.HeroPoint;
		Click( Find( "Canvas_Field/AdsButton" ) );
		// 28 frames let the window open before its text is read.
		Engine.Run( 28 );
		Assert.Equal( LocaleTextNames.GetLocaleText( LocaleTextNames.BILL_WATCH_VIDEO_ID ).Replace( "【所持数値】", heroPoint.ToString() ),
			TextOf( eUIKind.Canvas_HeroPoint, "Window/Text" ) );
		// はい: the rewarded video goes to the platform, whose Android side answers "0" (no ad)
		Click( eUIKind.Canvas_HeroPoint, "Window/Yes" );
		Engine.Run( 28 );
		Assert.False( IsActive( eUIKind.Canvas_HeroPoint ) );
		Assert.Equal( heroPoint, Dt.HeroPoint );

		bool isSuccess = false;
		// Unity Ads cannot load here, so the success callback must never run.
		UnityAds.Instance.ShowAds( () => isSuccess = true );
		Engine.Run( 2 );
		Assert.Equal( LocaleTextNames.GetLocaleText( eText_Etc.UnityNetNotLoad ), TextOf( eUIKind.Canvas_SystemMessage, "Window/Text" ) );
		Assert.False( isSuccess );
		Assert.Equal( heroPoint, Dt.HeroPoint );
		Assert.False( Dt.IsPremium() );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheResultsAdButtonAsksForAVideo_TheAndroidSidesNoAdEndsInTheNotAvailableBranch_NothingIsDoubled(){
		ToField();
		StartBattle( 0 );
		AttackUntil( eUIKind.Canvas_Battle_Result );
		Engine.Run( 120 );
		int gold = Dt.UserGold;
		int exp = Dt.dataChara[ 0 ][ 1 ];
		GameObject adsButton = UIManager.Instance.GetUIChild<Transform>( eUIKind.Canvas_Battle_Result, "panel/Window/adsButton" ).gameObject;
		// the answer comes on a later frame: input stays off until the not-available branch turns it on
		Assert.True( Engine.Click( adsButton ) );
		UIManager.Instance.EventSystemDisable();
		Engine.Run( 2 );
		Assert.True( UIManager.Instance.IsEventSystemEnable() );
		Assert.True( adsButton.activeSelf );

		LeaveResult();
		Assert.Equal( gold, Dt.UserGold );
		Assert.Equal( exp, Dt.dataChara[ 0 ][ 1 ] );
		Assert.Empty( Engine.Errors );
	}

	// ---------------------------------------- 22 frame rate and safe area

	[Fact]
	public void FpsSettingsReachTargetFrameRateVSyncAndTimeScale(){
		Title();
		FPSManager fps = FPSManager.Instance;
		// vSync is 1 at start; the low-load mode sets it to 2.
		Assert.Equal( 1, QualitySettings.vSyncCount );
		Debug( "Off/Debug" );
		Debug( "On/FPS" );
		Debug( "On/FPSMode" );
		Assert.Equal( 2, QualitySettings.vSyncCount );
		Assert.Equal( "負荷：半分", TextOf( DEBUG + "On/FPSMode/Text" ) );
		Engine.Run( 60 );
		Assert.Equal( "FPS : 60", TextOf( "DontDestroyObject/Canvas/Canvas_FPS/FpsText" ) );

		// without vSync the target frame rate is used, halved by the low setting
		fps.FrameRateSyncType = FPSManager.eSyncType.NonSync;
		// With no sync, the target frame rate applies. The low setting halves it, 40 to 20, while
		// TargetFrameRate keeps the asked 40.
		fps.ChangeTargetFrameRate( 40 );
		Assert.Equal( 40, Application.targetFrameRate );
		Dt.SysFpsLow = true;
		Dt.UpdateFpsLow();
		Assert.Equal( 20, Application.targetFrameRate );
		Assert.Equal( 40, fps.TargetFrameRate );

		fps.ChangeTimeScale( 0.5f );
		float time = Time.time;
		Engine.Run( 60 );
		// 60 frames at 1/60 s each, scaled by 0.5, give 0.5 s of game time.
		Assert.Equal( 0.5f, Time.time - time, 3 );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void OnANotchedTallScreenTheFieldUiMovesDown_OtherwiseItKeepsItsPlace(){
		ToField();
		RectTransform chapter = (RectTransform)Find( "Canvas_Field/Chapter" ).transform;
		RectTransform starCount = (RectTransform)Find( "Canvas_Field/StarCount" ).transform;
		RectTransform panel = (RectTransform)Find( "Canvas_Field/panel" ).transform;
		Assert.Equal( Vector2.zero, chapter.anchoredPosition );
		Assert.Equal( Vector2.zero, starCount.anchoredPosition );
		Assert.Equal( new Vector2( 0, 0 ), panel.anchorMin );
		Assert.Equal( new Vector2( 1, 1 ), panel.anchorMax );

		// iPhone X: 1125 x 2436, safe area clear of the notch and the home bar
		Start.Game();
		// Top inset 2436 - (102 + 2202) = 132 px. Chapter and StarCount must move 88 units down,
		// while the panel's anchorMax stays at (1,1).
		Engine.SetScreen( 1125, 2436, new Rect( 0, 102, 1125, 2202 ) );
		RunUntil( () => ActiveScene == "TitleScene" );
		Engine.Run( 30 );
		Press( "A" );
		WaitField();
		Assert.Equal( new Vector2( 0, -88 ), ( (RectTransform)Find( "Canvas_Field/Chapter" ).transform ).anchoredPosition );
		Assert.Equal( new Vector2( 0, -88 ), ( (RectTransform)Find( "Canvas_Field/StarCount" ).transform ).anchoredPosition );
		Assert.Equal( new Vector2( 1, 1 ), ( (RectTransform)Find( "Canvas_Field/panel" ).transform ).anchorMax );
		Assert.Empty( Engine.Errors );
	}

	// ---------------------------------------- 23 buttons

	[Fact]
	public void EveryButtonOnTheFieldReachesUIManagerOnceAndPlaysTheButtonSound(){
		ToField();
		UIManager ui = UIManager.Instance;
		AudioSource[] seSources = AudioManager.Instance.GetComponentsInChildren<AudioSource>();
		string buttonSe = SeList.Instance.ButtonDefault.GetName();
		ButtonController[] buttons = UnityEngine.Object.FindObjectsOfType<ButtonController>();
		// At least seven buttons, so the loop cannot pass on an empty set.
		Assert.True( buttons.Length >= 7 );
		foreach( ButtonController button in buttons ){
			// Pending events and SE clips are reset before each click, so one button's result
			// cannot count for the next.
			ui.InitButton();
			foreach( AudioSource source in seSources ){
				source.clip = null;
			}
			Assert.True( Engine.Click( button.gameObject ), button.name );
			Assert.Equal( button.UniqueType, ui.GetButtonEventUnique() );
			// The read consumes the event, so a second read gives None, which proves the event
			// arrived once.
			Assert.Equal( eButtonUniquType.None, ui.GetButtonEventUnique() );
			Assert.Single( seSources, source => source.clip != null && source.clip.name == buttonSe );
		}
		ui.InitButton();
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheFieldsMenuAndAdButtonsFlash(){
		ToField();
		foreach( string path in new[] { "Canvas_Field/ItemMenu", "Canvas_Field/AdsButton" } ){
			Image image = Find( path ).GetComponent<Image>();
			float darkest = 1f;
			float brightest = 0f;
			// 60 frames must include both a dark (red below 0.65) and a bright (red above 0.95)
			// frame.
			for( int i = 0; i < 60; i++ ){
				Engine.Run( 1 );
				darkest = Mathf.Min( darkest, image.color.r );
				brightest = Mathf.Max( brightest, image.color.r );
			}
			Assert.True( darkest < 0.65f, path );
			Assert.True( brightest > 0.95f, path );
		}
		Assert.Empty( Engine.Errors );
	}
}
