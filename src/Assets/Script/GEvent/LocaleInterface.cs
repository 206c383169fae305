using UnityEngine;

/// <summary>
/// 言語ごとに表示を変えるコンポーネントの基底
/// LocaleManager.NowSceneAllUpdate で一斉に変更される
/// </summary>
public abstract class LocaleInterface : MonoBehaviour
{
	/// <summary>
	/// StartChild を済ませたかどうか
	/// </summary>
	protected bool IsUseChecked = false;

	/// <summary>
	/// 表示時に今の言語へ合わせる
	/// </summary>
	protected void Start()
	{
		ChangeLocale();
	}

	/// <summary>
	/// 初回呼び出し (Start より先に ChangeLocale が呼ばれることがあるため、ChangeLocale から呼ぶ)
	/// </summary>
	public abstract void StartChild();

	/// <summary>
	/// 指定の言語に変更する
	/// </summary>
	/// <param name="_e">言語情報</param>
	public abstract void ChangeLocale(eLocaleLanguage _e);

	/// <summary>
	/// 現在の言語に変更する
	/// </summary>
	public void ChangeLocale()
	{
		ChangeLocale(SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language);
	}

	/// <summary>
	/// 言語ごとのリストの添字
	/// </summary>
	/// <param name="_e">言語情報</param>
	public int GetIndex(eLocaleLanguage _e)
	{
		return (int)_e;
	}
}
