/// <summary>
/// オートセーブするデータの種類 (SaveGameData の _dataKind)
/// </summary>
public enum eAutoSaveScene
{
	Field = 12,	// フィールド : 一般データ全部とプレイヤー位置
}
