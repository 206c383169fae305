/*
 * Shows the save icon for ShowTime seconds and blinks its alpha in a triangle wave with period
 * BlinkTime, then hides it. A NowTime of -1 marks it idle, so Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// セーブ中アイコンの表示 (Canvas_SaveIcon)
/// 表示時間の間アイコンを点滅させて消す
/// </summary>
[DisallowMultipleComponent]
public class SaveIconController : MonoBehaviour
{
	/// <summary>セーブアイコン</summary>
	[SerializeField]
	private Image IconImage;

	/// <summary>表示時間(秒)</summary>
	[SerializeField]
	private float ShowTime = 2.0f;

	/// <summary>点滅の周期(秒)</summary>
	[SerializeField]
	private float BlinkTime = 0.5f;

	/// <summary>表示してからの時間 (-1 = 非表示)</summary>
	private float NowTime = -1f;

	/// <summary>
	/// アイコン表示開始 (表示中なら時間を延ばす)
	/// </summary>
	public void AnimationSet()
	{
		// Calling this again while the icon is shown restarts the timer, which lengthens the
		// display.
		NowTime = 0f;
		IconImage.gameObject.SetActive(true);
		SetAlpha(1f);
	}

	void Update()
	{
		if (NowTime < 0f) return;

		NowTime += Time.deltaTime;
		if (NowTime >= ShowTime)
		{
			NowTime = -1f;
			IconImage.gameObject.SetActive(false);
			return;
		}

		// 1 → 0 → 1 で点滅
		float rate = (NowTime % BlinkTime) / BlinkTime;
		// Example: with BlinkTime 0.5 and NowTime 0.25, rate is 0.5 and alpha is 0. Near 0 and 0.5
		// the alpha is 1.
		SetAlpha(Mathf.Abs(1f - rate * 2f));
	}

	void SetAlpha(float _alpha)
	{
		Color color = IconImage.color;
		color.a = _alpha;
		IconImage.color = color;
	}
}
