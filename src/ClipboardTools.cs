using UnityEngine;

/// <summary>
/// The system clipboard.
/// </summary>
public static class ClipboardTools
{
    public static void CopyToClipboard(string text)
    {
        GUIUtility.systemCopyBuffer = text;
    }
}
