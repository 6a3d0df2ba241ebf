/*
 * Detection strategy for markers that carry an ObjectSwitcher. On level load it hides every child
 * of the checked marker, and on detection it activates that marker's ObjectSwitcher.
 */
using UnityEngine;

public class MarkerDetectionStrategyWithSwitcher : MarkerDetectionZone.IMarkerDetectionStrategy
{
    private MarkerDetectionZone detectionZone;

    public MarkerDetectionStrategyWithSwitcher(MarkerDetectionZone detectionZone)
    {
        this.detectionZone = detectionZone;
    }

    public void OnLevelWasLoaded()
    {
        // Only the marker whose MarkerNum equals MarkerToCheck is affected; other markers keep
        // their children as they are.
        MarkerObject curMarker = detectionZone.AllMarkerBeheviour.Find(x => x.MarkerNum == detectionZone.MarkerToCheck);

        if (curMarker != null)
        {
            for (int i = 0; i < curMarker.transform.childCount; i++)
            {
                GameObject go = curMarker.transform.GetChild(i).gameObject;
                go.SetActive(false);
            }
        }
    }

    public void OnMarkerDetection()
    {
        MarkerObject curMarker = detectionZone.AllMarkerBeheviour.Find(x => x.MarkerNum == detectionZone.MarkerToCheck);

        if (curMarker != null)
        {
            ObjectSwitcher curItem = curMarker.GetComponent<ObjectSwitcher>();

            if (curItem == null)
            {
                // Inactive children must be searched because OnLevelWasLoaded has just deactivated
                // them; the first switcher found is reactivated before Activate is called.
                ObjectSwitcher[] switchers = curMarker.GetComponentsInChildren<ObjectSwitcher>(true); //Может включать отключенные объекты
                if (switchers != null && switchers.Length > 0)
                {
                    curItem = switchers[0];
                    curItem.gameObject.SetActive(true);
                }
            }

            if (curItem != null)
            {
                curItem.Activate();
            }
        }
    }
}
