namespace UnityGame
{
	/// <summary>
	/// マップチップに関する種類の定義です。
	/// </summary>
	public class MapChipType
	{
		/// <summary>
		/// 向き(CharacterManager.GetCharacterDirection の番号)
		/// </summary>
		public enum Direction
		{
			/// <summary>
			/// The numbers follow this order: Up 0, Down 1, Right 2, Left 3.
			/// </summary>
			Up,
			Down,
			Right,
			Left,
		}
	}
}
