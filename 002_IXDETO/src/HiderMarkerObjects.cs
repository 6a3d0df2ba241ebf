/*
 * Keeps a timestamp for each active MarkerObject in the list and refreshes it every frame while
 * the object stays listed. An entry left unrefreshed for more than DisableDelay (0.5 s), for
 * example after Remove, sends its object to z = -1e12 and is then dropped. Marker 0 also sets
 * Time.timeScale: 1 while its object is listed, and 0 when it is moved away.
 */
using UnityEngine;
using System.Collections.Generic;

public class HiderMarkerObjects : MonoSingleton<HiderMarkerObjects>
{
    private const float DisableDelay = 0.5f;
    public List<MarkerObject> objects = new List<MarkerObject>();

    public Dictionary<MarkerObject, float> waitForDisableList =
        new Dictionary<MarkerObject, float>();

    private Vector3 inAGalaxyFarFarAway = new Vector3(0, 0, -1000000000000.0f);

    public void Add(MarkerObject mObj)
    {
        objects.Add(mObj);
    }

    public void Remove(MarkerObject mObj)
    {
        objects.Remove(mObj);
    }

    void Update()
    {
        foreach (var mObject in objects)
        {
            if (mObject)
            {
                // Removing and then re-adding resets the timestamp to now. An inactive object is
                // only removed, so it never ages out.
                waitForDisableList.Remove(mObject);
                if (mObject.MarkerNum == 0)
                    Time.timeScale = 1.0f;
                if (mObject.gameObject.activeInHierarchy && !waitForDisableList.ContainsKey(mObject))
                    waitForDisableList.Add(mObject, Time.time);
            }
        }
        // Keys are collected first and deleted after the loop, because a Dictionary cannot change
        // while it is being enumerated.
        List<MarkerObject> deleteList = new List<MarkerObject>();
        foreach (var mRec in waitForDisableList)
        {
            if (Time.time - mRec.Value > DisableDelay)
            {
                deleteList.Add(mRec.Key);
                mRec.Key.transform.position = inAGalaxyFarFarAway;
                if(mRec.Key.MarkerNum==0)
                    Time.timeScale = 0.0f;
            }
        }
        foreach (var mObject in deleteList)
        {
            waitForDisableList.Remove(mObject);
        }
    }

    protected override void ReleaseResources()
    {
        Destroy(gameObject);
    }
}
