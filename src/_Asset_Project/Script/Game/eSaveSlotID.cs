/// <summary>
/// セーブのファイル番号 (0 はシステム)
/// </summary>
public enum eSaveSlotID
{
	Auto_Sub = 1,	// 一般セーブ
}
