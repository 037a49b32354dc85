using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fetches the config cache, one table at a time, from GlobalTools.CacheUrl.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    /// <summary>
    /// Reports progress in percent through progress, 100 once every table is in CacheData.
    /// </summary>
    public void syncCache(UILabel tip, Action<int> progress)
    {
        StartCoroutine(load(tip, progress));
    }

    private IEnumerator load(UILabel tip, Action<int> progress)
    {
        CacheData cache = new CacheData();
        List<string> names = cache.tableNames();
        for (int i = 0; i < names.Count; i++)
        {
            WWW w = new WWW(GlobalTools.CacheUrl + names[i] + ".json");
            yield return w;
            if (w.error != null)
            {
                Debug.LogError("cache " + names[i] + ": " + w.error);
            }
            else
            {
                cache.setTable(names[i], w.text);
            }
            int percent = (i + 1) * 100 / names.Count;
            if (tip != null)
            {
                tip.text = percent + "%";
            }
            if (percent < 100)
            {
                progress(percent);
            }
        }
        cache.loaded = true;
        CacheData.Instance = cache;
        progress(100);
    }
}
