/// <summary>
/// ハードキーで選択するボタンのグループ
/// None(負の値)はグループに属さない
/// </summary>
public enum eHardKeyButtonKind
{
	None = -1,

	// 共通
	Common_Item_List,
	Common_Item_Sel,
	Common_Skill_List,

	// 戦闘
	Battle_Command,

	// ショップ
	Shop_List,
	Shop_Check_Sel,
	Shop_Confirm,

	// 戦闘 敗北・逃走
	Battle_Lose,
	Battle_LoseCheck,
	Battle_Escape,

	// フィールド
	Field_Review,

	// タイトル
	Title_Command,
	Title_Check,
}
