using UnityEngine.StandIn;
using Xunit;
using static Start;

/// <summary>
/// The rules that the shipped data (ev_data) feeds: stats from growth and equipment, skill use limits.
/// </summary>
public class DataTests {
	[Fact]
	public void StatsComeFromGrowthAndTheStartingEquipmentWhichIsAddedOnce(){
		OriginalGameData dt = Title();

		// Allen Lv1: growth HP 40, AT 10, DF 6; Bronze Sword AT +5; Leather Armour DF +4, HP +10
		Assert.Equal( 50, dt.CalcHP( 0 ) );
		Assert.Equal( 15, dt.CalcAT( 0 ) );
		Assert.Equal( 10, dt.CalcDF( 0 ) );
		// The equipped sword counts in dataItem but not in GetItem.
		Assert.Equal( 1, dt.dataItem[ 2 ] );
		Assert.Equal( 0, dt.GetItem( 2 ) );

		// Lv1 -> 2 takes 10 exp: growth HP +8, AT +3, DF +2
		dt.AddExp( 0, 12 );
		Assert.Equal( 2, dt.GetLevel( 0 ) );
		Assert.Equal( 2, dt.dataChara[ 0 ][ (int)OriginalGameData.eCharaData.EXP ] );
		Assert.Equal( 58, dt.CalcHP( 0 ) );
		Assert.Equal( 18, dt.CalcAT( 0 ) );
		Assert.Equal( 12, dt.CalcDF( 0 ) );
		// The level-up does not add the equipment a second time.
		Assert.Equal( 1, dt.dataItem[ 2 ] );

		// a second Bronze Sword is kept beside the equipped one
		dt.AddItem( 2, 1 );
		Assert.Equal( 2, dt.dataItem[ 2 ] );
		Assert.Equal( 1, dt.GetItem( 2 ) );

		// Lina joins with her own staff and robe: HP 32 + 5
		dt.dataParty[ 1 ] = 1;
		// 58 + 32 + 5 = 95.
		Assert.Equal( 95, dt.GetPartyMaxHP() );
		Assert.Equal( 0, dt.GetItem( 6 ) );
		// Passing true also counts equipped items.
		Assert.Equal( 1, dt.GetItem( 6, true ) );
		Assert.Empty( Engine.Errors );
	}

	[Fact]
	public void SkillUseIsLimitedByCountAndByCoolTimeAsItsFlagSays(){
		OriginalGameData dt = Title();
		dt.dataParty[ 1 ] = 1;	// Lina: Heal, 3 times per battle
		dt.GetLevel( 0 );
		dt.GetLevel( 1 );
		dt.AddExp( 0, 10 );		// Allen Lv2: Sleep Blow, 2 turns after use
		dt.SetPlayerSkillData();

		// Three uses are allowed; the fourth is refused.
		for( int i = 0; i < 3; i++ ){
			Assert.True( dt.IsCheckSkillData( 0, 1, 1 ) );
			dt.UpdateBattleSkillData( 0, 1, 1 );
		}
		Assert.False( dt.IsCheckSkillData( 0, 1, 1 ) );

		Assert.True( dt.IsCheckSkillData( 0, 0, 0 ) );
		Assert.True( dt.IsCheckSkillData( 0, 0, 2 ) );
		dt.UpdateBattleSkillData( 0, 0, 2 );
		Assert.False( dt.IsCheckSkillData( 0, 0, 2 ) );
		// A two-turn cool time: one update still blocks, the second frees the skill.
		dt.UpdateBattleSkillDataCT( 0 );
		Assert.False( dt.IsCheckSkillData( 0, 0, 2 ) );
		dt.UpdateBattleSkillDataCT( 0 );
		Assert.True( dt.IsCheckSkillData( 0, 0, 2 ) );
		// Using skill 2 leaves skill 0 usable.
		Assert.True( dt.IsCheckSkillData( 0, 0, 0 ) );
		Assert.Empty( Engine.Errors );
	}
}
