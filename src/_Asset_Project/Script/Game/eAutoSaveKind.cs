/// <summary>
/// オートセーブのタイミング (OriginalGameData.ProcAutoSave の _tim)
/// </summary>
public enum eAutoSaveKind
{
	ScenarioAfter = 4,	// イベント後 (イベント中でもセーブできるタイミング)
}
