/*
 * Lists the canvases UIManager can address; EntryUI registers any transform whose name matches one
 * of these values exactly, so a GameObject name and its entry must agree.
 */
namespace UserUI
{
	/// <summary>
	/// UIManager が管理するキャンバスの種類
	/// キャンバスの GameObject 名はこの名前と同じにする
	/// </summary>
	public enum eUIKind
	{
		// ---- 共通
		Canvas_Fade,
		Canvas_Flash,
		Canvas_SystemMessage,
		Canvas_Telop,
		Canvas_SaveIcon,
		Canvas_Talk,
		Canvas_Select,
		Canvas_HeroPoint,
		Canvas_List_Item,
		Canvas_Review,

		// ---- フィールド
		Canvas_Field,
		Canvas_Pad,
		Canvas_BigMap,
		Canvas_Field_TitleBack,
		Canvas_WorldSpace,
		Canvas_Shop,

		// ---- バトル
		Canvas_Battle_BackGround,
		Canvas_Battle_Enemy,
		Canvas_Battle_EnemyParent,
		Canvas_Battle_EnemyState,
		Canvas_Battle_Player,
		/// <summary>
		/// CanvasBattlePlayer_Front has no underscore after Canvas, so its object must be named
		/// without it too.
		/// </summary>
		CanvasBattlePlayer_Front,
		Canvas_Battle_PlayerState,
		Canvas_Battle_Command,
		Canvas_Battle_Skill,
		Canvas_Battle_Damage,
		Canvas_Battle_Talk,
		Canvas_Battle_Comment,
		Canvas_Battle_Result,
		Canvas_Battle_GameOver,
		Canvas_Battle_GameOver_Button,
		Canvas_Battle_EscapeWindow,
		Canvas_Battle_EscapeButton,
		Canvas_BattleDebug,
	}
}
