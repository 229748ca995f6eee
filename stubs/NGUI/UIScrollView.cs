// Small working replacement for NGUI's UIScrollView, UIDragScrollView and UICenterOnChild, written from the game's calls.
using UnityEngine;

/// <summary>
/// Scrolled content: its transform is what moves. ResetPosition puts it back where it started.
/// A drag moves it by the drag's pixels (one pixel is one local unit); on release a
/// UICenterOnChild beside it recentres.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;

    bool mHasStart;
    Vector3 mStart;
    Vector2 mDragged;

    /// <summary>The drag since the last press, in pixels.</summary>
    public Vector2 dragged { get { return mDragged; } }

    /// <summary>The content's local position at its start (recorded on Awake or first use).</summary>
    public Vector3 startPosition
    {
        get { Record(); return mStart; }
    }

    void Awake() { Record(); }

    void Record()
    {
        if (mHasStart) return;
        mHasStart = true;
        mStart = transform.localPosition;
    }

    public void ResetPosition()
    {
        Record();
        transform.localPosition = mStart;
    }

    /// <summary>Moves the content by a local offset, along the allowed axes only.</summary>
    public void MoveRelative(Vector3 offset)
    {
        Record();
        if (movement == Movement.Horizontal) offset.y = 0f;
        else if (movement == Movement.Vertical) offset.x = 0f;
        offset.z = 0f;
        transform.localPosition = transform.localPosition + offset;
    }

    public void Press(bool pressed)
    {
        if (pressed) { mDragged = Vector2.zero; return; }
        UICenterOnChild center = GetComponent<UICenterOnChild>();
        if (center != null && center.enabled) center.Recenter();
    }

    public void Drag(Vector2 delta)
    {
        mDragged += delta;
        MoveRelative(delta);
    }
}

/// <summary>On an object a finger lands on: its presses and drags go to the scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void OnPress(bool pressed) { if (scrollView != null && enabled) scrollView.Press(pressed); }

    void OnDrag(Vector2 delta) { if (scrollView != null && enabled) scrollView.Drag(delta); }
}

/// <summary>
/// Pages a scroll view: CenterOn moves the scroll view so the given child sits at its start
/// centre, then calls onCenter with that child. Recenter (after a drag) centres the child
/// nearest that centre, or, when that is still the centred one and the drag passed
/// nextPageThreshold, its neighbour on the side the drag brings in.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public float nextPageThreshold = 0f;
    public OnCenterCallback onCenter;

    bool mHasStart;
    Vector3 mStart;
    Transform mCentered;

    void Awake() { mHasStart = true; mStart = transform.localPosition; }

    public void CenterOn(Transform target)
    {
        if (target == null) return;
        UIScrollView view = GetComponentInParent<UIScrollView>();
        Transform mover = view != null ? view.transform : transform;
        Vector3 want = Centring(target, view, mover);
        if (view != null) view.MoveRelative(want - mover.localPosition);
        else mover.localPosition = new Vector3(want.x, want.y, mover.localPosition.z);
        mCentered = target;
        if (onCenter != null) onCenter(target.gameObject);
    }

    public void Recenter()
    {
        UIScrollView view = GetComponentInParent<UIScrollView>();
        Transform mover = view != null ? view.transform : transform;
        int closest = -1;
        float best = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (!transform.GetChild(i).gameObject.activeSelf) continue;
            float distance = Vector3.Distance(Centring(transform.GetChild(i), view, mover), mover.localPosition);
            if (distance < best) { best = distance; closest = i; }
        }
        if (closest < 0) return;
        if (view != null && nextPageThreshold > 0f && transform.GetChild(closest) == mCentered)
        {
            float drag = view.movement == UIScrollView.Movement.Horizontal ? view.dragged.x : view.dragged.y;
            int step = drag > nextPageThreshold ? -1 : drag < -nextPageThreshold ? 1 : 0;
            for (int i = closest + step; step != 0 && i >= 0 && i < transform.childCount; i += step)
                if (transform.GetChild(i).gameObject.activeSelf) { closest = i; break; }
        }
        CenterOn(transform.GetChild(closest));
    }

    /// <summary>Where the moving transform stands when the target sits at the start centre.</summary>
    Vector3 Centring(Transform target, UIScrollView view, Transform mover)
    {
        if (!mHasStart) { mHasStart = true; mStart = transform.localPosition; }
        Vector3 start = view != null ? view.startPosition : mStart;
        // The target's position in the moving transform's own space, then in its parent's.
        Vector3 p = target.localPosition;
        for (Transform t = target.parent; t != null && t != mover; t = t.parent)
            p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition;
        return start - mover.localRotation * Vector3.Scale(p, mover.localScale);
    }
}
