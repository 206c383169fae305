// Stand-in for the CreativeSpore RPG Map Editor package (AutoTileMap), written from its callers in src/.
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
	/// <summary>
	/// The tile map of the field: a grid of cells from its AutoTileMapData, the top-left corner at this
	/// object's position, x to the right and rows going down (-y).
	/// </summary>
	public class AutoTileMap : MonoBehaviour
	{
		/// <summary>Size of a cell in world units (24 px tiles at 100 px a unit)</summary>
		private const float CELL_SIZE = 0.24f;

		public static AutoTileMap Instance { get; private set; }

		[SerializeField]
		private AutoTileMapData mapData;
		public AutoTileMapData MapData
		{
			get { return mapData; }
		}

		[SerializeField]
		private AutoTileset tileset;
		public AutoTileset Tileset
		{
			get { return tileset; }
			set
			{
				tileset = value;
				UpdateMinimap();
			}
		}

		/// <summary>The minimap of the map: one pixel a cell (blank)</summary>
		public SpriteRenderer EditorMinimapRender { get; private set; }

		public Vector2 CellSize
		{
			get { return new Vector2(CELL_SIZE, CELL_SIZE); }
		}

		public int MapTileWidth
		{
			get { return mapData.TileMapWidth; }
		}

		public int MapTileHeight
		{
			get { return mapData.TileMapHeight; }
		}

		void Awake()
		{
			Instance = this;

			GameObject _minimap = new GameObject("EditorMinimap");
			_minimap.transform.SetParent(transform, false);
			EditorMinimapRender = _minimap.AddComponent<SpriteRenderer>();
			UpdateMinimap();
		}

		void OnDestroy()
		{
			if (Instance == this) { Instance = null; }
		}

		/// <summary>
		/// マップとタイルセットを入れ替える
		/// </summary>
		public void ChangeMapData(AutoTileMapData _mapData, AutoTileset _tileset)
		{
			mapData = _mapData;
			Tileset = _tileset;
		}

		/// <summary>
		/// ワールド座標の下にあるセルのコリジョン (マップの外は通れない)
		/// </summary>
		public eTileCollisionType GetAutotileCollisionAtPosition(Vector3 _pos)
		{
			int _x = Mathf.FloorToInt((_pos.x - transform.position.x) / CELL_SIZE);
			int _y = Mathf.FloorToInt((transform.position.y - _pos.y) / CELL_SIZE);
			if (_x < 0 || _y < 0 || _x >= mapData.TileMapWidth || _y >= mapData.TileMapHeight)
			{
				return eTileCollisionType.BLOCK;
			}
			return mapData.CollisionType[_x + _y * mapData.TileMapWidth];
		}

		private void UpdateMinimap()
		{
			if (EditorMinimapRender == null || mapData == null) { return; }
			Texture2D _tex = new Texture2D(mapData.TileMapWidth, mapData.TileMapHeight);
			EditorMinimapRender.sprite = Sprite.Create(_tex, new Rect(0f, 0f, _tex.width, _tex.height), new Vector2(0f, 1f));
			EditorMinimapRender.sprite.name = mapData.name + "_minimap";
		}
	}
}
