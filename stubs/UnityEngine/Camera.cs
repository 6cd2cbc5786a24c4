// Stand-in for the Unity engine's Camera: a perspective camera at its transform, looking along its forward (z) axis.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Vertical field of view in degrees.
        public float fieldOfView { get; set; } = 60f;

        // x and y: 0..1 across the view (0,0 bottom left); z: depth in front of the camera in world units.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * local.z;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3(0.5f + local.x / halfWidth / 2f, 0.5f + local.y / halfHeight / 2f, local.z);
        }

        // Pixels of the screen (0,0 bottom left); z as in WorldToViewportPoint.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 view = WorldToViewportPoint(position);
            return new Vector3(view.x * Screen.width, view.y * Screen.height, view.z);
        }
    }
}
