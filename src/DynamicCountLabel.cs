using UnityEngine;

/// <summary>
/// A number label that counts from the number it shows to a new one over half a second.
/// </summary>
public class DynamicCountLabel : BaseMonoBehaviour
{
    private const float duration = 0.5f;

    private UILabel label;
    private int from;
    private int to;
    private float startTime;

    public void showCount(int count)
    {
        label = GetComponent<UILabel>();
        int.TryParse(label.text, out from);
        to = count;
        startTime = Time.time;
    }

    void Update()
    {
        if (label == null)
        {
            return;
        }
        float t = Mathf.Clamp01((Time.time - startTime) / duration);
        label.text = ((int)(from + (to - from) * t)).ToString();
        if (t >= 1)
        {
            label = null;
        }
    }
}
