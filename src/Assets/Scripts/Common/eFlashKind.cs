/// <summary>
/// ボタンの点滅演出の種類 (ButtonFlashManager の FlashTime の添字)
/// </summary>
public enum eFlashKind
{
	Normal,
}
