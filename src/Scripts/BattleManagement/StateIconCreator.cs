/*
 * Keeps one UI icon per state kind as a child of this object, laid out left to right in list
 * order. A positive Turn means a raised state and a negative Turn a lowered one; the count shown
 * is the absolute value. Icons added or overwritten get IsSkip, so UpdateState leaves them
 * uncounted until CancelSkip clears the flag. UpdateState moves every other count one step toward
 * zero and destroys an icon once its count reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 状態異常・バフのアイコンと残りターン数を表示するクラス
/// </summary>
/// <remarks>
/// アイコンは BattleScene.StateIconPrefab (Image と、子に残りターンの Image "Number") から作成します。
/// 残りターンはターンの終わり(UpdateState)に減り、0で消えます。
/// </remarks>
public class StateIconCreator : MonoBehaviour
{
	/// <summary>残りターンの画像の子の名前</summary>
	private const string NUMBER_PATH = "Number";

	/// <summary>バフの種類の始まり</summary>
	private const int BUFF_KIND_START = 19;

	/// <summary>バフの種類の数(下降バフの画像はこの数だけ後ろ)</summary>
	private const int BUFF_KIND_LENGTH = 5;

	/// <summary>
	/// Indexed directly by kind. A lowered buff uses kind + 5, so kind 20 with a turn of -2 uses
	/// sprite 25.
	/// </summary>
	[SerializeField]
	[Tooltip("アイコンの画像です。\n状態異常(0～18)、上昇バフ(19～23)、下降バフ(24～28)の順に設定してください。")]
	private Sprite[] stateSprite;

	[SerializeField]
	[Tooltip("アイコンの間隔です。")]
	private float marginX = 40f;

	/// <summary>
	/// 表示中のアイコン
	/// </summary>
	private class StateIconClass
	{
		/// <summary>
		/// Serves both as the lookup key in FindIcon and as the base sprite index.
		/// </summary>
		public int Kind;
		public int Turn;
		public bool IsSkip;
		public GameObject IconObject;
	}

	/// <summary>
	/// List order is the display order. AddState does not check for an existing kind, so with
	/// duplicates FindIcon, OverrideState and RemoveState only reach the first one.
	/// </summary>
	private List<StateIconClass> IconList = new List<StateIconClass>();

	//============================================================================================
	/// <summary>
	/// アイコンを追加(このターンの終わりには減らさない)
	/// </summary>
	public void AddState(BattleScene _scene, int _kind, int _turn)
	{
		StateIconClass icon = new StateIconClass();
		icon.Kind = _kind;
		// Passing false keeps the prefab's local layout under this object instead of preserving
		// its world position.
		icon.IconObject = Instantiate(_scene.StateIconPrefab, transform, false) as GameObject;
		icon.IsSkip = true;
		IconList.Add(icon);

		SetIcon(_scene, icon, _turn);
		UpdatePosition();
	}

	/// <summary>
	/// アイコンの残りターンを上書き(無ければ追加)
	/// </summary>
	public void OverrideState(BattleScene _scene, int _kind, int _turn)
	{
		StateIconClass icon = FindIcon(_kind);
		if (icon == null)
		{
			AddState(_scene, _kind, _turn);
			return;
		}
		icon.IsSkip = true;
		SetIcon(_scene, icon, _turn);
	}

	/// <summary>
	/// アイコンの残りターン数(無ければ0)
	/// </summary>
	public int GetStateNowTurn(int _kind)
	{
		StateIconClass icon = FindIcon(_kind);
		if (icon == null) { return 0; }
		// The count is stored signed, so the absolute value gives the number of turns for lowered
		// buffs too.
		return Mathf.Abs(icon.Turn);
	}

	/// <summary>
	/// アイコンを削除
	/// </summary>
	public void RemoveState(BattleScene _scene, int _kind)
	{
		StateIconClass icon = FindIcon(_kind);
		if (icon == null) { return; }

		RemoveIcon(icon);
		UpdatePosition();
	}

	/// <summary>
	/// ターンの終わりに残りターンを減らし、0になったアイコンを消す
	/// </summary>
	public void UpdateState(BattleScene _scene)
	{
		// Iterates backwards because RemoveIcon takes entries out of IconList inside the loop.
		for (int i = IconList.Count - 1; i >= 0; i--)
		{
			StateIconClass icon = IconList[i];
			if (icon.IsSkip) { continue; }

			// 増えていく状態異常は、治るまで表示したまま
			if (icon.Kind == 2 || icon.Kind == 9) { continue; }

			// Steps toward zero from either sign: 3 becomes 2, and -1 becomes 0, which removes the
			// icon.
			int turn = icon.Turn > 0 ? icon.Turn - 1 : icon.Turn + 1;
			if (turn == 0)
			{
				RemoveIcon(icon);
				continue;
			}
			SetIcon(_scene, icon, turn);
		}
		UpdatePosition();
	}

	/// <summary>
	/// 減らさない設定を解除
	/// </summary>
	public void CancelSkip()
	{
		for (int i = 0; i < IconList.Count; i++)
		{
			IconList[i].IsSkip = false;
		}
	}

	//============================================================================================
	private StateIconClass FindIcon(int _kind)
	{
		for (int i = 0; i < IconList.Count; i++)
		{
			if (IconList[i].Kind == _kind) { return IconList[i]; }
		}
		return null;
	}

	private void RemoveIcon(StateIconClass _icon)
	{
		IconList.Remove(_icon);
		// Detaching first drops the icon from this object's children at once, while Destroy itself
		// finishes later in the frame.
		_icon.IconObject.transform.SetParent(null);
		Destroy(_icon.IconObject);
	}

	/// <summary>
	/// アイコンの画像と残りターンを設定
	/// </summary>
	private void SetIcon(BattleScene _scene, StateIconClass _icon, int _turn)
	{
		_icon.Turn = _turn;

		int spriteIndex = _icon.Kind;
		// Kinds below 19 never shift, whatever the sign of the turn.
		if (_icon.Kind >= BUFF_KIND_START && _turn < 0)
		{
			spriteIndex += BUFF_KIND_LENGTH;
		}
		_icon.IconObject.GetComponent<Image>().sprite = stateSprite[spriteIndex];

		Sprite[] numSprite = _scene.StateIconNumSprite;
		// The index is clamped to the last number sprite. For example, 12 turns with 10 number
		// sprites shows sprite 9.
		_icon.IconObject.transform.Find(NUMBER_PATH).GetComponent<Image>().sprite =
			numSprite[Mathf.Min(Mathf.Abs(_turn), numSprite.Length - 1)];
	}

	/// <summary>
	/// アイコンを左から並べる
	/// </summary>
	private void UpdatePosition()
	{
		// Rebuilt from the list index, so after a removal the icons to its right close the gap.
		for (int i = 0; i < IconList.Count; i++)
		{
			((RectTransform)IconList[i].IconObject.transform).anchoredPosition = new Vector2(i * marginX, 0f);
		}
	}
}
