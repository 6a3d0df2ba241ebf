/*
 * Draws kinetic and potential energy as the z-scale of two cubes. Start sets kinetic to 0 and
 * potential to 100. While a step flag stays set, every frame copies that step script's ek and ep
 * into the bars. If both flags are set, step two's values win because they are applied last.
 */
using UnityEngine;

public class GUI_logic : MonoBehaviour
{

    public Click StaepOne;
    public BlendShapesAndAnimCol StepTwo;
    public GameObject Cube_Ep;
    public GameObject Cube_Ek;

    public bool ActivateStepOne = false;
    public bool ActivateStepTwo = false;
    // Use this for initialization

    void Start()
    {
        Cube_Ek.transform.localScale = new Vector3(Cube_Ek.transform.localScale.x, Cube_Ek.transform.localScale.y, 0f);
        // The x and y of the potential bar are taken from the kinetic bar here and in the step-one
        // branch, so both bars share one cross-section.
        Cube_Ep.transform.localScale = new Vector3(Cube_Ek.transform.localScale.x, Cube_Ek.transform.localScale.y, 100f);
    }

    // Update is called once per frame
    void Update()
    {
        if (ActivateStepOne)
        {
            Cube_Ek.transform.localScale = new Vector3(Cube_Ek.transform.localScale.x, Cube_Ek.transform.localScale.y, StaepOne.ek);
            Cube_Ep.transform.localScale = new Vector3(Cube_Ek.transform.localScale.x, Cube_Ek.transform.localScale.y, StaepOne.ep);
        }
        
        if (ActivateStepTwo)
        {
            Cube_Ek.transform.localScale = new Vector3(Cube_Ek.transform.localScale.x, Cube_Ek.transform.localScale.y, StepTwo.ek);
            Cube_Ep.transform.localScale = new Vector3(Cube_Ep.transform.localScale.x, Cube_Ep.transform.localScale.y, StepTwo.ep);
        }
    }
}
