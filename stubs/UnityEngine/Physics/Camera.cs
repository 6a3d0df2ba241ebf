// Stand-in for the Unity engine (UnityEngine), which can't be had here: Camera with real projection maths (it draws nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        float m_FieldOfView = 60f;
        float m_Aspect = -1f;
        bool m_HasProjection;
        Matrix4x4 m_Projection;
        bool m_HasWorldToCamera;
        Matrix4x4 m_WorldToCamera;

        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        // Normalised viewport rectangle on the screen.
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// <summary>
        /// The rectangle is always scaled by the screen size, even when targetTexture is set; Unity
        /// measures pixelRect against the render texture in that case, so aspect and the screen
        /// conversions differ for cameras that render to a texture.
        /// </summary>
        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                float w = Screen.width, h = Screen.height;
                return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
            }
            set
            {
                float w = Screen.width, h = Screen.height;
                rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public float aspect
        {
            get
            {
                if (m_Aspect > 0f) return m_Aspect;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set { m_Aspect = value; }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (m_HasProjection) return m_Projection;
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
                }
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
            set
            {
                m_Projection = value;
                m_HasProjection = true;
            }
        }

        // Camera space looks down -Z (OpenGL convention), as in Unity.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                if (m_HasWorldToCamera) return m_WorldToCamera;
                Matrix4x4 world = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
                return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * world.inverse;
            }
            set
            {
                m_WorldToCamera = value;
                m_HasWorldToCamera = true;
            }
        }
        Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 cam = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector4 clip = projectionMatrix * new Vector4(cam.x, cam.y, cam.z, 1f);
            float w = clip.w != 0f ? clip.w : 1f;
            return new Vector3(clip.x / w * 0.5f + 0.5f, clip.y / w * 0.5f + 0.5f, -cam.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 cam = ViewportToCamera(position.x, position.y, position.z);
            return cameraToWorldMatrix.MultiplyPoint3x4(cam);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Matrix4x4 toWorld = cameraToWorldMatrix;
            Vector3 near = toWorld.MultiplyPoint3x4(ViewportToCamera(position.x, position.y, nearClipPlane));
            Vector3 far = toWorld.MultiplyPoint3x4(ViewportToCamera(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        // A viewport point at the given distance in front of the camera, in camera space.
        Vector3 ViewportToCamera(float vx, float vy, float distance)
        {
            Matrix4x4 inv = projectionMatrix.inverse;
            Vector3 onNear = inv.MultiplyPoint(new Vector3(vx * 2f - 1f, vy * 2f - 1f, -1f));
            Vector3 onFar = inv.MultiplyPoint(new Vector3(vx * 2f - 1f, vy * 2f - 1f, 1f));
            Vector3 dir = onFar - onNear;
            if (Math.Abs(dir.z) < 1E-12f) return new Vector3(onNear.x, onNear.y, -distance);
            float t = (-distance - onNear.z) / dir.z;
            return onNear + dir * t;
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Render draws the camera into its target right away.
        /// </summary>
        public void Render() { }

        // Takes over every setting of the other camera (and its transform's pose).
        public void CopyFrom(Camera other)
        {
            // Unity's CopyFrom also gives this camera's object the other camera's layer; this stub
            // leaves the layer unchanged.
            m_FieldOfView = other.m_FieldOfView;
            m_Aspect = other.m_Aspect;
            m_HasProjection = other.m_HasProjection;
            m_Projection = other.m_Projection;
            m_HasWorldToCamera = other.m_HasWorldToCamera;
            m_WorldToCamera = other.m_WorldToCamera;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            depth = other.depth;
            cullingMask = other.cullingMask;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            targetTexture = other.targetTexture;
            depthTextureMode = other.depthTextureMode;
            renderingPath = other.renderingPath;
            rect = other.rect;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }
        public static Camera current { get; internal set; }
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.isActiveAndEnabled) list.Add(c);
                }
                list.Sort((a, b) => a.depth.CompareTo(b.depth));
                return list.ToArray();
            }
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
        MotionVectors = 4
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0,
        Forward = 1,
        DeferredLighting = 2,
        DeferredShading = 3
    }
}
