/*
 * Drives an ObjectSwitcher with two arrow objects that float Distance units to the world left and
 * right of this object and face the camera. A mouse click or a collision on the left arrow calls
 * ActivatePrev, and on the right arrow calls ActivateNext. Enabling or disabling this component
 * shows or hides both arrows.
 */
using UnityEngine;

[RequireComponent(typeof(ObjectSwitcher))]
public class SwitchArrows : MonoBehaviour
{
    public GameObject ArrowLeft;
    public GameObject ArrowRight;

    public float Distance;

    private ObjectSwitcher switcher;

    /// <summary>
    /// Awake runs before OnEnable, so the arrows receive their handlers before they are first
    /// shown. Each arrow uses the same handler for its click and its collision.
    /// </summary>
    private void Awake()
    {
        switcher = gameObject.GetComponent<ObjectSwitcher>();
        
        ArrowLeft.AddComponent<LookaAtCamera>();
        ArrowRight.AddComponent<LookaAtCamera>();

        ArrowLeft.AddComponent<EVOnMouseDown>();
        var onMouseDown = ArrowLeft.GetComponent<EVOnMouseDown>();
        onMouseDown.callBacks += LeftClick;
        onMouseDown.DisableEventAfterExecution = true;


        ArrowRight.AddComponent<EVOnMouseDown>();
        onMouseDown = ArrowRight.GetComponent<EVOnMouseDown>();
        onMouseDown.callBacks += RightClick;
        onMouseDown.DisableEventAfterExecution = true;

        ArrowLeft.AddComponent<EVOnCollision>();
        var onCollision =  ArrowLeft.GetComponent<EVOnCollision>();

        onCollision.DisableEventAfterExecution = true;
        onCollision.callBacks += LeftClick;

        ArrowRight.AddComponent<EVOnCollision>();
        onCollision = ArrowRight.GetComponent<EVOnCollision>();
        onCollision.DisableEventAfterExecution = true;
        onCollision.callBacks += RightClick;
    }


    /// <summary>
    /// After a switch, this arrow's collision trigger is turned off whichever event fired, and
    /// ResetLeftArrow turns it back on.
    /// </summary>
    void LeftClick()
    {
        switcher.ActivatePrev();
        ArrowLeft.GetComponent<EVOnCollision>().enabled = false;
    }
    
    private void RightClick()
    {
        switcher.ActivateNext();
        ArrowRight.GetComponent<EVOnCollision>().enabled = false;
    }


    void ResetLeftArrow()
    {
        ArrowLeft.GetComponent<EVOnCollision>().enabled = true;
    }

    void ResetRightArrow()
    {
        ArrowRight.GetComponent<EVOnCollision>().enabled = true;
    }


    void Update()
    {
        ArrowLeft.transform.position = transform.position + Vector3.left * Distance;
        ArrowRight.transform.position = transform.position + Vector3.right * Distance;
    }

    private void OnEnable()
    {
        ArrowRight.SetActive(true);
        ArrowLeft.SetActive(true);
    }

    /// <summary>
    /// The checks skip arrows that are already destroyed, as can happen while the scene is torn
    /// down.
    /// </summary>
    private void OnDisable()
    {
        if (ArrowRight)
        {
            ArrowRight.SetActive(false);
        }

        if (ArrowLeft)
        {
            ArrowLeft.SetActive(false);
        }
    }

}
