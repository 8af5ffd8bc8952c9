// Stand-in for Unity's engine: Camera (projection math only, nothing is drawn), LayerMask and immediate-mode GUI values.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public float depth { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
        public int cullingMask { get; set; } = -1;
        public bool allowHDR { get; set; } = true;
        public bool allowMSAA { get; set; } = true;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect => new Rect(rect.x * ScreenW, rect.y * ScreenH, rect.width * ScreenW, rect.height * ScreenH);
        float ScreenW => targetTexture != null ? targetTexture.width : Screen.width;
        float ScreenH => targetTexture != null ? targetTexture.height : Screen.height;
        /// <summary>
        /// Read-only here and always derived from pixelRect, whereas Unity's aspect can also be
        /// set.
        /// </summary>
        public float aspect => pixelRect.width / pixelRect.height;

        // The enabled camera tagged MainCamera.
        public static Camera main => EngineHost.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // Camera-local space: +z is forward; the half extents of the view at distance d.
        Vector2 Half(float d)
        {
            var h = orthographic ? orthographicSize : d * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector2(h * aspect, h);
        }
        Matrix4x4 Pose => Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Pose.inverse.MultiplyPoint3x4(p);
            var h = Half(l.z);
            return new Vector3((l.x / h.x + 1) / 2, (l.y / h.y + 1) / 2, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var h = Half(v.z);
            return Pose.MultiplyPoint3x4(new Vector3((v.x * 2 - 1) * h.x, (v.y * 2 - 1) * h.y, v.z));
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Ray ViewportPointToRay(Vector3 v)
        {
            var o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(o, ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1)) - o);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>
        /// Only Unity's built-in layer names are known, so a project's own layers (8 and up) give
        /// -1 here, where Unity would find them.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    // Immediate-mode GUI: values are kept, nothing is drawn and no button is ever pressed.
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style) { }
        public static bool Button(string text) => false;
    }
}
