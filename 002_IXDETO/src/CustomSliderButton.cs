/*
 * Drives a draggable knob across the width of parentWidget and reports its place as a fraction,
 * from 0 at the left end to 1 at the right. The track ends are known only after the first Update
 * runs Init, which re-applies any fraction set earlier through Position. While a drag is active,
 * each frame moves the knob under the mouse, clamps it to the track, resizes fillLine to match and
 * raises changeValue. Setting Position does the same clamping and raising.
 */
using UnityEngine;

public class CustomSliderButton : MonoBehaviour
{
    private bool needInit = true;
	public CustomSlider slider;
	public UIWidget parentWidget;
	public UIWidget fillLine;
	private bool isActive=false;
	private bool onPress=false;
	private Camera GUICam;
	private float minPos;
	private float maxPos;
	/// <summary>
	/// Last fraction passed to Position, kept unclamped so Init can place the knob once the track
	/// width is known.
	/// </summary>
	private float setPositionStorageValue;

    public float MinPos
    {
        get
        {
            return minPos;
        }
    }

    public float MaxPos
    {
        get
        {
            return maxPos;
        }
    }

    public System.Action changeValue = () => { };
	void Start ()
	{
		GUICam = NGUITools.FindCameraForLayer (gameObject.layer);
	}

	void Update ()
	{
        if (needInit)
            this.Init();
		HandleMouseEvents ();
		if (isActive) {//Если состояние в перетаскивании кнопки активно 
			RecalculatePosition ();
			this.CheckPositions ();
			this.PositionChangeHandle ();
		}
	}

    private void Init()
    {
        float width = parentWidget.width;
        this.minPos = -width / 2;
        this.maxPos = 0 + width / 2;
        var interval = maxPos - minPos;
        var currentPos = minPos + interval * this.setPositionStorageValue;
        var pos = new Vector3(currentPos, 0, 0);
        transform.localPosition = pos;
        this.CheckPositions();
        needInit = false;
    }

	void OnPress (bool isDown)
	{
		this.onPress = true;
	}

	private void HandleMouseEvents ()
	{
		// A drag starts only after OnPress has flagged this button and the left button goes down;
		// releasing the button clears both flags.
		if (Input.GetMouseButtonDown (0)&& onPress)
			this.isActive = true;
		if (Input.GetMouseButtonUp (0)&& onPress) {
			this.isActive = false;
			this.onPress = false;
		}
	}

	private void RecalculatePosition ()
	{
		Vector3 mousePos = Input.mousePosition;
		Vector3 point = GUICam.ScreenToWorldPoint (mousePos);

		var a=(parentWidget as Component).transform.worldToLocalMatrix.MultiplyPoint3x4 (point);

		var b = new Vector3 (a.x, 0, 0);
		transform.localPosition = b;

	}

	private void CheckPositions ()
	{
		Vector3 currentPos = transform.localPosition;
		Vector3 needPos;
		// Clamps x into minPos..maxPos. A value equal to either end falls to the else branch and
		// is set to that end.
		if (currentPos.x > minPos && currentPos.x < maxPos)
			needPos = new Vector3 ( currentPos.x, 0, 0);
		else
			needPos = new Vector3 ( currentPos.x > minPos ? maxPos : minPos, 0, 0);

		transform.localPosition = needPos;
		// For example, a width of 200 and an x of 50 give a fraction of 0.75 and a fill width of
		// 150, truncated to int.
		fillLine.width = (int)(parentWidget.width * CalculatePosition());
	}

	public float Position {
		get {
			return CalculatePosition ();
		}
		set {
			SetPosition (value);
		}
	}

	private float CalculatePosition ()
	{
		var localSum = maxPos - minPos;
		// Relies on the track being centred on 0, as Init sets it, so x at minPos gives 0 and x at
		// maxPos gives 1.
		var currentOffset = transform.localPosition.x / localSum;
		return currentOffset + 0.5f;
	}

	private void SetPosition (float pos)
	{

        this.setPositionStorageValue = pos;
		var localSum = maxPos - minPos;
		// For example, a width of 200 and pos 0.25 give -100 + 50 = -50. Values outside 0..1 are
		// clamped by CheckPositions.
		var currentPos = minPos + localSum * pos;
		var needPos = new Vector3 ( currentPos, 0, 0);

		transform.localPosition = needPos;
		this.CheckPositions ();
		this.PositionChangeHandle ();
	}

	private void PositionChangeHandle ()
	{
		changeValue ();
	}
}
