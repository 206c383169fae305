// Stand-in for the CreativeSpore RPG Map Editor package (IsoSpriteController), written from its callers in src/.
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
	/// <summary>
	/// Keeps the depth (z) of the object's sprite by its height on the map, so that what is lower on the
	/// screen is drawn in front; AddZ pushes it further back (e.g. things lying under the characters).
	/// </summary>
	public class IsoSpriteController : MonoBehaviour
	{
		/// <summary>z a world unit of height</summary>
		private const float Z_PER_UNIT = 0.01f;

		public float AddZ;

		private SpriteRenderer targetSprite;

		void Start()
		{
			targetSprite = GetComponentInChildren<SpriteRenderer>(true);
		}

		void LateUpdate()
		{
			if (targetSprite == null) { return; }
			Transform _t = targetSprite.transform;
			_t.position = new Vector3(_t.position.x, _t.position.y, _t.position.y * Z_PER_UNIT + AddZ);
		}
	}
}
