/*
 * Builds a tube along a torus arc from AngleFrom to AngleTo, capped at each end with a cone whose
 * base ring is wider, and assigns it to a MeshFilter with a material. Awake adds the MeshFilter
 * and MeshRenderer first and converts the angles from degrees to radians.
 */
using UnityEngine;
using System.Collections.Generic;

public class TorusWithArrows : MonoBehaviour {
	public float TorusRadius = 1f, AngleFrom;
	public float TubeRadius = 0.1f;
	public int TorusSteps = 32;
	public float ArrowAngle = 0.2f;
	public float ArrowRadius = 0.2f;
	public int RingsSteps = 12;
	public Material Mat;
    public float AngleTo = 360;
	public void Torus(GameObject torusMesh, float torusRadius, float tubeRadius, int torusSteps, int ringSteps, Material mat, float angleFrom, float angleTo, float arrowRad, float arrowAngle)
	{
		List<Vector3> vertices = new List<Vector3>();
		List<int> indices = new List<int>();
		torusSteps++;

		int startOffset = 0;


		List<float> x = new List<float>();
		List<float> y = new List<float>();
		for (int i = 0; i <= ringSteps; i++)
		{
			var alpha = Mathf.Lerp(0, Mathf.PI * 2, (float)i/ringSteps);
			x.Add(torusRadius + tubeRadius * Mathf.Cos(alpha));
			y.Add(tubeRadius * Mathf.Sin(alpha));
		}


		// Vertex 0 is the start cone's tip, on the centre circle ArrowAngle before the arc.
		// startOffset then becomes 1, so ring k starts at index 1 + k*ringSteps.
		vertices.Add(new Vector3(torusRadius*Mathf.Sin(angleFrom-arrowAngle),0,torusRadius*Mathf.Cos(angleFrom-arrowAngle)));
		startOffset++;
		// Ring 0 is the cone's base, of radius arrowRad, at the start angle. It meets the first
		// tube ring at the same angle as a flat annulus.
		for (int i = 0; i < ringSteps; i++) {
			var alpha = Mathf.Lerp(0, Mathf.PI * 2, (float)i/ringSteps);
			var tempX = torusRadius + arrowRad * Mathf.Cos(alpha);
			var tempY = (arrowRad) * Mathf.Sin(alpha);
			vertices.Add(new Vector3(tempX * Mathf.Sin(angleFrom), tempY, tempX * Mathf.Cos(angleFrom)));
		}
		
		// Creates the tube rings; with the default 32 steps, there are 34 rings spread evenly from
		// angleFrom to angleTo.
		for (int i = 0; i <= torusSteps; i++) 
		{
			var bettta = Mathf.Lerp(angleFrom, angleTo, (float)i/torusSteps);
			for (int j = 0; j < ringSteps; j++)
			{
				vertices.Add(new Vector3(x[j] * Mathf.Sin(bettta), y[j], x[j] * Mathf.Cos(bettta)));
			}
		}
		for (int i = 0; i < ringSteps; i++) {
			var alpha = Mathf.Lerp(0, Mathf.PI * 2, (float)i/ringSteps);
			var tempX = torusRadius + arrowRad * Mathf.Cos(alpha);
			var tempY = (arrowRad) * Mathf.Sin(alpha);
			vertices.Add(new Vector3(tempX * Mathf.Sin(angleTo), tempY, tempX * Mathf.Cos(angleTo)));
		}

		vertices.Add(new Vector3(torusRadius*Mathf.Sin(angleTo+arrowAngle),0,torusRadius*Mathf.Cos(angleTo+arrowAngle)));
		
		// Fans from the tip to ring 0, and the three lines after the loop close the fan.
		for (int i = 0; i < ringSteps-1; i++) 
		{
			indices.Add(startOffset-1);
			indices.Add(startOffset+i);
			indices.Add(startOffset+i+1);
		}
		indices.Add(startOffset-1);
		indices.Add(startOffset+ringSteps-1);
		indices.Add(startOffset+0);

		// Steps over torusSteps+2 ring pairs: the base ring to the tube, through the tube, and the
		// last tube ring to the end base ring. The defaults give 36 rings and 434 vertices.
		for (int i = 0; i < torusSteps+2; i++) {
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
        var lastId=vertices.Count-1;

		// The end fan walks the end base ring in reverse from lastId-1, so its triangles wind the
		// other way from the start fan.
		for (int i = 0; i < ringSteps-1; i++) 
		{
			indices.Add(lastId);
			indices.Add(lastId-(i+1));
			indices.Add(lastId-(i+2));
		}
		indices.Add(lastId);
		indices.Add(lastId-ringSteps);
		indices.Add(lastId-1);


		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.triangles = indices.ToArray();
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		mesh.Optimize();
		
		MeshFilter filter = torusMesh.GetComponent(typeof(MeshFilter)) as MeshFilter;
		filter.mesh = mesh;
		torusMesh.GetComponent<Renderer>().material = mat;
	}

	void Awake () {
		gameObject.AddComponent<MeshFilter> ();
		gameObject.AddComponent<MeshRenderer> ();
		Torus (
			gameObject,
			TorusRadius,
			TubeRadius,
			TorusSteps,
			RingsSteps,
			Mat,
	        AngleFrom*Mathf.Deg2Rad,
	        AngleTo*Mathf.Deg2Rad,
	        ArrowRadius,
	        ArrowAngle*Mathf.Deg2Rad
			);
	}
}
