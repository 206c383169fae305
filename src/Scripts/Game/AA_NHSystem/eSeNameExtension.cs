using UnityEngine;
using UserScene;
using UserMap;
using AUDIO;

/// <summary>
/// AudioSEListに登録されているSE名列挙をstringに変換する機能を提供
/// </summary>
public static class eSeNameExtension
{
    /// <summary>
    /// stringに変換
    /// </summary>
    /// <param name="_e">変換するeSeName</param>
    public static string GetName(this eSeName _e)
    {
        return _e.ToString();
    }
}
