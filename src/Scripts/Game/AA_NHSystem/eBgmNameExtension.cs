/*
 * Lets an AUDIO.eBgmName value give back its enum member name as a string.
 */
using UnityEngine;
using UserScene;

public static class eBgmNameExtension
{
    public static string GetName(this AUDIO.eBgmName _e)
    {
        return _e.ToString();
    }
}
