public partial class EffectManager
{
	/// <summary>
	/// エフェクトを扱うシーンの種類(SCENE_KIND_* と同じ値)
	/// </summary>
	public enum eEffectType
	{
		All = SCENE_KIND_ALL,
		Field = SCENE_KIND_FIELD,
		Battle = SCENE_KIND_BATTLE,
	}
}
