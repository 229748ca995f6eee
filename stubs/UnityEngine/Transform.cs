// Part of the plain stand-in for the Unity engine: Transform and RectTransform (parent hierarchy, local and world TRS).
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        // ---- hierarchy ----

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        public bool IsChildOf(Transform parent)
        {
            for (var t = this; t != null; t = t.m_parent) if (t == parent) return true;
            return false;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot set the parent of " + name + " to its own child."); return; }
            SetParentCore(p, worldPositionStays);
            Engine.RefreshTree(gameObject, p != null && p.gameObject.slot != gameObject.slot ? p.gameObject.slot : null);
        }

        internal void SetParentCore(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Detach();
            Attach(p);
            if (!worldPositionStays) return;
            position = wp;
            rotation = wr;
            if (p != null)
            {
                var ps = p.lossyScale;
                m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        internal void Detach()
        {
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = null;
        }

        internal void Attach(Transform p)
        {
            m_parent = p;
            if (p != null) p.m_children.Add(this);
        }

        // Swaps this Transform for a RectTransform in place (AddComponent<RectTransform>).
        internal RectTransform ReplaceWithRect()
        {
            var r = new RectTransform { m_LocalPosition = m_LocalPosition, m_LocalRotation = m_LocalRotation, m_LocalScale = m_LocalScale };
            r.m_go = m_go;
            m_go.components[0] = r;
            r.m_parent = m_parent;
            if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = r;
            foreach (var c in m_children) { c.m_parent = r; r.m_children.Add(c); }
            m_children.Clear();
            m_parent = null;
            destroyed = true;
            return r;
        }

        // ---- local and world values ----

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        static N.Vector3 ToN(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
        static Vector3 FromN(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

        internal N.Matrix4x4 LocalToWorld
        {
            get
            {
                var q = m_LocalRotation;
                var m = N.Matrix4x4.CreateScale(ToN(m_LocalScale))
                      * N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(q.x, q.y, q.z, q.w))
                      * N.Matrix4x4.CreateTranslation(ToN(m_LocalPosition));
                return m_parent == null ? m : m * m_parent.LocalToWorld;
            }
        }

        public Vector3 TransformPoint(Vector3 p) { return FromN(N.Vector3.Transform(ToN(p), LocalToWorld)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!N.Matrix4x4.Invert(LocalToWorld, out var inv))
                return Quaternion.Inverse(rotation) * (p - position);
            return FromN(N.Vector3.Transform(ToN(p), inv));
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_LocalPosition : m_parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_LocalRotation : m_parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale { get { return m_parent == null ? m_LocalScale : Vector3.Scale(m_parent.lossyScale, m_LocalScale); } }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        [SerializeField] internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// This stub has no anchors, so the anchored position is just the local x and y, whereas
        /// Unity measures it from the anchors' reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        /// <summary>
        /// Built from sizeDelta and pivot alone; for example, a size of 100x100 with pivot 0.5
        /// gives (-50, -50, 100, 100). In Unity, the rect size also includes the parent span
        /// covered by the anchors.
        /// </summary>
        public Rect rect { get { return new Rect(-m_SizeDelta.x * m_Pivot.x, -m_SizeDelta.y * m_Pivot.y, m_SizeDelta.x, m_SizeDelta.y); } }
    }
}
