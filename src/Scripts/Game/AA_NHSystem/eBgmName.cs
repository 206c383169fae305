namespace AUDIO
{
	/// <summary>
	/// BGM 名 (名前が Resources/Sound/Bgm/ のクリップ名、数値がデータ・イベントの BGM 番号)。
	/// 戻し対象にしないジングルは名前に "jingle" を含める (FieldScene.HoldDataAllPrev)
	/// </summary>
	public enum eBgmName
	{
		bgm_title = 0,
		bgm_field,
		bgm_town,
		bgm_dungeon,
		bgm_event,
		bgm_battle,
		bgm_boss,
		jingle_result,
		jingle_gameover,
	}
}
