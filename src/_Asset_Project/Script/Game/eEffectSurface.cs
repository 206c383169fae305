/// <summary>
/// イベントエフェクトを出す面 (EffectManager の _sceneKind)
/// </summary>
public enum eEffectSurface
{
	BACK_MAP = (int)EffectManager.eEffectType.Field,	// フィールドのマップ
}
