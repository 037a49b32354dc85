// Stand-in for NGUI (not NGUI): event listeners, event delegates and the input controls. Each
// control keeps its value and runs its onChange list when the value changes.
using System.Collections.Generic;
using UnityEngine;

// A click is UIEventListener.Get(go).onClick(go); the host calls the delegates as input would.
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    public object parameter;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public VoidDelegate onSubmit;
    public VoidDelegate onDragStart;
    public VoidDelegate onDragEnd;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public BoolDelegate onSelect;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;

    /// <summary>
    /// Returns null when go has no UIEventListener, unlike NGUI, whose Get adds the component. So
    /// setting onClick on such an object throws in this stub.
    /// </summary>
    public static UIEventListener Get(GameObject go) { return go.GetComponent<UIEventListener>(); }
}

public class EventDelegate
{
    public delegate void Callback();

    public Callback callback;
    public bool oneShot;

    public EventDelegate(Callback callback) { this.callback = callback; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate d in list)
            if (d.callback == callback) return d;
        var ed = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(ed);
        return ed;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(d => d.callback == callback) > 0;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            if (d.oneShot) list.Remove(d);
            if (d.callback != null) d.callback();
        }
    }
}

public class UIButtonColor : UIWidgetContainer
{
    public GameObject tweenTarget;
    public Color defaultColor = Color.white;
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIButton : UIButtonColor
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite = string.Empty;
    private bool _isEnabled = true;

    /// <summary>A disabled button keeps its listeners but the host should not press it.</summary>
    public bool isEnabled { get { return _isEnabled && enabled; } set { _isEnabled = value; } }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public int characterLimit;
    private string _value = string.Empty;

    public string defaultText { get; set; } = string.Empty;

    /// <summary>
    /// Setting the value here never writes it into label, unlike NGUI's UIInput, which shows the
    /// new value in its label.
    /// </summary>
    public string value
    {
        get { return _value; }
        set
        {
            string v = value ?? string.Empty;
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == _value) return;
            _value = v;
            UIInput before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }

    public string text { get { return value; } set { this.value = value; } }

    /// <summary>What pressing Enter does: runs onSubmit.</summary>
    public void Submit()
    {
        UIInput before = current;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = before;
    }
}

public class UIToggle : UIWidgetContainer
{
    public static UIToggle current;
    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private bool _value;

    public bool value
    {
        get { return _value; }
        set
        {
            if (value == _value) return;
            _value = value;
            if (value && group != 0)
                foreach (UIToggle other in FindObjectsInGroup(group))
                    if (other != this && other._value) other.value = false;
            UIToggle before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }

    static List<UIToggle> FindObjectsInGroup(int group)
    {
        var list = new List<UIToggle>();
        foreach (GameObject go in Engine.SceneObjects())
            foreach (UIToggle t in go.GetComponents<UIToggle>())
                if (t.group == group) list.Add(t);
        return list;
    }

    public static UIToggle GetActiveToggle(int group)
    {
        foreach (UIToggle t in FindObjectsInGroup(group)) if (t._value) return t;
        return null;
    }

    void Start()
    {
        if (startsActive && !_value) value = true;
    }
}

public class UIProgressBar : UIWidgetContainer
{
    public static UIProgressBar current;
    public Transform thumb;
    public UIWidget foregroundWidget;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private float _value = 1f;

    /// <summary>
    /// Only the number and onChange are handled here, whereas NGUI's progress bar also redraws
    /// foregroundWidget and moves thumb to the new value.
    /// </summary>
    public float value
    {
        get { return _value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (Mathf.Approximately(v, _value)) return;
            _value = v;
            UIProgressBar before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }

    public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider
{
    public float barSize { get; set; } = 1f;
}

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private string _value;

    public string value
    {
        get { return _value; }
        set
        {
            if (value == _value) return;
            _value = value;
            UIPopupList before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }

    public void AddItem(string text) { items.Add(text); }
    public void Clear() { items.Clear(); }
}

// There is no pointer: the host drops an item on a surface with Drop(surface).
public class UIDragDropItem : MonoBehaviour
{
    public enum Restriction { None, Horizontal, Vertical, PressAndHold }

    public Restriction restriction = Restriction.None;
    public bool cloneOnDrag;
    public bool interactable = true;

    protected virtual void OnDragDropStart() { }
    protected virtual void OnDragDropMove(Vector2 delta) { }
    protected virtual void OnDragDropRelease(GameObject surface) { }
    protected virtual void OnDragDropEnd() { }

    /// <summary>Starts a drag of this item and releases it on surface (null for nothing); an item
    /// whose OnDragStart refuses the drag is not released.</summary>
    public void Drop(GameObject surface)
    {
        mDragging = false;
        OnDragStart();
        if (!mDragging) return;
        mDragging = false;
        OnDragDropRelease(surface);
        OnDragDropEnd();
    }

    protected bool mDragging;

    protected virtual void Awake() { }

    /// <summary>The press turning into a drag: starts dragging the item.</summary>
    protected virtual void OnDragStart()
    {
        // The drag always starts in this stub, because interactable, restriction and cloneOnDrag
        // are not checked. NGUI's OnDragStart instead does nothing for an item that is not
        // interactable and drags a clone when cloneOnDrag is set.
        mDragging = true;
        OnDragDropStart();
    }
}
