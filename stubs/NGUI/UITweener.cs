// Replacement for NGUI (UITweener, TweenScale, TweenColor, TweenPosition): written from the calls in src/.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    const float Pi = (float)System.Math.PI;

    public Method method = Method.Linear;
    public float duration = 1f;
    float mFactor;

    // Runs from 0 to 1 over duration with the host's frames, then stops at the target value.
    protected void Update()
    {
        // Advances by Time.deltaTime, so a time scale of 0 freezes the tween; NGUI's tweens ignore
        // the time scale by default.
        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.deltaTime / duration) : 1f;
        Sample(mFactor);
        // Plays once and calls nothing when done; NGUI's UITweener can also loop or ping-pong and
        // notifies onFinished or eventReceiver at the end.
        if (mFactor >= 1f) enabled = false;
    }

    void Sample(float f)
    {
        if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * Pi * (1f - f));
        else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Pi * f);
        else if (method == Method.EaseInOut) f = f - Mathf.Sin(2f * Pi * f) / (2f * Pi);
        OnUpdate(f);
    }

    protected abstract void OnUpdate(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }

    // A tween of no duration is at its target at once.
    protected void EndIfInstant()
    {
        if (duration > 0f) return;
        Sample(1f);
        enabled = false;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        comp.EndIfInstant();
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        comp.EndIfInstant();
        return comp;
    }
}

// Tweens the colour of the object's widget.
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        UIWidget w = go.GetComponent<UIWidget>();
        comp.from = w != null ? w.color : color;
        comp.to = color;
        comp.EndIfInstant();
        return comp;
    }
}
