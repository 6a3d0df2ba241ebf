/*
 * Flips the compass on a click and turns its arrow between standard, north and south. A click
 * starts Rotation unless it is already running, and if the arrow points north or south it is
 * reversed at once. Rotation toggles isDown when it ends.
 */
using UnityEngine;
using System.Collections;

public class OerstedMachine3Compass : MonoBehaviour {

    public Transform rotationPoint;

    public Transform arrow;

    private bool isAnimating = false;
    private bool isDown = true;
    /// <summary>
    /// -1 means standard (-90 degrees), 0 means north (0 degrees) and 1 means south (-180 degrees).
    /// </summary>
    private int arrowPos = -1;

    public bool IsDown
    {
        get
        {
            return isDown;
        }
    }

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseUp()
    {
        if (!isAnimating)
        {
            StartCoroutine("Rotation");
            if (arrowPos != -1)
            {
                ArrowRevers();
            }
        }
    }

    private IEnumerator Rotation()
    {
        isAnimating = true;
        // Eighteen steps of 10 degrees carry the compass half a turn around rotationPoint, while
        // its own orientation is reset to a fixed rotation at each step.
        for (int i = 0; i < 18; i++)
        {
            transform.RotateAround(rotationPoint.position, Vector3.left, -10f);
            transform.localRotation = Quaternion.Euler(270f,180f,0f);
            yield return new WaitForSeconds(0.01f);
        }
        isAnimating = false;
        isDown = !isDown;
    }

    public void ArrowToStandart() {
        Debug.Log("ArrowToStandart");
        StartCoroutine(this.RotateArrowTo(-90f));
        arrowPos = -1;
    }

    public void ArrowToNorth() {
        Debug.Log("ArrowToNorth");
        StartCoroutine(this.RotateArrowTo(0f));
        arrowPos = 0;
    }

    public void ArrowToSouth()
    {
        Debug.Log("ArrowToSouth");
        StartCoroutine(this.RotateArrowTo(-180f));
        arrowPos = 1;
    }

    public void ArrowRevers() {
        if (arrowPos != -1)
        {
            if (arrowPos == 0)
            {
                ArrowToSouth();
            }
            else if (arrowPos == 1)
            {
                ArrowToNorth();
            }
        }
    }

    private IEnumerator RotateArrowTo(float angle) {
        float current = arrow.transform.localRotation.eulerAngles.z;
        int count = 10;
        for (int i = 0; i < count; i++) {
            // LerpAngle takes the shorter way round, and the final line snaps to the target
            // because the loop stops at 90 percent; from 270 to 0 the steps run 270, 279 up to
            // 351, then 0.
            float result = Mathf.LerpAngle(current, angle, (float)i/(float)count);
            arrow.transform.localRotation = Quaternion.Euler(0f, 0f, result);
            Debug.Log(result);
            yield return new WaitForSeconds(0.01f);
        }
        arrow.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
    }
} 
