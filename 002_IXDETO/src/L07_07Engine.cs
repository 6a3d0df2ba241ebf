/*
 * Runs a lab scene with horizontal and vertical dynamometer rigs. Public bool fields act as
 * one-shot commands: Update checks each one, runs its action once and sets it back to false, so
 * setting a flag from the inspector or another script triggers the action on the next frame. The
 * actions toggle bars, weights and the cursor, reset the rigs to marker positions, swap the
 * board's texture, and start coroutines that step the dynamometer cases and bars in small
 * increments. Every frame the cursor's x is also copied from PointTracking.
 */
using System.Collections;
using UnityEngine;

public class L07_07Engine : MonoBehaviour
{
    public GameObject SecondGorizontalBar;

    public GameObject FirstGorizontalBar;
    public GameObject StartGorizontalPosition;

    public GameObject GorizontalPrefab;
    public GameObject CaseDynamometrGorizontal;
    public GameObject HookDynamometrGorizontal;

    public GameObject VerticalPrefab;
    public GameObject HookDynamometrVertikal;
    public GameObject CaseDynamometrVertical;
    public GameObject StartVerticalPosition;

    public GameObject PointTracking;

    public GameObject Cursor;
    public GameObject Board;

    /// <summary>
    /// Limits for the step coroutines, each compared against the local x of the object being moved.
    /// </summary>
    public float DistanaceMovementGorizontalBar = 0.3741183f;
    public float DistanceMovementVerticalBar = 0.3f;
    public float CaseMoveDistance = 0.374145f;
    public float CaseRollback = 0.3045713f;

    public GameObject FirstWeight;
    public GameObject SecondWeight;

    public bool ActivateSecondBar;
    public bool ActivateRestartPositionGorizontalPrefab;
    public bool ActivateRestartPositionVerticalPrefab;
    public bool ActivateAnimationGorizontalDynamometr;
    public bool ActivateAnimationVerticalDynamometr;

    public Texture RubberTex;
    public Texture GlassTex;

    public bool ActivateSetTextureBoardRubber;
    public bool ActivateSetTextureBoardGlass;
    public bool ActivateCursore;
    public bool ActivateAnimationRollBackVertical;
    public bool ActivateSwitchFirstWeight;
    public bool ActivateSwitchSecondWeight;

    /// <summary>
    /// Each toggle state starts true, meaning the next toggle shows the object; the first trigger
    /// therefore calls SetActive(true) whatever the object's initial state.
    /// </summary>
    private bool switchTwoBar = true;
    private bool switchCursor = true;
    private bool switchFirstWeight = true;
    private bool switchSecondWeight = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ActivateSecondBar)
        {
            SwitchTwoBar();
            ActivateSecondBar = false;
        }

        if (ActivateRestartPositionGorizontalPrefab)
        {
            RestartPositionGorizontalBarAndDynamometr();
            ActivateRestartPositionGorizontalPrefab = false;
        }

        if (ActivateRestartPositionVerticalPrefab)
        {
            RestartPositionVerticalBarAndDynamometr();
            ActivateRestartPositionVerticalPrefab = false;
        }

        if (ActivateAnimationGorizontalDynamometr)
        {
            StartCoroutine(AnimationGorizontalDinamometr());
            ActivateAnimationGorizontalDynamometr = false;
        }

        if (ActivateAnimationVerticalDynamometr)
        {
            StartCoroutine(AnimationVerticalDynamometr());
            ActivateAnimationVerticalDynamometr = false;
        }

        // SetTextureBoard reads these flags, so each is cleared only after the call; clearing it
        // first would make the call do nothing. If both are set in one frame, glass wins, because
        // the rubber pass also applies glass and the glass pass runs after it.
        if (ActivateSetTextureBoardRubber)
        {
            SetTextureBoard();
            ActivateSetTextureBoardRubber = false;
        }

        if (ActivateSetTextureBoardGlass)
        {
            SetTextureBoard();
            ActivateSetTextureBoardGlass = false;
        }

        if (ActivateCursore)
        {
            ActivateCursor();
            ActivateCursore = false;
        }

        if (ActivateAnimationRollBackVertical)
        {
            StartCoroutine(AnimationRollBackVertical());
            ActivateAnimationRollBackVertical = false;
        }

        if (ActivateSwitchFirstWeight)
        {
            SwitchFirstWeight();
            ActivateSwitchFirstWeight = false;
        }

        if (ActivateSwitchSecondWeight)
        {
            SwitchSecondWeight();
            ActivateSwitchSecondWeight = false;
        }

        // Runs every frame after the triggers, so the cursor follows PointTracking along x even
        // while hidden, keeping its own y and z.
        Cursor.transform.position = new Vector3(PointTracking.transform.position.x, Cursor.transform.position.y, Cursor.transform.position.z);
    }

    private void SwitchTwoBar()
    {
        if (switchTwoBar == true)
        {
            SecondGorizontalBar.SetActive(true);
            switchTwoBar = false;
        }

        else
        {
            SecondGorizontalBar.SetActive(false);
            switchTwoBar = true;
        }
    }

    private void SwitchFirstWeight()
    {
        if (switchFirstWeight == true)
        {
            FirstWeight.SetActive(true);
            switchFirstWeight = false;
        }
        else
        {
            FirstWeight.SetActive(false);
            switchFirstWeight = true;
        }
    }

    private void SwitchSecondWeight()
    {
        if (switchSecondWeight == true)
        {
            SecondWeight.SetActive(true);
            switchSecondWeight = false;
        }
        else
        {
            SecondWeight.SetActive(false);
            switchSecondWeight = true;
        }
    }

    private void RestartPositionGorizontalBarAndDynamometr()
    {
        // Only the bar prefab's world position is reset here; the horizontal case is not touched.
        GorizontalPrefab.transform.position = StartGorizontalPosition.transform.position;
    }

    private void RestartPositionVerticalBarAndDynamometr()
    {
        // Resets the vertical prefab to the start marker and the case's local y to a fixed height;
        // the case's x, which the vertical coroutines step, is left as it is.
        VerticalPrefab.transform.position = StartVerticalPosition.transform.position;
        CaseDynamometrVertical.transform.localPosition = new Vector3(CaseDynamometrVertical.transform.localPosition.x, 0.3358408f, CaseDynamometrVertical.transform.localPosition.z);
    }

    private void SetTextureBoard()
    {
        if (ActivateSetTextureBoardRubber)
        {
            Board.GetComponent<Renderer>().material.mainTexture = RubberTex;
        }

        if (ActivateSetTextureBoardGlass)
        {
            Board.GetComponent<Renderer>().material.mainTexture = GlassTex;
            // Glass also tints the material grey (201/255 per channel) and switches to a
            // transparent shader found by name; rubber changes only the texture, so after glass
            // the board keeps that shader and tint.
            Board.GetComponent<Renderer>().material.SetColor("_MainColor", new Color(201f / 255f, 201f / 255f, 201f / 255f, 1f));
            Board.GetComponent<Renderer>().material.shader = Shader.Find("Transparent/Parallax Diffuse");
        }
    }

    private void ActivateCursor()
    {
        if (switchCursor == true)
        {
            Cursor.SetActive(true);
            switchCursor = false;
        }

        else
        {
            Cursor.SetActive(false);
            switchCursor = true;
        }
    }

    IEnumerator AnimationGorizontalDinamometr()
    {
        // Each step waits 0.01 s and resumes on a later frame, so the pace follows the frame rate.
        // The case moves out 0.001 at a time until its local x exceeds CaseMoveDistance.
        while (CaseDynamometrGorizontal.transform.localPosition.x <= CaseMoveDistance)
        {
            Debug.Log("Первый метод анимации");
            CaseDynamometrGorizontal.transform.localPosition += new Vector3(0.001f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }


        // This rollback runs alongside the bar's move below; if it is still running when
        // AnimationRaollbackStop starts, the case drops 0.002 per step.
        StartCoroutine(AnimationRollbackCaseDynamometr());

        // The bar moves 0.005 per step, five times the case's pace, until its local x exceeds
        // DistanaceMovementGorizontalBar.
        while (GorizontalPrefab.transform.localPosition.x <= DistanaceMovementGorizontalBar)
        {
            Debug.Log("Второй метод анимации");
            GorizontalPrefab.transform.localPosition += new Vector3(0.005f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }

        StartCoroutine(AnimationRaollbackStop());
    }

        IEnumerator AnimationRollbackCaseDynamometr()
    {
        while (CaseDynamometrGorizontal.transform.localPosition.x >= CaseRollback)
        {
            CaseDynamometrGorizontal.transform.localPosition -= new Vector3(0.001f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator AnimationRaollbackStop()
    {
        // Carries the case further back, to local x 0.2489225, which is below CaseRollback.
        while (CaseDynamometrGorizontal.transform.localPosition.x >= 0.2489225f)
        {
            CaseDynamometrGorizontal.transform.localPosition -= new Vector3(0.001f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }


    /// <summary>
    /// Pushes the vertical case out along x in 0.01 steps until it passes
    /// DistanceMovementVerticalBar, then lifts the vertical prefab by 0.01 until its y exceeds
    /// 1.435336; AnimationRollBackVertical undoes these in reverse order.
    /// </summary>
    IEnumerator AnimationVerticalDynamometr()
    {
        while (CaseDynamometrVertical.transform.localPosition.x <= DistanceMovementVerticalBar)
        {
            CaseDynamometrVertical.transform.localPosition += new Vector3(0.01f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }

        while (VerticalPrefab.transform.localPosition.y <= 1.435336f)
        {
            VerticalPrefab.transform.localPosition += new Vector3(0, 0.01f, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator AnimationRollBackVertical()
    {
        while (VerticalPrefab.transform.localPosition.y > 1.17f)
        {
            VerticalPrefab.transform.localPosition -= new Vector3(0, 0.01f, 0);
            yield return new WaitForSeconds(0.01f);
        }

        while(CaseDynamometrVertical.transform.localPosition.x > 0.248f)
        {
            CaseDynamometrVertical.transform.localPosition -= new Vector3(0.01f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }
}
