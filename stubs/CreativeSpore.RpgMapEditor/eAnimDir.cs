// Stand-in for the CreativeSpore RPG Map Editor package (eAnimDir), written from its callers in src/.
namespace CreativeSpore.RpgMapEditor
{
	/// <summary>
	/// The four directions a character animation faces
	/// </summary>
	public enum eAnimDir
	{
		Down,
		Up,
		Left,
		Right,
	}
}
