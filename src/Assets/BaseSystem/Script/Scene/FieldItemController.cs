/*
 * Sets up a field item from the event data stream. When the main player touches it, the item is
 * added and recorded as picked up, the gained text and a sound are shown, the object is hidden and
 * an auto save runs. CreateFieldItem reads its fields in stream order and also reads the
 * terminator, so the next record starts in the right place.
 */
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UserLibrary;

/// <summary>
/// 落ちているアイテム(物拾い)
/// </summary>
/// <remarks>
/// 主人公が触れると拾われます。拾ったアイテムはセーブデータに記録され、次からは配置されません。
/// イベントデータ(ev_map_i / 7019)の並び:
/// [ID][マップID][X][Y] (ここまでFieldScene) [アイテムID][個数][アニメ番号][終端(CONST_MAP_DATACHECK_NON)]
/// </remarks>
public class FieldItemController : NonPlayerController
{
	[Header("----- Field Item Settings -----")]
	[SerializeField]
	private int FieldItemID = -1;
	[SerializeField]
	private int ItemID = -1;
	[SerializeField]
	private int ItemLength = 0;

	#region Method

	public void CreateFieldItem(int _id, GEvent _evt)
	{
		this.FieldItemID = _id;

		// Each value is cast to short, so it is taken as a signed 16-bit number.
		this.ItemID = (short)_evt.ReadEvent(2);
		this.ItemLength = (short)_evt.ReadEvent(2);
		int animIndex = (short)_evt.ReadEvent(2);

		// 終端
		_evt.ReadEvent(2);

		DirectionalAnimation _anim = gameObject.GetComponent<DirectionalAnimation>();
		_anim.AnimIndex = animIndex;
		_anim.AnimDirection = eAnimDir.Down;
	}

	/// <summary>
	/// 主人公が触れると拾われる
	/// </summary>
	public override bool IsCheckCollisionItem()
	{
		return true;
	}

	public override void OriginalMethod()
	{
		GetFieldItem();
	}

	/// <summary>
	/// アイテムを拾う
	/// </summary>
	private void GetFieldItem()
	{
		OriginalGameData dataOrg = SingletonMonoBehaviour<OriginalGameData>.Instance;

		dataOrg.AddItem(this.ItemID, this.ItemLength);
		dataOrg.SetFieldItemOn(this.FieldItemID);

		// 取得表示
		FieldScene field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
		// The placeholders in the localized text are replaced by the item's name from itemStr and
		// by the count.
		field.GetItemText.SetText(LocaleTextNames.GetLocaleText(LocaleTextNames.FIELD_TREASURE_GET_ITEM_ID)
			.Replace("【GOLD or EXP or ★】", dataOrg.itemStr[this.ItemID, 0])
			.Replace("【数値】", this.ItemLength.ToString()));
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.GetSe), 0);

		// 拾ったら消える
		gameObject.SetActive(false);

		// 取得時にオートセーブ
		dataOrg.ProcAutoSave(5, 1, 12, true);
	}

	#endregion
}
