// Stand-in for the Unity engine: Transform, RectTransform and RectTransformUtility.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 scale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform is null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public virtual Vector3 localPosition { get => local; set => local = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        // Positions here leave scale out, so the world scale is 1 throughout.
        public Vector3 lossyScale => Vector3.one;

        // World = parent's position + parent's rotation * local position.
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Scale is not applied; Unity's TransformPoint also scales the point.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
        public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            for (Transform t = p; t; t = t.parentTransform)
                if (t == this) throw new InvalidOperationException("A transform can't be its own ancestor.");
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            GameObject.Sync(gameObject);
        }

        // Direct children by name, or a path of names joined by '/'.
        public Transform Find(string n)
        {
            Transform at = this;
            foreach (string part in n.Split('/'))
            {
                at = at.children.Find(c => c.name == part);
                if (at is null) return null;
            }
            return at;
        }

        public void SetAsLastSibling()
        {
            if (parentTransform is null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        public bool IsChildOf(Transform p)
        {
            if (!p) return false;
            for (Transform t = this; t; t = t.parentTransform)
                if (t == p) return true;
            return false;
        }
    }

    // A plain 2D layout: no rotation or scale; a screen point is a world point.
    public sealed class RectTransform : Transform
    {
        private Vector2 min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), pivotPoint = new Vector2(0.5f, 0.5f);
        private Vector2 anchored, size = new Vector2(100, 100);

        public Vector2 anchorMin { get => min; set => min = value; }
        public Vector2 anchorMax { get => max; set => max = value; }
        public Vector2 pivot { get => pivotPoint; set => pivotPoint = value; }
        public Vector2 sizeDelta { get => size; set => size = value; }

        private RectTransform ParentRect => parentTransform as RectTransform;

        // Without a RectTransform parent, the anchored position is the local position.
        public Vector2 anchoredPosition
        {
            get => ParentRect is null ? (Vector2)base.localPosition : anchored;
            set { if (ParentRect is null) base.localPosition = new Vector3(value.x, value.y, base.localPosition.z); else anchored = value; }
        }

        // The pivot's place in the parent: the parent rect's point between the anchors given by the pivot, plus anchoredPosition.
        public override Vector3 localPosition
        {
            get
            {
                RectTransform p = ParentRect;
                if (p is null) return base.localPosition;
                Vector2 at = AnchorPoint(p) + anchored;
                return new Vector3(at.x, at.y, base.localPosition.z);
            }
            set
            {
                RectTransform p = ParentRect;
                if (p is null) base.localPosition = value;
                else
                {
                    anchored = (Vector2)value - AnchorPoint(p);
                    base.localPosition = new Vector3(0, 0, value.z);
                }
            }
        }

        private Vector2 AnchorPoint(RectTransform p)
        {
            Rect pr = p.rect;
            return pr.min + Vector2.Scale(pr.size, min + Vector2.Scale(max - min, pivotPoint));
        }

        // Size = parent size * (anchorMax - anchorMin) + sizeDelta; the rect is around the pivot.
        public Rect rect
        {
            get
            {
                RectTransform p = ParentRect;
                Vector2 s = p is null ? size : Vector2.Scale(p.rect.size, max - min) + size;
                return new Rect(-Vector2.Scale(pivotPoint, s), s);
            }
        }

        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(size, pivotPoint);
            set
            {
                Vector2 d = value - offsetMin;
                size -= d;
                anchoredPosition += Vector2.Scale(d, Vector2.one - pivotPoint);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(size, Vector2.one - pivotPoint);
            set
            {
                Vector2 d = value - offsetMax;
                size += d;
                anchoredPosition += Vector2.Scale(d, pivotPoint);
            }
        }

        // Lower-left, upper-left, upper-right, lower-right.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            Vector3 p = position;
            fourCornersArray[0] = p + new Vector3(r.xMin, r.yMin);
            fourCornersArray[1] = p + new Vector3(r.xMin, r.yMax);
            fourCornersArray[2] = p + new Vector3(r.xMax, r.yMax);
            fourCornersArray[3] = p + new Vector3(r.xMax, r.yMin);
        }
    }

    public static class RectTransformUtility
    {
        // Screen point = world point here, whatever the camera.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => new Vector2(worldPoint.x, worldPoint.y);
    }
}
