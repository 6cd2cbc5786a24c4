// Stand-in for the Unity engine's Transform: parent and children in sibling order, local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 _localPosition = Vector3.zero;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        // Setting it keeps the world position, rotation and scale, as Unity does; the object's active state follows its new parent.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (ReferenceEquals(value, _parent))
                {
                    return;
                }
                for (Transform t = value; t is not null; t = t._parent)
                {
                    if (ReferenceEquals(t, this))
                    {
                        Debug.LogError("Cannot make " + name + " a child of itself or of one of its children.");
                        return;
                    }
                }
                bool was = _gameObject.activeInHierarchy;
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                if (_parent is not null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (value is not null)
                {
                    value.children.Add(this);
                }
                position = worldPosition;
                rotation = worldRotation;
                _localScale = _parent is null ? worldScale : Divide(worldScale, _parent.lossyScale);
                bool now = _gameObject.activeInHierarchy;
                if (was != now)
                {
                    if (now)
                    {
                        Lifecycle.Activated(_gameObject);
                    }
                    else
                    {
                        Lifecycle.Deactivated(_gameObject);
                    }
                }
            }
        }

        // World = parent world position + parent rotation * (parent scale * local).
        public Vector3 position
        {
            get
            {
                if (_parent is null)
                {
                    return _localPosition;
                }
                return _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, _localPosition);
            }
            set
            {
                if (_parent is null)
                {
                    _localPosition = value;
                    return;
                }
                Vector3 offset = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
                _localPosition = Divide(offset, _parent.lossyScale);
            }
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Quaternion rotation
        {
            get { return _parent is null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        // The object's red (x) axis in world space.
        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        // Turns the forward (z) axis toward the target, keeping y up.
        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude < 1e-6f)
            {
                return;
            }
            rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        // Degrees about the object's own axes.
        public void Rotate(Vector3 eulers)
        {
            _localRotation = _localRotation * Quaternion.Euler(eulers);
        }

        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, while Unity's SetSiblingIndex reorders a root
            // transform among the scene's root objects.
            if (_parent is null)
            {
                return;
            }
            List<Transform> siblings = _parent.children;
            siblings.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            siblings.Insert(index > siblings.Count ? siblings.Count : index, this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        /// <summary>
        /// This stub multiplies scales axis by axis and ignores rotation, so it differs from
        /// Unity's lossyScale when a rotated child sits under a parent with non-uniform scale. It
        /// is also internal here, while Unity's lossyScale is public.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return _parent is null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        private static Vector3 Divide(Vector3 v, Vector3 scale)
        {
            return new Vector3(scale.x == 0f ? 0f : v.x / scale.x, scale.y == 0f ? 0f : v.y / scale.y, scale.z == 0f ? 0f : v.z / scale.z);
        }
    }
}
