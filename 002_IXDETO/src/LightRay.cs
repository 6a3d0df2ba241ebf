/*
 * Draws one light segment as a two-point LineRenderer on its own GameObject, using an additive
 * particle material tinted by the ray colour. The owner sets the end points and removes it with
 * DestroyRay.
 */
using UnityEngine;

public class LightRay {
	GameObject lrContainer;
	LineRenderer lr;
	Material mat;

	public LightRay (Color rayColor, float RayWidth, Transform parent) {
		mat = new Material (Shader.Find ("Particles/Additive"));
		// Color is a struct, so setting alpha to 0.2 changes only this local copy.
		rayColor.a = 0.2f;
		mat.SetColor ("_TintColor", rayColor);
		mat.SetTexture ("_MainTex", LaserTexture);
		lrContainer = new GameObject ("lrContainer");
		lr = lrContainer.AddComponent<LineRenderer> ();
		lr.SetVertexCount (2);
		lr.SetWidth (RayWidth, RayWidth);
		lr.material = mat;
		lr.enabled = true;
	}

	static Texture tex;

	/// <summary>
	/// Loaded once from Resources and cached in a static field shared by every ray.
	/// </summary>
	static Texture LaserTexture {
		get {
			if (tex == null) {
				tex = Resources.Load<Texture> ("LaserTexture");
			}
			return tex;
		}
	}

	public void SetStartPos (Vector3 pos) {
		lr.SetPosition (0, pos);
	}

	public void SetEndPos (Vector3 pos) {
		lr.SetPosition (1, pos);
	}

	public void DestroyRay () {
		GameObject.Destroy (lrContainer);
	}
}
