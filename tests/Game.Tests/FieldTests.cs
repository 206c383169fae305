/*
 * Each test enters the field with ToField, drives it through the statically imported Start helpers
 * (Walk, Press, Click, Engine.Run), then checks the player's tile, the talk text, event flags and
 * OriginalGameData, and finally that Engine.Errors is empty. Tile coordinates count from the map's
 * top left, so walking down raises y, and the player starts at (4,4). IsTalking, Npc and Chara
 * look up the talk window and the NPCs under Field.NpcParent. The jobs section walks through each
 * field feature in turn; the rules section then covers the pad setting, the gate and refusing the
 * choice.
 */
using CreativeSpore.RpgMapEditor;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserLibrary;
using UserUI;
using Xunit;
using static Start;

/// <summary>
/// Jobs 4-8 and 17 as the Player runs them: on the start map (map 0, the player at (4,4) facing down) walk, talk,
/// chest, gate, field item, floor panels, warp, minimap and route guide; then the rules they rest on.
/// </summary>
public class FieldTests {
	/// <summary>
	/// activeInHierarchy is false if the window or any of its parents is inactive, so a hidden
	/// canvas also counts as not talking.
	/// </summary>
	static bool IsTalking(){
		return UIManager.Instance.GetUIChild<Transform>( eUIKind.Canvas_Talk, "Window" ).gameObject.activeInHierarchy;
	}

	static T Npc<T>() where T : Component {
		// includeInactive is true, so this still finds an NPC that has been switched off (for
		// example a picked-up field item); it returns null when there is none.
		return Field.NpcParent.GetComponentInChildren<T>( true );
	}

	/// <summary> マップのキャラ _number (0 リナ、1 商人) </summary>
	static NonPlayerGeneric Chara( int _number ){
		// Searches inactive NPCs too, so a character that has vanished can still be checked;
		// without a match the null return makes the caller's .gameObject throw.
		foreach( NonPlayerGeneric npc in Field.NpcParent.GetComponentsInChildren<NonPlayerGeneric>( true ) ){
			if( npc.CharaNumber == _number ){ return npc; }
		}
		return null;
	}

	// ---------------------------------------- jobs

	[Fact]
	public void KeysWalkTileByTile_TheMapEdgeAndAWallStopThePlayer_TheCameraFollowsInsideTheMap(){
		FieldScene field = ToField();
		Transform camera = Camera.main.transform;

		Walk( AXIS_X, 1f, 3 );
		// Three tiles right of (4,4) gives (7,4), and the camera x equal to the player x shows the
		// camera is centred on the player while it is inside the map.
		Assert.Equal( (7, 4), Tile() );
		Assert.Equal( field.MainPlayer.position.x, camera.position.x, 3 );

		// 左は地図の端 (カメラは地図の中に留まる)、下は y=10 の壁
		Walk( AXIS_X, -1f, 20 );
		// Twenty tiles left of x = 7 would reach -13, but the map edge stops the player at 0.
		Assert.Equal( (0, 4), Tile() );
		Walk( AXIS_Y, -1f, 20 );
		Assert.Equal( (0, 9), Tile() );
		Rect view = camera.GetComponent<MoveCamera>().GetCameraRect();
		// With the player at x = 0, xMin staying at 0 shows the camera rect is held at the map's
		// left edge rather than centred on the player.
		Assert.Equal( 0f, view.xMin, 3 );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TouchesOnTheFixedPadWalkThePlayer(){
		FieldScene field = ToField();
		Click( eUIKind.Canvas_Field, "PadChangeButton" );
		// After the switch, the fixed pad's anchored position is where the touches below are made.
		Vector2 pad = ( (RectTransform)field.PadCtrl.transform ).anchoredPosition;

		// パッドの右を押さえる
		Engine.SetTouch( pad + new Vector2( 100, 0 ) );
		Engine.Run( 20 );
		Engine.SetTouch( null );
		Engine.Run( 30 );
		Assert.Equal( 4, Tile().y );
		// Holding 100 units to the right for 20 frames, then 30 idle frames, moves the player one
		// or two tiles; the range accepts either count.
		Assert.InRange( Tile().x, 5, 6 );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheNpcTalksPageByPageAndTheChoiceJumps(){
		ToField();
		// Three tiles up from (4,4) puts the player at (4,2), facing character 0 at (4,1).
		Walk( AXIS_Y, 1f, 3 );
		Assert.Equal( (4, 2), Tile() );

		Press( "A" );
		Assert.True( IsTalking() );
		Assert.Equal( "こんにちは、旅の人。", TalkText() );
		Press( "A" );
		Assert.Equal( "南の門には鍵がかかっているの。", TalkText() );
		// These two presses pass pages that are not checked; after them the choice is waiting.
		Press( "A" );
		Press( "A" );
		// 選択肢 (お願い / いいえ): お願い
		Assert.True( GEvent.Instance.SelCtrl.IsCheckProc() );
		// The flag is still off before the choice, so the true at the later check proves that the
		// choice set it.
		Assert.False( GEvent.Instance.CheckFlag( 301 ) );
		Press( "A" );
		Assert.Equal( "門の鍵を開けたわ。さあ、行きましょう！", TalkText() );
		Assert.True( GEvent.Instance.CheckFlag( 301 ) );
		Press( "A" );
		Engine.Run( 10 );

		// リナは消えて仲間になり、後ろを付いて来る
		Assert.False( IsTalking() );
		Assert.False( Chara( 0 ).gameObject.activeSelf );
		// Party slot 1 now holds character 1; the refusal test below shows -1 for an empty slot.
		Assert.Equal( 1, OriginalGameData.Instance.dataParty[ 1 ] );
		Walk( AXIS_Y, -1f, 2 );
		Transform follower = Field.SubPlayerParent.GetChild( 0 );
		Assert.Equal( Field.MainPlayer.localPosition.x, follower.localPosition.x, 3 );
		// 0.24 is one tile in local units and y falls going down, so after walking down the
		// follower sits one tile above the player, on the tile it has just left.
		Assert.Equal( Field.MainPlayer.localPosition.y + 0.24f, follower.localPosition.y, 3 );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheMerchantFacesThePlayerWhileTheyTalk_AShopRowTapAsksTheCount(){
		ToField();
		// 商人 (7,1) の右 (8,1) で左を向いて話す (動かない NPC は歩く向きに戻らない)
		Walk( AXIS_X, 1f, 4 );
		Walk( AXIS_Y, 1f, 3 );
		Walk( AXIS_X, -1f, 1 );
		Assert.Equal( (8, 1), Tile() );
		// The 300 idle frames come before the talk, and the facing is read 30 frames after it, so
		// a turn toward the player must last rather than flicker.
		Engine.Run( 300 );
		Press( "A" );
		Engine.Run( 30 );
		Assert.Equal( eAnimDir.Right, Chara( 1 ).GetComponent<DirectionalAnimation>().AnimDirection );

		// 買う: 行を押すと個数の確認
		Press( "A" );
		Press( "A" );
		Assert.True( IsActive( eUIKind.Canvas_Shop ) );
		// Gold is set before the row tap; the shop test in MenuTests shows that with 0 gold the
		// count check stays shut.
		OriginalGameData.Instance.UserGold = 25;
		Click( eUIKind.Canvas_Shop, "ScrollView/Content/Node0" );
		Assert.True( UIManager.Instance.GetUIChild<Transform>( eUIKind.Canvas_Shop, "Check" ).gameObject.activeSelf );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheChestOpensOnceAndItsItemIsAdded(){
		ToField();
		OriginalGameData dt = OriginalGameData.Instance;
		Walk( AXIS_X, 1f, 5 );
		Walk( AXIS_Y, -1f, 3 );
		// Three steps down from y = 4 would reach 7, but the chest at (9,6) stops the player on
		// (9,5), facing it.
		Assert.Equal( (9, 5), Tile() );

		Press( "A" );
		Assert.Equal( 2, dt.GetItem( 0 ) );
		// The opened flag for chest 0 is what keeps the count at 2 after the later press.
		Assert.True( dt.GetTreasure( 0 ) );
		Assert.Contains( dt.itemStr[ 0, 0 ], TextOf( eUIKind.Canvas_SystemMessage, "Window/Text" ) );

		// 一つ目の A はメッセージを閉じる、二つ目はもう開かない
		Press( "A" );
		Press( "A" );
		Assert.False( GEvent.Instance.IsSysMes );
		Assert.Equal( 2, dt.GetItem( 0 ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheFieldItemIsPickedUpOnTouch(){
		ToField();
		// Two tiles down from (4,4) is (4,6); walking onto it picks the item up with no press.
		Walk( AXIS_Y, -1f, 2 );
		Assert.Equal( (4, 6), Tile() );
		Assert.Equal( 1, OriginalGameData.Instance.GetItem( 1 ) );
		Assert.True( OriginalGameData.Instance.GetFieldItem( 0 ) );
		Assert.False( Npc<FieldItemController>().gameObject.activeSelf );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void SteppingStartSwitchAndGoalPanelsPlaysTheGoalEvent(){
		ToField();
		int gold = OriginalGameData.Instance.UserGold;
		Walk( AXIS_X, -1f, 3 );
		Walk( AXIS_Y, -1f, 4 );
		Assert.Equal( (1, 8), Tile() );
		// (4,4) to (1,4) to (1,8), then two steps right across the panels end on (3,8), where the
		// goal event fires.
		Walk( AXIS_X, 1f, 2 );

		Assert.Equal( (3, 8), Tile() );
		Assert.True( IsTalking() );
		Assert.Equal( "パネルが光った！ 50ゴールドを見つけた。", TalkText() );
		Assert.True( GEvent.Instance.CheckFlag( 302 ) );
		Assert.True( OriginalGameData.Instance.GetPanel( 0 ) );
		// Measured against the gold read at the start, so the check does not depend on the
		// starting amount.
		Assert.Equal( gold + 50, OriginalGameData.Instance.UserGold );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheEventerOnTheRectWarpsToTheSecondMapAndBack_TheFollowerStaysByThePlayer(){
		ToField();
		Field.AddParty( 1 );
		// The two frames let the follower be created before the walk.
		Engine.Run( 2 );
		Walk( AXIS_X, -1f, 3 );
		Walk( AXIS_Y, 1f, 3 );
		// (4,4) to (1,4) to (1,1) puts the player on the warp rect; the 120 frames cover the map
		// change.
		Engine.Run( 120 );

		Assert.Equal( 1, OriginalGameData.Instance.UserMapID );
		Assert.Equal( (5, 7), Tile() );
		Assert.Equal( 12, Field.MapData.MapTileWidth );
		// 家の開始イベント
		Assert.Equal( "静かな家だ。", TalkText() );
		Press( "A" );

		Walk( AXIS_Y, -1f, 1 );
		Engine.Run( 120 );
		Assert.Equal( 0, OriginalGameData.Instance.UserMapID );
		// One step down from the house sends the player back to map 0 at (1,2), just below the
		// rect at (1,1).
		Assert.Equal( (1, 2), Tile() );
		Assert.NotNull( Npc<TreasureController>() );
		// 仲間は家で目指したマスへ歩かない
		Engine.Run( 120 );
		// Both stand on the same local position after the return, and 120 frames later the
		// follower still has not moved toward a tile it targeted in the house.
		Assert.Equal( Field.MainPlayer.localPosition, Field.SubPlayerParent.GetChild( 0 ).localPosition );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheMinimapFollowsThePlayer_TheGuideWaitsForTheAdThenFindsAnAStarPathThroughTheGate(){
		FieldScene field = ToField();
		Image icon = UIManager.Instance.GetUIChild<Image>( eUIKind.Canvas_Field, "MiniMap/Frame/Mask/MiniMap/Player" );
		float x = icon.rectTransform.anchoredPosition.x;
		Walk( AXIS_X, 1f, 2 );
		Assert.True( icon.rectTransform.anchoredPosition.x > x );

		// ガイドはリワード広告の後: 広告の返事は来ないので、ガイドは出ない
		Press( "Y" );
		Engine.Run( 60 );
		// Press("Y") asks for the guide, but without an ad answer no guide markers are built.
		Assert.Equal( 0, field.GuideParent.childCount );

		// 広告が見られた時の返事 (テスト自身の呼び出し)
		field.SDKGuideCallBack( true );
		Engine.Run( 2 );
		Assert.True( field.GuideParent.childCount > 0 );
		bool isGate = false;
		foreach( Transform t in field.GuideParent ){
			// Dividing by the 0.24 tile size turns a marker's position into its tile; y is negated
			// because rows count downward, so a marker at (2.88, -2.4) gives (12,10), the gate
			// tile just below (12,9).
			isGate |= (int)( t.localPosition.x / 0.24f ) == 12 && (int)( -t.localPosition.y / 0.24f ) == 10;
		}
		Assert.True( isGate );
		Assert.Empty( Engine.Errors );
	}

	// ---------------------------------------- rules

	[Fact]
	public void TheFixedPadIsSavedAndTheNextStartLoadsTheFieldWithIt(){
		ToField();
		Click( eUIKind.Canvas_Field, "PadChangeButton" );
		// The pad switch is written to the saved settings straight away.
		Assert.True( OriginalGameData.Instance.SysPadFixed );

		// 次の起動 (タイトルはキーで始める: まだ一度も触れていない)
		FieldScene field = ToField( Start.DataDir );
		// Restarting from Start.DataDir loads the field back at the start tile with the fixed pad
		// already applied and input enabled.
		Assert.Equal( (4, 4), Tile() );
		Assert.True( field.PadCtrl.PadOption.IsFixed );
		Assert.True( UIManager.Instance.IsEventSystemEnable() );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheGateStaysShutWithoutItsFlagAndOpensWithIt(){
		ToField();
		Walk( AXIS_X, 1f, 8 );
		Walk( AXIS_Y, -1f, 20 );
		// Eight tiles right reaches (12,4); going down, the shut gate at (12,10) stops the player
		// at (12,9).
		Assert.Equal( (12, 9), Tile() );
		GateController gate = Npc<GateController>();

		Press( "A" );
		Assert.Equal( LocaleTextNames.GetLocaleText( LocaleTextNames.FIELD_GATE_NON_OPEN_ID ),
			TextOf( eUIKind.Canvas_SystemMessage, "Window/Text" ) );
		Assert.True( gate.IsColl );

		// This press closes the refusal message; with flag 301 turned on, the next press opens the
		// gate, clearing its collision and recording gate 0.
		Press( "A" );
		GEvent.Instance.ms_EV_EF_ON( 301 );
		Press( "A" );
		Assert.False( gate.IsColl );
		Assert.True( OriginalGameData.Instance.GetGate( 0 ) );
		// 門を抜けると、その先の立て札 (12,11) に触れる
		Walk( AXIS_Y, -1f, 2 );
		Assert.True( Field.MainPlayer.localPosition.y < gate.transform.localPosition.y );
		Assert.Equal( "門の向こう。南には魔物が出るという。", TalkText() );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void ChoosingNoKeepsTheFlagOffAndTheNpcInPlace(){
		ToField();
		Walk( AXIS_Y, 1f, 3 );
		Press( "A" );
		Press( "A" );
		Press( "A" );
		Press( "A" );
		// いいえ (押さえ続けても、待ち時間の間は一つだけ動く)
		Engine.SetAxis( AXIS_Y, -1f );
		Engine.Run( 10 );
		Engine.SetAxis( AXIS_Y, 0f );
		Engine.Run( 20 );
		Press( "A" );
		Assert.Equal( "気が変わったら声をかけてね。", TalkText() );
		Press( "A" );

		Assert.False( GEvent.Instance.CheckFlag( 301 ) );
		Assert.True( Chara( 0 ).gameObject.activeSelf );
		// Slot 1 stays -1 and character 0 stays active because only the accepting branch adds it
		// to the party.
		Assert.Equal( -1, OriginalGameData.Instance.dataParty[ 1 ] );
		Assert.Empty( Engine.Errors );
	}
}
