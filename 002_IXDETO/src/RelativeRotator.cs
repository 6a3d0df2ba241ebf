/*
 * Spins the object by degreeAtTime each physics step around axis a, locally or in world space.
 * After one computed full turn it calls OnEndTurn and, with StopAfterCircle, stops.
 */
using UnityEngine;
using System;

public class RelativeRotator : MonoBehaviour {
    public Vector3 a;
    public float degreeAtTime;

    public bool local;
    private float timeToOneTurn;
    public bool StopAfterCircle;


    public delegate void Action();
    Action CurrentAction;

    public Action OnEndTurn;

    void Start()
    {
        // One turn takes 360/degreeAtTime steps; at 2 degrees per step and 0.02 s per step that is
        // 180 steps, or 3.6 s.
        timeToOneTurn = (360 / degreeAtTime) * Time.fixedDeltaTime;
        CurrentAction += () => { RotateAround(a); };
        if(StopAfterCircle){ Invoke("StopRotate",timeToOneTurn);}
        Invoke("EndTurn", timeToOneTurn);
		
    }
    void StopRotate()
    {
        CurrentAction = null;
    }
    void EndTurn()
    {
        if (OnEndTurn != null)
        { OnEndTurn(); }
    }
    void RotateAround(Vector3 ax)
    {
        transform.Rotate(ax, degreeAtTime, local ? Space.Self : Space.World);
    }

    void FixedUpdate()
    {
        if (CurrentAction == null)
            return;
        CurrentAction();
    }
}
