/*
 * Shows one icon above its owner. InitSetting sets the height from whether the owner is a
 * character, picks the sprite from a 1-based icon number, and hides the object. OnEmotion and
 * OffEmotion then switch the object's own active state, and IsCheckActive reports it.
 */
using UnityEngine;

/// <summary>
/// イベントの近くに主人公がいる時に表示するアイコン
/// </summary>
public class EmotionController : MonoBehaviour
{
	[SerializeField]
	[Tooltip("アイコンを表示するスプライトです。")]
	private SpriteRenderer iconRenderer;

	[SerializeField]
	[Tooltip("アイコンの画像です。\nイベントデータのアイコン番号(1～)の順に設定してください。")]
	private Sprite[] iconSprite;

	[SerializeField]
	[Tooltip("キャラクターに付ける場合の表示の高さです。")]
	private float charaPositionY = 0.36f;

	[SerializeField]
	[Tooltip("キャラクター以外に付ける場合の表示の高さです。")]
	private float eventerPositionY = 0.24f;

	//============================================================================================
	/// <summary>
	/// アイコンの設定をして、非表示にします
	/// </summary>
	/// <param name="_isChara">キャラクターに付けるか</param>
	/// <param name="_icon">アイコン番号(1～)</param>
	public void InitSetting(bool _isChara, int _icon)
	{
		transform.localPosition = new Vector3(0f, _isChara ? charaPositionY : eventerPositionY, transform.localPosition.z);
		// The icon number starts at 1, so icon 1 uses iconSprite[0]. A value of 0, or one above
		// the array length, throws.
		iconRenderer.sprite = iconSprite[_icon - 1];
		gameObject.SetActive(false);
	}

	/// <summary>
	/// アイコンを表示
	/// </summary>
	public void OnEmotion()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// アイコンを非表示
	/// </summary>
	public void OffEmotion()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// アイコンを表示中か
	/// </summary>
	public bool IsCheckActive()
	{
		return gameObject.activeSelf;
	}
}
