/// <summary>
/// イベントエフェクトの種類 (EffectManager.CreateEffectDataList の _delayCount)
/// </summary>
public enum eEffectKind
{
	NONE = 0,	// 遅延なし
}
