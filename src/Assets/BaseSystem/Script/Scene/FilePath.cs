/// <summary>
/// Resources 以下のファイルパス
/// </summary>
public class FilePath
{
	/// <summary> キャラアニメ (DirectionalAnimationController) </summary>
	public const string const_charaAnimFilePath = "CharaAnime/";
}
