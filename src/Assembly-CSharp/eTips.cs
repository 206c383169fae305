/// <summary>
/// Tipsを表示する場面の種類 (0はどの場面でも表示)
/// </summary>
public enum eTips
{
	All,
	Battle,
}
