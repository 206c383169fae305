/*
 * Checks three core rules: the event interpreter running a script written by EventScript.Write
 * with its talk window, save data written and read back unchanged, and a language switch that
 * updates every LocaleText. The save test compares Snapshot strings taken before saving and after
 * reading back. Its static write flag is set back to true before the test ends.
 */
using System.Text;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserLibrary;
using UserUI;
using Xunit;
using static Start;

/// <summary>
/// The core's rules: the event interpreter with the message window, save data, language.
/// </summary>
public class EventTests {
	[Fact]
	public void AScriptSetsFlagsJumpsByFlagCallsABlockAndTalksUntilTapped(){
		ToField();
		GEvent evt = GEvent.Instance;
		// フラグは 256 以上 (2 バイトの上位が 0 でない)。位置・大きさ・ブロックは HpLib_GSystem.ConnectRead (ビッグエンディアン) で読む
		EventScript.Write( "ev_ruletest", new[] { "Title", "Hello%rWorld%cPage2" }, ( "TEST", new[] {
			new EventScript.Code().FlagOn( 290 ).Jump( 1, 290 ).FlagOn( 291 ).Finish(),
			new EventScript.Code().Call( 3, 0 ).FlagOff( 290 ).Jump( 2, 290 ).Talk( 1, 2 ).Finish(),
			new EventScript.Code().FlagOn( 293 ).Finish(),
			new EventScript.Code().FlagOn( 292 ).Back(),
		} ) );

		Assert.InRange( evt.SetEventer( "ev_ruletest", "TEST", UserScene.eSceneKind.Field ), 0, 2 );
		Engine.Run( 1 );
		Assert.True( evt.CheckFlag( 292 ) );
		Assert.False( evt.CheckFlag( 290 ) );
		Assert.False( evt.CheckFlag( 291 ) );
		Assert.False( evt.CheckFlag( 293 ) );
		Assert.Equal( "Title", TextOf( eUIKind.Canvas_Talk, "Window/Title" ) );
		// %r becomes a line break and %c ends the page, so Page2 shows only after a tap.
		Assert.Equal( "Hello\nWorld", TalkText() );

		// 会話はタップ (A) まで待つ
		Engine.Run( 30 );
		// After 30 more frames the eventer is still playing, since the talk waits for A.
		Assert.True( evt.IsPlayingEventer( "ev_ruletest", "TEST" ) );
		Press( "A" );
		Assert.Equal( "Page2", TalkText() );
		Assert.True( evt.IsPlayingEventer( "ev_ruletest", "TEST" ) );
		// The second A closes the window and ends the eventer.
		Press( "A" );
		Assert.False( IsActive( eUIKind.Canvas_Talk ) );
		Assert.False( evt.IsPlayingEventer( "ev_ruletest", "TEST" ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void SavedDataReadsBackTheSame_TheSystemFileWaitsForItsLoad(){
		OriginalGameData dt = Title();
		dt.UserGold = 1234;
		GEvent.Instance.ms_EV_EF_ON( 290 );
		dt.dataParty[ 1 ] = 1;
		dt.dataChara[ 1 ][ 0 ] = 5;
		dt.dataItem[ 0 ] = 7;
		dt.dataName[ 0 ] = "勇者";
		dt.SetTreasureOn( 0 );
		dt.HeroPoint = 3;
		dt.SysBgmVol = 0.4f;
		dt.dataLocale[ 0 ] = (int)LocaleManager.eLocaleLanguage.CN;
		string saved = Snapshot( dt );

		// true writes and false reads, as the asserts show: the data is saved, reset by
		// SaveDataInit, then read back to the same snapshot.
		dt.SaveGameData( true, 1, 12 );
		dt.SaveGameData( true, 0, 2 );
		dt.SaveDataInit( true );
		dt.dataLocale[ 0 ] = 0;
		Assert.NotEqual( saved, Snapshot( dt ) );
		dt.SaveGameData( false, 1, 12 );
		dt.SaveGameData( false, 0, 2 );
		Assert.Equal( saved, Snapshot( dt ) );

		// 名前は 100 バイトまで、文字の途中では切らない (3 バイトの字 40 字 -> 33 字)
		dt.dataName[ 0 ] = new string( '勇', 40 );
		dt.SaveGameData( true, 1, 5 );
		dt.SaveGameData( false, 1, 5 );
		Assert.Equal( new string( '勇', 33 ), dt.dataName[ 0 ] );

		// システムデータは読み込みが済むまで (SystemSaveDataWriteOK) 書かない
		OriginalGameData.SystemSaveDataWriteOK = false;
		dt.SysBgmVol = 0.9f;
		dt.SaveGameData( true, 0, 0 );
		dt.SaveGameData( false, 0, 0 );
		Assert.Equal( 0.4f, dt.SysBgmVol );
		OriginalGameData.SystemSaveDataWriteOK = true;
		Assert.Empty( Engine.Errors );
	}

	/// <summary>
	/// Joins every value of the listed arrays with commas and a bar after each array, then each
	/// character row and HeroPoint; any changed value changes the string.
	/// </summary>
	static string Snapshot( OriginalGameData _dt ){
		var s = new StringBuilder();
		foreach( System.Collections.IEnumerable data in new System.Collections.IEnumerable[] {
				_dt.dataUser, GEvent.Instance.ef, _dt.dataParty, _dt.dataItem, _dt.dataName, _dt.dataTreasure, _dt.dataSys, _dt.dataLocale } ){
			foreach( object v in data ){ s.Append( v ).Append( ',' ); }
			s.Append( '|' );
		}
		foreach( int[] chara in _dt.dataChara ){ s.Append( string.Join( ",", chara ) ).Append( '|' ); }
		return s.Append( _dt.HeroPoint ).ToString();
	}

	[Fact]
	public void ALanguageSwitchChangesEveryLocaleText_HiddenOnesToo(){
		Title();
		Text shown = null;
		Text hidden = null;
		Engine.Build( () => {
			shown = SceneContents.Text( "Shown", null );
			shown.gameObject.AddComponent<LocaleText>().LocaleTextList = new[] { "はい", "Yes", "是", "是" };
			// The second Text is created with false as its last argument and is treated as hidden.
			hidden = SceneContents.Text( "Hidden", null, "", false );
			hidden.gameObject.AddComponent<LocaleText>().LocaleTextList = new[] { "いいえ", "No", "否", "否" };
		} );
		// One frame lets each LocaleText set its Japanese entry.
		Engine.Run( 1 );
		Assert.Equal( "はい", shown.text );

		// The switch to EN updates the hidden Text too.
		LocaleManager.NowSceneAllUpdate( LocaleManager.eLocaleLanguage.EN );
		Assert.Equal( "Yes", shown.text );
		Assert.Equal( "No", hidden.text );
		Assert.Empty( Engine.Errors );
	}
}
