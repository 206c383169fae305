// Stand-in for the CreativeSpore RPG Map Editor package (AutoTileset), written from its callers in src/.
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
	/// <summary>
	/// A tile set: only its name here (the tiles are art, and no art is drawn).
	/// </summary>
	public class AutoTileset : ScriptableObject
	{
	}
}
