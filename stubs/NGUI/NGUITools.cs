// Stand-in for NGUI (not NGUI): the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Copies the template under parent, keeping its name, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab, parent.transform);
        go.name = prefab.name;
        go.layer = parent.layer;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject("GameObject");
        go.transform.SetParent(parent.transform, false);
        go.layer = parent.layer;
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    public static Camera FindCameraForLayer(int layer)
    {
        return Object.FindObjectOfType<Camera>() ?? UICamera.mainCamera;
    }

    /// <summary>The nearest T on the object or its parents, or null; nothing is added.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (T c in t.gameObject.GetComponents<T>()) return c;
        return null;
    }

    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

    public static void Destroy(Object obj) { Object.Destroy(obj); }

    public static void DestroyImmediate(Object obj) { Object.DestroyImmediate(obj); }
}
