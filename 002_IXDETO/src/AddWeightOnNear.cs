/*
 * Feeds the Target scalepan a copy of the switched-in object's Rigidbody whenever this object is
 * closer than Distance and TimeInterval has passed since the last add.
 */
using UnityEngine;

[RequireComponent(typeof(ObjectSwitcher))]
public class AddWeightOnNear : MonoBehaviour
{
	public Scalepan Target;
	public float Distance;
	public float TimeInterval;

	private ObjectSwitcher objSwitcher;

	public bool IsWeights = true;
	private float lastExecTime;

	void Start () {
		objSwitcher = gameObject.GetComponent<ObjectSwitcher>();
		lastExecTime = 0;
	}

	void Update () {
		if (!Target.gameObject.activeInHierarchy)
			return;
		if(Vector3.Distance(transform.position, Target.transform.position) < Distance && lastExecTime + TimeInterval < Time.time) {
			Target.AddWeight(objSwitcher.GetActiveGameObject().GetComponent<Rigidbody>());
			// Non-weights disable the component instead of timestamping, so no further copies are
			// added unless it is re-enabled.
			if(IsWeights)
				lastExecTime = Time.time;
			else
				this.enabled = false;
		}
	}
}
