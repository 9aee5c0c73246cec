// Stands in for the Unity engine: Transform and RectTransform (a hierarchy of translate-rotate-scale nodes).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    /// <summary>Local position/rotation/scale under a parent; world values composed through the parents.</summary>
    public class Transform : Component, IEnumerable {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        internal Transform() { }

        [field: SerializeField] public Vector3 localPosition { get; set; }
        [field: SerializeField] public Quaternion localRotation { get; set; } = Quaternion.identity;
        [field: SerializeField] public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) =>
            parentTransform?.TransformPoint(Local(p)) ?? Local(p);
        public Vector3 InverseTransformPoint(Vector3 p) =>
            Divide(Quaternion.Inverse(localRotation) * ((parentTransform?.InverseTransformPoint(p) ?? p) - localPosition), localScale);
        Vector3 Local(Vector3 p) => localPosition + localRotation * Vector3.Scale(localScale, p);

        /// <summary>Rotates in local space.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

        public void SetParent(Transform parent, bool worldPositionStays = true) {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            bool was = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = null;
            if (parent is not null) Link(parent);
            if (worldPositionStays) {
                position = p;
                rotation = r;
                localScale = parent is null ? s : Divide(s, parent.lossyScale);
            }
            EngineLoop.Changed(gameObject, was);
        }

        internal void Link(Transform parent) {
            parentTransform = parent;
            parent.children.Add(this);
        }

        /// <summary>Takes the place of another transform in the hierarchy.</summary>
        internal void Replace(Transform old) {
            parentTransform = old.parentTransform;
            if (parentTransform is not null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            children = old.children;
            foreach (var child in children) child.parentTransform = this;
        }

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }

    /// <summary>A Transform whose anchoredPosition is its local x, y and whose rect is sizeDelta.</summary>
    public sealed class RectTransform : Transform {
        internal RectTransform() { }

        [field: SerializeField] public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// Here anchoredPosition is just the local x and y. In Unity it is measured from the
        /// anchors and pivot, so the two can differ.
        /// </summary>
        public Vector2 anchoredPosition {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        /// <summary>
        /// Only width and height are set. Unity's rect also has x and y offset by the pivot, but
        /// here they stay 0.
        /// </summary>
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
    }

}
