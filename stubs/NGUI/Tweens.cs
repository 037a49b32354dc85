// Stand-in for NGUI (not NGUI): tweens set their end state and run their finished callbacks on the
// next frame, with no in-between values.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public static UITweener current;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float duration = 1f;
    public float delay;
    public bool ignoreTimeScale = true;
    public Style style = Style.Once;
    public Method method = Method.Linear;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public int tweenGroup;
    private bool forward = true;

    public float tweenFactor { get; private set; }

    protected abstract void Apply(bool atEnd);

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        tweenFactor = forward ? 0f : 1f;
        Apply(!forward);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }
    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    void Update()
    {
        tweenFactor = forward ? 1f : 0f;
        Apply(forward);
        if (style != Style.Once) return;
        enabled = false;
        UITweener before = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = before;
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        // A missing tween component gives null here, so the next line throws, unlike NGUI, which
        // adds the component when the object has none.
        T tween = go.GetComponent<T>();
        tween.duration = duration;
        tween.style = Style.Once;
        tween.PlayForward();
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(bool atEnd) { transform.localScale = atEnd ? to : from; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        // As in Begin<T>, a missing TweenScale gives null here and throws, where NGUI would add
        // one.
        TweenScale t = go.GetComponent<TweenScale>();
        t.from = go.transform.localScale;
        t.to = scale;
        return Begin<TweenScale>(go, duration);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(bool atEnd) { transform.localPosition = atEnd ? to : from; }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Apply(bool atEnd)
    {
        GetComponent<UIWidget>().alpha = atEnd ? to : from;
    }
}
