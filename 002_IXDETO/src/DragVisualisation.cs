/*
 * Hovering makes the object pulse between scale 1 and 1.3 in endless yoyo loops. Pressing stops
 * the tween and resets the scale. The static inMove flag is shared by every instance, so while any
 * drag is active, hover effects are blocked everywhere.
 */
using UnityEngine;
using DG.Tweening;

public class DragVisualisation : MonoBehaviour {

	Tweener tweener;

	void OnMouseEnter () {
		if (!inMove) {
			transform.localScale = Vector3.one;
			tweener = transform.DOScale (1.3f, 0.3f).SetLoops (-1, LoopType.Yoyo);
		}
	}

	void OnMouseExit () {
		if (!inMove) {
			transform.DOKill (false);
			transform.localScale = Vector3.one;
		}
	}
	static bool inMove = false;
	void OnMouseDown () {
		transform.DOKill (false);
		inMove = true;
		transform.localScale = Vector3.one;
	}

	void OnMouseDrag () { }

	void OnMouseUp () {
		inMove = false;
		transform.localScale = Vector3.one;
	}
}
