/// <summary>
/// 戦闘トークの種類 (BattleScene.SetTalkData : 0 = 味方 / 攻撃前)
/// </summary>
public enum eTalkType
{
	ATTACK = 0,		// 攻撃前
	DEFENCE = 1,	// 攻撃後
}
