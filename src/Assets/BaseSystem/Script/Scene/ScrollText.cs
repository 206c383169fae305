/*
 * Scrolls a Text left at ScrollSpeed per second, but only while its preferred width is wider than
 * the parent rect. Once the text has fully passed, it wraps to the frame's right edge; SetText
 * restarts it at x = 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 枠 (親の RectTransform) に収まらない文字を横に流すテキスト
/// </summary>
[RequireComponent(typeof(Text))]
public class ScrollText : MonoBehaviour
{
	/// <summary>
	/// 流れる速さ (1秒の移動量)
	/// </summary>
	[SerializeField]
	private float ScrollSpeed = 60f;

	private Text ___selfText;
	private Text SelfText
	{
		get
		{
			if (___selfText == null)
			{
				___selfText = this.gameObject.GetComponent<Text>();
			}
			return ___selfText;
		}
	}

	private RectTransform SelfRect { get { return (RectTransform)this.transform; } }

	/// <summary>
	/// 文字を設定して先頭から表示
	/// </summary>
	public void SetText(string _text)
	{
		SelfText.text = _text;
		SelfRect.anchoredPosition = new Vector2(0f, SelfRect.anchoredPosition.y);
	}

	void Update()
	{
		float _width = SelfText.preferredWidth;
		float _frame = ((RectTransform)this.transform.parent).sizeDelta.x;

		// 枠に収まるなら流さない
		if (_width <= _frame)
		{
			return;
		}

		float _x = SelfRect.anchoredPosition.x - ScrollSpeed * Time.deltaTime;
		// 流れきったら枠の右端から
		if (_x < -_width)
		{
			// Example: with width 300 and frame 200, x runs from 0 past -300 and then restarts at
			// 200.
			_x = _frame;
		}
		SelfRect.anchoredPosition = new Vector2(_x, SelfRect.anchoredPosition.y);
	}
}
