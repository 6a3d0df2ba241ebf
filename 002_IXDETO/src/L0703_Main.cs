/*
 * Keeps up to three timing results for each object in an ObjectSwitcher list, indexed by the
 * switcher's CurrentActive. Init builds one controller and one result list per switched object in
 * the same order, so all lookups share that index. StartMeasure clears the list and starts timing,
 * CreateMeasure records elapsed times until three exist, and TimeIsUp fills any missing results.
 * queueToTable holds each index that has produced results, once each.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(ObjectSwitcher))]
public class L0703_Main : MonoSingleton<L0703_Main> {

	private readonly List<L0703_ObjController> objectsOfMeasure = new List<L0703_ObjController> ();
	private readonly List<List<Measure>> measurements = new List<List<Measure>>();
	
	private ObjectSwitcher swtchr;
	private float time, startTime;
	public GameObject ApplyMarker;

    private List<int> queueToTable = new List<int>();
	
	/// <summary>
	/// Every switched object needs an L0703_ObjController, and ListOfGameObjects must already be
	/// filled when Init runs.
	/// </summary>
	protected override void Init () {
		swtchr = gameObject.GetComponent<ObjectSwitcher>();
		
		foreach (GameObject o in swtchr.ListOfGameObjects)
		{
			objectsOfMeasure.Add(o.GetComponent<L0703_ObjController>());
			measurements.Add(new List<Measure>());
		}
	}
	
	public void StartMeasure () {		
		objectsOfMeasure[swtchr.CurrentActive].Activate(true);
		measurements[swtchr.CurrentActive].Clear();
		startTime = Time.time;
		
		UpdateTable();
	}
	
	public void StopMeasure(){
		objectsOfMeasure[swtchr.CurrentActive].Activate(false);
	}
	
	public void ClearCurrentMeasure(){
		objectsOfMeasure[swtchr.CurrentActive].Completed = false;
		measurements[swtchr.CurrentActive].Clear();
		UpdateTable();
	}
	
	public void CreateMeasure(){
        if (!queueToTable.Contains(swtchr.CurrentActive))
            queueToTable.Add(swtchr.CurrentActive);
		// The third result also deactivates the object and marks it Completed, so a count of 2
		// becomes 3 and ends the run. Later calls add nothing.
		if(measurements[swtchr.CurrentActive].Count <3){
			AddResults(Time.time - startTime);	
		}
		if(measurements[swtchr.CurrentActive].Count ==3){
			objectsOfMeasure[swtchr.CurrentActive].Activate(false);
			objectsOfMeasure[swtchr.CurrentActive].Completed = true;
		}
	}	
	
	private void UpdateTable(){
		Debug.Log("updateTable");
	}

    public void TimeIsUp()
    {
		StopMeasure();
        if (!queueToTable.Contains(swtchr.CurrentActive))
            queueToTable.Add(swtchr.CurrentActive);
        // No results gives the fixed times 10, 20 and 50. One or two results are topped up to
        // three with random times from 5 to 50.
        if (measurements[swtchr.CurrentActive].Count == 0)
        {
            AddResults(10);
            AddResults(20);
            AddResults(50);
        }
        if (measurements[swtchr.CurrentActive].Count == 1)
        {
            AddResults(Random.Range(5f, 50f));
            AddResults(Random.Range(5f, 50f));
        }
        if (measurements[swtchr.CurrentActive].Count == 2)
            AddResults(Random.Range(5f, 50f));
        objectsOfMeasure[swtchr.CurrentActive].Completed = true;
        Debug.Log("TimeIsUp");
        UpdateTable();
    }

	
	public class Measure{
		public string Name;
		public float Time, Speed;
	}
	
	/// <summary>
	/// Speed is copied from the controller's speed field at the moment the result is recorded.
	/// </summary>
	public void AddResults(float resultTime){
		
		Measure m=new Measure();
		m.Name = objectsOfMeasure[swtchr.CurrentActive].gameObject.name;
		m.Time = resultTime;
		m.Speed = objectsOfMeasure[swtchr.CurrentActive].speed;			
		
		measurements[swtchr.CurrentActive].Add(m);
		
		UpdateTable();		
	}
}
