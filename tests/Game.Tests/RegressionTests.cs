using UnityEngine;
using UnityEngine.StandIn;
using UserUI;
using Xunit;
using static Start;

/// <summary>
/// What running every job from the Player found broken: each test fails if its mend is undone.
/// </summary>
public class RegressionTests {
	/// <summary>
	/// The field that comes back after a battle sets its minimap before the camera's first Update: the camera must
	/// already have the size the scene saved, or MoveCamera keeps a view larger than the map and stops following.
	/// </summary>
	[Fact]
	public void BackFromABattle_TheCameraStillFollowsThePlayerInsideTheMap(){
		ToField();
		Walk( AXIS_X, 1f, 5 );
		StartBattle( 0 );
		AttackUntil( eUIKind.Canvas_Battle_Result );
		LeaveResult();

		Camera camera = Camera.main;
		// An orthographic camera sees twice its orthographicSize in height, so MoveCamera's rect
		// must match that size right after the field is rebuilt.
		Assert.Equal( camera.orthographicSize * 2f, camera.GetComponent<MoveCamera>().GetCameraRect().height, 3 );
		Assert.Equal( Field.MainPlayer.position.x, camera.transform.position.x, 3 );
		Assert.Empty( Engine.Errors );
	}

	/// <summary>
	/// The map change's own autosave (FieldScene.LoadingMapData) is refused while the warp's event still counts as
	/// playing: the load must start only after the field has run once more.
	/// </summary>
	[Fact]
	public void AContinueAfterAWarpStartsOnTheNewMap(){
		ToField();
		Walk( AXIS_X, -1f, 3 );
		Walk( AXIS_Y, 1f, 3 );
		// The field runs on after the warp's event ends, so the map change's autosave is written
		// before the next start loads it.
		Engine.Run( 120 );
		Assert.Equal( 1, Dt.UserMapID );

		ToField( Start.DataDir );
		Assert.Equal( 1, Dt.UserMapID );
		Assert.Equal( (5, 7), Tile() );
		Assert.Empty( Engine.Errors );
	}
}
