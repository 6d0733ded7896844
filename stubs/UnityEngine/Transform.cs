// Stand-in for the engine's Transform and RectTransform: a parent chain of position, rotation and
// scale, with the engine's conventions (left-handed, degrees, Y up).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 scale = Vector3.one;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        internal override void OnCloned()
        {
            parentTransform = null;
            children = new List<Transform>();
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// This stub multiplies the scales axis by axis and ignores rotation; Unity's lossyScale
        /// also accounts for a rotated, non-uniformly scaled parent.
        /// </summary>
        public Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);
        public Vector3 forward => rotation * Vector3.forward;

        // Re-parenting keeps the world pose, as the engine does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var go = gameObject;
                Engine.ChangeActivity(go, () =>
                {
                    Vector3 p = position, s = lossyScale;
                    Quaternion r = rotation;
                    parentTransform?.children.Remove(this);
                    parentTransform = value;
                    value?.children.Add(this);
                    position = p;
                    rotation = r;
                    var ps = value == null ? Vector3.one : value.lossyScale;
                    scale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
                });
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localPos + localRot * Vector3.Scale(scale, p);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(localRot) * ((parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPos);
            return new Vector3(q.x / scale.x, q.y / scale.y, q.z / scale.z);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(direction);
        }

        public void Translate(Vector3 translation) => position += TransformDirection(translation);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Transform GetChild(int index) => children[index];

        // Finds a child by name, or by a path such as "a/b"; inactive children count too.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => !c.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string path) => Find(path);
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// This stub takes anchoredPosition as the x and y of localPosition and keeps z; in Unity
        /// it is measured from the anchors' reference point, so the two agree only when the anchors
        /// sit at the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
