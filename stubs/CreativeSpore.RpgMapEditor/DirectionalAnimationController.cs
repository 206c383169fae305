// Stand-in for the CreativeSpore RPG Map Editor package (DirectionalAnimationController), written from its callers in src/.
using System.Collections.Generic;
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
	/// <summary>
	/// A set of character animations (loaded through Resources): each animation has FrameCount frames
	/// for each of the four directions. The frames are blank sprites, made when first asked for.
	/// </summary>
	public class DirectionalAnimationController : ScriptableObject
	{
		/// <summary>Frames of one direction</summary>
		public int FrameCount = 3;

		/// <summary>Size of a frame in pixels (one cell)</summary>
		public Vector2 FrameSize = new Vector2(24f, 24f);

		private Dictionary<int, Sprite> frameList = new Dictionary<int, Sprite>();

		public Sprite GetSprite(int _animIndex, eAnimDir _dir, int _frame)
		{
			int _key = (_animIndex * 4 + (int)_dir) * FrameCount + _frame;
			Sprite _sprite;
			if (!frameList.TryGetValue(_key, out _sprite))
			{
				Texture2D _tex = new Texture2D((int)FrameSize.x, (int)FrameSize.y);
				_sprite = Sprite.Create(_tex, new Rect(0f, 0f, FrameSize.x, FrameSize.y), new Vector2(0.5f, 0.5f));
				_sprite.name = name + "_" + _animIndex + "_" + _dir + "_" + _frame;
				frameList.Add(_key, _sprite);
			}
			return _sprite;
		}
	}
}
