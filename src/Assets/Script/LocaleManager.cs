/*
 * Keeps the current language, picks it at start from the system save or else the device language,
 * and changes it on request by storing it in slot 0 of dataLocale, saving, and pushing it to every
 * LocaleInterface.
 */
global using eLocaleLanguage = LocaleManager.eLocaleLanguage;

using UnityEngine;

/// <summary>
/// 言語設定の管理
/// </summary>
public class LocaleManager : SingletonMonoBehaviour<LocaleManager>
{
	/// <summary>
	/// 言語 (LocaleInterface の各言語リストの添字の順)
	/// </summary>
	public enum eLocaleLanguage
	{
		/// <summary>
		/// The values double as LocaleInterface list indexes and as the int stored in dataLocale,
		/// JP 0 to TW 3, so reordering breaks both.
		/// </summary>
		JP,
		EN,
		CN,
		TW,
	}

	/// <summary>
	/// 現在の言語
	/// </summary>
	public eLocaleLanguage m_now_language = eLocaleLanguage.JP;

	void Awake()
	{
		CheckInstance();
	}

	/// <summary>
	/// 言語の初期設定
	/// セーブされた設定があればそれ、無ければ端末の言語
	/// </summary>
	public void InitSetting()
	{
		OriginalGameData dt = OriginalGameData.Instance;

		// システムセーブの言語データ
		if (dt.IsCheckSaveData(0, 1))
		{
			dt.SaveGameData(false, 0, 1);
			m_now_language = (eLocaleLanguage)dt.dataLocale[0];
			return;
		}

		// Plain Chinese maps to CN; any unlisted language, French for one, falls back to EN.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Japanese:
				m_now_language = eLocaleLanguage.JP;
				break;
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
				m_now_language = eLocaleLanguage.CN;
				break;
			case SystemLanguage.ChineseTraditional:
				m_now_language = eLocaleLanguage.TW;
				break;
			default:
				m_now_language = eLocaleLanguage.EN;
				break;
		}
		dt.dataLocale[0] = (int)m_now_language;
	}

	/// <summary>
	/// 言語の変更 (メニューの言語選択)
	/// システムセーブの言語データに残し、シーン上の表示とこれから読むイベントの文字列を変える
	/// </summary>
	public void ChangeLanguage(eLocaleLanguage _e)
	{
		OriginalGameData dt = OriginalGameData.Instance;

		m_now_language = _e;
		dt.dataLocale[0] = (int)_e;
		dt.SaveGameData(true, 0, 1);
		NowSceneAllUpdate(_e);
	}

	/// <summary>
	/// シーン上の全ての LocaleInterface を指定の言語に変更する(非アクティブも含む)
	/// </summary>
	public static void NowSceneAllUpdate(eLocaleLanguage _e)
	{
		// FindObjectsOfTypeAll includes inactive objects, so hidden windows are updated too.
		foreach (Object obj in Resources.FindObjectsOfTypeAll(typeof(LocaleInterface)))
		{
			((LocaleInterface)obj).ChangeLocale(_e);
		}
	}
}
