// Small working replacement for NGUI's UICamera (its event statics and touch list), written from the game's calls, plus host-facing Tap and Swipe that deliver touches as NGUI delivers them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// NGUI's event sender. There is no screen to raycast: the host says what is touched, with
/// Tap (a touch on an object) and Swipe (a one-finger drag from the screen's centre). The
/// touched object gets NGUI's messages through SendMessage.
/// </summary>
public class UICamera : MonoBehaviour
{
    /// <summary>One touch (or the mouse): where it is on the screen.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    /// <summary>Object that gets the events nothing else took.</summary>
    public static GameObject fallThrough;

    static int mTouchCount;
    static readonly List<MouseOrTouch> mTouches = new List<MouseOrTouch>();

    /// <summary>Number of fingers on the screen.</summary>
    public static int touchCount { get { return mTouchCount; } }

    public static MouseOrTouch GetTouch(int id)
    {
        if (id < 0) id = 0;
        while (mTouches.Count <= id) mTouches.Add(new MouseOrTouch());
        return mTouches[id];
    }

    // ---- Host-facing (not NGUI API) ----

    /// <summary>
    /// A finger taps go: OnPress(true) (and OnPointerDown to its uGUI IPointerDownHandlers),
    /// one frame, then OnPress(false) and OnClick. An object whose UIButton is disabled
    /// (isEnabled false or component off) takes no NGUI message, as its collider would be off.
    /// </summary>
    public static void Tap(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return;
        UIButton button = go.GetComponent<UIButton>();
        bool takesClicks = button == null || button.isEnabled;
        MouseOrTouch touch = BeginTouch();

        if (takesClicks) Send(go, "OnPress", true);
        if (go != null)
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                var handler = mb as IPointerDownHandler;
                if (handler != null && mb.enabled) handler.OnPointerDown(new PointerEventData(null));
            }

        Engine.Frame();

        if (takesClicks)
        {
            Send(go, "OnPress", false);
            Send(go, "OnClick", null);
        }
        EndTouch(touch);
    }

    /// <summary>
    /// A one-finger drag by delta (screen pixels) from the screen's centre, delivered to what
    /// it lands on (else fallThrough): OnPress(true), one frame, OnDragStart, then
    /// OnDrag(delta / 2) on each of 2 frames, OnDragEnd and OnPress(false). touchCount is 1
    /// meanwhile.
    /// </summary>
    public static void Swipe(Vector2 delta)
    {
        const int steps = 2;
        GameObject go = Landed() ?? fallThrough;
        MouseOrTouch touch = BeginTouch();

        Send(go, "OnPress", true);
        Engine.Frame();
        Send(go, "OnDragStart", null);
        Vector2 step = delta / steps;
        for (int i = 0; i < steps; i++)
        {
            touch.pos = touch.pos + step;
            Send(go, "OnDrag", step);
            Engine.Frame();
        }
        Send(go, "OnDragEnd", null);
        Send(go, "OnPress", false);
        EndTouch(touch);
    }

    /// <summary>
    /// With no raycast, a finger at the screen's centre lands on the active UIDragScrollView
    /// nearest the world origin (the centred page), or on nothing.
    /// </summary>
    static GameObject Landed()
    {
        GameObject found = null;
        float best = float.MaxValue;
        foreach (UIDragScrollView drag in FindObjectsOfType<UIDragScrollView>())
        {
            float distance = drag.transform.position.magnitude;
            if (distance < best) { best = distance; found = drag.gameObject; }
        }
        return found;
    }

    static MouseOrTouch BeginTouch()
    {
        MouseOrTouch touch = GetTouch(0);
        touch.pos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        mTouchCount = 1;
        return touch;
    }

    static void EndTouch(MouseOrTouch touch)
    {
        mTouchCount = 0;
    }

    static void Send(GameObject go, string message, object arg)
    {
        if (go == null) return;
        if (arg == null) go.SendMessage(message);
        else go.SendMessage(message, arg);
    }
}
