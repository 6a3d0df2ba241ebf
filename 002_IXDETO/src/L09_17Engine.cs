/*
 * Each left-arrow or right-arrow press moves the plate setting through none, paper and plumbum.
 * The matching plane is shown, and the activatePaper and activatePlumbum flags that DozimetrLogic
 * reads are set to match. The one-shot activateResetObject flag hides both planes and zeroes the
 * dosimeter's stored paper and plumbum readings.
 */
using UnityEngine;

public class L09_17Engine : MonoBehaviour
{
    public GameObject dozimetr;
    public GameObject planePaper;
    public GameObject planePlumbum;
    public GameObject dotRayCast;
    public DozimetrLogic dozimetrLogic;
    public bool activateResetObject;
    int clickNamber;
    public bool activatePaper;
    public bool activatePlumbum;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            // The counter wraps 0→1→2→0, and both arrows step forward. Starting from 0, the first
            // press selects paper (case 1).
            clickNamber++;
            if (clickNamber > 2)
            {
                clickNamber = 0;
            }
            CheckObject(clickNamber);
        }
        if (activateResetObject)
        {
            ResetObject();
            activateResetObject = false;
        }
    }
    private void CheckObject(int i)
    {
        switch (i)
        {
            case 0:
                planePaper.SetActive(false);
                planePlumbum.SetActive(false);
                activatePaper = false;
                activatePlumbum = false;
                break;
            case 1:
                planePaper.SetActive(true);
                planePlumbum.SetActive(false);
                activatePaper = true;
                activatePlumbum = false;
                break;
            case 2:
                planePaper.SetActive(false);
                planePlumbum.SetActive(true);
                activatePaper = false;
                activatePlumbum = true;
                break;
        }
    }
    /// <summary>
    /// Leaves activatePaper, activatePlumbum and clickNamber unchanged, so the next arrow press
    /// carries on from the previous step.
    /// </summary>
    public void ResetObject()
    {
        planePaper.SetActive(false);
        planePlumbum.SetActive(false);
        dozimetrLogic.paperDozimerValue = 0;
        dozimetrLogic.plumbumDozimetrValue = 0;
    }
}
