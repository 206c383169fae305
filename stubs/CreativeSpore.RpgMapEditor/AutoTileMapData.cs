// Stand-in for the CreativeSpore RPG Map Editor package (AutoTileMapData), written from its callers in src/.
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
	/// <summary>
	/// One map: its size in tiles and the collision kind of each cell
	/// (row by row from the top-left cell: index = x + y * TileMapWidth).
	/// </summary>
	public class AutoTileMapData : ScriptableObject
	{
		public int TileMapWidth;
		public int TileMapHeight;
		public eTileCollisionType[] CollisionType;
	}
}
