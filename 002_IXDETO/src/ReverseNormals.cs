/*
 * Turns the mesh inside out at start: every normal is negated and every triangle's winding is
 * reversed, so the faces show from the inside.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour {

	// Use this for initialization
	void Start () {
        MeshFilter mf = GetComponent(typeof(MeshFilter)) as MeshFilter;
        if (mf != null)
        {
            Mesh m = mf.mesh;
            Vector3[] normals = m.normals;
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] *= -1;
            }
            m.normals = normals;

            for (int s = 0; s < m.subMeshCount; s++)
            {
                int[] tris = m.GetTriangles(s);
                for (int i = 0; i < tris.Length; i += 3)
                {
                    // Swapping the first two indices reverses the order: triangle (0, 1, 2)
                    // becomes (1, 0, 2).
                    int temp = tris[i];
                    tris[i] = tris[i + 1];
                    tris[i + 1] = temp;
                }
                m.SetTriangles(tris, s);
            }
        }
    }
}
