/*
 * Extension methods map each eLocaleLanguage value to a string: a Japanese display name, a suffix
 * for Unity event names, an Android locale code, or a label name as read in a given current
 * language. Each switch handles JP, EN, CN and TW, and any other value falls through to
 * string.Empty.
 */
using UnityEngine;

/// <summary>
/// 拡張メソッド群のeLocaleLanguageのクラス
/// </summary>
public static class eLocaleLanguageExtension
{
    /// <summary>
    /// eLocaleLanguageの日本語名を返す
    /// </summary>
    public static string GetName(this eLocaleLanguage _e)
    {
        switch (_e)
        {
            case eLocaleLanguage.JP: return "日本語";
            case eLocaleLanguage.EN: return "英語";
            case eLocaleLanguage.CN: return "簡体";
            case eLocaleLanguage.TW: return "繁体";
        }
        // Any value outside the four handled languages gives string.Empty rather than throwing.
        return string.Empty;
    }

    /// <summary>
    /// eLocaleLanguageのUnityイベント用接尾辞を返す
    /// </summary>
    public static string GetEventName(this eLocaleLanguage _e)
    {
        switch (_e)
        {
            case eLocaleLanguage.JP: return "_jp";
            case eLocaleLanguage.EN: return "_en";
            case eLocaleLanguage.CN: return "_cn";
            case eLocaleLanguage.TW: return "_tw";
        }

        return string.Empty;
    }

    /// <summary>
    /// eLocaleLanguageのAndroid用引数文字列を返す
    /// </summary>
    public static string GetAndroidLanguage(this eLocaleLanguage _e)
    {
        switch (_e)
        {
            case eLocaleLanguage.JP: return "ja";
            case eLocaleLanguage.EN: return "en";
            // Chinese codes use the language_region form with an underscore, while JP and EN give
            // the bare language code.
            case eLocaleLanguage.CN: return "zh_CN";
            case eLocaleLanguage.TW: return "zh_TW";
        }
        return string.Empty;
    }

    /// <summary>
    /// eLocaleLanguageのラベル用名前を返す
    /// </summary>
    /// <param name="_e">現在のeLocaleLanguage</param>
    /// <param name="_getLanguage">取得したいeLocaleLanguage</param>
    public static string GetNameNowLanguage(this eLocaleLanguage _e, eLocaleLanguage _getLanguage)
    {
        // The outer switch picks the language the label is read in and the inner one picks the
        // language being named, for example (EN, JP) gives "Japanese". Only JP and EN have inner
        // tables, so a current language of CN or TW breaks out to string.Empty.
        switch (_e)
        {
            case eLocaleLanguage.JP:
                switch (_getLanguage)
                {
                    case eLocaleLanguage.JP: return "日本語";
                    case eLocaleLanguage.EN: return "英語";
                    case eLocaleLanguage.CN: return "簡体字";
                    case eLocaleLanguage.TW: return "繁体字";
                }
                break;

            case eLocaleLanguage.EN:
                switch (_getLanguage)
                {
                    case eLocaleLanguage.JP: return "Japanese";
                    case eLocaleLanguage.EN: return "English";
                    // The EN table keeps the Japanese labels for CN and TW.
                    case eLocaleLanguage.CN: return "簡体字";
                    case eLocaleLanguage.TW: return "繁体字";
                }
                break;
        }
        return string.Empty;
    }
}
