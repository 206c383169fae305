/// <summary>
/// タイルセットの種類
/// </summary>
public enum eTileSetKind
{
	/// <summary>
	/// The only kind, and the enum's default value 0.
	/// </summary>
	Noon,
}
