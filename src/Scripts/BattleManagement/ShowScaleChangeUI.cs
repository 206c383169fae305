/*
 * Animates this object's x and y scale between 0 and 1 over changeTime seconds to open or close a
 * window. SetChangeData snaps the scale to the starting value and arms Update, which moves the
 * scale by the elapsed fraction each frame until it finishes. OnDisable jumps to the end value if
 * the animation is interrupted. IsInitCheckEnded is raised only when an opening finishes, and it
 * stays raised until a caller clears it.
 */
using UnityEngine;

/// <summary>
/// ウインドウを拡大して表示、縮小して非表示にする演出
/// </summary>
public class ShowScaleChangeUI : MonoBehaviour
{
	[SerializeField]
	[Tooltip("拡大・縮小にかかる時間(秒)です。")]
	private float changeTime = 0.15f;

	/// <summary>表示(拡大)中か</summary>
	private bool IsOpen = false;

	/// <summary>経過時間</summary>
	private float NowTime = 0f;

	/// <summary>
	/// 拡大・縮小が終わったか
	/// </summary>
	public bool IsEnded { get; private set; } = true;

	/// <summary>
	/// 拡大が終わった時にtrueになる(受け取った側でfalseに戻す)
	/// </summary>
	public bool IsInitCheckEnded { get; set; }

	//============================================================================================
	/// <summary>
	/// 拡大・縮小を開始します
	/// </summary>
	/// <param name="_isOpen">trueで拡大して表示、falseで縮小して非表示</param>
	public void SetChangeData(bool _isOpen)
	{
		IsOpen = _isOpen;
		NowTime = 0f;
		IsEnded = false;
		IsInitCheckEnded = false;
		// An opening starts from zero scale and a closing starts from full size, so a new call
		// restarts from the edge rather than from the current scale.
		SetScale(IsOpen ? 0f : 1f);
	}

	void Update()
	{
		if (IsEnded) { return; }

		NowTime += Time.deltaTime;
		// For example, with 0.15 s and 0.06 s elapsed, the rate is 0.4: an opening window is drawn
		// at 0.4 and a closing one at 0.6.
		float rate = Mathf.Clamp(NowTime / changeTime, 0f, 1f);
		SetScale(IsOpen ? rate : 1f - rate);

		if (rate >= 1f)
		{
			EndChange();
		}
	}

	/// <summary>
	/// 非表示になった時は変化を終わらせる
	/// </summary>
	void OnDisable()
	{
		if (IsEnded) { return; }

		// Jumps to the final scale so a window disabled mid-animation comes back fully open or
		// fully collapsed.
		SetScale(IsOpen ? 1f : 0f);
		EndChange();
	}

	private void EndChange()
	{
		IsEnded = true;
		if (IsOpen) { IsInitCheckEnded = true; }
	}

	private void SetScale(float _scale)
	{
		transform.localScale = new Vector3(_scale, _scale, 1f);
	}
}
