/*
 * A weight the user clicks to fly onto the lever and clicks again to release. Clicking a free
 * weight starts MoveToOrienteer, which waits while another weight is flying, eases toward the
 * lever's nearest orienteer and hands the weight to lever.AddWeight. ReleaseFromChain reparents
 * the weight under the lever's dumbbels object and eases it back to the local position recorded in
 * Start.
 */
using UnityEngine;
using System.Collections;


public class LeverWeight : MonoBehaviour
{
	public Lever lever;

	private LeverChain chain;
	private bool isChained;
	private bool isFlying;
	private Vector3 startPosition;

	public Transform linkagePoint;

	void Start()
	{
		startPosition = transform.localPosition;
	}

	void Update()
	{
	}

	/// <summary>
	/// This is static, so it is shared by every weight: only one flight runs at a time, and the
	/// others poll every 0.01 s until it ends.
	/// </summary>
	static bool isOnMoving = false;

	public void SetChain(LeverChain _chain)
	{
		chain = _chain;
		transform.parent = chain.transform;
		isChained = true;
	}

	public void ReleaseFromChain()
	{
		transform.parent = lever.dumbbels.transform;
		StartCoroutine (MoveToStartPosition ());
		chain = null;
		isChained = false;
	}

	void OnMouseUp()
	{
		// A click on a chained or flying weight goes to its chain instead. A flying weight has no
		// chain yet, so clicking it does nothing.
		if (!isChained && !isFlying) {
			if (lever.CurrentArmExist ()) {
				isFlying = true;
				StartCoroutine (MoveToOrienteer ());
			} else {
				Debug.Log ("Current Arm not Exist");
			}
		} else {
			if (chain != null) {
				chain.ReleaseStartWith (this);
			}
		}
	}

	private IEnumerator MoveToOrienteer()
	{
		while (isOnMoving) {
			yield return new WaitForSeconds (0.01f);
		}
		isOnMoving = true;
		Transform destTrans = lever.NearestOrienteer ();
		Vector3 destination = destTrans.position;

		transform.LookAt (lever.NearestOrienteer ());

		// Each step covers half the remaining distance, and the target is reread every time so a
		// moving orienteer is followed. Within 0.01 units, the loop ends and the weight snaps to
		// the target.
		while (Vector3.Distance (transform.position, destination) > 0.01) {
			destination = destTrans.position;
			transform.position = Vector3.Lerp (transform.position, destination, 0.5f);
			yield return new WaitForSeconds (0.01f);
		}

		destination = destTrans.position;
		transform.position = destination;
		transform.localRotation = Quaternion.Euler (270f, 90f, 0f);
		// isFlying and isOnMoving are cleared only after the lever has taken the weight.
		lever.AddWeight (this);
		isFlying = false;
		isOnMoving = false;
		yield return new WaitForSeconds (0.01f);
	}

	private IEnumerator MoveToStartPosition()
	{
		Vector3 destination = startPosition;
		// This lerps in local space because ReleaseFromChain reparents the weight before starting
		// it.
		while (Vector3.Distance (transform.localPosition, destination) > 0.01) {
			transform.localPosition = Vector3.Lerp(transform.localPosition, destination, 0.5f);
			yield return new WaitForSeconds (0.01f);
		}
		transform.localPosition = destination;
		transform.localRotation = Quaternion.Euler (0f, 90f, 90f);
		yield return new WaitForSeconds (0.01f);
	}

}
