/*
 * Maps the fraction reported by a CustomSliderButton onto the range min..max and keeps the result
 * in currentValue, raising changeEvent each time it is recomputed. The button's changeValue,
 * hooked up in Start, triggers a recalculation whenever the knob moves. Update also recalculates
 * when the public min or max fields are edited directly. SetValue works the other way, turning a
 * value into a knob fraction.
 */
using UnityEngine;

public class CustomSlider : MonoBehaviour
{
	public float min=0;
	public float max=1;

	private float oldMin=0;
	private float oldMax=1;

    public float Min
    {
        get
        {
            return min;
        }
        set
        {
            // Setting oldMin here stops CheckInterval from running a second recalculation for a
            // change made through this property; only direct edits of the min field are picked up
            // there.
            min = value;
            oldMin = value;
        }
    }

    public float Max
    {
        get
        {
            return max;
        }
        set
        {
            max = value;
            oldMax = value;
        }
    }

    public float currentValue=0;
	public CustomSliderButton sliderButton;
	public System.Action changeEvent=()=>{};
	void Start ()
	{
		sliderButton.changeValue+=()=>{	ChangeButtonPosition();};
	}
	
	void Update ()
	{
		this.CheckInterval ();
	}

	private void CheckInterval()
	{
		if (oldMin != min) {
			this.oldMin=min;
			this.RecalculateValue ();
		}
		if (oldMax != max) {
			this.oldMax=max;
			this.RecalculateValue ();
		}

	}
	private void ChangeButtonPosition()
	{
		this.RecalculateValue ();
	}

	private void RecalculateValue()
	{
		float interval = max - min;
		// For example, min 0, max 100 and a knob at 0.25 give 25.
		this.currentValue=((interval)*sliderButton.Position )+min;

		changeEvent ();
	}

	public void SetValue(float mValue)
	{
		if (mValue<min)
			return;
		if (mValue>max)
			return;
		// Out-of-range values have already been ignored above. For example, min 10, max 20 and
		// value 15 give 0.5.
		float sliderPos=(mValue-min)/(max-min);

		// Setting Position also raises the button's changeValue. Once Start has subscribed, that
		// reruns RecalculateValue and changeEvent before the lines below.
		this.sliderButton.Position = sliderPos;
		this.currentValue=mValue;
		changeEvent ();
	}

	void OnClick ()
	{
		Vector3 mousePos = Input.mousePosition;
		Camera guiCam=GameObject.Find ("GUI").GetComponentInChildren<Camera> ();
		Vector3 point=guiCam.ScreenToWorldPoint (mousePos);
		Vector3 relativePosition= this.transform.worldToLocalMatrix.MultiplyPoint3x4 (point);
		// Treats local x of 0 as the middle of the track, so a click at the centre maps to 0.5.
		float localSum = sliderButton.MaxPos - sliderButton.MinPos;
		float currentOffset = relativePosition.x / localSum;
		sliderButton.Position = currentOffset+0.5f;
	}
}
