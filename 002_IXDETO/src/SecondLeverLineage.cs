/*
 * Keeps a draggable handle between 0 and 2.5 on its parent's x axis and reports its position to
 * the lever while dragging. A separate arrow follows the lever's chain on each onChainMoved
 * callback and again when the mouse is released.
 */
using UnityEngine;

public class SecondLeverLineage : MonoBehaviour {

	public SecondClassLever lever;
	public GameObject arrow;//вынести стрелку

	private Vector3 currentChainPosition;

	void Start () {
		currentChainPosition = arrow.transform.localPosition;
		lever.onChainMoved += (Vector3 obj) => ChainMoved(obj);
	}

	void Update () {
		Vector3 point = transform.localPosition;
		point.x = Mathf.Clamp(point.x, 0f, 2.5f);
		transform.localPosition = point;
	}

	private void ChainMoved(Vector3 globalPos)
	{
		// Converts the world point into the parent's local space and adds a fixed offset before
		// placing the arrow.
		currentChainPosition = transform.parent.InverseTransformPoint(globalPos) + new Vector3(-0.033f, 0.25f, 0f);
		arrow.transform.localPosition = currentChainPosition;
	}

	void OnMouseDrag()
	{
		if (lever.IsEnable == false)
			return;

		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Only the hit point's x is taken. The lever is told the position even when the ray hits
		// nothing.
		if (Physics.Raycast(ray, out hit))
		{
			transform.localPosition = new Vector3(transform.parent.InverseTransformPoint(hit.point).x, transform.localPosition.y, transform.localPosition.z);
		}
		lever.ArrowMove(transform.position);
	}

	private void OnMouseUp()
	{
		currentChainPosition = transform.parent.InverseTransformPoint(lever.ChainPosition().position)+new Vector3(-0.033f,0.25f,0f);
		arrow.transform.localPosition = currentChainPosition;
	}
}
