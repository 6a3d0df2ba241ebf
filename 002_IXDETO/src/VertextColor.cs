/*
 * Each frame, even in edit mode, tints this mesh's vertices red by their distance from target's
 * localPosition, measured against the vertex positions read at Start.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
public class VertextColor : MonoBehaviour {
    public float min;
	public float max = 1f;
    private Mesh mesh;
    private Vector3[] v;
    private Color[] c;
	public Transform target;
    // Use this for initialization
    void Start () {
        mesh = GetComponent<MeshFilter>().mesh;
        v = mesh.vertices;
        c = new Color[v.Length];
        for (int i = 0; i < c.Length; i++)
        {
            c[i] = new Color(1, 1, 1);
        }
        mesh.colors = c;
    }
	
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < c.Length; i++)
        {
            // With min 0 and max 2, a vertex 0.5 away gets red 0.25; the value is not clamped
            // here.
            float temp = (Vector3.Distance(target.localPosition, v[i]) - min) / (max - min);
            c[i] = new Color(temp, 0, 0);
        }
        mesh.colors = c;
    }
}
