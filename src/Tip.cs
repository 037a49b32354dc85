/*
 * Keeps one lazily created Tip object that survives scene loads. Each message becomes a child
 * label that is destroyed after two seconds, and removeAllTips clears any still showing.
 */
using UnityEngine;

/// <summary>
/// Short floating messages; each shows for two seconds.
/// </summary>
public class Tip : MonoBehaviour
{
    private static Tip instance;

    public static Tip Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("Tip");
                // Without DontDestroyOnLoad a scene change would destroy the object, and the next
                // access would build a new one.
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Tip>();
            }
            return instance;
        }
    }

    public void show(string text)
    {
        show(text, 24);
    }

    public void show(string text, int fontSize)
    {
        GameObject go = new GameObject("tip");
        go.transform.SetParent(transform, false);
        UILabel label = go.AddComponent<UILabel>();
        label.text = text;
        label.fontSize = fontSize;
        Destroy(go, 2f);
    }

    public void removeAllTips()
    {
        // Destroy is deferred to the end of the frame, so destroying inside the loop doesn't
        // disturb the iteration over the children.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
