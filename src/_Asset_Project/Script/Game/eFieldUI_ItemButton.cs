/// <summary>
/// フィールド UI の消耗値の種類 (ゲームデータ番号 : ConsumeCheckUI.Set の _valueKind)
/// </summary>
public enum eFieldUI_ItemButton
{
	HeroPoint = 31,	// ★
}
