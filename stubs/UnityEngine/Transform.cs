// Stand-in for Unity's Transform and RectTransform: a local position and rotation under a
// parent; world values are the parent's position and rotation applied to them (no scale).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
            Engine.Refresh(gameObject);
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length == 0) return;
            rotation = Quaternion.Euler((float)Math.Asin(-d.y / length) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }

    /// <summary>
    /// Adds nothing to Transform here, unlike Unity's RectTransform, which also carries anchors,
    /// pivot and size for UI layout.
    /// </summary>
    public class RectTransform : Transform { }
}
