// Small working replacement for NGUI's UITweener, TweenAlpha and TweenPosition, written from the game's calls.
using UnityEngine;

/// <summary>
/// Base of NGUI's tweens: while enabled, moves its factor toward 1 (forward) or 0 (reverse)
/// over duration seconds of game time, after delay, and shows the value at that factor;
/// when the end is reached it disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;

    [SerializeField] protected float mFactor;
    [SerializeField] protected bool mForward = true;
    bool mStarted;
    float mWait;

    protected virtual void OnEnable() { mStarted = false; }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mForward = forward;
        if (!enabled) enabled = true;
    }

    protected virtual void Update()
    {
        float dt = Time.deltaTime;
        if (!mStarted) { mStarted = true; mWait = delay; }
        if (mWait > 0f)
        {
            mWait -= dt;
            if (mWait > 0f) return;
            dt = -mWait;
        }
        float step = duration > 0f ? dt / duration : 1f;
        mFactor += mForward ? step : -step;
        bool finished = mForward ? mFactor >= 1f : mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor, finished);
        if (finished) enabled = false;
    }

    /// <summary>Shows the tweened value at factor (0 = from, 1 = to).</summary>
    protected abstract void Sample(float factor, bool isFinished);

    /// <summary>Adds (or reuses) a tweener of type T on go, from its current value, started forward.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.delay = 0f;
        comp.mFactor = 0f;
        comp.mForward = true;
        comp.mStarted = false;
        comp.enabled = true;
        return comp;
    }
}

/// <summary>Tweens the alpha of the widget on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { var w = GetComponent<UIWidget>(); return w != null ? w.alpha : 1f; }
        set { var w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
    }

    protected override void Sample(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

/// <summary>Tweens the local position of its object from → to.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor, bool isFinished)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}
