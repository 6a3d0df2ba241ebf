/*
 * Lets the user drag this key, which Update holds to a vertical track, and turns its height change
 * into the y scale of the object named "mount". OnMouseDrag places the key freely, and the next
 * Update snaps x and z back and clamps y.
 */
using UnityEngine;
#pragma warning disable
public class DragKey : MonoBehaviour
{
    public float MaxLocalY = 2f;
    public float MinLocalY = -2f;

    private Vector3 startLocalPosition;
    private GameObject mountain;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 startMountainScale;
    void Start()
    {
        mountain = GameObject.Find("mount");//гора на которую ставится ключ
        startMountainScale = mountain.transform.localScale;
        startLocalPosition = transform.localPosition;
    }

    void Update()
    {
        transform.localPosition = new Vector3(startLocalPosition.x, Mathf.Clamp(transform.localPosition.y, MinLocalY, MaxLocalY), startLocalPosition.z);
        float deltaLocalPosition = transform.localPosition.y - startLocalPosition.y;
        // Keeps the mountain's y scale at least 0.010 and no more than 1 above its start value.
        // From a start y scale of 0.5, raising the key 0.3 gives 0.8, and lowering it 2 gives
        // 0.01.
        deltaLocalPosition = Mathf.Clamp(deltaLocalPosition, -startMountainScale.y + 0.010f, 1f);
        mountain.transform.localScale = startMountainScale + new Vector3(0f, 1f, 0f) * deltaLocalPosition;
    }

    private void OnMouseDown()
    {
        Debug.Log("OnMouseDown");
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The offset keeps the grab point under the cursor, so the key does not jump when dragging
        // starts.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        Debug.Log(Camera.main.name);
    }

    private void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
    }
}
