/*
 * Base for objects that a LightSource ray can hit. The source calls GetRays on the first hit to
 * get child sources, UpdateDirection on later frames while the same object stays hit, and
 * CollistionExit when the ray leaves. Subclasses override getRays and updateDirection, and the
 * events let others react.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightInteractObject : MonoBehaviour {
	public event System.Action OnCollisionEnter = () => { };
	public event System.Action<RaycastHit> OnUpdateCollision = (hit) => { };
	public event System.Action OnCollisionExit = () => { };
	protected List<LightSource> insideLightObject = new List<LightSource> ();

	public List<LightSource> GetRays (LightSource lightSource, RaycastHit hit) {
		OnCollisionEnter ();
		return getRays (lightSource, hit);
	}

	protected virtual List<LightSource> getRays (LightSource lightSource, RaycastHit hit) {
		// The base version makes no child rays, so the beam stops here.
		return new List<LightSource> ();
	}

	protected virtual void updateDirection (
		LightSource lightSource,
		List<LightSource> list,
		RaycastHit hit) {
	}

	public void UpdateDirection (LightSource lightSource, List<LightSource> list, RaycastHit hit) {
		// A depth of zero or less skips both the event and the redirection.
		if (lightSource.RecursionDepth > 0) {
			OnUpdateCollision (hit);
			updateDirection (lightSource, list, hit);
		}
	}

	public void CollistionExit () {
		OnCollisionExit ();
	}
}
