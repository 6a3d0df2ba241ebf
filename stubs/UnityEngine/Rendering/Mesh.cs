// Stand-in for the Unity engine (UnityEngine), which can't be had here: Mesh, a plain store of vertex data with real bounds, normals and combining.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public partial class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        Vector3[] norms = new Vector3[0];
        Color[] cols = new Color[0];
        List<int[]> subMeshes = new List<int[]> { new int[0] };

        public Bounds bounds;

        // The filter that made this mesh as its own copy (MeshFilter.mesh).
        internal MeshFilter instanceOwner;

        public Mesh()
        {
        }

        // The copy that MeshFilter.mesh makes for its own filter.
        internal Mesh(Mesh source)
        {
            name = source.name + " Instance";
            verts = (Vector3[])source.verts.Clone();
            norms = (Vector3[])source.norms.Clone();
            cols = (Color[])source.cols.Clone();
            subMeshes = new List<int[]>();
            foreach (var s in source.subMeshes)
                subMeshes.Add((int[])s.Clone());
            bounds = source.bounds;
        }

        public int vertexCount
        {
            get { return verts.Length; }
        }

        public int subMeshCount
        {
            get { return subMeshes.Count; }
        }

        // The arrays are copies both ways, as in Unity.
        public Vector3[] vertices
        {
            get { return (Vector3[])verts.Clone(); }
            set { verts = (Vector3[])value.Clone(); }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])norms.Clone(); }
            set { norms = (Vector3[])value.Clone(); }
        }

        public Color[] colors
        {
            get { return (Color[])cols.Clone(); }
            set { cols = (Color[])value.Clone(); }
        }

        public int[] triangles
        {
            get
            {
                var all = new List<int>();
                foreach (var s in subMeshes)
                    all.AddRange(s);
                return all.ToArray();
            }
            // No index is checked against the vertex count here, unlike Unity, which rejects
            // triangles that refer past the vertices with an error.
            set { subMeshes = new List<int[]> { (int[])value.Clone() }; }
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[])subMeshes[submesh].Clone();
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            // The submesh list grows to fit any index, unlike Unity, where the index must already
            // be below subMeshCount or the call fails with an error.
            while (subMeshes.Count <= submesh)
                subMeshes.Add(new int[0]);
            subMeshes[submesh] = (int[])triangles.Clone();
        }

        public void RecalculateBounds()
        {
            if (verts.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = verts[0], max = verts[0];
            foreach (var v in verts)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // Each vertex gets the sum of its faces' area-weighted normals, normalised.
        public void RecalculateNormals()
        {
            var sum = new Vector3[verts.Length];
            var tris = triangles;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 a = verts[tris[i]], b = verts[tris[i + 1]], c = verts[tris[i + 2]];
                var n = Vector3.Cross(b - a, c - a);
                sum[tris[i]] += n;
                sum[tris[i + 1]] += n;
                sum[tris[i + 2]] += n;
            }
            for (int i = 0; i < sum.Length; i++)
                sum[i] = sum[i].normalized;
            norms = sum;
        }

        // Reorders nothing: there is no GPU to optimise for.
        public void Optimize()
        {
        }

        // Merges the meshes, moved by their matrices, into this one as a single submesh.
        public void CombineMeshes(CombineInstance[] combine)
        {
            var v = new List<Vector3>();
            var n = new List<Vector3>();
            var t = new List<int>();
            foreach (var ci in combine)
            {
                if (ci.mesh == null)
                    continue;
                int start = v.Count;
                foreach (var p in ci.mesh.verts)
                    v.Add(ci.transform.MultiplyPoint3x4(p));
                foreach (var d in ci.mesh.norms)
                    n.Add(ci.transform.MultiplyVector(d).normalized);
                foreach (var i in ci.mesh.triangles)
                    t.Add(start + i);
            }
            verts = v.ToArray();
            norms = n.Count == v.Count ? n.ToArray() : new Vector3[0];
            // Vertex colours of the sources are dropped here, unlike Unity, which carries them
            // into the combined mesh.
            cols = new Color[0];
            subMeshes = new List<int[]> { t.ToArray() };
            RecalculateBounds();
        }
    }
}
