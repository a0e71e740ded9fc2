/*
 * Static wrappers that pass a message and an optional context object to Unity's Debug log levels,
 * and the check of a player's name text.
 */
using UnityEngine;

public class Utility
{
    public static void DebugLog(object message, Object context = null)
    {
        Debug.Log(message, context);
    }

    public static void DebugLogWarning(object message, Object context = null)
    {
        Debug.LogWarning(message, context);
    }

    public static void DebugLogError(object message, Object context = null)
    {
        Debug.LogError(message, context);
    }

    // A player's name: 2 to 8 letters or digits, no blanks or symbols.
    public static bool InputStringChk(string str)
    {
        // Null fails before any length check; length counts UTF-16 chars, so "ab" passes while "a"
        // and a 9-char name fail.
        if (str == null || str.Length < 2 || str.Length > 8)
        {
            return false;
        }
        foreach (char c in str)
        {
            if (!char.IsLetterOrDigit(c))
            {
                return false;
            }
        }
        return true;
    }
}
