/*
 * Freezes and releases three groups of rigidbodies through inspector flags. Start makes StageOne
 * kinematic, ActivateAll later releases StageOne, and each ActivateDisabledStage flag freezes its
 * own group again. FixedUpdate clears each flag after acting on it, so setting a flag causes
 * exactly one pass.
 */
using UnityEngine;

public class DisabledMoveObject_L0714 : MonoBehaviour
{
    public Rigidbody[] StageOne;
    public Rigidbody[] StageTwo;
    public Rigidbody[] StageThree;

    public bool ActivateDisabledStageOne;
    public bool ActivateDisabledStageTwo;
    public bool ActivateDisabledStageThree;

    public bool ActivateAll;
    public DisabledMoveObject_L0714() { }


	void Start()
	{
        for (int i = 0; i < StageOne.Length; i++)
        {
            StageOne[i].isKinematic = true;   
        }
    }
	void FixedUpdate()
	{
        // ActivateAll touches StageOne only; StageTwo and StageThree keep whatever kinematic state
        // they already have.
        if (ActivateAll)
        {
            for (int i = 0; i < StageOne.Length; i++)
            {
                StageOne[i].isKinematic = false;
            }

            ActivateAll = false;
        }

	    if (ActivateDisabledStageOne)
	    {
	        DisabledMoveObject(StageOne);
	        ActivateDisabledStageOne=false;
	    }

        if (ActivateDisabledStageTwo)
	    {
	        DisabledMoveObject(StageTwo);
            ActivateDisabledStageTwo =false;
	    }
        if (ActivateDisabledStageThree)
	    {
	        DisabledMoveObject(StageThree);
            ActivateDisabledStageThree = false;
	    }
	}

    //Отключаем движения
    private void DisabledMoveObject(Rigidbody[] rig)
    {
        for (int i = 0; i < rig.Length; i++)
        {
            rig[i].isKinematic = true;
        }
    }
}
