/*
 * Helper for MarkerDetectionZone on the same GameObject. It tests whether the checked marker
 * projects inside the window sprite, picks the detection strategy, activates switchers and enables
 * the demo logic. Its references are set up lazily because the zone calls it from Awake, before
 * this component's Start has run.
 */
using UnityEngine;

public class MarkerDetectionZoneUtils : MonoBehaviour
{
    private UISprite back;

    private MarkerDetectionZone zone;

    private bool isInit;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    private void Init()
    {
        back = GetComponent<UISprite>();
        zone = GetComponent<MarkerDetectionZone>();
        isInit = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public bool IsMarkerInZone()
    {
        if (!isInit)
        {
            Init();
        }

        Camera c = Camera.main;
        // Expects a marker with MarkerNum equal to MarkerToCheck to be in the zone's list.
        MarkerObject curMarker = zone.AllMarkerBeheviour.Find(x => x.MarkerNum == zone.MarkerToCheck);
        // Screen coordinates are shifted so the origin is the screen centre, which means the test
        // below assumes the window sprite is centred on screen; on a 1920x1080 screen a marker at
        // pixel (960, 540) maps to (0, 0).
        Vector3 pointOnScreen = c.WorldToScreenPoint(curMarker.transform.position)
            + new Vector3(-Screen.width / 2f, -Screen.height / 2f, 0);
        float curMarkerPosX = pointOnScreen.x; //позиция маркера относительно центра экрана
        float curMarkerPosY = pointOnScreen.y;

        bool isOverLeftSide = curMarkerPosX > -(back.width / 2f);
        bool isLessThenRightSide = curMarkerPosX < back.width / 2f;
        bool isOverBottomSide = curMarkerPosY > -(back.height / 2f);
        bool isLessThenTopSide = curMarkerPosY < back.height / 2f;
        // A marker whose GameObject is inactive never counts as inside, even if its projected
        // position is.
        return isOverLeftSide && isLessThenRightSide && isOverBottomSide && isLessThenTopSide && curMarker.gameObject.activeSelf;
    }

    public void CheckMarkerDetectionStrategy()
    {
        if (!isInit)
        {
            Init();
        }

        MarkerObject curMarker = zone.AllMarkerBeheviour.Find(x => x.MarkerNum == zone.MarkerToCheck);
        // With no matching marker, the previously chosen strategy is kept.
        if (curMarker != null)
        {
            ObjectSwitcher curItem = curMarker.GetComponent<ObjectSwitcher>();

            if (curItem == null)
            {
                // This lookup sees only active children, unlike the switcher strategy's own
                // search.
                curItem = curMarker.GetComponentInChildren<ObjectSwitcher>();
            }

            if (curItem == null)
            {
                zone.MarkerDetectionStrategy = new MarkerDetectionStrategyWithoutSwitcher(zone);
            }
            else
            {
                zone.MarkerDetectionStrategy = new MarkerDetectionStrategyWithSwitcher(zone);
            }
        }
    }

    public void ActivateAllSwitchers()
    {
        foreach (MarkerObject marker in zone.AllMarkerBeheviour)
        {
            ObjectSwitcher curItem = marker.GetComponent<ObjectSwitcher>();

            if (curItem == null)
            {
                curItem = marker.GetComponentInChildren<ObjectSwitcher>();
            }

            if (curItem != null)
            {
                curItem.Activate();
            }
        }
    }

    public void ActivateDemo()
    {
        // Finds the demo logic by the scene object name "logic"; if that object or its
        // PlayMakerFSM is missing, nothing happens.
        GameObject logicObj = GameObject.Find("logic");
        if (logicObj != null)
        {
            PlayMakerFSM logic = logicObj.GetComponent<PlayMakerFSM>();
            if (logic != null)
            {
                logic.enabled = true;
            }
        }
    }
}
