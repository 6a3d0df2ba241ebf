/*
 * Each call turns this object half a turn about its local up axis.
 */
using UnityEngine;

public class UIScript_L0825 : MonoBehaviour
{
	public void RotateMagnet()
	{
		gameObject.transform.Rotate(Vector3.up, 180);
	}
}
