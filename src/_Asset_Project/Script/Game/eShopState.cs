/// <summary>
/// ショップの開き方 (FieldScene.OnShop : 0 = 購入)
/// </summary>
public enum eShopState
{
	Buy = 0,	// 購入
	Ready = 1,	// 直接開設
}
