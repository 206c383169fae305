using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 画面のフェード (Canvas_Fade の Image のアルファ)
/// FadeIn : 画面を覆う (アルファ 1)
/// FadeOut : 画面を明ける (アルファ 0)
/// </summary>
[RequireComponent(typeof(Image))]
public class FadeController : MonoBehaviour
{
	/// <summary>
	/// フェードの画像
	/// </summary>
	private Image ___fadeImage;
	private Image FadeImage
	{
		get
		{
			if (___fadeImage == null)
			{
				___fadeImage = this.gameObject.GetComponent<Image>();
			}
			return ___fadeImage;
		}
	}

	/// <summary>
	/// フェード処理中か
	/// </summary>
	private bool IsFade;

	/// <summary>
	/// 動いているフェード処理
	/// </summary>
	private Coroutine FadeCoroutine;

	/// <summary>
	/// 画面を覆っていてもタッチを受け付けるか (明けると false に戻る)
	/// </summary>
	public bool IsTouchEnable { get; set; }

	// ---------------------------------------

	/// <summary>
	/// 画面を覆う
	/// </summary>
	/// <param name="_time"> かける時間 </param>
	public void FadeIn(float _time)
	{
		FadeIn(_time, null);
	}

	/// <summary>
	/// 画面を覆う
	/// </summary>
	/// <param name="_time"> かける時間 </param>
	/// <param name="_action"> 終わった時の処理 </param>
	public void FadeIn(float _time, Action _action)
	{
		StartFade(1f, _time, _action);
	}

	/// <summary>
	/// 画面を明ける
	/// </summary>
	/// <param name="_time"> かける時間 </param>
	public void FadeOut(float _time)
	{
		FadeOut(_time, null);
	}

	/// <summary>
	/// 画面を明ける
	/// </summary>
	/// <param name="_time"> かける時間 </param>
	/// <param name="_action"> 終わった時の処理 </param>
	public void FadeOut(float _time, Action _action)
	{
		StartFade(0f, _time, _action);
	}

	/// <summary>
	/// フェードの色 (アルファはそのまま)
	/// </summary>
	public void SetFadeColor(Color _color)
	{
		_color.a = FadeImage.color.a;
		FadeImage.color = _color;
	}

	/// <summary>
	/// フェード中 (画面を覆っている) か
	/// </summary>
	/// <param name="_isTouch"> タッチの判定用 (IsTouchEnable ならフェード中としない) </param>
	public bool IsCheckNowFade(bool _isTouch)
	{
		if (_isTouch && IsTouchEnable)
		{
			return false;
		}
		return IsFade || FadeImage.color.a > 0f;
	}

	// ---------------------------------------

	private void StartFade(float _alpha, float _time, Action _action)
	{
		if (FadeCoroutine != null)
		{
			StopCoroutine(FadeCoroutine);
			FadeCoroutine = null;
		}
		FadeCoroutine = StartCoroutine(FadeAsync(_alpha, _time, _action));
	}

	private IEnumerator FadeAsync(float _alpha, float _time, Action _action)
	{
		IsFade = true;
		FadeImage.enabled = true;

		float _start = FadeImage.color.a;
		float _count = 0f;
		while (_count < _time)
		{
			SetAlpha(Mathf.Lerp(_start, _alpha, _count / _time));
			yield return null;
			_count += Time.deltaTime;
		}
		// ぴったりで終了させる
		SetAlpha(_alpha);

		// 明けたら画像を切る (タッチを遮らない)
		if (_alpha <= 0f)
		{
			FadeImage.enabled = false;
			IsTouchEnable = false;
		}
		IsFade = false;
		FadeCoroutine = null;

		if (_action != null)
		{
			_action();
		}
	}

	private void SetAlpha(float _alpha)
	{
		Color _color = FadeImage.color;
		_color.a = _alpha;
		FadeImage.color = _color;
	}
}
