/*
 * Loads a prefab from Resources as a named child and returns its component, and runs actions after
 * a delay using the GameManager's coroutines.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads panels from their prefabs and runs delayed calls.
/// </summary>
public static class ToolKit
{
    public static T loadPrefab<T>(string path, Transform parent, string name) where T : Component
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        GameObject go = NGUITools.AddChild(parent.gameObject, prefab);
        go.name = name;
        // Returns null when the clone has no component of type T.
        return go.GetComponent<T>();
    }

    public static void delayCall(float delay, Action action)
    {
        // The coroutine belongs to the GameManager rather than the caller, so it still runs after
        // the calling object is gone.
        UnitySingleton<GameManager>.Instance.StartCoroutine(wait(delay, action));
    }

    private static IEnumerator wait(float delay, Action action)
    {
        // WaitForSeconds uses scaled time, so delayCall(1.5f, a) runs a after 1.5 game seconds.
        yield return new WaitForSeconds(delay);
        action();
    }
}
