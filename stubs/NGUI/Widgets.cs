// Stand-in for NGUI (not NGUI): widgets that keep their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    private Color _color = Color.white;
    public Color color { get { return _color; } set { _color = value; } }
    public override float alpha { get { return _color.a; } set { _color.a = value; } }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public int depth { get; set; }
    public Pivot pivot { get; set; } = Pivot.Center;
    public bool isVisible { get { return isActiveAndEnabled && alpha > 0.001f; } }
    public virtual void MakePixelPerfect() { }
    public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public string text { get; set; } = string.Empty;
    public int fontSize { get; set; } = 20;
    public int maxWidth { get; set; }
    public int maxLineCount { get; set; }
    public bool supportEncoding { get; set; } = true;
    public Overflow overflowMethod { get; set; }
    public Color effectColor { get; set; } = Color.black;

    // Links are written [url=...]text[/url]; there is no layout, so the first link is the one hit.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        // The position is ignored and the first link in the text is always returned, unlike NGUI,
        // which finds the character under the point.
        int start = text.IndexOf("[url=", System.StringComparison.Ordinal);
        if (start < 0) return null;
        int end = text.IndexOf(']', start);
        return end < 0 ? null : text.Substring(start + 5, end - start - 5);
    }
}

public class UIAtlas : MonoBehaviour
{
    public string atlasName { get; set; }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    public Flip flip { get; set; }
    public Type type { get; set; }
    public float fillAmount { get; set; } = 1f;
    public bool invert { get; set; }
}

public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; } = string.Empty;
    public UIAtlas atlas { get; set; }
    /// <summary>The project's grey-out switch on sprites.</summary>
    public bool isGray { get; set; }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
    public Material material { get; set; }
}

public class UIFont : MonoBehaviour
{
    public Font dynamicFont { get; set; } = new Font();
    public Material material { get; set; } = new Material();
}

public class UIPanel : UIRect
{
    public int depth { get; set; }
    public Vector2 clipOffset { get; set; }
    public Vector4 baseClipRegion { get; set; }
    public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight { get; set; } = 720;
}

public class UICamera : MonoBehaviour
{
    public static Camera mainCamera
    {
        get
        {
            // Without a main camera, a new camera object is made on every call. NGUI instead
            // returns the camera of its first UICamera, or null when there is none.
            Camera cam = Camera.main;
            if (cam == null) cam = new GameObject("UICamera").AddComponent<Camera>();
            return cam;
        }
    }

    /// <summary>Where the last touch landed; the host sets it when it simulates a touch.</summary>
    public static Vector3 lastWorldPosition;
    public static GameObject hoveredObject;
    public static GameObject selectedObject;
}

// There is no pointer: Show keeps the text it would show, for the host to read.
public class UITooltip : MonoBehaviour
{
    public static string current { get; private set; }
    public static void Show(string text) { current = text; }
    public static void Hide() { current = null; }
}

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond { get; set; } = 30;
    public string namePrefix { get; set; } = string.Empty;
    public bool loop { get; set; } = true;
    public bool isPlaying { get; private set; } = true;
    /// <summary>Runs when a non-looping animation ends (on the next frame).</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    private bool finishNext;

    /// <summary>
    /// No frames are ever stepped and no sprite name changes. A looping animation stays playing
    /// forever, and a non-looping one ends on the next frame.
    /// </summary>
    public void Play() { isPlaying = true; finishNext = !loop; }
    public void Pause() { isPlaying = false; }
    public void ResetToBeginning() { finishNext = false; }

    void Update()
    {
        if (!finishNext) return;
        finishNext = false;
        isPlaying = false;
        EventDelegate.Execute(onFinished);
    }
}
