/*
 * Holds inspector-selectable sound effects for common system actions and exposes them read-only
 * through a scene singleton. In Awake, CheckInstance keeps the first instance; a later copy
 * destroys its own component.
 */
using UnityEngine;
using AUDIO;

/// <summary>
/// システムで鳴らす SE の割り当て
/// </summary>
public class SeList : SingletonMonoBehaviour<SeList>
{
	/// <summary>
	/// These initialisers only seed a newly added component; values saved in the inspector replace
	/// them.
	/// </summary>
	[SerializeField] private eSeName buttonDefault	= eSeName.se_button;	// ボタン
	[SerializeField] private eSeName canselSe		= eSeName.se_cancel;	// キャンセル
	[SerializeField] private eSeName getSe			= eSeName.se_get;		// 入手
	[SerializeField] private eSeName shopSe			= eSeName.se_shop;		// 売買
	[SerializeField] private eSeName levelUpSe		= eSeName.se_levelup;	// レベルアップ
	[SerializeField] private eSeName recovarySe		= eSeName.se_recovery;	// 回復
	[SerializeField] private eSeName escapeSe		= eSeName.se_escape;	// 逃走

	public eSeName ButtonDefault	{ get { return buttonDefault; } }
	public eSeName CanselSe			{ get { return canselSe; } }
	public eSeName GetSe			{ get { return getSe; } }
	public eSeName ShopSe			{ get { return shopSe; } }
	public eSeName LevelUpSe		{ get { return levelUpSe; } }
	public eSeName RecovarySe		{ get { return recovarySe; } }
	public eSeName EscapeSe			{ get { return escapeSe; } }

	/// <summary>
	/// Registers this instance, or removes a duplicate component, before other scripts read
	/// Instance.
	/// </summary>
	void Awake(){
		CheckInstance();
	}
}
