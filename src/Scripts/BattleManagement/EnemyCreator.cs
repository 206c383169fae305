/*
 * Keeps one child per enemy, named by its index. Each CreateEnemyImage call puts a sprite on the
 * next child and centres all filled children in a horizontal row. CreateEnemyCount must run first,
 * because it sets up the children and resets CreateIndex.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 戦闘の敵画像を作成するクラス
/// </summary>
/// <remarks>
/// 敵の数だけ子(名前は並び順の番号 "0","1"…)を作り、敵データの画像を設定して横に並べます。
/// </remarks>
public class EnemyCreator : MonoBehaviour
{
	[SerializeField]
	[Tooltip("敵画像1体分のオブジェクトです。(Image)")]
	private GameObject enemyPrefab;

	[SerializeField]
	[Tooltip("敵同士の間隔です。")]
	private float enemySpace = 20f;

	/// <summary>次に画像を設定する番号</summary>
	private int CreateIndex = 0;

	//============================================================================================
	/// <summary>
	/// 敵の数だけ表示用の子を用意します
	/// </summary>
	public void CreateEnemyCount(int _count)
	{
		// 余分な子を外して削除
		while (transform.childCount > _count)
		{
			Transform child = transform.GetChild(transform.childCount - 1);
			// Destroy waits until the end of the frame, so the child is detached first. This makes
			// childCount drop, and without it the loop would never end.
			child.SetParent(null);
			Destroy(child.gameObject);
		}

		// New children are numbered from the current count, so each name matches its position.
		for (int i = transform.childCount; i < _count; i++)
		{
			GameObject obj = Instantiate(enemyPrefab, transform, false) as GameObject;
			obj.name = i.ToString();
		}

		CreateIndex = 0;
	}

	/// <summary>
	/// 次の敵に画像を設定して並べ直します
	/// </summary>
	/// <param name="_enemyID">敵データの番号</param>
	/// <param name="_scale">拡大率</param>
	public void CreateEnemyImage(int _enemyID, float _scale)
	{
		OriginalGameData dt = SingletonMonoBehaviour<OriginalGameData>.Instance;

		Image image = transform.Find(CreateIndex.ToString()).GetComponent<Image>();
		image.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.EnemySprite[dt.enemyData[_enemyID, 29]];
		image.SetNativeSize();
		// The scale multiplies the sprite's native size.
		image.rectTransform.sizeDelta *= _scale;
		CreateIndex++;

		// 作成済みの敵を中央揃えで横に並べる
		float width = enemySpace * (CreateIndex - 1);
		// The total width is all the widths plus the gaps between them. Example: widths 100 and
		// 200 with spacing 20 give 320. The row starts at x -160, so the centres are -110 and 60.
		for (int i = 0; i < CreateIndex; i++)
		{
			width += ((RectTransform)transform.Find(i.ToString())).sizeDelta.x;
		}
		float x = -width * 0.5f;
		for (int i = 0; i < CreateIndex; i++)
		{
			RectTransform rect = (RectTransform)transform.Find(i.ToString());
			rect.anchoredPosition = new Vector2(x + rect.sizeDelta.x * 0.5f, rect.anchoredPosition.y);
			x += rect.sizeDelta.x + enemySpace;
		}
	}
}
