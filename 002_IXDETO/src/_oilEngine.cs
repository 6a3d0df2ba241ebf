/*
 * Runs a coil-induction scene through one-shot public boolean flags. Update checks each flag, runs
 * the matching action and clears the flag, so setting it from the inspector or another script
 * fires the action once. The actions plug the plus plug into one of three sockets with its rope,
 * swap which coil-count label is shown, or move the magnet in or out with stepwise coroutines.
 * Others swing the arrow needle toward angleRage, show a second magnet, or reset everything. The
 * needle coroutines keep their current angle in the shared private step field, which ResetObject
 * zeroes after stopping all coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class СoilEngine : MonoBehaviour
{
    /* -------------------------------------
     * MUM
     * -------------------------------------
     */
    [Header("MUM")]
    public GameObject plugPluse;
    public GameObject plugMinus;
    public GameObject text1;
    public GameObject text2;

    /// <summary>
    /// The plus plug copies these sockets' local positions, so it lands on a socket only if both
    /// share the same parent.
    /// </summary>
    [Header("DotsMum")]
    public GameObject dotMum1;
    public GameObject dotMum2;
    public GameObject dotMum3;

    /// <summary>
    /// Rope i is shown only while the plug is in socket i; Start hides all three.
    /// </summary>
    [Header("Rope")]
    public GameObject rope1;
    public GameObject rope2;
    public GameObject rope3;

    /* -------------------------------------
    * Magnit
    * -------------------------------------
    */
    [Header("Magnit")]
    public GameObject magnet;
    [Space]
    public GameObject arrow;
    public GameObject magnet2;

    /* -------------------------------------
    * LogicVariebals
    * -------------------------------------
    */
    [Header("Boolean")]
    public bool insertedIsMum1;
    public bool insertedIsMum2;
    public bool insertedIsMum3;
    public bool changeValueCoils40;
    public bool changeValueCoils3600;
    public bool animationN;
    public bool animationS;
    public bool angleBool;
    public bool resetObject;
    public bool arrowNull;
    public bool activateMagnet2;
    public bool animationDragN;
    public bool animationDragS;
    public bool animationRotateS;
    // значение изменения по шагам, а также множитель скорости вращения стрелки
    private float step;
    public float arrowSpeedStep = 1.5f;
    /// <summary>
    /// Target needle angle that DetermineAngle reads; ResetObject sets it back to 0.
    /// </summary>
    public float angleRage;

    private void Start()
    {
        // Starts in the same label state as the 40 setting: text2 shown, text1 hidden.
        ChangeValueCoils40();
        magnet2.SetActive(false);
        rope1.SetActive(false);
        rope2.SetActive(false);
        rope3.SetActive(false);
    }
    private void Update()
    {
        if (insertedIsMum1)
        {
            InsertedIsMum1();
            insertedIsMum1 = false;
        }
        if (insertedIsMum2)
        {
            InsertedIsMum2();
            insertedIsMum2 = false;
        }
        if (insertedIsMum3)
        {
            InsertedIsMum3();
            insertedIsMum3 = false;
        }
        if (changeValueCoils40)
        {
            ChangeValueCoils40();
            changeValueCoils40 = false;
        }
        if (changeValueCoils3600)
        {
            ChangeValueCoils3600();
            changeValueCoils3600 = false;
        }
        if (animationN)
        {
            // Started by method name, so StopAllCoroutines in ResetObject can halt it.
            StartCoroutine("AnimationN");
            animationN = false;
        }
        if (animationS)
        {
            StartCoroutine("AnimationS");
            animationS = false;
        }
        if (resetObject)
        {
            ResetObject();
            resetObject = false;
        }
        if (angleBool)
        {
            DetermineAngle();
            angleBool = false;
        }
        if (arrowNull)
        {
            ArrowNull();
            arrowNull = false;
        }
        if (activateMagnet2)
        {
            ActivateMagnet2();
            activateMagnet2 = false;
        }
        if (animationDragN)
        {
            StartCoroutine("AnimationDragN");
            animationDragN = false;
        }
        if (animationDragS)
        {
            StartCoroutine("AnimationDragS");
            animationDragS = false;
        }
        if (animationRotateS)
        {
            StartCoroutine("AnimationRotateS");
            animationRotateS = false;
        }
    }
    private void InsertedIsMum1()
    {
        // Copies localPosition, not world position, and shows only the rope that belongs to this
        // socket.
        plugPluse.transform.localPosition = dotMum1.transform.localPosition;
        rope1.SetActive(true);
        rope2.SetActive(false);
        rope3.SetActive(false);
    }
    private void InsertedIsMum2()
    {
        plugPluse.transform.localPosition = dotMum2.transform.localPosition;
        rope1.SetActive(false);
        rope2.SetActive(true);
        rope3.SetActive(false);
    }
    private void InsertedIsMum3()
    {
        plugPluse.transform.localPosition = dotMum3.transform.localPosition;
        rope1.SetActive(false);
        rope2.SetActive(false);
        rope3.SetActive(true);
    }
    /// <summary>
    /// The 40 setting shows text2 and hides text1; the 3600 setting does the reverse.
    /// </summary>
    private void ChangeValueCoils40()
    {
        text2.SetActive(true);
        text1.SetActive(false);
    }
    private void ChangeValueCoils3600()
    {
        text2.SetActive(false);
        text1.SetActive(true);
    }

    /* -------------------------------------
    * Magnit animaton
    * -------------------------------------
    */
    //анимация N магнита
    IEnumerator AnimationN()
    {
        // Snaps the magnet to a fixed start pose, so the path does not depend on where an earlier
        // animation left it.
        magnet.transform.localRotation = Quaternion.Euler(270.0f, 0.0f, 0.0f);
        magnet.transform.localPosition = new Vector3(-1.556019f, -0.01872511f, 0.05186493f);
        // There are three legs. It rises until y passes 1.0, which takes 34 steps of 0.03 from
        // about -0.019. It then moves right until x passes -0.9, which takes 22 steps from -1.556.
        // Finally it moves down until y drops below 0.44.
        while (magnet.transform.localPosition.y <= 1.0f)
        {
            magnet.transform.localPosition += new Vector3(0.0f, 0.03f, 0.0f);
            yield return new WaitForSeconds(0.01f);

        }
        while (magnet.transform.localPosition.x <= -0.9f)
        {
            magnet.transform.localPosition += new Vector3(0.03f, 0.0f, 0.0f);
            yield return new WaitForSeconds(0.01f);
        }
        while (magnet.transform.localPosition.y >= 0.44f)
        {
            magnet.transform.localPosition -= new Vector3(0.0f, 0.03f, 0.0f);
            yield return new WaitForSeconds(0.01f);
        }
        StopCoroutine("AnimationN");
    }
    //анимация второсточнника(Вывод N магнита и подъём его в верх)
    IEnumerator AnimationDragN()
    {
        // Has no start pose of its own, so the path begins wherever the magnet is now. It goes up
        // past 1.0, left past -1.55, then down below 0.0236.
        while (magnet.transform.localPosition.y <= 1.0f)
        {
            magnet.transform.localPosition += new Vector3(0.0f, 0.03f, 0.0f);
            yield return new WaitForSeconds(0.01f);

        }
        while (magnet.transform.localPosition.x >= -1.55f)
        {
            magnet.transform.localPosition -= new Vector3(0.03f, 0.0f, 0.0f);
            yield return new WaitForSeconds(0.01f);
        }
        while (magnet.transform.localPosition.y >= 0.0236f)
        {
            magnet.transform.localPosition -= new Vector3(0.0f, 0.03f, 0.0f);
            yield return new WaitForSeconds(0.01f);
        }
        StopCoroutine("AnimationDragN");
    }

    // анимация S магнита
    IEnumerator AnimationS()
    {
        // An X angle of 450° is the same rotation as 90°. The S legs run higher than AnimationN's:
        // up past 1.8, right past -0.9, then down below 1.33.
        magnet.transform.localRotation = Quaternion.Euler(450.0f, 180.0f, 0.0f);
        magnet.transform.localPosition = new Vector3(-1.556019f, 0.9112746f, 0.05186493f);
        while (magnet.transform.localPosition.y <= 1.8f)
        {
            magnet.transform.localPosition += new Vector3(0.0f, 0.03f, 0.0f);
            yield return new WaitForSeconds(0.01f);

        }
        while (magnet.transform.localPosition.x <= -0.9f)
        {
            magnet.transform.localPosition += new Vector3(0.03f, 0.0f, 0.0f);
            yield return new WaitForSeconds(0.01f);
        }
        while (magnet.transform.localPosition.y >= 1.33f)
        {
            magnet.transform.localPosition -= new Vector3(0.0f, 0.03f, 0.0f);
            yield return new WaitForSeconds(0.01f);
        }
        StopCoroutine("AnimationS");
    }
    //анимация второсточнника(Вывод S магнита и подъём его в верх)
    IEnumerator AnimationDragS()
    {
        // Like AnimationDragN but on the higher S track: up past 1.8, left past -1.55, then down
        // below 0.93. It starts from the magnet's current place.
        while (magnet.transform.localPosition.y <= 1.8f)
        {
            magnet.transform.localPosition += new Vector3(0.0f, 0.03f, 0.0f);
            yield return new WaitForSeconds(0.01f);

        }
        while (magnet.transform.localPosition.x >= -1.55f)
        {
            magnet.transform.localPosition -= new Vector3(0.03f, 0.0f, 0.0f);
            yield return new WaitForSeconds(0.01f);
        }
        while (magnet.transform.localPosition.y >= 0.93f)
        {
            magnet.transform.localPosition -= new Vector3(0.0f, 0.03f, 0.0f);
            yield return new WaitForSeconds(0.01f);
        }
        StopCoroutine("AnimationDragS");
    }

    /* -------------------------------------
    *Arrow animaton
    * -------------------------------------
    */
    // анимация изменения угла до Angle в положительную сторону
    IEnumerator AnimationArrowPlus(float angle)
    {
        // Each tick waits at least one frame. Worked example: from step 0 with target 45 and a
        // step size of 1.5, it runs 31 ticks and stops at 46.5, overshooting by one step.
        while (step <= angle)
        {
            step += arrowSpeedStep;
            arrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, step);
            yield return new WaitForSeconds(0.001f);
        }
    }
    // анимация изменения угла до Angle в отрицательную сторону
    IEnumerator AnimationArrowMinus(float angle)
    {
        // Mirror of the plus loop. Worked example: from step 0 with target -30, it runs 21 ticks
        // and stops at -31.5.
        while (step >= angle)
        {
            step -= arrowSpeedStep;
            arrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, step);
            yield return new WaitForSeconds(0.001f);
        }
    }
    // определение значение угла поворота, а также направление для начала анимации вращения
    private void DetermineAngle()
    {
        // For exactly zero only the loop toward zero from the needle's side runs, so a single
        // coroutine acts on the shared step.
        if (angleRage > 0.0f || (angleRage == 0.0f && step < 0.0f))
        {
            // If step is already above a positive target, the loop body never runs and the needle
            // stays where it is.
            StartCoroutine(AnimationArrowPlus(angleRage));
        }
        if (angleRage < 0.0f || (angleRage == 0.0f && step >= 0.0f))
        {
            // Likewise, if step is already below a negative target, the needle does not move.
            StartCoroutine(AnimationArrowMinus(angleRage));
        }
    }

    //Обнуление значение угла стрелки
    private void ArrowNull()
    {
        // Only the needle's visible rotation is zeroed; step keeps its value. The next
        // DetermineAngle therefore swings from the old angle, not from 0.
        arrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }

    private void ActivateMagnet2()
    {
        magnet2.SetActive(true);
    }
    //Метод перезагрузки состояния приложения, сброс всех выпоняемых процессов
    private void ResetObject()
    {
        // Coroutines are stopped first, so a running needle or magnet loop cannot overwrite step
        // or the magnet position after they are reset below.
        StopAllCoroutines();
        step = 0f;
        angleRage = 0f;
        ArrowNull();
        insertedIsMum1 = false;
        insertedIsMum2 = false;
        insertedIsMum3 = false;
        // Clearing the triggers here also cancels any that Update would have checked later in this
        // same frame, such as a pending arrowNull or animationDragN.
        changeValueCoils40 = false;
        changeValueCoils3600 = false;
        animationN = false;
        animationS = false;
        resetObject = false;
        arrowNull = false;
        activateMagnet2 = false;
        animationDragN = false;
        animationDragS = false;
        // Parks the magnet at AnimationS's start point, not AnimationN's.
        magnet.transform.localPosition = new Vector3(-1.556019f, 0.9112746f, 0.05186493f);
    }

    IEnumerator AnimationRotateS()
    {
        // Only rises until y passes 0.9, with no start pose. From the reset position (y about
        // 0.911) the loop does not run at all.
        while (magnet.transform.localPosition.y <= 0.9f)
        {
            magnet.transform.localPosition += new Vector3(0.0f, 0.03f, 0.0f);
            yield return new WaitForSeconds(0.01f);
        }
    }
}
