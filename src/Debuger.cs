using UnityEngine;

/// <summary>
/// Debug log that the game can switch off.
/// </summary>
public static class Debuger
{
    public static bool EnableLog = true;

    public static void Log(string message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
        }
    }
}
