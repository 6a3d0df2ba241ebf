/*
 * After TimeToSet seconds of scaled game time, sets the attached Rigidbody's isKinematic to
 * Kinematic, then removes only this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class SetKinematicAfterTime : MonoBehaviour {

    public float TimeToSet;
    float startTime;
    public bool Kinematic = true;

    // Use this for initialization
    IEnumerator  Start () {

        yield return new WaitForSeconds(TimeToSet);
        
        GetComponent<Rigidbody>().isKinematic = Kinematic;
        Destroy(this);
        yield return null;
    }
}
