namespace UserScene
{
	/// <summary>
	/// シーンの種類 (BattleScene は 0:Battle 2:Field 3:Title の数値で扱うので並びは変えない)
	/// </summary>
	public enum eSceneKind
	{
		/// <summary>
		/// Battle is pinned to 0, which makes Field 2 and Title 3. Inserting a member before them
		/// shifts both numbers.
		/// </summary>
		Battle = 0,
		Menu,
		Field,
		Title,
	}
}
