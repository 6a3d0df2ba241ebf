/*
 * Detection strategy for markers without an ObjectSwitcher. It hides the children of every marker
 * on level load and, on detection, shows the children of the checked marker only, so the other
 * markers stay hidden.
 */
using UnityEngine;

public class MarkerDetectionStrategyWithoutSwitcher : MarkerDetectionZone.IMarkerDetectionStrategy
{
    private MarkerDetectionZone detectionZone;

    public MarkerDetectionStrategyWithoutSwitcher(MarkerDetectionZone detectionZone)
    {
        this.detectionZone = detectionZone;
    }

    public void OnLevelWasLoaded()
    {
        foreach (MarkerObject marker in detectionZone.AllMarkerBeheviour)
        {
            for (int i = 0; i < marker.transform.childCount; i++)
            {
                GameObject go = marker.transform.GetChild(i).gameObject;
                go.SetActive(false);
            }
        }
    }

    public void OnMarkerDetection()
    {
        // If no marker has MarkerNum equal to MarkerToCheck, nothing is revealed.
        MarkerObject curMarker = detectionZone.AllMarkerBeheviour.Find(x => x.MarkerNum == detectionZone.MarkerToCheck);

        if (curMarker != null)
        {
            for (int i = 0; i < curMarker.transform.childCount; i++)
            {
                GameObject go = curMarker.transform.GetChild(i).gameObject;
                go.SetActive(true);
            }
        }
    }
}
