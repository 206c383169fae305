namespace AUDIO
{
	/// <summary>
	/// SE 名 (名前が Resources/Sound/Se/ のクリップ名、数値がデータ・イベントの SE 番号)
	/// </summary>
	public enum eSeName
	{
		se_button = 0,
		se_cancel,
		se_get,
		se_shop,
		se_levelup,
		se_recovery,
		se_escape,
		se_encount,
		se_treasure,
		se_attack,
		se_damage,
		se_skill,
	}
}
