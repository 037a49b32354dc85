using UnityEngine;

/// <summary>
/// Helpers on the object tree.
/// </summary>
public static class TransformUtils
{
    /// <summary>
    /// Destroys every child of the object at once.
    /// </summary>
    public static void removeAllChilds(GameObject go)
    {
        for (int i = go.transform.childCount - 1; i >= 0; i--)
        {
            Object.DestroyImmediate(go.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Sets the text of the label at path under parent.
    /// </summary>
    public static void setText(Transform parent, string path, object text)
    {
        parent.Find(path).GetComponent<UILabel>().text = text.ToString();
    }
}
