// Stand-in for the Unity engine's Transform (UnityEngine), not the engine: parent/children, local TRS and the
// world position/rotation/scale derived from it, Find/FindChild by path "a/b/c", enumeration of the children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_vParent;
        internal readonly List<Transform> m_vChildren = new List<Transform>();
        internal Vector3 m_vLocalPosition = Vector3.zero;
        internal Quaternion m_vLocalRotation = Quaternion.identity;
        internal Vector3 m_vLocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }
        public Quaternion localRotation { get { return m_vLocalRotation; } set { m_vLocalRotation = value; } }
        public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_vLocalRotation.eulerAngles; } set { m_vLocalRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_vParent == null ? m_vLocalPosition : m_vParent.TransformPoint(m_vLocalPosition); }
            set { m_vLocalPosition = m_vParent == null ? value : m_vParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_vParent == null ? m_vLocalRotation : m_vParent.rotation * m_vLocalRotation; }
            set { m_vLocalRotation = m_vParent == null ? value : Quaternion.Inverse(m_vParent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// This stub multiplies the scales axis by axis up the parent chain and ignores rotation.
        /// Unity derives lossyScale from the world matrix, so the two differ under rotated parents
        /// with non-uniform scale.
        /// </summary>
        public Vector3 lossyScale { get { return m_vParent == null ? m_vLocalScale : Vector3.Scale(m_vParent.lossyScale, m_vLocalScale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = FromToRotation(Vector3.up, value); }
        }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = FromToRotation(Vector3.right, value); } }

        static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            Vector3 a = from.normalized, b = to.normalized;
            float d = Vector3.Dot(a, b);
            if (d > 0.99999f) return Quaternion.identity;
            Vector3 axis = Vector3.Cross(a, b);
            if (axis.sqrMagnitude < 1e-10f) axis = Vector3.Cross(Math.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up, a);
            return Quaternion.AngleAxis(Vector3.Angle(a, b), axis);
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x != 0f ? v.x / s.x : 0f, s.y != 0f ? v.y / s.y : 0f, s.z != 0f ? v.z / s.z : 0f);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public Vector3 TransformVector(Vector3 v) { return rotation * Vector3.Scale(lossyScale, v); }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo)
        {
            if (relativeTo == Space.World) position += t;
            else position += TransformDirection(t);
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) m_vLocalRotation = m_vLocalRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) m_vLocalRotation = m_vLocalRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }
        public void LookAt(Transform target) { if (target != null) LookAt(target.position); }

        // ---- hierarchy ----
        public Transform parent
        {
            get { return m_vParent; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_vParent)) return;
            if (p != null && (ReferenceEquals(p, this) || p.IsChildOf(this))) { Debug.LogError("SetParent would make a cycle: " + name); return; }
            GameObject go = gameObject;
            bool bBefore = go.activeInHierarchy;
            Vector3 vPos = position; Quaternion vRot = rotation; Vector3 vScale = lossyScale;
            if (m_vParent != null) m_vParent.m_vChildren.Remove(this);
            m_vParent = p;
            if (p != null) p.m_vChildren.Add(this);
            if (worldPositionStays)
            {
                position = vPos;
                rotation = vRot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_vLocalScale = new Vector3(ps.x != 0f ? vScale.x / ps.x : 0f, ps.y != 0f ? vScale.y / ps.y : 0f, ps.z != 0f ? vScale.z / ps.z : 0f);
            }
            bool bAfter = go.activeInHierarchy;
            if (bBefore != bAfter) PlayerLoop.OnActiveChanged(go, bAfter);
        }
        public Transform root { get { Transform t = this; while (t.m_vParent != null) t = t.m_vParent; return t; } }
        public int childCount { get { return m_vChildren.Count; } }
        public Transform GetChild(int index) { return m_vChildren[index]; }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_vParent) if (ReferenceEquals(t, p)) return true;
            return false;
        }
        public void DetachChildren() { foreach (Transform c in m_vChildren.ToArray()) c.parent = null; }
        /// <summary>
        /// A transform without a parent gives 0 in this stub. Unity instead gives its index among
        /// the root objects of its scene.
        /// </summary>
        public int GetSiblingIndex() { return m_vParent == null ? 0 : m_vParent.m_vChildren.IndexOf(this); }
        public void SetSiblingIndex(int i)
        {
            // With no parent this stub does nothing. Unity instead moves the transform to the
            // given place among the root objects of its scene.
            if (m_vParent == null) return;
            m_vParent.m_vChildren.Remove(this);
            m_vParent.m_vChildren.Insert(Math.Max(0, Math.Min(i, m_vParent.m_vChildren.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        /// <summary>A descendant by path "a/b/c" (inactive ones too), or null.</summary>
        public Transform Find(string name)
        {
            if (name == null) return null;
            Transform t = this;
            foreach (string s in name.Split('/'))
            {
                if (s.Length == 0) continue;
                Transform next = null;
                if (s == "..") next = t.m_vParent;
                else
                    foreach (Transform c in t.m_vChildren)
                        if (!c.m_bDestroyed && c.name == s) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        public IEnumerator GetEnumerator() { return m_vChildren.ToArray().GetEnumerator(); }

        /// <summary>This transform and all descendants, depth first.</summary>
        internal List<Transform> GetAllInHierarchy()
        {
            List<Transform> v = new List<Transform>();
            Collect(v);
            return v;
        }
        void Collect(List<Transform> v)
        {
            v.Add(this);
            foreach (Transform c in m_vChildren.ToArray()) if (!c.m_bDestroyed) c.Collect(v);
        }
    }
}
