/*
 * Shows text for ShowTime seconds: SetText sets the text, sets the hide deadline and activates the
 * object. Update deactivates the object once Time.time reaches that deadline.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// フィールド上に一定時間出す文字 (獲得表示など)
/// </summary>
public class WorldSpaceUI : MonoBehaviour
{
	/// <summary>
	/// 表示する時間
	/// </summary>
	[SerializeField]
	private float ShowTime = 1.0f;

	/// <summary>
	/// 消す時間
	/// </summary>
	private float HideTime;

	private Text ___selfText;
	private Text SelfText
	{
		get
		{
			if (___selfText == null)
			{
				// Inactive children are searched too, because the object is deactivated between
				// uses.
				___selfText = this.gameObject.GetComponentInChildren<Text>(true);
			}
			return ___selfText;
		}
	}

	/// <summary>
	/// 文字を表示する
	/// </summary>
	public void SetText(string _text)
	{
		SelfText.text = _text;
		HideTime = Time.time + ShowTime;
		this.gameObject.SetActive(true);
	}

	void Update()
	{
		if (Time.time >= HideTime)
		{
			this.gameObject.SetActive(false);
		}
	}
}
