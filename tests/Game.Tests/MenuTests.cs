/*
 * Tests for the item and skill lists, the shop, the config menu, saving, returning to the title
 * and the game clear, each driven through the statically imported Start helpers and checked on
 * Dt's fields. Most tests set Dt values (gold, item counts, HP, level) before acting, so that the
 * expected numbers can be worked out exactly. Persistence is checked by restarting with ToField or
 * Title from Start.DataDir and reading the values back. Tap, LevelFive and OpenConfig are small
 * setup steps shared by several tests.
 */
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserLibrary;
using UserUI;
using Xunit;
using static Start;

/// <summary>
/// Jobs 13-16 and 21 as the Player runs them: the item and skill lists (a potion chosen in the field's item list, or in
/// battle, heals), the merchant's shop, the menu and its sliders, save and continue, back to the title and the game
/// clear; then the rules they rest on.
/// </summary>
public class MenuTests {
	/// <summary>
	/// Item index 0; itemStr[POTION, 0] is its shown name.
	/// </summary>
	const int POTION = 0;

	/// <summary> A touch (leaves the hard-key mode: B is then the device's back key) </summary>
	static void Tap(){
		// One frame of touch at a fixed screen point, then release and 20 frames for the UI to
		// react.
		Engine.SetTouch( new Vector2( 320, 100 ) );
		Engine.Run( 1 );
		Engine.SetTouch( null );
		Engine.Run( 20 );
	}

	/// <summary> The hero at level 5 (max HP 82), so that a potion's 50 HP is not cut at the max </summary>
	static void LevelFive(){
		// Without the higher level the heal from 10 HP might not reach the 60 the tests expect.
		Dt.dataChara[ 0 ][ (int)OriginalGameData.eCharaData.LEVEL ] = 5;
	}

	/// <summary> Key Start on the field, then the menu's config button </summary>
	static void OpenConfig(){
		// Waits until the Menu scene exists and the scene change has ended, then 30 more frames,
		// before clicking the config button by its path.
		Press( "Start" );
		RunUntil( () => SceneManager.Instance.GetScene<MenuScene>( UserScene.eSceneKind.Menu ) != null && !SceneChangeManager.Instance.IsNowSceneChange );
		Engine.Run( 30 );
		Click( GameObject.Find( "Canvas/TopPage/ButtonSpace/ConfigButton" ) );
	}

	// ---------------------------------------- jobs

	[Fact]
	public void APotionChosenAndConfirmedInTheFieldsItemListHealsThePartyOnce(){
		ToField();
		LevelFive();
		Dt.dataItem[ POTION ] = 2;
		// With 2 potions and party HP 10, one use should leave 1 potion and 60 HP.
		Dt.SetPartyHp( 10 );

		Press( "X" );
		Assert.True( IsActive( eUIKind.Canvas_List_Item ) );
		Assert.Equal( Dt.itemStr[ POTION, 0 ], TextOf( eUIKind.Canvas_List_Item, "ScrollView/Content/Node0/Name" ) );
		Assert.Equal( "2", TextOf( eUIKind.Canvas_List_Item, "ScrollView/Content/Node0/Count" ) );

		// 最初のポーションが選ばれている: A で決定 -> アイテムボタンのアイテム -> マップの使用イベント
		Press( "A" );
		Assert.False( IsActive( eUIKind.Canvas_List_Item ) );
		Assert.Equal( "ポーションを使った。HPが50回復した。", TalkText() );
		Assert.Equal( 60, Dt.GetPartyHP() );
		Assert.Equal( 1, Dt.GetItem( POTION ) );
		// -1 shows that the chosen item is cleared once it has been used.
		Assert.Equal( -1, Dt.UserSelectItem );
		Press( "A" );
		Engine.Run( 60 );
		// The HP is still 60 after the talk closes and 60 more frames pass, so the use event
		// healed only once.
		Assert.Equal( 60, Dt.GetPartyHP() );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void InBattleThePotionFromTheItemListHeals_TheSkillListUsesASkill(){
		ToField();
		LevelFive();
		Dt.dataItem[ POTION ] = 1;
		StartBattle( 0 );
		// Set after the battle starts so the heal can be seen: 10 + 50 = 60.
		Dt.btAB[ 0 ][ 0 ] = 10;

		Click( eUIKind.Canvas_Battle_Command, "Group2/ItemButton" );
		RunUntil( () => IsActive( eUIKind.Canvas_List_Item ) );
		Engine.Run( 30 );
		// 選ばれているポーションをもう一度押すと はい・いいえ
		Click( eUIKind.Canvas_List_Item, "ScrollView/Content/Node0" );
		Click( eUIKind.Canvas_List_Item, "Button/Yes" );
		// The count falls to 0 on Yes, before the heal shows in battle.
		Assert.Equal( 0, Dt.GetItem( POTION ) );
		RunUntil( () => Dt.btAB[ 0 ][ 0 ] != 10 );
		Assert.Equal( 60, Dt.btAB[ 0 ][ 0 ] );

		// 主人公のスキルリスト: 選ばれている斬撃をもう一度押すと使う
		WaitCommand();
		// Enemy HP is read once the command input is back, so any later drop comes from the skill.
		int enemyHp = Dt.btAB[ 1 ][ 0 ];
		Click( eUIKind.CanvasBattlePlayer_Front, "Player1" );
		RunUntil( () => IsActive( eUIKind.Canvas_Battle_Skill ) );
		Engine.Run( 30 );
		// NodeList[0] is the first skill row; its name must be skillStr[0, 0], and a single click
		// on the already selected row uses it and closes the list.
		RectTransform slash = UIManager.Instance.GetUIChild<ScrollSkillList>( eUIKind.Canvas_Battle_Skill, "Base/Image/List/ScrollView/Content" ).NodeList[ 0 ];
		Assert.Equal( Dt.skillStr[ 0, 0 ], slash.Find( "Name" ).GetComponent<Text>().text );
		Click( slash.gameObject );
		Assert.False( IsActive( eUIKind.Canvas_Battle_Skill ) );
		RunUntil( () => Dt.btAB[ 1 ][ 0 ] < enemyHp );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheMerchantRefusesABuyWithoutGold_WithGoldTheItemIsAddedAndThePriceTaken(){
		ToField();
		// 商人 (7,1) の前 (7,2) で上を向いて話す: 買う
		Walk( AXIS_X, 1f, 3 );
		Walk( AXIS_Y, 1f, 2 );
		// (4,4) to (7,4) to (7,2), just below the merchant at (7,1).
		Assert.Equal( (7, 2), Tile() );
		Press( "A" );
		Press( "A" );
		Press( "A" );
		// Three presses go through the talk into the shop.
		Assert.True( IsActive( eUIKind.Canvas_Shop ) );
		Assert.Equal( Dt.itemStr[ POTION, 0 ], TextOf( eUIKind.Canvas_Shop, "ScrollView/Content/Node0/Name" ) );

		// 所持金 0: ポーション (10 G) は買えない
		Press( "A" );
		// Locale text 154 is shown and the count check does not open.
		Assert.Equal( LocaleTextNames.GetLocaleText( 154 ), TextOf( eUIKind.Canvas_SystemMessage, "Window/Text" ) );
		Assert.False( UIManager.Instance.GetUIChild<Transform>( eUIKind.Canvas_Shop, "Check" ).gameObject.activeSelf );
		// This press closes the message before the gold is set.
		Press( "A" );

		Dt.UserGold = 25;
		Press( "A" );
		Assert.True( UIManager.Instance.GetUIChild<Transform>( eUIKind.Canvas_Shop, "Check" ).gameObject.activeSelf );
		Click( eUIKind.Canvas_Shop, "Button/Yes" );
		Assert.Equal( 1, Dt.GetItem( POTION ) );
		// 25 gold minus the 10 G price leaves 15, with one potion added.
		Assert.Equal( 15, Dt.UserGold );
		// The shop's gold line is locale text 147 with its placeholder replaced by the new total,
		// 15.
		Assert.Equal( LocaleTextNames.GetLocaleText( 147 ).Replace( "【所持金額】", "15" ), TextOf( eUIKind.Canvas_Shop, "Frame/Text" ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void KeyStartOpensTheMenu_TheSlidersSetTheVolumesAndAlphas_BackReturnsToTheFieldAsItWas_ARestartKeepsThem(){
		ToField();
		Walk( AXIS_X, 1f, 2 );
		// Kept so the return from the menu can be checked against the same tile.
		var tile = Tile();

		OpenConfig();
		Transform content = GameObject.Find( "Canvas/ConfigPage/Window/ScrollView/Viewport/Content" ).transform;
		// The slider starts at the stored BGM volume.
		Assert.Equal( Dt.SysBgmVol, content.Find( "BgmVol/Slider" ).GetComponent<Slider>().value );

		content.Find( "BgmVol/Slider" ).GetComponent<Slider>().value = 0.2f;
		content.Find( "SeVol/Slider" ).GetComponent<Slider>().value = 0.3f;
		content.Find( "MapAlpha/Slider" ).GetComponent<Slider>().value = 0.4f;
		content.Find( "PadAlpha/Slider" ).GetComponent<Slider>().value = 0.5f;
		AudioManager audio = AudioManager.Instance;
		Assert.Equal( ( 0.2f, 0.3f ), ( audio.BgmVolume, audio.SeVolume ) );
		// Moving the sliders writes both the audio volumes and the stored settings at once, before
		// the config closes.
		Assert.Equal( ( 0.2f, 0.3f, 0.4f, 0.5f ), ( Dt.SysBgmVol, Dt.SysSeVol, Dt.SysMapAlpha, Dt.SysPadAlpha ) );

		// コンフィグから戻る、トップから B でフィールドへ
		Click( GameObject.Find( "Canvas/ConfigPage/BackButton" ) );
		Press( "B" );
		WaitField();
		Assert.Equal( tile, Tile() );
		Assert.Equal( 0.4f, UIManager.Instance.GetUIChild<CanvasGroup>( eUIKind.Canvas_Field, "MiniMap" ).alpha );
		// The map and pad alphas from the sliders are applied to the field on its return.
		Assert.Equal( 0.5f, Field.PadCtrl.PadAlpha );
		Walk( AXIS_X, 1f, 1 );
		// The walk shows the field takes input again after the menu closes.
		Assert.Equal( ( tile.x + 1, tile.y ), Tile() );
		Assert.Empty( Engine.Errors );

		// コンフィグを出た時のシステムセーブ
		Title( Start.DataDir );
		// The values read back after a restart come from the system save made on leaving the
		// config.
		Assert.Equal( ( 0.2f, 0.3f, 0.4f, 0.5f ), ( Dt.SysBgmVol, Dt.SysSeVol, Dt.SysMapAlpha, Dt.SysPadAlpha ) );
	}

	[Fact]
	public void TheConfigsLanguageSelectAsksFirst_YesSwitchesTheTextsAndTheNextTalkToEnglish_ARestartKeepsIt(){
		ToField();
		Dt.UserGold = 30;
		// Gold and potions are set beforehand so that the later check shows the language switch
		// keeps the progress.
		Dt.dataItem[ POTION ] = 2;
		OpenConfig();
		Click( Find( "Canvas/ConfigPage/Window/ButtonSpace/Language" ) );
		Click( Find( "Canvas/ConfigPage/LanguageSelect/EN" ) );
		// Choosing EN opens the confirmation with the LAN_EN_CHECK_ID text.
		Assert.Equal( LocaleTextNames.GetLocaleText( LocaleTextNames.LAN_EN_CHECK_ID ), TextOf( "Canvas/ConfigPage/LanguageSelect/CheckWindow/Window/Text" ) );
		// キャンセルは何も変えない
		Click( Find( "Canvas/ConfigPage/LanguageSelect/CheckWindow/Window/No" ) );
		Assert.Null( GameObject.Find( "Canvas/ConfigPage/LanguageSelect/CheckWindow" ) );
		Assert.Equal( LocaleManager.eLocaleLanguage.JP, LocaleManager.Instance.m_now_language );

		Click( Find( "Canvas/ConfigPage/LanguageSelect/EN" ) );
		Click( Find( "Canvas/ConfigPage/LanguageSelect/CheckWindow/Window/Yes" ) );
		// Yes removes the whole language page, not only the check window.
		Assert.Null( GameObject.Find( "Canvas/ConfigPage/LanguageSelect" ) );
		// ev_data の名前も読み直す、進行は変わらない
		Assert.Equal( "Potion", Dt.itemStr[ POTION, 0 ] );
		Assert.Equal( ( 30, 2 ), ( Dt.UserGold, Dt.GetItem( POTION ) ) );
		// 残っている画面の文字も変わる
		Assert.Equal( "Yes", TextOf( eUIKind.Canvas_HeroPoint, "Window/Yes/Text" ) );
		Press( "B" );
		Press( "B" );
		// The two B presses leave the config and then the menu, back to the field.
		WaitField();
		Assert.Equal( "Menu", TextOf( "Canvas_Field/ItemMenu/Text" ) );
		Assert.Equal( "Find the old key", TextOf( "Canvas_Field/Chapter/Window/Down/ScrollText" ) );
		// リナ (4,1) と話す
		Walk( AXIS_Y, 1f, 3 );
		Press( "A" );
		// Trimmed, so only the words of the first page are compared.
		Assert.Equal( "Hello, traveller.", TalkText().Trim() );

		// 次の起動は端末の言語 (GAME_LANGUAGE なし: 日本語) ではなく選んだ英語
		ToField( Start.DataDir );
		Assert.Equal( LocaleManager.eLocaleLanguage.EN, LocaleManager.Instance.m_now_language );
		Assert.Equal( "Menu", TextOf( "Canvas_Field/ItemMenu/Text" ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void ABattleWonAutosaves_TheNextStartContinuesThereWithThePartyItemsGoldAndFlags(){
		ToField();
		// 鍵を拾い (4,6)、パネルを解き (+50 G、フラグ 302)、宝箱 (9,6) を開ける
		Walk( AXIS_Y, -1f, 2 );
		Walk( AXIS_X, -1f, 3 );
		Walk( AXIS_Y, -1f, 2 );
		Walk( AXIS_X, 1f, 2 );
		Assert.Equal( (3, 8), Tile() );
		Press( "A" );
		// (3,8) up to (3,4), right to (9,4) and one step down to (9,5), facing the chest at (9,6);
		// the two presses open it and close the message.
		Walk( AXIS_Y, 1f, 4 );
		Walk( AXIS_X, 1f, 6 );
		Walk( AXIS_Y, -1f, 1 );
		Assert.Equal( (9, 5), Tile() );
		Press( "A" );
		Press( "A" );

		// 勝って戻るとオートセーブ (ProcAutoSave)
		StartBattle( 0 );
		AttackUntil( eUIKind.Canvas_Battle_Result );
		// Leaving the result returns to the field, which makes the autosave checked after the
		// restart.
		LeaveResult();
		int gold = Dt.UserGold;
		// The shop test shows the game starts with 0 gold, so the total is the panel's 50 plus the
		// gold in column 18 of the first table enemy's row.
		Assert.Equal( 50 + Dt.enemyData[ Dt.TableEnemyID[ 0 ], 18 ], gold );
		Assert.Equal( 3, Dt.GetItem( POTION ) );
		Dt.UserGold = 999;	// セーブの後: 次の起動には残らない

		ToField( Start.DataDir );
		Assert.Equal( 0, Dt.UserMapID );
		Assert.Equal( (9, 5), Tile() );
		// Slot 0 holds character 0 and slot 1 stays empty (-1).
		Assert.Equal( ( 0, -1 ), ( (int)Dt.dataParty[ 0 ], (int)Dt.dataParty[ 1 ] ) );
		Assert.Equal( 2, Dt.GetLevel( 0 ) );
		// 3 potions and the 1 item picked up at (4,6).
		Assert.Equal( ( 3, 1 ), ( Dt.GetItem( POTION ), Dt.GetItem( 1 ) ) );
		Assert.Equal( gold, Dt.UserGold );
		Assert.True( GEvent.Instance.CheckFlag( 302 ) );
		Assert.True( Dt.GetTreasure( 0 ) );
		Assert.True( Dt.GetFieldItem( 0 ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void KeyBAfterATouchAsksToGoBack_YesReturnsToTheTitleOnTheLastSave(){
		ToField();
		Dt.UserGold = 30;
		// Saves with 30 gold; the 99 set next is never saved.
		Dt.SaveGameData( true, 1, 12 );
		Dt.UserGold = 99;
		// After the touch, B opens the title-back dialog.
		Tap();
		Press( "B" );
		Assert.True( IsActive( eUIKind.Canvas_Field_TitleBack ) );

		Click( eUIKind.Canvas_Field_TitleBack, "Window/Yes" );
		RunUntil( () => ActiveScene == "TitleScene" && !SceneChangeManager.Instance.IsNowSceneChange );
		Assert.NotNull( SceneManager.Instance.GetScene<TitleScene>( UserScene.eSceneKind.Title ) );
		// 「データは保存されません」: 最後のセーブを読む
		Assert.Equal( 30, Dt.UserGold );
		Engine.Run( 30 );
		Press( "A" );
		// After 30 frames on the title, A continues into the field from the loaded save.
		WaitField();
		Assert.Empty( Engine.Errors );
	}

	// ---------------------------------------- rules

	[Fact]
	public void WithNothingHeldTheItemListStaysShutAndSaysSo(){
		ToField();
		Press( "X" );
		Assert.False( IsActive( eUIKind.Canvas_List_Item ) );
		// With nothing held, X shows locale text 63 and leaves the list shut.
		Assert.Equal( LocaleTextNames.GetLocaleText( 63 ), TextOf( eUIKind.Canvas_SystemMessage, "Window/Text" ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void OnAnAdChannelEveryThirdOpeningOfTheItemListAsksForTheInterstitial_TheListOpensEachTime(){
		ToField();
		Dt.dataItem[ POTION ] = 1;
		PlatformControl platform = PlatformControl.Instance;
		// Android 側が知らせるチャンネル
		platform.AndroidCallUnity( "channel_233" );
		try {
			// Expected CLEARCOUNT after each opening: 1, 2, then 0 on the third, the one that
			// requests the interstitial; sdkCallBack is cleared before each press so only that
			// press's request is seen.
			foreach( int count in new[] { 1, 2, 0 } ){
				platform.sdkCallBack = null;
				Press( "X" );
				Assert.True( IsActive( eUIKind.Canvas_List_Item ) );
				Assert.Equal( count, PlayerPrefs.GetInt( "CLEARCOUNT" ) );
				Assert.Equal( count == 0, platform.sdkCallBack != null );
				Press( "B" );
				Assert.False( IsActive( eUIKind.Canvas_List_Item ) );
			}
		}
		finally {
			PlatformControl.channel = null;
		}
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void SellingGivesTheSellPrice_ASoldOutItemLeavesTheList(){
		ToField();
		Dt.dataItem[ POTION ] = 2;
		// GEvent 6022: 売る
		Field.OnShop( (int)eShopState.Ready );
		Engine.Run( 2 );
		ScrollShopList list = UIManager.Instance.GetUIChild<ScrollShopList>( eUIKind.Canvas_Shop, "ScrollView/Content" );
		Assert.Single( list.NodeList );
		// Only the held potion is listed, at a sell price of 5.
		Assert.Equal( "5", TextOf( eUIKind.Canvas_Shop, "ScrollView/Content/Node0/Price" ) );

		for( int sold = 1; sold <= 2; sold++ ){
			Press( "A" );
			Click( eUIKind.Canvas_Shop, "Button/Yes" );
			// From 0 gold: sold = 1 gives (1, 5), sold = 2 gives (0, 10).
			Assert.Equal( ( 2 - sold, 5 * sold ), ( Dt.GetItem( POTION ), Dt.UserGold ) );
		}
		// Once none are left, the potion's row goes from the list.
		Assert.Empty( list.NodeList );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheConfigsBackToTitleAsksFirst_YesSavesAndGoesToTheTitle(){
		ToField();
		Walk( AXIS_X, 1f, 2 );
		// Set after the walk to (6,4) and never saved before the config, so seeing 77 later proves
		// that Yes saved.
		Dt.UserGold = 77;
		OpenConfig();

		// B は確認を閉じる
		Click( GameObject.Find( "Canvas/ConfigPage/TitleButton" ) );
		Assert.NotNull( GameObject.Find( "Canvas/ConfigPage/CheckTitleBack" ) );
		Press( "B" );
		// B closes only the confirmation; the config page stays open.
		Assert.Null( GameObject.Find( "Canvas/ConfigPage/CheckTitleBack" ) );
		Assert.NotNull( GameObject.Find( "Canvas/ConfigPage" ) );

		Click( GameObject.Find( "Canvas/ConfigPage/TitleButton" ) );
		Click( GameObject.Find( "Canvas/ConfigPage/CheckTitleBack/Yes" ) );
		RunUntil( () => ActiveScene == "TitleScene" && !SceneChangeManager.Instance.IsNowSceneChange );

		ToField( Start.DataDir );
		Assert.Equal( 77, Dt.UserGold );
		// Both the gold and the tile come back from the save made by Yes.
		Assert.Equal( (6, 4), Tile() );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheGameClearSavesTheClear_AsksForAReviewThenGoesToTheTitle(){
		ToField();
		// 門の南 (12,16) に触れた時のイベント
		GEvent.Instance.SetEventer( "ev_map_e", "CLEAR_0", UserScene.eSceneKind.Field );
		Engine.Run( 30 );
		Assert.Equal( "旅はここで終わる。遊んでくれてありがとう！", TalkText() );
		Press( "A" );
		Assert.True( Dt.SysGameClear );
		// Closing the talk records the clear and opens the review window.
		Assert.True( IsActive( eUIKind.Canvas_Review ) );

		// はい: ストアのレビュー (置き換えは何もしない)、窓はそのまま
		Click( eUIKind.Canvas_Review, "Window/Yes" );
		// The window stays open after Yes, so No can be pressed next.
		Assert.True( UIManager.Instance.GetUIChild<Transform>( eUIKind.Canvas_Review, "Window" ).gameObject.activeSelf );
		// いいえ: タイトルに戻るかの確認、はい
		Click( eUIKind.Canvas_Review, "Window/No" );
		Press( "A" );	// ハードキーでも: 確認の はい
		RunUntil( () => ActiveScene == "TitleScene" && !SceneChangeManager.Instance.IsNowSceneChange );

		Title( Start.DataDir );
		Assert.True( Dt.SysGameClear );
		// After the restart the clear is still recorded, and NewGamePlus is on as well.
		Assert.True( Dt.NewGamePlus );
		Assert.Empty( Engine.Errors );
	}
}
