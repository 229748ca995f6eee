// Small working replacement for NGUI's UIScrollView, UIDragScrollView and UICenterOnChild, written from the game's calls.
using UnityEngine;

/// <summary>
/// Scrolled content: its transform is what moves. ResetPosition puts it back where it started.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public Movement movement = Movement.Horizontal;

    bool mHasStart;
    Vector3 mStart;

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
}

/// <summary>Marks an object whose drags scroll the given scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>
/// Pages a scroll view: CenterOn moves the scroll view so the given child sits at its start
/// centre, then calls onCenter with that child.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public OnCenterCallback onCenter;

    bool mHasStart;
    Vector3 mStart;

    void Awake() { mHasStart = true; mStart = transform.localPosition; }

    public void CenterOn(Transform target)
    {
        if (target == null) return;
        UIScrollView view = GetComponentInParent<UIScrollView>();
        Transform mover = view != null ? view.transform : transform;
        if (!mHasStart) { mHasStart = true; mStart = transform.localPosition; }
        Vector3 start = view != null ? view.startPosition : mStart;
        // The target's position in the moving transform's own space, then in its parent's.
        Vector3 p = target.localPosition;
        for (Transform t = target.parent; t != null && t != mover; t = t.parent)
            p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition;
        Vector3 want = start - mover.localRotation * Vector3.Scale(p, mover.localScale);
        if (view != null) view.MoveRelative(want - mover.localPosition);
        else mover.localPosition = new Vector3(want.x, want.y, mover.localPosition.z);
        if (onCenter != null) onCenter(target.gameObject);
    }
}
