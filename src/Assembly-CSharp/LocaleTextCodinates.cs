/// <summary>
/// 画面ごとのテキストID (LocaleTextNames.GetLocaleText に渡す)
/// </summary>
public static class LocaleTextCodinates
{
	/// <summary>【キャラクター名】が【スキル名】を習得しました</summary>
	public const int eSkillLearn = LocaleTextNames.RST_LEARN_SKILL_ID;
}
