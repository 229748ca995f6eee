// Small working replacement for NGUI's UIButtonColor, UIButton and EventDelegate, written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A callback a button runs on click (what the scene wired in NGUI's inspector).</summary>
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCall;

    public EventDelegate(Callback call) { mCall = call; }

    /// <summary>Runs the callback, unless its target component was destroyed.</summary>
    public void Execute()
    {
        if (mCall == null) return;
        var owner = mCall.Target as Object;
        if (mCall.Target is Object && owner == null) return;
        mCall();
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray())
            if (d != null) d.Execute();
    }
}

/// <summary>Colours the widget on its object by the button state: normal, hover, pressed, disabled.</summary>
public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.gray;
    public float duration = 0.2f;

    [SerializeField] protected Color mDefaultColor = Color.white;
    [SerializeField] protected bool mDefaultSet;
    protected State mState = State.Normal;

    Color mFrom, mTo;
    float mFade = 1f;

    /// <summary>The normal-state colour: the widget's own colour unless set.</summary>
    public Color defaultColor
    {
        get { Init(); return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            mDefaultSet = true;
            if (mState == State.Normal) UpdateColor(true);
        }
    }

    public State state
    {
        get { return mState; }
        set { SetState(value, false); }
    }

    protected virtual void Awake() { Init(); }

    void Init()
    {
        if (mDefaultSet) return;
        var w = GetComponent<UIWidget>();
        mDefaultColor = w != null ? w.color : Color.white;
        mDefaultSet = true;
    }

    public virtual void SetState(State state, bool instant)
    {
        Init();
        mState = state;
        UpdateColor(instant);
    }

    /// <summary>Gives the widget on this object the colour of the current state (faded over duration unless instant).</summary>
    public void UpdateColor(bool instant)
    {
        Init();
        var w = GetComponent<UIWidget>();
        if (w == null) return;
        Color target = StateColor(mState);
        if (instant || duration <= 0f || !enabled || !gameObject.activeInHierarchy)
        {
            w.color = target;
            mFade = 1f;
        }
        else
        {
            mFrom = w.color;
            mTo = target;
            mFade = 0f;
        }
    }

    Color StateColor(State s)
    {
        switch (s)
        {
            case State.Hover: return hover;
            case State.Pressed: return pressed;
            case State.Disabled: return disabledColor;
            default: return mDefaultColor;
        }
    }

    protected virtual void Update()
    {
        if (mFade >= 1f) return;
        var w = GetComponent<UIWidget>();
        mFade = Mathf.Clamp01(mFade + Time.unscaledDeltaTime / duration);
        if (w != null) w.color = Color.Lerp(mFrom, mTo, mFade);
    }

    protected virtual void OnDisable()
    {
        bool reset = mState == State.Pressed || mState == State.Hover;
        if (reset) mState = State.Normal;
        if (!reset && mFade >= 1f) return;
        mFade = 1f;
        var w = GetComponent<UIWidget>();
        if (w != null) w.color = StateColor(mState);
    }

    /// <summary>
    /// There is no OnHover handler here, so the Hover state comes only from setting state or
    /// calling SetState, unlike NGUI's UIButtonColor, which switches to Hover when the pointer
    /// hovers over the object.
    /// </summary>
    protected virtual void OnPress(bool isPressed)
    {
        if (!enabled || mState == State.Disabled) return;
        SetState(isPressed ? State.Pressed : State.Normal, false);
    }
}

/// <summary>
/// A clickable button: runs its onClick targets on click while enabled, and shows a sprite per state.
/// </summary>
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    [SerializeField] protected string mNormalSprite;
    [SerializeField] protected bool mClickable = true;

    /// <summary>False (a disabled collider in NGUI) ignores clicks and shows the Disabled state.</summary>
    public bool isEnabled
    {
        get { return enabled && mClickable; }
        set
        {
            mClickable = value;
            State want = value ? (mState == State.Disabled ? State.Normal : mState) : State.Disabled;
            if (want != mState) SetState(want, false);
        }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            var s = GetComponent<UISprite>();
            if (s != null && mState == State.Normal && !string.IsNullOrEmpty(value)) s.spriteName = value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        if (!mClickable) mState = State.Disabled;
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        var s = GetComponent<UISprite>();
        if (s == null) return;
        string name;
        switch (state)
        {
            case State.Hover: name = hoverSprite; break;
            case State.Pressed: name = pressedSprite; break;
            case State.Disabled: name = disabledSprite; break;
            default: name = mNormalSprite; break;
        }
        if (string.IsNullOrEmpty(name)) return;
        if (state != State.Normal && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = s.spriteName;
        s.spriteName = name;
    }

    protected override void OnPress(bool isPressed)
    {
        if (isEnabled) base.OnPress(isPressed);
    }

    /// <summary>
    /// No UIButton.current is set around the callbacks, unlike NGUI's UIButton, which sets it to
    /// this button while onClick runs and clears it afterwards.
    /// </summary>
    protected virtual void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
