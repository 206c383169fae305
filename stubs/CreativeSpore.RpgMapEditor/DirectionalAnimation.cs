// Stand-in for the CreativeSpore RPG Map Editor package (DirectionalAnimation), written from its callers in src/.
using UnityEngine;

namespace CreativeSpore.RpgMapEditor
{
	/// <summary>
	/// Plays a character animation of a DirectionalAnimationController on a sprite renderer:
	/// keeps the facing direction and steps the frames (0, 1, 2, 1, ...) while playing.
	/// </summary>
	public class DirectionalAnimation : MonoBehaviour
	{
		/// <summary>Order of the frames while walking</summary>
		private static readonly int[] WALK_FRAMES = { 0, 1, 2, 1 };

		[SerializeField]
		private SpriteRenderer targetSpriteRenderer;
		public SpriteRenderer TargetSpriteRenderer
		{
			get
			{
				if (targetSpriteRenderer == null) { targetSpriteRenderer = GetComponentInChildren<SpriteRenderer>(true); }
				return targetSpriteRenderer;
			}
		}

		public DirectionalAnimationController DirectionalAnimController;

		public int AnimIndex;

		public eAnimDir AnimDirection = eAnimDir.Down;

		public bool IsPlaying = true;

		/// <summary>Frames a second</summary>
		public float AnimSpeed = 6f;

		private float animTime;

		/// <summary>Current frame</summary>
		private int CurrentFrame
		{
			get { return WALK_FRAMES[(int)animTime % WALK_FRAMES.Length]; }
		}

		void Update()
		{
			if (IsPlaying)
			{
				animTime += Time.deltaTime * AnimSpeed;
				if (animTime >= WALK_FRAMES.Length) { animTime -= WALK_FRAMES.Length; }
			}
			if (DirectionalAnimController != null)
			{
				TargetSpriteRenderer.sprite = GetCurrentSprite(AnimDirection);
			}
		}

		/// <summary>
		/// 向きを一番近い4方向に合わせる (ゼロなら今のまま)
		/// </summary>
		public void SetAnimDirection(Vector2 _dir)
		{
			if (_dir == Vector2.zero) { return; }
			if (Mathf.Abs(_dir.x) > Mathf.Abs(_dir.y))
			{
				AnimDirection = (_dir.x > 0f) ? eAnimDir.Right : eAnimDir.Left;
			}
			else
			{
				AnimDirection = (_dir.y > 0f) ? eAnimDir.Up : eAnimDir.Down;
			}
		}

		/// <summary>
		/// 向きの単位ベクトル
		/// </summary>
		public Vector2 GetAnimDirection()
		{
			switch (AnimDirection)
			{
				case eAnimDir.Up: return Vector2.up;
				case eAnimDir.Left: return Vector2.left;
				case eAnimDir.Right: return Vector2.right;
				default: return Vector2.down;
			}
		}

		public Sprite GetCurrentSprite(eAnimDir _dir)
		{
			return GetCurrentSprite(_dir, CurrentFrame);
		}

		public Sprite GetCurrentSprite(eAnimDir _dir, int _frame)
		{
			return DirectionalAnimController.GetSprite(AnimIndex, _dir, _frame);
		}
	}
}
