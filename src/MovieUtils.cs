using System;
using UnityEngine;

/// <summary>
/// Small helpers for the panels' animations.
/// </summary>
public static class MovieUtils
{
    /// <summary>
    /// Runs the action after the delay, unless the object has been destroyed by then.
    /// </summary>
    public static void delayCall(GameObject go, float delay, Action action)
    {
        ToolKit.delayCall(delay, () =>
        {
            if (go != null)
            {
                action();
            }
        });
    }

    public static T getComponent<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }
}
