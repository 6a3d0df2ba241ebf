/*
 * Shows zoomed views for elements that carry a ZoomCamera, using at most two GUI zoom zones.
 * Adding such an element binds its camera to a free zone, anchoring the first zone top-right and
 * the second top-left; removing it hides the zone and frees it. A third camera gets no zone and is
 * not queued for later.
 */
using UnityEngine;
using System.Collections.Generic;
using IXDETO;

/// <summary>
/// Playground zoom zone manager.
/// </summary>
public class PlaygroundZoomZoneManager : MonoBehaviour {

	private Dictionary<ZoomCamera, ZoomZone> zoneDictionary = new Dictionary<ZoomCamera, ZoomZone>();

	private bool IsDictionaryFull {
		get {
			// Two entries fill both zones, as only two exist.
			return zoneDictionary.Count >= 2;
		}
	}

	public void OnElementRemoved(ElementBehaviour elementBehaviour) {
		ZoomCamera zoomCamera;
		bool haveZoomCamera = CheckIfElementHaveZoomCamera (elementBehaviour, out zoomCamera);
		if (haveZoomCamera) {
			TryCloseZoomCamera (zoomCamera);
		}
	}
	
	public void OnElementAdd(ElementBehaviour elementBehaviour) {
		ZoomCamera zoomCamera;
		bool haveZoomCamera = CheckIfElementHaveZoomCamera (elementBehaviour, out zoomCamera);
		if (haveZoomCamera) {
			TryOpenZoomCamera (zoomCamera);
		}
	}

	private bool CheckIfElementHaveZoomCamera(ElementBehaviour behaviour, out ZoomCamera zoomCamera) {
		zoomCamera = behaviour.GetComponentInChildren<ZoomCamera> ();
		// Unity's object-to-bool conversion is false when no ZoomCamera is found.
		return (bool)zoomCamera;
	}

	private void TryCloseZoomCamera(ZoomCamera zoomCamera) {
		if (zoneDictionary.ContainsKey (zoomCamera)) {
			zoneDictionary [zoomCamera].Visible = false;
			zoneDictionary.Remove (zoomCamera);
		}
	}

	private void TryOpenZoomCamera(ZoomCamera zoomCamera) {

		ZoomZone zoomZone;
		if (GetFreeZoomZone (out zoomZone)) {
			// The same camera must not be opened twice without a close in between, since
			// Dictionary.Add rejects a duplicate key.
			zoneDictionary.Add (zoomCamera, zoomZone);

			zoomZone.Visible = true;
			if (IsFirstZoomZone (zoomZone)) {
				// The first zone sits 200 units in from the top-right corner, the second 200 in
				// from the top-left.
				zoomZone.SetAnchor (UIAnchor.Side.TopRight, new Vector2 (-200, -200));
			} else {
				zoomZone.SetAnchor (UIAnchor.Side.TopLeft, new Vector2 (200, -200));
			}

			zoomZone.ZoomCamera = zoomCamera;
		}
	}

	private bool GetFreeZoomZone(out  ZoomZone zoomZone) {

		if (IsDictionaryFull) {
			zoomZone = null;
			return false;
		}

		// The first zone is offered before the second, so it is reused once freed.
		ZoomZone zoomZone1 = GUIManager.Instance.ZoomZone;
		if (!zoneDictionary.ContainsValue(zoomZone1)) {
			zoomZone = zoomZone1;
			return true;
		}

		ZoomZone zoomZone2 = GUIManager.Instance.ZoomZone2;
		if (!zoneDictionary.ContainsValue(zoomZone2)) {
			zoomZone = zoomZone2;
			return true;
		}

		zoomZone = null;
		return false;
	}

	private bool IsFirstZoomZone(ZoomZone zone) {
		return GUIManager.Instance.ZoomZone == zone;
	}

}
