/// <summary>
/// 戦闘の陣営 (BattleScene の会話・スキル設定 : 0 = キャラ / 1 = 敵 / -1 = 名前なし)
/// </summary>
public enum eBattleParty
{
	None = -1,
	Player = 0,
	Enemy = 1,
}
