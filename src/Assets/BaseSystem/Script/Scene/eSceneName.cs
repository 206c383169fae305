/// <summary>
/// 読み込むシーンの名前 (Scenes/ 以下のシーンファイル名)
/// </summary>
public enum eSceneName
{
	/// <summary>
	/// Member names are the file names under Scenes/, so renaming one changes the path passed to
	/// LoadSceneAsync.
	/// </summary>
	TitleScene,
	FieldScene,
	BattleScene,
	MenuScene,
}
