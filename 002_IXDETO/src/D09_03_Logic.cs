/*
 * Drives six physics objects through three one-shot actions set from inspector flags. Start
 * records each object's local position. Update checks the flags each frame and runs the matching
 * action, which clears its own flag so it runs once per setting. The gravity action makes all six
 * Rigidbodies non-kinematic, the null-position action puts the objects back and freezes them, and
 * the stage-two action raises drag. The last two use Rigidbody fields that only
 * ActivateGravityMethod fills, so gravity must be activated before either of them.
 */
using UnityEngine;

public class D09_03_Logic : MonoBehaviour {

    public GameObject SheetOwn;
    public GameObject SheetTwo;
    public GameObject BallOwn;
    public GameObject BallTwo;
    public GameObject WeightOwn;
    public GameObject WeightTwo;
    public bool activateGravity;
    public bool activateNullPosition;
    public bool activateStageTwoParameters;
    /// <summary>
    /// Local positions captured in Start, used as the targets when the objects are put back.
    /// </summary>
    private Vector3 SheetOwnTransform;
    private Vector3 SheetTwoTransform;
    private Vector3 BallOwnTransform;
    private Vector3 BallTwoTransform;
    private Vector3 WeightOwnTransform;
    private Vector3 WeightTwoTransform;
    private Rigidbody SheetOwnRigidbody;
    private Rigidbody SheetTwoRigidbody;
    private Rigidbody BallOwnRigidbody;
    private Rigidbody BallTwoRigidbody;
    private Rigidbody WeightOwnRigidbody;
    private Rigidbody WeightTwoRigidbody;

    // Use this for initialization
    void Start () {
        SheetOwnTransform = SheetOwn.transform.localPosition;
        SheetTwoTransform = SheetTwo.transform.localPosition;
        BallOwnTransform = BallOwn.transform.localPosition;
        BallTwoTransform = BallTwo.transform.localPosition;
        WeightOwnTransform = WeightOwn.transform.localPosition;
        WeightTwoTransform = WeightTwo.transform.localPosition;
    }
	
	// Update is called once per frame
	void Update () {
        // When several flags are set in one frame the actions run in this order: gravity, reset,
        // drag.
        if (activateGravity)
        {
            ActivateGravityMethod();
        }
        if (activateNullPosition)
        {
            ActivateNullPositionMethod();
        }
        if(activateStageTwoParameters)
        {
            StageTwoParameters();
        }
    }

    private void ActivateGravityMethod()
    {
        SheetOwnRigidbody = SheetOwn.GetComponent<Rigidbody>();
        SheetTwoRigidbody = SheetTwo.GetComponent<Rigidbody>();
        BallOwnRigidbody = BallOwn.GetComponent<Rigidbody>();
        BallTwoRigidbody = BallTwo.GetComponent<Rigidbody>();
        WeightOwnRigidbody = WeightOwn.GetComponent<Rigidbody>();
        WeightTwoRigidbody = WeightTwo.GetComponent<Rigidbody>();

        SheetOwnRigidbody.isKinematic = false;
        SheetTwoRigidbody.isKinematic = false;
        BallOwnRigidbody.isKinematic = false;
        BallTwoRigidbody.isKinematic = false;
        WeightOwnRigidbody.isKinematic = false;
        WeightTwoRigidbody.isKinematic = false;

        activateGravity = false;
    }

    /// <summary>
    /// Setting isKinematic back to true stops physics from moving the objects again after they are
    /// placed back.
    /// </summary>
    private void ActivateNullPositionMethod()
    {
        SheetOwn.transform.localPosition = SheetOwnTransform;
        SheetTwo.transform.localPosition = SheetTwoTransform;
        BallOwn.transform.localPosition = BallOwnTransform;
        BallTwo.transform.localPosition = BallTwoTransform;
        WeightOwn.transform.localPosition = WeightOwnTransform;
        WeightTwo.transform.localPosition = WeightTwoTransform;

        SheetOwnRigidbody.isKinematic = true;
        SheetTwoRigidbody.isKinematic = true;
        BallOwnRigidbody.isKinematic = true;
        BallTwoRigidbody.isKinematic = true;
        WeightOwnRigidbody.isKinematic = true;
        WeightTwoRigidbody.isKinematic = true;

        activateNullPosition = false;
    }

    private void StageTwoParameters()
    {
        // Drag is multiplied, not set, so each new activation compounds: a drag of 1 on BallTwo
        // becomes 100, then 10000.
        SheetOwnRigidbody.drag = SheetOwnRigidbody.drag * 3;
        SheetTwoRigidbody.drag = SheetTwoRigidbody.drag * 80;
        BallOwnRigidbody.drag = BallOwnRigidbody.drag * 3;
        BallTwoRigidbody.drag = BallTwoRigidbody.drag * 100;
        WeightOwnRigidbody.drag = WeightOwnRigidbody.drag * 80;
        WeightTwoRigidbody.drag = WeightTwoRigidbody.drag * 80;

        activateStageTwoParameters = false;
    }
}
