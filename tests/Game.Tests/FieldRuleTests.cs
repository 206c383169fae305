using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UserLibrary;
using Xunit;
using static Start;

/// <summary>
/// The field rules beside FieldTests' jobs: a follower's path (on the village map of FieldSceneContent, row 4 walled
/// from x = 19), an eventer's flag condition.
/// </summary>
public class FieldRuleTests {
	/// <summary>
	/// Holds an axis until the player sets off, then lets go: one tile.
	/// </summary>
	static void Step( MainPlayerController _player, string _axis, float _value ){
		Engine.SetAxis( _axis, _value );
		// Letting go once the move starts gives one tile. The caps keep a stuck player from
		// hanging the test.
		for( int i = 0; i < 30 && !_player.IsNowMove; i++ ){ Engine.Run( 1 ); }
		Engine.SetAxis( _axis, 0f );
		for( int i = 0; i < 60 && _player.IsNowMove; i++ ){ Engine.Run( 1 ); }
	}

	/// <summary>
	/// The character stands on the centre of tile (_x, _y), counted from the map's top left.
	/// </summary>
	static void AssertOn( int _x, int _y, BaseCharacterController _chara ){
		Vector3 pos = _chara.transform.position;
		// Tile centres: x grows to the right, y grows downward as negative world y.
		Assert.Equal( _x * CharacterManager.MAP_CHIP_SIZE_UNIT + CharacterManager.MAP_CHIP_SIZE_UNIT_HALF, pos.x, 3 );
		Assert.Equal( -( _y * CharacterManager.MAP_CHIP_SIZE_UNIT + CharacterManager.MAP_CHIP_SIZE_UNIT_HALF ), pos.y, 3 );
	}

	[Fact]
	public void TheFollowerTakesTheLeadersPreviousTile_RoundACornerAndNotIntoAWall(){
		MainPlayerController player = ToField().MainPlayer.GetComponent<MainPlayerController>();
		Field.AddParty( 1 );
		Engine.Run( 2 );
		SubPlayerController follower = Object.FindObjectOfType<SubPlayerController>();
		AssertOn( 4, 4, player );

		// 右の壁まで
		Engine.SetAxis( "Key_X", 1f );
		// Enough frames to reach x 18 from x 4. Row 4 is walled from x 19.
		Engine.Run( 240 );
		AssertOn( 18, 4, player );
		AssertOn( 17, 4, follower );
		// 壁に向かって押し続けても、後ろの仲間は主人公のマスに入らない
		Engine.Run( 60 );
		AssertOn( 18, 4, player );
		AssertOn( 17, 4, follower );
		Engine.SetAxis( "Key_X", 0f );

		// 角を曲がる: 主人公の隣へ近道せず、主人公がいたマスへ
		Step( player, "Key_Y", -1f );
		Step( player, "Key_X", -1f );
		Engine.Run( 30 );
		AssertOn( 17, 5, player );
		AssertOn( 18, 5, follower );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void AnEventerPlaysOnlyWithItsFlagOnAndNoneOfItsOffFlags(){
		Title();
		GEvent evt = GEvent.Instance;
		EventScript.Write( "ev_ruletest_eventer", new string[ 0 ], ( "FLAGGED", new[] { new EventScript.Code().Finish() } ) );
		EventerData data = new EventerData { EventFileName = "ev_ruletest_eventer", PlayEventName = "FLAGGED", IsFlag = true };
		data.SetFlagClass( 290, new List<int> { 291 } );
		bool isDelete = false;

		// Flag 290 is off, so nothing plays.
		Assert.False( data.UpdateEventer( ref isDelete ) );
		evt.ms_EV_EF_ON( 290 );
		Assert.True( data.UpdateEventer( ref isDelete ) );
		Assert.True( evt.IsPlayingEventer( "ev_ruletest_eventer", "FLAGGED" ) );
		// While the eventer is playing, another update does not start it again.
		Assert.False( data.UpdateEventer( ref isDelete ) );
		evt.PlayAll( UserScene.eSceneKind.Field );
		Assert.False( evt.IsPlayingEventer( "ev_ruletest_eventer", "FLAGGED" ) );

		evt.ms_EV_EF_ON( 291 );
		// Off-flag 291 now blocks it even with 290 on.
		Assert.False( data.UpdateEventer( ref isDelete ) );

		// マイナスのフラグは OFF が条件
		data.SetFlagClass( -290, new List<int>() );
		// The list is empty now, and 290 is still on, so the negative condition fails.
		Assert.False( data.UpdateEventer( ref isDelete ) );
		evt.ms_EV_EF_OFF( 290 );
		Assert.True( data.UpdateEventer( ref isDelete ) );
		Assert.False( isDelete );
		Assert.Empty( Engine.Errors );
	}
}
