/*
 * A trigger volume that records a moving particle's path through it. On entry it stores the
 * particle's position and turns on its trail. On exit it stores the exit position and spawns a
 * SparkLineRenderer copy drawn from entry point to exit point. That copy lasts 0.2 s, and the
 * trail is collapsed.
 */
using UnityEngine;
public class ParticleForGC : MonoBehaviour
{
    public Transform reparentTo;
    public GameObject SparkLineRenderer;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTriggerEnter(Collider other)
    {
        // Every object entering must carry TranslateToDirection, since the result of GetComponent
        // is used directly.
        other.GetComponent<TranslateToDirection>().StartVector3 = other.transform.position;//запоминаем начало вектора перемещения
        TrailRenderer trail = other.gameObject.GetComponent<TrailRenderer>();
        if (trail)
        {
            trail.time = 5f;//включаем все след
            trail.enabled = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        TranslateToDirection tr = other.GetComponent<TranslateToDirection>();
        tr.EndVector3 = other.transform.position;//запоминаем конец вектора перемещения
        // A fresh line is spawned on each exit, so several crossings give several short-lived
        // segments.
        LineRenderer line= Instantiate(SparkLineRenderer).GetComponent<LineRenderer>();
        if (reparentTo != null)
        {
            line.gameObject.transform.parent = reparentTo;
        }
        line.transform.localPosition = Vector3.zero;
        line.SetPosition(0,tr.StartVector3);
        line.SetPosition(1,tr.EndVector3);
        // The 0.2 s lifetime makes the segment a brief flash.
        Destroy(line.gameObject, 0.2f);
        TrailRenderer trail = other.gameObject.GetComponent<TrailRenderer>();
        if (trail)
        {
            trail.time = 0f;//выключаем хвост
        }

    }
   


}
