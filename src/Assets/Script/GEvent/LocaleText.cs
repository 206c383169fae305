/*
 * Swaps a UI Text's string and font size to match a locale. LocaleTextList and LocaleFontSizeList
 * are indexed through GetIndex on the language. StartChild works out which lists are non-null and
 * non-empty. ChangeLocale runs StartChild on first use if it has not run yet, then applies only
 * the lists that are enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 言語ごとのテキストを受け取るクラス
/// </summary>
[DisallowMultipleComponent]
public class LocaleText : LocaleInterface
{
    /// <summary>キャッシュした自身</summary>
    private Text ___selfText = null;
    [SerializeField]
    public string[] LocaleTextList = null;
    [SerializeField]
    public int[] LocaleFontSizeList= null;

    private bool IsTextEnable = false;
    private bool IsFontSizeEnable = false;

    /// <summary>
    /// 自身のTextを返す
    /// </summary>
    private Text SelfText
    {
        get
        {
            // The Text component is looked up on first access and cached after that.
            if (___selfText == null) ___selfText = gameObject.GetComponent<Text>();
            return ___selfText;
        }
    }

    /// <summary>
    /// 初回呼び出し（ローカライズの都合上、StartがAwakeに内包できないため）
    /// </summary>
    public override void StartChild()
    {
        IsUseChecked = true;
        // A null list and a zero-length list both leave that kind of change off, so an empty text
        // list never touches the Text.
        IsTextEnable = LocaleTextList != null;
        IsFontSizeEnable = LocaleFontSizeList != null;
        if (IsTextEnable) IsTextEnable = LocaleTextList.Length > 0;
        if (IsFontSizeEnable) IsFontSizeEnable = LocaleFontSizeList.Length > 0;
    }

    /// <summary>
    /// テキスト情報のうち、1とする言語を決定した後で各言語のテキスト情報を配列登録する
    /// </summary>
    /// <param name="_isAfterChange">このメソッド内でChangeLocaleを呼ぶか</param>
    /// <param name="_texts">可変引数で並んだ各言語のテキスト</param>
    public void SetLocaleText(bool _isAfterChange, params string[] _texts)
    {
        int length = _texts.Length;
        // Writes into the existing array by position. Extra arguments past its length throw
        // IndexOutOfRangeException, and fewer arguments leave later entries unchanged.
        for (int i = 0 ;i < length; i++) LocaleTextList[i] = _texts[i];
        // Calls the inherited parameterless ChangeLocale only when the caller asks for it.
        if (_isAfterChange) ChangeLocale();
    }

    /// <summary>
    /// テキストフォントサイズ情報のうち、1とする言語を決定した後で各言語のテキストフォントサイズ情報を配列登録する
    /// </summary>
    /// <param name="_isAfterChange">このメソッド内でChangeLocaleを呼ぶか</param>
    /// <param name="_fonts">可変引数で並んだ各言語のテキストフォントサイズ情報</param>
    public void SetLocaleFontSize(bool _isAfterChange, params int[] _fonts)
    {
        int length = _fonts.Length;
        for (int i = 0; i < length; i++) LocaleFontSizeList[i] = _fonts[i];
        if (_isAfterChange) ChangeLocale();
    }

    /// <summary>
    /// 言語に応じたTextを取得する
    /// </summary>
    /// <param name="_e">言語情報</param>
    public override void ChangeLocale(eLocaleLanguage _e)
    {
        // Makes sure the enabled flags are set even if StartChild has not been called yet.
        if (!IsUseChecked) StartChild();
        if (IsTextEnable)
        {
            // GetIndex for the language must fall inside the list, or indexing throws.
            SelfText.text = LocaleTextList[GetIndex(_e)];
        }
        if (IsFontSizeEnable)
        {
            SelfText.fontSize = LocaleFontSizeList[GetIndex(_e)];
        }
    }
}
