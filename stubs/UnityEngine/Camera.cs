// Stand-in for UnityEngine.Camera: an orthographic camera over the whole screen, with its point conversions.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TransparencySortMode { Default, Perspective, Orthographic, CustomAxis }

    /// <summary>
    /// Looks along its local +z; orthographicSize is half the view's height in world units and the width
    /// follows the screen's aspect. Viewport points run 0..1 over the screen, screen points 0..Screen.width/
    /// height in pixels; z is the distance in front of the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float depth;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public TransparencySortMode transparencySortMode;

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                    if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>The enabled cameras on active objects.</summary>
        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled) list.Add(c);
                return list.ToArray();
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Quaternion r = transform.rotation;
            Vector3 d = position - transform.position;
            float h = 2f * orthographicSize;
            return new Vector3(Vector3.Dot(d, r * Vector3.right) / (h * aspect) + 0.5f,
                Vector3.Dot(d, r * Vector3.up) / h + 0.5f,
                Vector3.Dot(d, r * Vector3.forward));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Quaternion r = transform.rotation;
            float h = 2f * orthographicSize;
            return transform.position + r * new Vector3((position.x - 0.5f) * h * aspect, (position.y - 0.5f) * h, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position) =>
            new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
    }
}
