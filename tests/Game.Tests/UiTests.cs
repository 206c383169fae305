/*
 * Three tests start the game only as far as the title, then drive LogoScene's persistent canvases
 * through UIManager directly. The first checks how button clicks become events: a callback added
 * with AddButtonEvent, back events that are read once, and Yes and No kept apart. The second fills
 * the party's item counts and checks which items the list builds, in and out of battle. The third
 * checks that fades land exactly on their target alpha and that setting an alpha stops a canvas
 * fade.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserUI;
using Xunit;
using static Start;

/// <summary>
/// The UI rules the screens rest on, through LogoScene's persistent canvases: button events, yes/no, the item list, fades.
/// </summary>
public class UiTests {
	[Fact]
	public void AClickIsSeenOnceAndOnlyInItsFrame_YesAndNoAreToldApart(){
		Title();
		Object.FindObjectOfType<TitleScene>().enabled = false;	// the title takes the button events as its commands
		UIManager ui = UIManager.Instance;
		ui.SetUIActive( eUIKind.Canvas_List_Item, true );
		ui.SetUIActive( eUIKind.Canvas_HeroPoint, true );
		Engine.Run( 1 );
		ButtonController back = ui.GetUIChild<ButtonController>( eUIKind.Canvas_List_Item, "Back" );
		int clicks = 0;
		back.AddButtonEvent( () => clicks++ );

		// Read in the click's own frame the back event is seen, and GetButtonEventUnique hands it
		// out once, then None, so reading it uses it up.
		Assert.True( Engine.Click( back.gameObject ) );
		Assert.Equal( 1, clicks );
		Assert.True( ui.IsButtonEventUnique( eButtonUniquType.Back, false, true ) );
		Assert.Equal( eButtonUniquType.Back, ui.GetButtonEventUnique() );
		Assert.Equal( eButtonUniquType.None, ui.GetButtonEventUnique() );

		// 次のフレームには「このフレームの」押下ではないが、読むまでは残る
		Engine.Click( back.gameObject );
		Engine.Run( 1 );
		Assert.False( ui.IsButtonEventUnique( eButtonUniquType.Back, true, true ) );
		Assert.True( ui.IsButtonEventUnique( eButtonUniquType.Back ) );
		Assert.False( ui.IsButtonEventUnique( eButtonUniquType.Back ) );
		// The count reaches 2 because the added callback runs on every click, whether or not the
		// event was read.
		Assert.Equal( 2, clicks );

		bool isYes = false;
		// With no click pending this returns false; each Yes or No click is then reported once,
		// with isYes true for Yes and false for No.
		Assert.False( ui.IsButtonEventYesNo( ref isYes ) );
		Engine.Click( ui.GetUIChild<Transform>( eUIKind.Canvas_HeroPoint, "Window/Yes" ).gameObject );
		Assert.True( ui.IsButtonEventYesNo( ref isYes ) );
		Assert.True( isYes );
		Assert.False( ui.IsButtonEventYesNo( ref isYes ) );
		Engine.Click( ui.GetUIChild<Transform>( eUIKind.Canvas_HeroPoint, "Window/No" ).gameObject );
		Assert.True( ui.IsButtonEventYesNo( ref isYes ) );
		Assert.False( isYes );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheItemListHoldsWhatThePartyCarries_InBattleOnlyUsableItems(){
		OriginalGameData dt = Title();
		dt.dataItem[ 0 ] = 2;		// ポーション (戦闘で使える)
		dt.dataItem[ 1 ] = 1;		// 古い鍵 (戦闘では使えない)
		dt.dataItem[ 2 ] = 1;		// 銅の剣 (装備中の一本だけ)
		dt.dataChara[ 0 ][ 2 ] = 2;
		UIManager ui = UIManager.Instance;
		ui.SetUIActive( eUIKind.Canvas_List_Item, true );
		ScrollItemList list = ui.GetUIChild<ScrollItemList>( eUIKind.Canvas_List_Item, "ScrollView/Content" );

		list.CreateList( -1 );
		// Only items with a count are listed, as name then count, so item 2 is absent; the second
		// node's SelectNumber is 1, for item 1.
		Assert.Equal( new[] { dt.itemStr[ 0, 0 ] + " 2", dt.itemStr[ 1, 0 ] + " 1" }, Nodes( list ) );
		Assert.Equal( 1, list.NodeList[ 1 ].GetComponent<ButtonAnimation>().SelectNumber );

		list.IsBattle = true;
		list.CreateList( -1 );
		// The list is rebuilt with IsBattle set; a frame is run before counting, so exactly one
		// ButtonAnimation is left, for item 0.
		Engine.Run( 1 );
		Assert.Equal( new[] { dt.itemStr[ 0, 0 ] + " 2" }, Nodes( list ) );
		Assert.Single( list.GetComponentsInChildren<ButtonAnimation>() );
		Assert.Empty( Engine.Errors );
	}

	/// <summary>
	/// Joins each node's Name and Count texts with a space, the form the expected strings are built
	/// in.
	/// </summary>
	static List<string> Nodes( ScrollItemList _list ){
		var nodes = new List<string>();
		foreach( RectTransform node in _list.NodeList ){
			nodes.Add( node.Find( "Name" ).GetComponent<Text>().text + " " + node.Find( "Count" ).GetComponent<Text>().text );
		}
		return nodes;
	}

	[Fact]
	public void AFadeEndsExactlyAtItsAlpha_ASetAlphaStopsACanvasFade(){
		Title();
		UIManager ui = UIManager.Instance;
		FadeController fade = ui.GetUI<FadeController>( eUIKind.Canvas_Fade );
		Image image = ui.GetUI<Image>( eUIKind.Canvas_Fade );

		fade.FadeIn( 0.34f );
		Engine.Run( 5 );
		Assert.InRange( image.color.a, 0.01f, 0.99f );
		Engine.Run( 30 );
		// The fade in ends at exactly 1, not near it, and still counts as faded in; the fade out
		// below ends at exactly 0, disables the image and runs its callback once.
		Assert.Equal( 1f, image.color.a );
		Assert.True( fade.IsCheckNowFade( false ) );

		int ended = 0;
		fade.FadeOut( 0.34f, () => ended++ );
		Engine.Run( 30 );
		Assert.Equal( 0f, image.color.a );
		Assert.False( image.enabled );
		Assert.False( fade.IsCheckNowFade( false ) );
		Assert.Equal( 1, ended );

		ui.SetUIFade( eUIKind.Canvas_Battle_Result, 0.34f, 0.5f );
		Engine.Run( 30 );
		Assert.Equal( 0.5f, ui.GetUIAlpha( eUIKind.Canvas_Battle_Result ) );
		ui.SetUIFade( eUIKind.Canvas_Battle_Result, 0.34f, 0f );
		Engine.Run( 5 );
		// A SetUIAlpha during the fade toward 0 stops that fade, so the alpha is still 1 thirty
		// frames later.
		ui.SetUIAlpha( eUIKind.Canvas_Battle_Result, 1f );
		Engine.Run( 30 );
		Assert.Equal( 1f, ui.GetUIAlpha( eUIKind.Canvas_Battle_Result ) );
		Assert.Empty( Engine.Errors );
	}
}
