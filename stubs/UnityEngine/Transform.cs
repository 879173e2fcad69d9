// Stand-in for UnityEngine.Transform: local position, rotation and scale in a parent/children hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentRef;
        internal List<Transform> children = new List<Transform>();
        private Vector3 lp;
        private Quaternion lr = Quaternion.identity;
        private Vector3 ls = Vector3.one;

        public Vector3 localPosition
        {
            get { return lp; }
            set { lp = value; }
        }

        public Quaternion localRotation
        {
            get { return lr; }
            set { lr = value; }
        }

        public Vector3 localScale
        {
            get { return ls; }
            set { ls = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return lr.eulerAngles; }
            set { lr = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentRef is null ? lp : parentRef.TransformPoint(lp); }
            set { lp = parentRef is null ? value : parentRef.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentRef is null ? lr : parentRef.rotation * lr; }
            set { lr = parentRef is null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// A plain per-axis product of the scales that ignores rotation, so it can differ from
        /// Unity's matrix-based value under rotated, non-uniformly scaled parents.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return parentRef is null ? ls : Vector3.Scale(parentRef.lossyScale, ls); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Transform parent
        {
            get { return parentRef; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentRef is null ? this : parentRef.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Attach(p, worldPositionStays);
            EngineLoop.Sync(gameObject);
        }

        internal void Attach(Transform p, bool stays)
        {
            Vector3 wp = position;
            Vector3 ws = lossyScale;
            Quaternion wr = rotation;
            parentRef?.children.Remove(this);
            parentRef = p;
            p?.children.Add(this);
            if (stays)
            {
                position = wp;
                rotation = wr;
                Vector3 s = p is null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z));
            }
        }

        internal void Take(Transform old)
        {
            parentRef = old.parentRef;
            children = old.children;
            lp = old.lp;
            lr = old.lr;
            ls = old.ls;
            foreach (Transform child in children)
            {
                child.parentRef = this;
            }
            if (!(parentRef is null))
            {
                parentRef.children[parentRef.children.IndexOf(old)] = this;
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public Transform Find(string n)
        {
            Transform found = this;
            foreach (string part in n.Split('/'))
            {
                found = found?.children.Find(c => c.name == part);
            }
            return found;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        /// <summary>
        /// Does nothing for a root transform, whereas Unity reorders root objects in the scene
        /// hierarchy.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (!(parentRef is null))
            {
                parentRef.children.Remove(this);
                parentRef.children.Insert(Mathf.Clamp(index, 0, parentRef.children.Count), this);
            }
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            p = lp + lr * Vector3.Scale(ls, p);
            return parentRef is null ? p : parentRef.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(parentRef is null))
            {
                p = parentRef.InverseTransformPoint(p);
            }
            p = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition != position)
            {
                rotation = Quaternion.LookRotation(worldPosition - position);
            }
        }
    }
}
