/*
 * Measures how the magnet moves relative to a reference point. Each frame it compares the
 * CENTER–ORIENTEER distance with the previous one and raises one event when the motion turns
 * outward, inward or still. It keeps Speed as the mean of the last averageLevel per-frame distance
 * changes, and Stop or the pause key freezes the measurement. It also switches between one and two
 * magnet models and restarts the stage animation clips.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InductionDeviceMagnet : MonoBehaviour {

    public const float MAX_SPEED = .5f;

    public Transform CENTER;
    public Transform ORIENTEER;
    public GameObject magnetOne;
    public GameObject magnetTwo;

    private float distance= 0;
    private Move currentMove;
    private float speed = 0;
    /// <summary>
    /// A sliding window of per-frame distance changes; it is cleared on each direction change, so
    /// Speed reflects only the current motion.
    /// </summary>
    private List<float> deltaStorage;
    private bool onPause;
    private bool stop;

    public Move CurrentMove { get { return currentMove; } }
    public float Speed { get { return speed; } }

    /// <summary>
    /// Starting with empty delegates lets the events be invoked without a null check.
    /// </summary>
    public System.Action onStartMoveOut = delegate {};
    public System.Action onStartMoveIn = delegate {};
    public System.Action onStartStanding = delegate { };

    public int averageLevel = 4;

	// Use this for initialization
	void Start () {
        distance = Vector3.Distance(CENTER.position, ORIENTEER.position);
        deltaStorage = new List<float>();
        // GUIManager.Instance must exist when Start runs; the pause key sets onPause, which skips
        // measurement.
        KeyHandler keyHander = GUIManager.Instance.KeyHandler;
        keyHander.PauseKeyUp += delegate(bool obj) { onPause = obj; };
	}
	
	// Update is called once per frame
	void Update () {
        CheckMove();
	}

    public bool Stop {
        get { return stop; }
        set {

            stop = value;
            if (stop)
            {
                // While stopped, CheckMove leaves distance alone, so on release movement is
                // counted from where the magnet was when Stop was set.
                distance = Vector3.Distance(CENTER.position, ORIENTEER.position);
                deltaStorage.Clear();
                speed = 0;
            }
        }
    }

    private void CheckMove() {
        if (onPause || Stop) return;
        float _d = Vector3.Distance(CENTER.position, ORIENTEER.position);

        // Changes under 0.005 snap to the previous distance, so jitter counts as standing and adds
        // zero to the average.
        if (Math.Abs(_d - distance) < .005f)
            _d = distance;

        // currentMove starts as STANDING, so no standing event fires until the magnet has moved.
        if (_d > distance && currentMove != Move.MOVE_OUT)
        {
            currentMove = Move.MOVE_OUT;
            deltaStorage.Clear();
            onStartMoveOut();
        }
        else if (_d < distance && currentMove != Move.MOVE_IN)
        {
            currentMove = Move.MOVE_IN;
            deltaStorage.Clear();
            onStartMoveIn();
        }
        else if (_d == distance && currentMove != Move.STANDING)
        {
            currentMove = Move.STANDING;
            deltaStorage.Clear();
            onStartStanding();
        }
        
        
        
        
        // This is a per-frame change, not a per-second one, so Speed depends on the frame rate.
        float delta = Mathf.Abs(_d - distance);
        CalculateAverageSpeed(delta);
        distance = _d;
    }

    private void CalculateAverageSpeed(float tempSpeed) {
        // Example with averageLevel 4: samples 0.01, 0.02, 0.03 and 0.02 give a speed of 0.02; a
        // fifth sample drops the oldest.
        if (deltaStorage.Count >= averageLevel)
            deltaStorage.RemoveAt(0);
        deltaStorage.Add(tempSpeed);
        float temp = 0;
        foreach (float i in deltaStorage)
            temp += i;
        speed = temp / deltaStorage.Count;
    }

    public void SetOneMagnet() {
        magnetOne.SetActive(true);
        magnetTwo.SetActive(false);
        magnetOne.transform.localPosition = Vector3.zero;
    }

    public void SetTwoMagnet()
    {
        magnetOne.SetActive(true);
        magnetTwo.SetActive(true);
        magnetOne.transform.localPosition = new Vector3(0, 0, .008f);
        magnetTwo.transform.localPosition = new Vector3(0, 0, -.008f);
    }

    public void SetBaseAnimation()
    {
        if (!GetComponent<Animation>().IsPlaying("base_stage"))
            GetComponent<Animation>().Stop("base_stage");
        GetComponent<Animation>()["base_stage"].time = 0;
        GetComponent<Animation>().Play("base_stage");
        GetComponent<Animation>().playAutomatically = true;
    }

    public void SetRotateAnimation() {
        GetComponent<Animation>()["rotate_stage"].time = 0;
        GetComponent<Animation>().Play("rotate_stage");
        GetComponent<Animation>().playAutomatically = true;
    }

    public void SetChangingSpeedAnimation() {
        GetComponent<Animation>()["changing_speed_stage"].time = 0;
        GetComponent<Animation>().Play("changing_speed_stage");
        GetComponent<Animation>().playAutomatically = true;
    }

    public enum Move {
        STANDING = 0,
        MOVE_IN = 1,
        MOVE_OUT = 2
    }
}
