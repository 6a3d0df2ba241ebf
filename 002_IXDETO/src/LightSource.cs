/*
 * Each frame, casts a ray from StartTrasform toward DirectionTransform and draws it with a
 * LightRay. When the ray hits a LightInteractObject, it asks that object for child LightSources
 * that continue the beam, rebuilding them only when the hit object changes. This source owns the
 * children: they are destroyed when the hit changes, the ray misses, or this source is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightSource : MonoBehaviour {
	//входные  данные
	public int RecursionDepth = 2;
	public float RayWidth = 1;
	public float N1Coeff = 1;
	public float[] WaveLenghts; //длины волн для разноцветного
	public Color LightColor;
	public float MinWave, MaxWave; //длины волн для разноцветного
	public int WavesCount; //сколько длн волн будет в луче
	public Transform StartTrasform;
	public Transform DirectionTransform;

	//выходные
	public Vector3 Position, Direction;

	List<LightSource> childrenLightSources = new List<LightSource> ();
	LightRay ray;
	LightInteractObject loContainer;

	/// <summary>
	/// Maps a wavelength in nanometres to RGB by linear ramps over 76 nm bands between 380 and 760,
	/// and returns LightColor outside that range. For 722 nm, green is (722-760)/(-76)=0.5, giving
	/// (1, 0.5, 0).
	/// </summary>
	public Color WaveLengthToColor (float lengthInNm, float maxColor = 1f) {
		if (maxColor > 1)
			maxColor = 1;
		if (maxColor < 0)
			maxColor = 0;
		if (lengthInNm > 760f) {
			return LightColor;
		} else if (lengthInNm > 684f) {
			return new Color (maxColor, (lengthInNm - 760) / (-76f) * maxColor, 0); //760  684
		} else if (lengthInNm > 608f) {
			return new Color ((608 - lengthInNm) / (-76) * maxColor, maxColor, 0);
		} else if (lengthInNm > 532f) {
			return new Color (0, maxColor, (lengthInNm - 608) / (-76) * maxColor);
		} else if (lengthInNm > 456) {
			return new Color (0, (456f - lengthInNm) / (-76) * maxColor, maxColor);
		} else if (lengthInNm > 380) {
			return new Color ((lengthInNm - 456) / (-76) * maxColor, 0, maxColor);
		} else {
			return LightColor;
		}
	}

	/// <summary>
	/// Sums the colours of all wavelengths and divides by the largest channel, so the brightest
	/// channel becomes 1. For example, 700 and 500 nm give (1,0.79,0)+(0,0.58,1), which normalises
	/// to about (0.73,1,0.73).
	/// </summary>
	public Color WaveLegthArrayToColor (float[] waveLengthArray) {
		if (waveLengthArray.Length == 1) {
			return WaveLengthToColor (waveLengthArray [0]);
		}
		Vector3 color = Vector3.zero;
		foreach (var item in waveLengthArray) {
			Color c = WaveLengthToColor (item);
			color.x += c.r;
			color.y += c.g;
			color.z += c.b;
		}
		color /= Mathf.Max (color.x, color.y, color.z);
		return new Color (color.x, color.y, color.z);
	}

	void Start () {
		if (WaveLenghts == null || WaveLenghts.Length == 0) {
			// With no wavelengths given, WavesCount evenly spaced values from MinWave to MaxWave
			// are made; 3 between 400 and 700 gives 400, 550, 700. With a count of 1 the loop
			// never runs, so only MinWave is used, avoiding division by zero.
			if (WavesCount > 0) {
				List<float> waves = new List<float> ();
				waves.Add (MinWave);
				for (int i = 1; i < WavesCount; i++) {
					waves.Add (Mathf.Lerp (MinWave, MaxWave, (float)i / (WavesCount - 1)));
				}
				WaveLenghts = waves.ToArray ();
			}
		}

		UpdatePosDir ();
		UpdateColor ();
	}

	private void UpdatePosDir () {
		if (StartTrasform != null) {
			Position = StartTrasform.position;
		}
		if (DirectionTransform != null) {
			Direction = (DirectionTransform.position - StartTrasform.position).normalized;
		}
	}

	public void UpdateColor () {
		// The mixed colour overwrites LightColor, so later out-of-range wavelength lookups return
		// it.
		Color c = WaveLenghts == null || WaveLenghts.Length == 0 ? LightColor : WaveLegthArrayToColor (WaveLenghts);
		LightColor = c;
		if (ray != null) {
			ray.DestroyRay ();
			ray = null;
		}
		ray = new LightRay (c, RayWidth, transform);
	}

	private void OnDestroy () {
		if (loContainer != null) {
			loContainer.CollistionExit ();
		}
		try {
			foreach (var item in childrenLightSources) {
				GameObject.Destroy (item.gameObject);
			}
		} catch (System.Exception) {
		}
		childrenLightSources.Clear ();

		if (ray != null) {
			ray.DestroyRay ();
		}
	}

	public bool IgnoreLightInteractObjects;
	Vector3 hitpoint;
	private bool drawGizmos;

	private void OnDrawGizmos () {
		if (!drawGizmos)
			return;
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere (hitpoint, 0.1f);
	}

	void Update () {
		UpdatePosDir ();
		if (ray == null)
			UpdateColor ();
		ray.SetStartPos (Position);
		Direction=Direction.normalized;
		drawGizmos = false;
		RaycastHit hit;
		Vector3 startPos = Position;
		// Every layer bit is set except NGUILayer's, so UI objects don't block the ray.
		var mask = -1 ^ (1 << LayerMask.NameToLayer ("NGUILayer"));
		// The origin is nudged 0.001 along the ray so that a child source starting on a surface
		// does not hit that same surface at distance zero.
		if (!IgnoreLightInteractObjects &&
			Physics.Raycast (Position + Direction * 0.001f, Direction, out hit, 1000f, mask)) {
			drawGizmos = true;
			hitpoint = hit.point;
			var interactObject = hit.collider.gameObject.GetComponent<LightInteractObject> ();
			// A plain collider stops the beam: children are destroyed and the previously hit
			// object gets its exit call.
			if (interactObject == null) {
				foreach (var item in childrenLightSources) {
					GameObject.Destroy (item.gameObject);
				}
				childrenLightSources.Clear ();
				if (loContainer != null) {
					loContainer.CollistionExit ();
				}
				loContainer = null;
			} else if (loContainer != interactObject) {
				// A newly hit object: the old children are destroyed and replaced by the ones it
				// returns, and then the previous object gets its exit call.
				foreach (var item in childrenLightSources) {
					GameObject.Destroy (item.gameObject);
				}
				childrenLightSources = interactObject.GetRays (this, hit);
				if (loContainer != null) {
					loContainer.CollistionExit ();
				}
				loContainer = interactObject;
			} else {
				// The same object is still hit: the existing children move to the new hit point
				// and the object re-aims them instead of rebuilding them.
				foreach (var item in childrenLightSources) {
					item.Position = hit.point;
				}
				interactObject.UpdateDirection (this, childrenLightSources, hit);
			}
			ray.SetEndPos (hit.point);

		} else {
			// On a miss, the line is drawn 1000 units, the same length as the raycast.
			foreach (var item in childrenLightSources) {
				GameObject.Destroy (item.gameObject);
			}
			childrenLightSources.Clear ();
			if (loContainer != null) {
				loContainer.CollistionExit ();
			}
			loContainer = null;
			ray.SetEndPos (Position + Direction * 1000f);
		}
	}

}
