/// <summary>
/// 戦闘中の数字表示で、数値の代わりに渡す特殊な表示の種類
/// (0以上は通常の数値)
/// </summary>
public enum eBattleNumberKind
{
	MISS = -999,
}
