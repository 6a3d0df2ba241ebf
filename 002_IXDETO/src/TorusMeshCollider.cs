/*
 * Builds a closed torus mesh around the local Y axis and assigns it, with a physic material, to a
 * MeshCollider. Awake adds the MeshCollider first because Torus fetches it with GetComponent.
 */
using UnityEngine;
using System.Collections.Generic;

public class TorusMeshCollider : MonoBehaviour {
	public float TorusRadius = 1f;
	public float TubeRadius = 0.1f;
	public int TorusSteps = 32;
	public int RingsSteps = 12;
    public PhysicMaterial Mat;

	public void Torus(GameObject torusMesh, float torusRadius, float tubeRadius, int torusSteps, int ringSteps, PhysicMaterial mat)
	{
		List<Vector3> vertices = new List<Vector3>();
		List<int> indices = new List<int>();
		torusSteps++;

		int startOffset = 0;
		
		List<float> x = new List<float>();
		List<float> y = new List<float>();
		// Builds the tube cross-section: points on a circle of tubeRadius, centred torusRadius
		// from the axis in the XY plane. One more point than ringSteps is made, but only the first
		// ringSteps are used.
		for (int i = 0; i <= ringSteps; i++)
		{
			var alpha = Mathf.Lerp(0, Mathf.PI * 2, (float)i/ringSteps);
			x.Add(torusRadius + tubeRadius * Mathf.Cos(alpha));
			y.Add(tubeRadius * Mathf.Sin(alpha));
		}
		
		// Sweeps each cross-section around Y. After the increment, the default 32 steps give 34
		// rings of 12, which is 408 vertices; the first and last rings sit at angle zero and 2π.
		for (int i = 0; i <= torusSteps; i++) 
		{
			var bettta = Mathf.Lerp(0, Mathf.PI * 2, (float)i/torusSteps);
			for (int j = 0; j < ringSteps; j++)
			{
				vertices.Add(new Vector3(x[j] * Mathf.Sin(bettta), y[j], x[j] * Mathf.Cos(bettta)));
			}
		}
		
		// Joins rings i and i+1 with two triangles per segment, and the modulo wraps the last
		// segment back to the ring's first point. The loop that follows stitches the last ring to
		// ring 0.
		for (int i = 0; i < torusSteps; i++) {
			for (int j = 0; j < ringSteps; j++) {
				//New shape
				indices.Add(i * ringSteps + j + startOffset);
				indices.Add((i + 1) * ringSteps + j + startOffset);
				indices.Add((i + 1) * ringSteps + (j + 1) % ringSteps + startOffset);
				
				indices.Add((i + 1) * ringSteps + (j + 1) % ringSteps + startOffset);
				indices.Add(i * ringSteps + (j + 1) % ringSteps + startOffset);
				indices.Add(i * ringSteps + j + startOffset);
			}
		}
		
		//lastring
		for (int j = 0; j < ringSteps; j++) 
		{
			//Last ring new shape
			indices.Add(torusSteps * ringSteps + j + startOffset);
			indices.Add(0 + j + startOffset);
			indices.Add(0 + (j + 1) % ringSteps + startOffset);
			
			indices.Add(0 + (j + 1) % ringSteps + startOffset);
			indices.Add(torusSteps * ringSteps + (j + 1) % ringSteps + startOffset);
			indices.Add(torusSteps * ringSteps + j + startOffset);
		}
		
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.triangles = indices.ToArray();
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		mesh.Optimize();
		
        MeshCollider meshCollider = torusMesh.GetComponent<MeshCollider>();
        meshCollider.sharedMesh = mesh;
        meshCollider.material = mat;

	}

	void Awake () {
		gameObject.AddComponent<MeshCollider> ();
		Torus (
			gameObject,
			TorusRadius,
			TubeRadius,
			TorusSteps,
			RingsSteps,
            Mat
			);
	}
}
