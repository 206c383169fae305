namespace UserUI
{
	/// <summary>
	/// ボタン固有の種類
	/// BattleScene はコマンドを int で保持する (攻撃 = 9 , 防御 = 10) ので並びを変えないこと
	/// </summary>
	public enum eButtonUniquType
	{
		None = 0,					// 初期値
		Back = 1,					// 戻る

		// ---- フィールド
		Filed_Item = 2,
		Filed_Menu = 3,
		Filed_PadChange = 4,
		Filed_Minimap_Chapter = 5,
		Filed_FrontCheck = 6,
		Field_Guide = 7,
		Field_Ads = 8,

		// ---- バトルコマンド
		Battle_Attack = 9,			// 通常攻撃
		Battle_Guard = 10,			// 防御
		Battle_Skill_1 = 11,
		Battle_Skill_2 = 12,
		Battle_Skill_3 = 13,
		Battle_Skill_4 = 14,
		Battle_Item = 15,
		Battle_Escape = 16,
		Battle_Auto = 17,
		Battle_Hero = 18,
		Battle_Command_Cansel = 19,

		// ---- 敗北
		Battle_Revial = 20,
		Battle_Retry = 21,
		Battle_Lose_Back = 22,

		// ---- その他
		Result_Hero = 23,
		Skill_Use = 24,
		Shop_Up = 25,
		Shop_Down = 26,
		Debug_On = 27,
		Debug_Off = 28,
	}
}
