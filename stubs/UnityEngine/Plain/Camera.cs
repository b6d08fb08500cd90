// Part of the Unity engine stand-in: the camera, plain state with a simple pinhole mapping between screen and world.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? _aspect;
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public float[] layerCullDistances { get; set; } = new float[32];
        public float aspect { get => _aspect ?? pixelWidth / pixelHeight; set => _aspect = value; }
        float pixelWidth => Screen.width * rect.width;
        float pixelHeight => Screen.height * rect.height;

        /// <summary>The first enabled camera of an active object tagged MainCamera, else the first camera.</summary>
        public static Camera main
        {
            get
            {
                Camera[] all = FindObjectsOfType<Camera>();
                // Unity's Camera.main gives null when no enabled camera is tagged MainCamera; this
                // stub instead falls back to the first enabled camera, and then to any camera at
                // all.
                return all.FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")) ?? all.FirstOrDefault(c => c.enabled) ?? all.FirstOrDefault();
            }
        }

        // Half the view's height and width at a depth in front of the camera.
        float HalfHeight(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z), w = h * aspect;
            return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * w, (v.y * 2f - 1f) * h, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z), w = h * aspect;
            if (h == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / w * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        Vector3 ScreenToViewportPoint(Vector3 s) =>
            new Vector3((s.x - rect.x * Screen.width) / pixelWidth, (s.y - rect.y * Screen.height) / pixelHeight, s.z);
        Vector3 ViewportToScreenPoint(Vector3 v) =>
            new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 v = ScreenToViewportPoint(s);
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, 0f)), transform.forward);
            return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
        }
    }
}
