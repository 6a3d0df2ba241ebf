/*
 * Swaps the object shown on a marker when an arrow key is pressed. TabLogic polls ControlsArrow
 * each frame, which calls NextObjectControl; that takes a fresh instance from
 * L07_21Engine.NextObject, parents it to the marker and places it at the marker's position.
 */
using UnityEngine;

public class ControllerMarker : MonoBehaviour
{
    public L07_21Engine obj;
    public GameObject sump;
    GameObject setMarkerObject, lastObject, isNowObject,lastMarkerObject,isNowMarker;
    bool activateMarkerObject1;
    bool activate=true;
    public bool activateChangeInterest;

    //Контролюка стрелочек для перелистовывания объектов 
    public void ControlsArrow(GameObject markerObject)
    {
        // Right and left both call the same method, and NextObject only steps forward, so both
        // keys advance the cycle.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            NextObjectControl(markerObject);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            NextObjectControl(markerObject);
        }
    }
    //Управление объектом
    public void NextObjectControl(GameObject markerObject)
    {
        isNowMarker = markerObject;
        isNowObject = obj.NextObject(markerObject);
        isNowObject.transform.parent = markerObject.transform;
        isNowObject.transform.position = markerObject.transform.position;
        isNowObject.transform.localRotation = Quaternion.Euler(markerObject.transform.localRotation.x, markerObject.transform.localRotation.y, markerObject.transform.localRotation.z);
        lastMarkerObject = isNowMarker;
    }
}
