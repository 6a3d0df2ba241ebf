/*
 * While hovered, swings the object back and forth 50 degrees about its local up axis, restoring
 * the rotation saved in Start on press, on release, or on exit without a drag. The static inMove
 * flag is shared by every instance and blocks hover effects everywhere during a drag.
 */
using UnityEngine;
using DG.Tweening;

public class RotationVisualisation : MonoBehaviour {

	Tweener tweener;

	Quaternion localRotation;

	void Start () {
		localRotation = transform.localRotation;
	}

	void OnMouseEnter () {
		if (!inMove) {
			transform.localRotation = localRotation;
			tweener = transform.DOLocalRotate (Vector3.up * 50, 0.3f, RotateMode.LocalAxisAdd).SetLoops (-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
		}
	}

	void OnMouseExit () {
		if (!inMove) {
			transform.DOKill (false);
			transform.localRotation = localRotation;
		}
	}
	static bool inMove = false;
	void OnMouseDown () {
		transform.DOKill (false);
		inMove = true;
		transform.localRotation = localRotation;
	}

	void OnMouseDrag () { }

	void OnMouseUp () {
		inMove = false;
		transform.localRotation = localRotation;
	}
}
