/*
 * Drives the speed-zero 'Take 001' clip as a volume reading while an object is lowered past
 * markers. CreateMeasure poses the clip at StartVolume, reparents the object and sets its Down
 * marker on the Up marker; after a 0.5 s tween ImmersionInWater sinks it to Down over 10 s while
 * UpdateWaterLevel maps the submerged fraction onto clip time. Full submersion shows StartVolume
 * plus the object's Volume and fires CallbackOnFinish; ReturnObjectOnOldPos undoes everything.
 */
using System;
using UnityEngine;

public class MeasurementVolume : MonoBehaviour
{
	public delegate void VoidFunc();
	const float MaxAnimTime = 3.35f;
	const float MaxVolume = 98.5f;

	public ObjectOfVolumeMeasurement ObjectOfMeasure;
	public Transform WaterLevel;
	public Transform Up;
	public Transform Down;
	public float SleepTime;

	public float distance = 1.0f;
	public float StartVolume = 50.0f;

	 Vector3 startPosition;
	 Quaternion startRotation;
	 Transform startParent;

	public VoidFunc CallbackOnFinish;

	float VolumeToAnimTime(float volume)
	{
		// Linear: MaxVolume 98.5 maps to 3.35 s, so StartVolume 50 poses the clip at about 1.70 s.
		return volume / MaxVolume * MaxAnimTime;
	}

	public void CreateMeasure()
	{
		GetComponent<Animation>() ["Take 001"].speed = 0;
		GetComponent<Animation>() ["Take 001"].time = VolumeToAnimTime(0);
		GetComponent<Animation>().Play("Take 001");
		GetComponent<Animation>() ["Take 001"].time = VolumeToAnimTime(StartVolume);
		GetComponent<Animation>().Play("Take 001");

		// Captured before reparenting so ReturnObjectOnOldPos can restore them; a second
		// CreateMeasure before that would overwrite them.
		startPosition = ObjectOfMeasure.transform.localPosition;
		startRotation = ObjectOfMeasure.transform.localRotation;
		startParent = ObjectOfMeasure.transform.parent;

		ObjectOfMeasure.transform.parent = transform.parent;
		LocateUnder();
	}

	void LocateUnder()
	{
		ObjectOfMeasure.transform.localRotation = startRotation;
		var delta = Up.position - ObjectOfMeasure.Down.position;
		ObjectOfMeasure.transform.position += delta;
		iTween.MoveFrom(ObjectOfMeasure.gameObject, iTween.Hash("position", startPosition, "islocal", true, "time", 0.5f, "oncomplete", "ImmersionInWater", "oncompletetarget", gameObject ));
	}

	void ImmersionInWater()
	{
		var startPos = ObjectOfMeasure.transform.localPosition;
		var delta = Down.position - ObjectOfMeasure.Down.position;
		ObjectOfMeasure.transform.position += delta;
		// Named so ReturnObjectOnOldPos can stop it mid-descent.
		iTween.MoveFrom(ObjectOfMeasure.gameObject, iTween.Hash("name","ImmersionInWater","position", startPos, "islocal", true, "time", 10.0f));
		StartCoroutine(UpdateWaterLevel());
	}

	System.Collections.IEnumerator UpdateWaterLevel()
	{
		while(true) {
			var normal = (Up.position - Down.position).normalized;
			var ObjectSize = Vector3.Dot(ObjectOfMeasure.Up.position - ObjectOfMeasure.Down.position, normal);
			// Fraction of the object's height along Up−Down that lies below WaterLevel: height 2
			// with water 0.5 above its Down gives 0.25, posing StartVolume + 0.25·Volume.
			var ratio = Vector3.Dot(WaterLevel.position - ObjectOfMeasure.Down.position, normal) / ObjectSize;
			if (ratio < 0)
				ratio = 0;
			if (ratio > 1) {
				ratio = 1;
				GetComponent<Animation>() ["Take 001"].time = VolumeToAnimTime(StartVolume + ObjectOfMeasure.Volume);
				GetComponent<Animation>().Play ("Take 001");
				if (CallbackOnFinish != null)
					CallbackOnFinish();
				yield break;
			}
			GetComponent<Animation>() ["Take 001"].time = VolumeToAnimTime(StartVolume + ratio * ObjectOfMeasure.Volume);
			GetComponent<Animation>().Play ("Take 001");
			yield return null;
		}
	}

	public void ReturnObjectOnOldPos()
	{
        try
        {
            iTween.StopByName("ImmersionInWater");
        }
        catch (Exception) {}
		// Ends UpdateWaterLevel so it cannot overwrite the reset reading or fire the callback
		// afterwards.
		StopAllCoroutines();
		ObjectOfMeasure.transform.parent = startParent;
		ObjectOfMeasure.transform.localRotation = startRotation;
		ObjectOfMeasure.transform.localPosition = startPosition;
        GetComponent<Animation>() ["Take 001"].time = VolumeToAnimTime(StartVolume);
		GetComponent<Animation>().Play("Take 001");
	}
}
