/// <summary>
/// eBattleNumberKind の表示情報を提供
/// </summary>
public static class eBattleNumberKindExtension
{
	/// <summary>
	/// 使用するモーション(BattleNumberCreatorのMotionCtrl)の番号 0:通常の数値 1:MISS
	/// </summary>
	public static int GetMotionIndex(this eBattleNumberKind _e)
	{
		switch (_e)
		{
			case eBattleNumberKind.MISS: return 1;
			default: return 0;
		}
	}

	/// <summary>
	/// 表示する文字数(MissNumSprite等の画像の枚数)
	/// </summary>
	public static int GetDigitCount(this eBattleNumberKind _e)
	{
		switch (_e)
		{
			case eBattleNumberKind.MISS: return 4;	// M I S S
			default: return 0;
		}
	}
}
