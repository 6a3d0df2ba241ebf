/*
 * Holds a measured object's Up and Down markers and the Volume that MeasurementVolume adds when it
 * is submerged.
 */
using UnityEngine;

public class ObjectOfVolumeMeasurement : MonoBehaviour
{
	public Transform Up;
	public Transform Down;
	public float Volume;
}
