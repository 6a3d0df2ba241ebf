// Stand-in for the Unity engine (UnityEngine), which can't be had here: the immediate drawing calls (GL, Graphics, Gizmos), which draw nothing.

namespace UnityEngine
{
    public static partial class GL
    {
        public const int LINES = 1;
        public const int QUADS = 7;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void MultMatrix(Matrix4x4 m) { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public partial class Material
    {
        public bool SetPass(int pass)
        {
            return true;
        }
    }

    public static partial class Graphics
    {
        /// <summary>
        /// Copies nothing into dest, unlike Unity, which renders the source texture into it.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public static partial class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
