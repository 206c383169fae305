/*
 * Draws a number as a row of digit sprites. Image objects are made from the scene's prefab only
 * when more digits are needed, and later calls reuse them, hiding any that are not used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HPゲージの数値を画像の数字で表示するクラス
/// </summary>
public class GaugeNumberCreator : MonoBehaviour
{
	[SerializeField]
	[Tooltip("数字の画像(0～9)です。")]
	private Sprite[] numberSprite = new Sprite[10];

	[SerializeField]
	[Tooltip("桁の間隔です。")]
	private float marginX = 20f;

	/// <summary>各桁の画像(上の桁から)</summary>
	private List<Image> DigitList = new List<Image>();

	//============================================================================================
	/// <summary>
	/// 数値を表示します(足りない桁は BattleScene.GaugeNumPrefab から作成)
	/// </summary>
	public void SetNumber(BattleScene _scene, int _number)
	{
		// A negative number is shown as 0.
		string digits = Mathf.Max(_number, 0).ToString();

		while (DigitList.Count < digits.Length)
		{
			GameObject obj = Instantiate(_scene.GaugeNumPrefab, transform, false) as GameObject;
			DigitList.Add(obj.GetComponent<Image>());
		}

		for (int i = 0; i < DigitList.Count; i++)
		{
			bool isUse = i < digits.Length;
			DigitList[i].gameObject.SetActive(isUse);
			if (!isUse) { continue; }

			// digits[i] - '0' turns the character into an index from 0 to 9. Example: 305 uses
			// three images at x 0, 20 and 40 when marginX is 20.
			DigitList[i].sprite = numberSprite[digits[i] - '0'];
			DigitList[i].rectTransform.anchoredPosition = new Vector2(i * marginX, 0f);
		}
	}
}
