// Stand-in for Unity's Transform and RectTransform (UnityEngine): hierarchy, siblings, plain local/world values, UI rects.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Quaternion rotation
        {
            get { return parent is null ? Quaternion.Euler(localEulerAngles) : parent.rotation * Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = (parent is null ? value : Quaternion.Inverse(parent.rotation) * value).eulerAngles; }
        }

        /// World values compose the parents' positions and scales (rotation is not applied to positions).
        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent is null ? value : Divide(value - parent.position, parent.lossyScale); }
        }

        /// <summary>
        /// A plain product of the local scales. Unity's lossyScale also takes the parents'
        /// rotations into account.
        /// </summary>
        public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root => parent is null ? this : parent.root;
        public int childCount => children.Count;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform))
            {
                return;
            }
            Vector3 pos = position, scale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            // Only position and scale are kept here. World rotation is not, since localEulerAngles
            // stays as it was, whereas Unity keeps the world rotation too.
            if (worldPositionStays)
            {
                position = pos;
                localScale = p is null ? scale : Divide(scale, p.lossyScale);
            }
            if (gameObject.inScene)
            {
                Player.Sync(gameObject);
            }
        }

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public Transform GetChild(int index) => children[index];

        /// Finds a child (inactive ones too) by name or by a relative path "a/b".
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetSiblingIndex(int index)
        {
            // A root object is left where it is, while Unity reorders root objects among the
            // scene's roots.
            if (parent is not null)
            {
                parent.children.Remove(this);
                parent.children.Insert(Mathf.Clamp(index, 0, parent.children.Count), this);
            }
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            localEulerAngles = other.localEulerAngles;
        }

        /// Replaces this plain Transform with a RectTransform (as adding a UI component does in Unity).
        internal void BecomeRect()
        {
            var rect = new RectTransform { owner = owner, parentTransform = parentTransform, children = children };
            rect.CopyFrom(this);
            owner.components[0] = rect;
            if (parentTransform is not null)
            {
                parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
            }
            foreach (Transform c in children)
            {
                c.parentTransform = rect;
            }
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        /// Position of the pivot relative to the anchors' reference point in the parent's rect.
        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference(); }
            set
            {
                Vector2 r = AnchorReference();
                localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z);
            }
        }

        /// The rect in local space; a root Canvas spans the screen.
        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentSize());
                if (parent is null && GetComponent<Canvas>() is Canvas canvas && canvas.renderMode != RenderMode.WorldSpace)
                {
                    size = new Vector2(Screen.width, Screen.height);
                }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r)
            {
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
                pivot = r.pivot;
                sizeDelta = r.sizeDelta;
            }
        }

        Vector2 ParentSize() => parent is RectTransform p ? p.rect.size : Vector2.zero;

        Vector2 AnchorReference()
        {
            if (!(parent is RectTransform p))
            {
                return Vector2.zero;
            }
            Rect r = p.rect;
            Vector2 a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
            return new Vector2(r.x + r.width * a.x, r.y + r.height * a.y);
        }
    }
}
