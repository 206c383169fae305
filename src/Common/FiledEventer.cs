/*
 * Plays a field event held in EvData. It registers itself with CharacterManager in Start. Each
 * UpdateEventer call lets the event data report whether it is finished. Removal is queued as a
 * deleter; it destroys any nearby icon, then only this component on a character, or otherwise the
 * whole object.
 */
using UnityEngine;

/// <summary>
/// フィールド上でイベントを再生するクラス
/// </summary>
/// <remarks>
/// キャラクターに付けるか、イベント用のオブジェクトとしてマップに配置します。
/// CharacterManager に登録され、毎フレーム条件を確認します。
/// </remarks>
public class FiledEventer : MonoBehaviour
{
	private EmotionController emoCtrl;

	/// <summary>
	/// イベントの条件と再生のデータ
	/// </summary>
	public EventerData EvData { get; private set; } = new EventerData();

	/// <summary>
	/// 近くにいる時のアイコン(無い場合はnull)
	/// </summary>
	public EmotionController EmoCtrl
	{
		get
		{
			if (emoCtrl == null)
			{
				// The true argument also finds an icon on an inactive child, which matters because
				// InitSetting hides the icon.
				emoCtrl = GetComponentInChildren<EmotionController>(true);
			}
			return emoCtrl;
		}
	}

	/// <summary>
	/// CharacterManagerでの登録番号
	/// </summary>
	public int CtrlIndex { get; set; }

	void Start()
	{
		CharacterManager.Instance.EntryEventer(this);
	}

	//============================================================================================
	/// <summary>
	/// 判定領域の位置に自身を設定します
	/// </summary>
	public void SetRectAtion()
	{
		EvData.RectSetting.SelfTransform = transform;
	}

	//============================================================================================
	/// <summary>
	/// 更新処理(再生回数に達したら削除を登録します)
	/// </summary>
	public void UpdateEventer()
	{
		// 非表示のキャラのイベントは再生しない
		if (!gameObject.activeInHierarchy) { return; }

		bool isDelete = false;
		EvData.UpdateEventer(ref isDelete);
		if (isDelete)
		{
			// DeleteEventer is passed as a callback rather than called, so the removal runs when
			// CharacterManager processes its deleter list.
			CharacterManager.Instance.AddListDeleter(DeleteEventer);
		}
	}

	/// <summary>
	/// 管理から外して削除します
	/// </summary>
	private void DeleteEventer()
	{
		CharacterManager.Instance.RemoveEventer(CtrlIndex);

		if (EmoCtrl != null) { Destroy(EmoCtrl.gameObject); }

		// キャラクターに付いている場合は、イベントのみ削除
		if (GetComponent<BaseCharacterController>() != null)
		{
			Destroy(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
