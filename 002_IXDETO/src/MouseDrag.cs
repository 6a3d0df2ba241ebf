using UnityEngine;

/// <summary>
/// Moves this object along its local x to the point under the mouse while the left button is held.
/// </summary>
public class MouseDrag : MonoBehaviour {

	Vector3 tmp;

	void Start()
	{

	}

	void Update()
	{
		if (Input.GetMouseButton(0))
		{
			RaycastHit hit;
			hit = new RaycastHit();
			Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(mouseRay, out hit))
			{
				// The hit is changed into this object's parent space, the space its local position
				// is measured in.
				Vector3 local = transform.parent != null ? transform.parent.InverseTransformPoint(hit.point) : hit.point;
				tmp = new Vector3(local.x, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = tmp;
				Debug.Log (hit.collider.name);

			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawLine (transform.position, tmp);
	}
}
