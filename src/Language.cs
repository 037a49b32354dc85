/*
 * Loads a flat JSON table of display strings once, when constructed, and answers lookups that fall
 * back to a default. Error codes are looked up in errorList first and are otherwise formatted
 * through the ErrorCode string.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's strings by key, read from the language text asset, and the server's error texts.
/// </summary>
public class Language
{
    private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

    public CacheWrap<error_code> errorList;

    public Language()
    {
        TextAsset asset = Resources.Load<TextAsset>("language");
        // Without the asset the table stays empty, so every lookup returns its default.
        if (asset == null)
        {
            return;
        }
        JsonData all = JsonMapper.ToObject(asset.text);
        foreach (string key in all.Keys)
        {
            // Each value is stored as its ToString text.
            strings[key] = all[key].ToString();
        }
    }

    public string GetString(string key)
    {
        // With no entry the key itself is returned, so a missing text shows its key.
        return GetString(key, key);
    }

    public string GetString(string key, string defaultValue)
    {
        string value;
        return strings.TryGetValue(key, out value) ? value : defaultValue;
    }

    public string getError(int code)
    {
        error_code error = errorList == null ? null : errorList[code];
        // When errorList is unset or gives no entry, the ErrorCode template gets the number in
        // place of {0}.
        return error != null ? error.desc : string.Format(GetString("ErrorCode"), code);
    }
}
