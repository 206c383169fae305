/*
 * Stores per-language anchored positions and size deltas for the object's RectTransform.
 * ChangeLocale(eLocaleLanguage) applies the entry for the given language. StartChild decides once
 * which lists are used, and ChangeLocale calls it itself while IsUseChecked is false, so a list is
 * applied only if it was non-null and non-empty at that first check. SetLocalePosition and
 * SetLocaleSize overwrite entries in place and can apply the change straight away.
 */
using UnityEngine;

/// <summary>
/// 言語に応じたRectTransformの座標、サイズを変更する
/// </summary>
[DisallowMultipleComponent]
public class LocaleRectTransform : LocaleInterface
{
    /// <summary>
    /// Filled lazily by SelfRect on first access.
    /// </summary>
    private RectTransform ___selfRect = null;
    [SerializeField]
    public Vector2[] LocalePositionList = null;
    [SerializeField]
    public Vector2[] LocaleSizeList = null;

    private bool IsPositionEnable = false;
    private bool IsSizeEnable = false;

    /// <summary>
    /// 自身のRectTransformを返す
    /// </summary>
    private RectTransform SelfRect
    {
        get
        {
            if (___selfRect == null) ___selfRect = gameObject.GetComponent<RectTransform>();
            return ___selfRect;
        }
    }

    /// <summary>
    /// 初回呼び出し（ローカライズの都合上、StartがAwakeに内包できないため）
    /// </summary>
    public override void StartChild()
    {
        // Setting the flag first keeps ChangeLocale from running this check again.
        IsUseChecked = true;
        IsPositionEnable = LocalePositionList != null;
        IsSizeEnable = LocaleSizeList != null;
        if (IsPositionEnable) IsPositionEnable = LocalePositionList.Length > 0;
        if (IsSizeEnable) IsSizeEnable = LocaleSizeList.Length > 0;
    }

    /// <summary>
    /// 座標情報のうち、1とする言語を決定した後で各言語の座標情報を配列登録する
    /// </summary>
    /// <param name="_isAfterChange">このメソッド内でChangeLocaleを呼ぶか</param>
    /// <param name="_pos">可変引数で並んだ各言語の座標情報</param>
    public void SetLocalePosition(bool _isAfterChange, params Vector2[] _pos)
    {
        int length = _pos.Length;
        // Writes into the existing array from index 0, so it must already hold at least as many
        // entries as are passed; entries beyond them stay unchanged.
        for (int i = 0; i < length; i++) LocalePositionList[i] = _pos[i];
        if (_isAfterChange) ChangeLocale();
    }

    /// <summary>
    /// サイズ情報のうち、1とする言語を決定した後で各言語のサイズ情報を配列登録する
    /// </summary>
    /// <param name="_isAfterChange">このメソッド内でChangeLocaleを呼ぶか</param>
    /// <param name="_size">可変引数で並んだ各言語のサイズ情報</param>
    public void SetLocaleSize(bool _isAfterChange, params Vector2[] _size)
    {
        int length = _size.Length;
        for (int i = 0; i < length; i++) LocaleSizeList[i] = _size[i];
        if (_isAfterChange) ChangeLocale();
    }

    /// <summary>
    /// 言語に応じたRectTransformの座標、サイズを変更する
    /// </summary>
    /// <param name="_e">言語情報</param>
    public override void ChangeLocale(eLocaleLanguage _e)
    {
        if (!IsUseChecked) StartChild();
        if (IsPositionEnable)
        {
            // GetIndex picks the array slot for the language, so the list needs an entry at that
            // index.
            SelfRect.anchoredPosition = LocalePositionList[GetIndex(_e)];
        }
        if (IsSizeEnable)
        {
            SelfRect.sizeDelta = LocaleSizeList[GetIndex(_e)];
        }
    }
}
