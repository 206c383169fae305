/*
 * Drives the game through Start's helpers and the Engine host: each test reaches the field, then
 * either walks into an encounter area or starts a battle directly, and fights by clicks and key
 * presses while running frames until a scene or window appears. Assertions read the shared game
 * data Dt before and after each action: the battle rows btAB, btCount and btGU, and the party,
 * item and gold data. The helpers' loops give up after a fixed number of frames, and the job tests
 * end by asserting Engine.Errors is empty.
 */
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserUI;
using Xunit;
using static Start;

/// <summary>
/// Jobs 9-12 as the Player runs them: walking in the start map's encounter areas (0: normal enemies at x 14..17,
/// y 5..8; 1: the boss at x 14..15, y 1..2) starts a battle that is fought by clicks to a win or a loss; then the
/// damage, hit and level-up rules of OriginalGameData that they rest on.
/// </summary>
public class BattleTests {
	/// <summary>
	/// From the start along the lane y=4 to (14,4), then up and down inside the area's rows until the battle
	/// loads; returns the last tile walked on
	/// </summary>
	static (int x, int y) WalkIntoBattle( int _minY, int _maxY ){
		// First phase: hold the X axis at +1 until the tile's x reaches 14, giving up after 300
		// frames.
		var tile = Tile();
		Engine.SetAxis( AXIS_X, 1f );
		for( int i = 0; i < 300 && tile.x < 14; i++ ){
			Engine.Run( 1 );
			tile = Tile();
		}
		// The horizontal axis is released and 20 frames pass before any vertical input is given.
		Engine.SetAxis( AXIS_X, 0f );
		Engine.Run( 20 );

		// dir starts at 0 and keeps its last value between the bounds, so the walker bounces
		// between _minY and _maxY. From y 4 with area 5..8, 4 <= 5 gives -1 (down, y grows); with
		// boss rows 1..2, 4 >= 2 gives +1 (up).
		float dir = 0f;
		for( int i = 0; i < 3000 && Battle == null; i++ ){
			// The tile is read only while the field exists and no scene change runs; during a
			// transition the old direction is kept.
			if( Field != null && !SceneChangeManager.Instance.IsNowSceneChange ){
				tile = Tile();
				// 上 (+1) は y が減る
				if( tile.y <= _minY ){ dir = -1f; }
				else if( tile.y >= _maxY ){ dir = 1f; }
			}
			Engine.SetAxis( AXIS_Y, dir );
			Engine.Run( 1 );
		}
		Engine.SetAxis( AXIS_Y, 0f );
		// Fails if no battle loaded within 3000 frames; the returned tile is the last one read on
		// the field.
		Assert.Equal( "BattleScene", ActiveScene );
		return tile;
	}

	/// <summary>
	/// GetCalcDamage for a skill of 100 %, the lowest and highest of its random factor 0.9 .. 1.1
	/// </summary>
	static (int lo, int hi) DamageRange( int _attack, int _defense ){
		// With a 100 % skill the multiplier is 1. Example 20, 10: 20 * 1 * 2 + 1 = 41, so lo =
		// (int)36.9 = 36 and hi = (int)45.1 = 45; the int casts truncate.
		float a = _attack * ( 100 * 0.01f ) * ( (float)_attack / (float)_defense ) + 1f;
		return ( (int)( a * 0.9f ), (int)( a * 1.1f ) );
	}

	// ---------------------------------------- jobs

	[Fact]
	public void WalkingInTheAreaStartsABattleWithAnEnemyOfItsTable_TheBattleEventSaysItsLine(){
		ToField();
		WalkIntoBattle( 5, 8 );

		// BattleEventerManager の戦闘開始の一言
		Text name = UIManager.Instance.GetUIChild<Text>( eUIKind.Canvas_Battle_Talk, "Window/Name" );
		// Waits up to 600 frames for the talk window's name to be filled in.
		for( int i = 0; i < 600 && name.text == string.Empty; i++ ){
			Engine.Run( 1 );
		}
		Assert.Equal( Dt.charStr[ 0, 0 ], name.text );
		Assert.NotEmpty( UIManager.Instance.GetUIChild<Text>( eUIKind.Canvas_Battle_Talk, "Window/Text" ).text );
		WaitCommand();

		// An enemy from the normal area's table is 0 or 1, and its enemyData value at column 1
		// becomes the enemy's btAB[1][0], the value the attack test treats as HP.
		int enemy = Dt.TableEnemyID[ 0 ];
		Assert.Contains( enemy, new[] { 0, 1 } );
		Assert.False( Dt.IsTableBoss );
		Assert.Equal( Dt.enemyData[ enemy, 1 ], Dt.btAB[ 1 ][ 0 ] );
		Transform enemyImage = UIManager.Instance.GetUI<Transform>( eUIKind.Canvas_Battle_Enemy ).Find( "0" );
		// The enemy image is the EnemySprite picked by column 29 of that enemy's data.
		Assert.Same( OriginalTexture.Instance.EnemySprite[ Dt.enemyData[ enemy, 29 ] ], enemyImage.GetComponent<Image>().sprite );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void AnAttackLowersTheEnemysHpByTheDamageRuleAndShowsTheDamageNumber(){
		ToField();
		WalkIntoBattle( 5, 8 );
		WaitCommand();
		// 連続攻撃 (コンボ) の率を 0 にして一撃だけにする
		Dt.btAB[ 0 ][ 5 ] = -30;
		// HP is read before the click; the range uses the player's btAB[0][2] as attack and the
		// enemy's btAB[1][3] as defense, the same slots the damage rule test sets.
		int hp = Dt.btAB[ 1 ][ 0 ];
		var range = DamageRange( Dt.btAB[ 0 ][ 2 ], Dt.btAB[ 1 ][ 3 ] );

		Click( eUIKind.Canvas_Battle_Command, "Group1/AttackButton" );
		WaitCommand();

		// With combos off, the whole HP loss is one hit and must lie within DamageRange.
		Assert.InRange( hp - Dt.btAB[ 1 ][ 0 ], range.lo, range.hi );
		// A non-empty ViewList means a damage number was created.
		Assert.NotEmpty( UIManager.Instance.GetUIChild<BattleNumberCreator>( eUIKind.Canvas_Battle_Damage, "View" ).ViewList );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void EscapeFromTheBossIsRefused(){
		ToField();
		WalkIntoBattle( 1, 2 );
		WaitCommand();
		Assert.True( Dt.IsTableBoss );

		// From the boss, the escape button shows a system message with locale text 181 instead of
		// the escape window; A closes it and the battle scene stays.
		Click( eUIKind.Canvas_Battle_Command, "Group2/EscapeButton" );
		Engine.Run( 30 );

		Assert.True( IsActive( eUIKind.Canvas_SystemMessage ) );
		Assert.Equal( LocaleTextNames.GetLocaleText( 181 ), TextOf( eUIKind.Canvas_SystemMessage, "Window/Text" ) );
		Assert.False( IsActive( eUIKind.Canvas_Battle_EscapeWindow ) );
		Press( "A" );
		Assert.False( IsActive( eUIKind.Canvas_SystemMessage ) );
		Assert.Equal( "BattleScene", ActiveScene );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void AWinAddsTheResultsGoldAndExp_LevelsUp_ThenTheFieldComesBackWhereItWas(){
		ToField();
		var tile = WalkIntoBattle( 5, 8 );
		int enemy = Dt.TableEnemyID[ 0 ];
		// Gold, exp and the exp needed for level 2 are read before the fight, while the enemy
		// table is still set.
		int gold = Dt.enemyData[ enemy, 18 ];
		int exp = Dt.enemyData[ enemy, 19 ];
		int need = Dt.GetEXP( 1 );

		AttackUntil( eUIKind.Canvas_Battle_Result );
		// The gold is already added when the result window shows, and 385 checks leaving it does
		// not add it again.
		Assert.Equal( gold, Dt.UserGold );
		LeaveResult();

		Assert.Equal( gold, Dt.UserGold );
		Assert.Equal( 2, Dt.GetLevel( 0 ) );
		// The exp left over after one level-up is kept: with exp 12 and need 10, 2 remains.
		Assert.Equal( exp - need, Dt.dataChara[ 0 ][ 1 ] );
		Assert.Equal( 1, Dt.GetItem( 0 ) );
		// The field returns on the tile where the battle began.
		Assert.Equal( tile, Tile() );
		Assert.False( IsActive( eUIKind.Canvas_Battle_Result ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void ALossOffersReviveRetryAndBack_BackGoesToTheTitle(){
		ToField();
		WalkIntoBattle( 1, 2 );

		// Attacking the boss until the game-over buttons show gives a loss.
		AttackUntil( eUIKind.Canvas_Battle_GameOver_Button );
		Engine.Run( 30 );
		Assert.True( Dt.IsDead( 0 ) );
		foreach( string button in new[] { "RevivalButton", "RetryButton", "BackButton" } ){
			Assert.True( UIManager.Instance.GetUIChild<Transform>( eUIKind.Canvas_Battle_GameOver_Button, button ).gameObject.activeInHierarchy );
		}

		// Back first asks for confirmation with locale text 220; only Yes leads to the title.
		Click( eUIKind.Canvas_Battle_GameOver_Button, "BackButton" );
		Assert.Equal( LocaleTextNames.GetLocaleText( 220 ), TextOf( eUIKind.Canvas_Battle_GameOver_Button, "Check/Window/Message" ) );
		Click( eUIKind.Canvas_Battle_GameOver_Button, "Check/Window/Yes" );
		RunUntil( () => ActiveScene == "TitleScene" );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void TheDebugMenusEnemyDeathOnEndsAFightAtTheFirstHit(){
		const string DEBUG = "DontDestroyObject/Canvas_Debug/Debug/";
		ToField();
		// Opens the debug menu, turns the enemy one-hit death on (its label must read On), then
		// closes the menu before the battle.
		Click( Find( DEBUG + "Off/Debug" ) );
		Click( Find( DEBUG + "On/Battle" ) );
		Click( Find( DEBUG + "Battle/EnemyDeath" ) );
		Assert.Equal( "敵一撃死 On", TextOf( DEBUG + "Battle/EnemyDeath/Text" ) );
		Click( Find( DEBUG + "Battle/Back" ) );
		Click( Find( DEBUG + "On/Close" ) );

		// StartBattle(0) starts the fight directly, without walking into an area.
		StartBattle( 0 );
		Click( AttackButton.gameObject );
		RunUntil( () => IsActive( eUIKind.Canvas_Battle_Result ), 1500 );
		Assert.Equal( 0, Dt.btAB[ 1 ][ 0 ] );
		Assert.Empty( Engine.Errors );
	}

	// ---------------------------------------- rules

	[Fact]
	public void TheDamageIsAttackSquaredOverDefensePlusOne_GuardDoublesTheDefense_ACriticalAttacksHalfAgainHarder(){
		ToField();
		StartBattle( 0 );
		// Attack 20 against defense 10, with combos off so each call is one hit.
		Dt.btAB[ 0 ][ 2 ] = 20;
		Dt.btAB[ 1 ][ 3 ] = 10;
		Dt.btAB[ 0 ][ 5 ] = -30;
		bool isCombo = false;

		var range = DamageRange( 20, 10 );
		// Twenty calls sample the random factor; each must lie in 36..45, and btCount[0][8] stays
		// 0.
		for( int i = 0; i < 20; i++ ){
			Assert.InRange( Dt.GetCalcAttackDamage( 0, 0, ref isCombo ), range.lo, range.hi );
		}
		Assert.False( isCombo );
		Assert.Equal( 0, Dt.btCount[ 0 ][ 8 ] );

		// The guard doubles the defense: DamageRange(20, 20) gives 21, so 18..23.
		Dt.SetGuard( 1 );
		range = DamageRange( 20, 20 );
		Assert.InRange( Dt.GetCalcAttackDamage( 0, 0, ref isCombo ), range.lo, range.hi );
		// Clearing btGU[1][0] removes the guard before the next case.
		Dt.btGU[ 1 ][ 0 ] = 0;

		// ヒーローの会心の予約
		Dt.HRP_NextCritical = true;
		// The critical counts attack as 30: 30 * 3 + 1 = 91, so 81..100. It increments
		// btCount[0][8] and clears HRP_NextCritical.
		range = DamageRange( 30, 10 );
		Assert.InRange( Dt.GetCalcAttackDamage( 0, 0, ref isCombo ), range.lo, range.hi );
		Assert.Equal( 1, Dt.btCount[ 0 ][ 8 ] );
		Assert.False( Dt.HRP_NextCritical );
	}

	[Fact]
	public void AnAvoidingTargetIsMissed_AFullComboRateGivesASecondHitButNeverAThird(){
		ToField();
		StartBattle( 0 );
		bool isCombo = false;

		// An avoid value of 100 makes the call return -1 and raises both the target's
		// btCount[1][4] and its BT_COUNT_NOW_AV count.
		Dt.btAB[ 1 ][ 6 ] = 100;
		Assert.Equal( -1, Dt.GetCalcAttackDamage( 0, 0, ref isCombo ) );
		Assert.Equal( 1, Dt.btCount[ 1 ][ 4 ] );
		Assert.Equal( 1, Dt.btCount[ 1 ][ OriginalGameData.BT_COUNT_NOW_AV ] );

		Dt.btAB[ 1 ][ 6 ] = 0;
		// A combo rate of 100 sets isCombo on a hit; called with 2 as its second argument, the
		// same rate leaves isCombo false.
		Dt.btAB[ 0 ][ 5 ] = 100;
		Assert.True( Dt.GetCalcAttackDamage( 0, 0, ref isCombo ) >= 0 );
		Assert.True( isCombo );
		// 三撃目は無い
		Dt.GetCalcAttackDamage( 0, 2, ref isCombo );
		Assert.False( isCombo );
	}

	[Fact]
	public void ExpLevelsUpAsOftenAsItCovers_TheRestIsKept_ANewSkillComesWithTheLevel(){
		ToField();
		Assert.Equal( 1, Dt.GetLevel( 0 ) );
		Dt.SetPlayerSkillData( 0 );
		// Before level 2 the skill slot at [0, 1, 0] holds -1.
		Assert.Equal( -1, Dt.btSK_PL[ 0, 1, 0 ] );

		// The exp covers two level-ups with 5 spare, so level 3 and 5 exp remain.
		Dt.AddExp( 0, Dt.GetEXP( 1 ) + Dt.GetEXP( 2 ) + 5 );
		Assert.Equal( 3, Dt.GetLevel( 0 ) );
		Assert.Equal( 5, Dt.dataChara[ 0 ][ 1 ] );

		// 5 + GetEXP(3) - 6 is one short of the next level, so the level stays 3 and the exp is
		// GetEXP(3) - 1.
		Dt.AddExp( 0, Dt.GetEXP( 3 ) - 6 );
		Assert.Equal( 3, Dt.GetLevel( 0 ) );
		Assert.Equal( Dt.GetEXP( 3 ) - 1, Dt.dataChara[ 0 ][ 1 ] );

		// 2 で覚えるスキル
		Dt.SetPlayerSkillData( 0 );
		// After the level change, SetPlayerSkillData fills the slot from charSkill[0, 1, 0].
		Assert.Equal( Dt.charSkill[ 0, 1, 0 ], Dt.btSK_PL[ 0, 1, 0 ] );
	}
}
