/*
 * Moves one of lookAtPOsGrader, lookAtPOsSnowmobile or lookAtSledge from a start point towards
 * dotFinish, and shows length, height and force-times-length values scaled by the size of half's
 * parent. Update polls public bool flags. Most start flags run their setup once and are then
 * cleared, while the movement, scale and arrow flags act on every frame they stay true. A start
 * setup sets the speed, force and length the run uses, then CalculationOfA1 or CalculationOfA2
 * rescales them through ScaleRatio. Two coroutines slide the half and piecePie objects away, and
 * ResetObject puts them back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class Dotbind : MonoBehaviour
{
    private Vector3 target;

    /// <summary>
    /// Movement flags: while one is true, the matching Go method runs every frame.
    /// </summary>
    public bool goGraderBool;
    public bool goSnowmobileBool;
    public bool goSledgeBool;

    /// <summary>
    /// One-shot flags: Update runs the matching horizontal start setup once and then clears the
    /// flag.
    /// </summary>
    public bool goDotStartGorithontalGrader;
    public bool goDotStartGorithontalSnowmobile;
    public bool goDotStartGorithontalSledge;

    /// <summary>
    /// One-shot flags for the vertical start setups, cleared in the same way.
    /// </summary>
    public bool goDotStartVerticalGrader;
    public bool goDotStartVerticalSnowmobile;
    public bool goDotStartVerticalSledge;

    /// <summary>
    /// Toggled by EnableObject0710; Start always leaves it true.
    /// </summary>
    public bool enableObject0710;
    public bool resetObject;
    public bool arrowScaleEnable;
    public bool animationHalfEnable;
    public bool animationPiecePieEnable;
    /// <summary>
    /// While true, arrowScale is shown and its label is refreshed each frame; while false, Update
    /// hides it every frame.
    /// </summary>
    public bool enabledArrowScale;
    /// <summary>
    /// saveScale copies the parent's y scale on every frame it is true; setScale writes that copy
    /// back once and then clears itself.
    /// </summary>
    public bool saveScale;
    public bool setScale;



    public GameObject half;
    public GameObject piecePie;
    public GameObject arrowScale;
    public GameObject dotStartGorithontal;
    public GameObject dotStartVertical;
    public GameObject dotFinish;



    public GameObject lookAtPOsGrader;
    public GameObject lookAtPOsSnowmobile;
    public GameObject lookAtSledge;


    public GameObject powerSledgerText;
    public GameObject powerGraderText;
    public GameObject powerSnowmobileText;
    public GameObject LengthTextLianege;

    public GameObject powerArrowGrader;
    public GameObject powerArrowSledge;
    public GameObject powerArrowSnowmobile;
    public GameObject hightTextLineage;

    public GameObject cursorlength;
    public GameObject cursorHight;
    public GameObject dotFinishArrowHight;
    public GameObject dotFinishArrowLength;

    public TextMesh powerSledgerTextMesh;
    public TextMesh powerGraderTextMesh;
    public TextMesh powerSnowmobileTextMesh;
    public TextMesh lengthText;
    public TextMesh hightText;
    public TextMesh arrowScaleText;


    /// <summary>
    /// The fraction of the remaining distance that Lerp covers each frame in the Go methods.
    /// </summary>
    public float speed;
    /// <summary>
    /// Each start setup assigns base values here, which CalculationOfA1 or CalculationOfA2 then
    /// overwrites in place with scaled, rounded values.
    /// </summary>
    public float powerThrust;
    public float lengthRoad;
    public float lengthHight;
    /// <summary>
    /// a1 is round(powerThrust × lengthRoad / 1000) from the horizontal setups; a2 is the same
    /// product with lengthHight, from the vertical setups.
    /// </summary>
    public float a1;
    public float a2;
    public float n;
    /// <summary>
    /// The parent's y scale divided by 0.23, so a y scale of 0.23 gives a ratio of 1.
    /// </summary>
    public float scaleRatio;
    public float scale;
    /// <summary>
    /// The rounded, scaled height shown in the H text.
    /// </summary>
    public float v;
    float angle;

    void Start()
    {
        EnableObject0710();


        // All three markers start hidden until a start setup activates one of them.
        lookAtSledge.SetActive(false);
        lookAtPOsSnowmobile.SetActive(false);
        lookAtPOsGrader.SetActive(false);
        enableObject0710 = true;
        
    }

    void Update()
    {
        // The movement steps run before the start setups in the same frame, so a marker placed in
        // this frame first moves on the next frame.
        if (goGraderBool == true)
        {
            GoGrader();
        }
        if (goSnowmobileBool == true)
        {
            GoSnowmobile();
        }
        if (goSledgeBool == true)
        {
            GoSledge();
        }



        if (goDotStartGorithontalGrader == true)
        {
            GoDotStartGorizontalGrader();
            goDotStartGorithontalGrader = false;
        }
        if (goDotStartGorithontalSnowmobile == true)
        {
            GoDotStartGorizontalSnowmobile();
            goDotStartGorithontalSnowmobile = false;
        }
        if (goDotStartGorithontalSledge == true)
        {
            GoDotStartGorizontalSladge();
            goDotStartGorithontalSledge = false;
        }



        if (goDotStartVerticalGrader == true)
        {
            GoDotStartVerticalGrader();
            goDotStartVerticalGrader = false;
        }
        if (goDotStartVerticalSnowmobile == true)
        {
            GoDotStartVerticalSnowmobile();
            goDotStartVerticalSnowmobile = false;
        }
        if (goDotStartVerticalSledge == true)
        {
            GoDotStartVerticalSledge();
            goDotStartVerticalSledge = false;
        }
        // ResetObject clears resetObject itself, so each request causes one reset.
        if (resetObject == true)
        {
            ResetObject();
        }
        if (arrowScaleEnable == true)
        {
            MouseAngleScroll();
        }
        if (animationHalfEnable == true)
        {
            AnimationHalfEnable();
            animationHalfEnable = false;
        }
        if (animationPiecePieEnable == true)
        {
            AnimationPiecePieEnable();
            animationPiecePieEnable = false;
        }

        // MouseAngleScroll runs earlier in the frame, so this branch has the final word and
        // arrowScale ends the frame hidden unless enabledArrowScale is true.
        if (enabledArrowScale == true)
        {
            EnableArrowScale();
        }
        else { arrowScale.SetActive(false); }

        if (saveScale == true)
        {
            SaveScale();
        }
        if (setScale == true)
        {
            SetScale();
            setScale = false;
        }

    }
    void EnableArrowScale()
    {
        arrowScale.SetActive(true);
        // The label is the parent's y scale divided by 0.03 and rounded; for example, a y scale of
        // 0.3 shows 10.
        arrowScaleText.text = "µ= " + Mathf.RoundToInt(half.transform.parent.gameObject.transform.localScale.y / 0.03f).ToString() + "°";
    }

    void SaveScale()
    {
        scale = half.transform.parent.gameObject.transform.localScale.y;
    }

    void SetScale()
    {
        // Only y is replaced; x and z keep their current values.
        half.transform.parent.gameObject.transform.localScale = new Vector3(half.transform.parent.gameObject.transform.localScale.x, scale, half.transform.parent.gameObject.transform.localScale.z);
    }

    void GoGrader()
    {
        // Lerping by a fixed fraction each frame closes the gap geometrically and never quite
        // reaches the target. With speed 0.01, a 10-unit gap becomes 9.9 after one frame, and the
        // pace depends on the frame rate.
        lookAtPOsGrader.transform.position = Vector3.Lerp(lookAtPOsGrader.transform.position, dotFinish.transform.position, speed);
        // Both cursors move towards their own finish markers at the same rate as the marker.
        cursorHight.transform.position = Vector3.Lerp(cursorHight.transform.position, dotFinishArrowHight.transform.position, speed);
        cursorlength.transform.position = Vector3.Lerp(cursorlength.transform.position, dotFinishArrowLength.transform.position, speed);

    }
    void GoSnowmobile()
    {
        lookAtPOsSnowmobile.transform.position = Vector3.Lerp(lookAtPOsSnowmobile.transform.position, dotFinish.transform.position, speed);
        cursorHight.transform.position = Vector3.Lerp(cursorHight.transform.position, dotFinishArrowHight.transform.position, speed);
        cursorlength.transform.position = Vector3.Lerp(cursorlength.transform.position, dotFinishArrowLength.transform.position, speed);

    }
    void GoSledge()
    {
        lookAtSledge.transform.position = Vector3.Lerp(lookAtSledge.transform.position, dotFinish.transform.position, speed);
        cursorHight.transform.position = Vector3.Lerp(cursorHight.transform.position, dotFinishArrowHight.transform.position, speed);
        cursorlength.transform.position = Vector3.Lerp(cursorlength.transform.position, dotFinishArrowLength.transform.position, speed);

    }

    void GoDotStartGorizontalGrader()
    {

        // The base values are reassigned on every call, so CalculationOfA1 scales from these
        // values and the scaling does not compound across repeated setups. With a ratio of 1, a1 =
        // round(500 × 300 / 1000) = 150.
        speed = 0.01f;
        powerThrust = 500f;
        lengthRoad = 300;
        hightTextLineage.SetActive(false);
        LengthTextLianege.SetActive(true);
        // Also refreshes the H and L texts through ScaleRatio before the marker is placed.
        CalculationOfA1();
        lookAtPOsGrader.SetActive(true);
        lookAtPOsSnowmobile.SetActive(false);
        lookAtSledge.SetActive(false);
        cursorHight.SetActive(true);

        cursorlength.SetActive(true);
        // The cursors return to fixed local start positions, and the Go methods then lerp them
        // away from there.
        cursorlength.transform.localPosition = new Vector3(-0.144f, -0.025f, -0.913f);
        cursorHight.transform.localPosition = new Vector3(-0.210f, 0.046f, 0.089f);
        lookAtPOsGrader.transform.position = dotStartGorithontal.transform.position;
        lookAtPOsGrader.transform.LookAt(dotFinish.transform.position);
        // Keeps the yaw that LookAt produced, replaces the pitch with a fixed 317.7 degrees and
        // sets the roll to zero.
        lookAtPOsGrader.transform.localRotation = Quaternion.Euler(317.7f, lookAtPOsGrader.transform.localRotation.eulerAngles.y, 0);
        
    }
    void GoDotStartGorizontalSnowmobile()
    {
        // Half the grader's speed, so this marker covers 0.5% of the remaining gap per frame. With
        // a ratio of 1, a1 = round(1500 × 300 / 1000) = 450.
        speed = 0.005f;
        powerThrust = 1500f;
        lengthRoad = 300;
        hightTextLineage.SetActive(false);
        LengthTextLianege.SetActive(true);
        CalculationOfA1();
        lookAtPOsGrader.SetActive(false);
        lookAtPOsSnowmobile.SetActive(true);
        lookAtSledge.SetActive(false);
        cursorHight.SetActive(true);
        cursorlength.SetActive(true);
        cursorlength.transform.localPosition = new Vector3(-0.144f, -0.025f, -0.913f);
        cursorHight.transform.localPosition = new Vector3(-0.210f, 0.046f, 0.089f);
        lookAtPOsSnowmobile.transform.position = dotStartGorithontal.transform.position;
        lookAtPOsSnowmobile.transform.LookAt(dotFinish.transform);
        // Keeps both angles from LookAt and only sets the roll to zero.
        lookAtPOsSnowmobile.transform.localRotation = Quaternion.Euler(lookAtPOsSnowmobile.transform.localRotation.eulerAngles.x, lookAtPOsSnowmobile.transform.localRotation.eulerAngles.y, 0);

    }

    void GoDotStartGorizontalSladge()
    {
        speed = 0.01f;
        // With a ratio of 1, a1 = round(25 × 300 / 1000) = round(7.5), which Mathf.Round turns
        // into 8 because it rounds halves to the even number.
        powerThrust = 25f;
        lengthRoad = 300;
        hightTextLineage.SetActive(false);
        LengthTextLianege.SetActive(true);
        CalculationOfA1();
        lookAtSledge.SetActive(true);
        lookAtPOsGrader.SetActive(false);
        lookAtPOsSnowmobile.SetActive(false);
        cursorHight.SetActive(true);
        cursorlength.SetActive(true);
        cursorlength.transform.localPosition = new Vector3(-0.144f, -0.025f, -0.913f);
        cursorHight.transform.localPosition = new Vector3(-0.210f, 0.046f, 0.089f);
        lookAtSledge.transform.position = dotStartGorithontal.transform.position;
        lookAtSledge.transform.LookAt(dotFinish.transform.position);
        lookAtSledge.transform.localRotation= Quaternion.Euler(317.7f, lookAtSledge.transform.localRotation.eulerAngles.y, 0);
    }

    void GoDotStartVerticalGrader()
    {
        speed = 0.01f;
        powerThrust = 1000f;
        // The vertical setups use lengthHight and CalculationOfA2. With a ratio of 1, a2 =
        // round(1000 × 150 / 1000) = 150.
        lengthHight = 150;
        LengthTextLianege.SetActive(false);
        hightTextLineage.SetActive(true);
        CalculationOfA2();
        lookAtPOsGrader.SetActive(true);
        lookAtPOsSnowmobile.SetActive(false);
        lookAtSledge.SetActive(false);
        // For a vertical run the length cursor is hidden, and the height cursor's active state is
        // left as it was.
        cursorlength.SetActive(false);
        cursorlength.transform.localPosition = new Vector3(-0.144f, -0.025f, -0.913f);
        cursorHight.transform.localPosition = new Vector3(-0.210f, 0.046f, 0.089f);
        lookAtPOsGrader.transform.position = dotStartVertical.transform.position;
    }

    void GoDotStartVerticalSnowmobile()
    {
        speed = 0.01f;
        // With a ratio of 1, a2 = round(3000 × 150 / 1000) = 450.
        powerThrust = 3000f;
        lengthHight = 150;
        LengthTextLianege.SetActive(false);
        hightTextLineage.SetActive(true);
        CalculationOfA2();
        lookAtPOsGrader.SetActive(false);
        lookAtPOsSnowmobile.SetActive(true);
        lookAtSledge.SetActive(false);
        cursorlength.SetActive(false);
        cursorlength.transform.localPosition = new Vector3(-0.144f, -0.025f, -0.913f);
        cursorHight.transform.localPosition = new Vector3(-0.210f, 0.046f, 0.089f);
        lookAtPOsSnowmobile.transform.position = dotStartVertical.transform.position;
        lookAtPOsSnowmobile.transform.localRotation = Quaternion.Euler(0,0,0);
    }

    void GoDotStartVerticalSledge()
    {
        speed = 0.01f;
        // With a ratio of 1, a2 = round(50 × 150 / 1000) = round(7.5) = 8.
        powerThrust = 50f;
        lengthHight = 150;
        LengthTextLianege.SetActive(false);
        hightTextLineage.SetActive(true);
        CalculationOfA2();
        lookAtSledge.SetActive(true);
        lookAtPOsGrader.SetActive(false);
        lookAtPOsSnowmobile.SetActive(false);
        cursorlength.SetActive(false);
        cursorlength.transform.localPosition = new Vector3(-0.144f, -0.025f, -0.913f);
        cursorHight.transform.localPosition = new Vector3(-0.210f, 0.046f, 0.089f);
        lookAtSledge.transform.position = dotStartVertical.transform.position;
        // The orientation for the vertical start is set directly to fixed angles rather than with
        // LookAt.
        lookAtSledge.transform.localRotation = Quaternion.Euler(14.25789f, 349.1884f, 330.8081f);
    }

    void EnableObject0710()
    {
        // Flips the flag; each branch returns, so the second test never sees the value the first
        // one just wrote.
        if (enableObject0710 == false)
        {
            enableObject0710 = true;
            return;
        }
        if (enableObject0710 == true)
        {
            enableObject0710 = false;
            return;
        }
    }

    void ResetObject()
    {
        // Clears the movement and start flags, the one-shot animation flags and resetObject
        // itself.
        goGraderBool = false;
        goSnowmobileBool = false;
        goSledgeBool = false;

        goDotStartGorithontalGrader = false;
        goDotStartGorithontalSnowmobile = false;
        
        goDotStartVerticalGrader = false;
        goDotStartVerticalSnowmobile = false;

        arrowScaleEnable = false;
        animationHalfEnable = false;
        animationPiecePieEnable = false;
        resetObject = false;

        lookAtSledge.SetActive(false);
        lookAtPOsGrader.SetActive(false);
        lookAtPOsSnowmobile.SetActive(false);
        LengthTextLianege.SetActive(false);
        hightTextLineage.SetActive(false);


        // These are the fixed local positions that AnimationHalf and AnimationPiecePie move the
        // two objects away from.
        half.transform.localPosition = new Vector3(3.110858f, 0f, 0f);
        piecePie.transform.localPosition = new Vector3(3.257311f, 0.0001604335f, -1.479164f);


        cursorlength.SetActive(true);
        // A single space blanks both labels.
        lengthText.text = " ";
        hightText.text = " ";



    }
    /// <summary>
    /// Update calls this only while arrowScaleEnable is true, so the else branch is the one that
    /// runs and it hides arrowScale. EnableArrowScale, later in the same frame, can show it again.
    /// </summary>
    void MouseAngleScroll()
    {
        if(arrowScaleEnable == false)
        {
            arrowScale.SetActive(true);
           
        }
        else
        {
            arrowScale.SetActive(false);
        }
    }
    void AnimationHalfEnable()
    {
        
        // Started by name so that StopCoroutine with the same name can find it. Each call starts a
        // new instance, and Update clears the flag so that one request starts one instance.
        StartCoroutine("AnimationHalf");
    }
    void AnimationPiecePieEnable()
    {
        cursorlength.SetActive(false);
       
        StartCoroutine("AnimationPiecePie");
    }
    IEnumerator AnimationHalf()
    {
        // Slides half left by 0.1 per step until x drops below -20. From the reset x of about 3.11
        // this takes 232 steps, and each wait lasts at least one frame.
        while (half.transform.localPosition.x >= -20f)
        {
            half.transform.localPosition -= new Vector3(0.1f, 0, 0);


            yield return new WaitForSeconds(0.01f);
        }
        StopCoroutine("AnimationHalf");
    }
    IEnumerator AnimationPiecePie()
    {
        // Switches the visible label from length to height before the slide starts.
        LengthTextLianege.SetActive(false);
        hightTextLineage.SetActive(true);
        // Raises piecePie by 0.1 per step until y passes 20, which takes about 201 steps from its
        // reset position.
        while (piecePie.transform.localPosition.y <= 20f)
        {
            piecePie.transform.localPosition += new Vector3(0, 0.1f, 0);
            

            yield return new WaitForSeconds(0.01f);
        }
        StopCoroutine("AnimationPiecePie");
    }

    void ScaleRatio()
    {
        // For example, a parent y scale of 0.46 gives a ratio of 2.
        scaleRatio = half.transform.parent.gameObject.transform.localScale.y / 0.23f;
        // The texts use the lengths as they stand when this is called. The setups call it before
        // scaling, so with a ratio of 2 a lengthRoad of 300 shows L=600, while H uses whatever
        // value lengthHight last held.
        v = Mathf.Round(lengthHight * scaleRatio);
        hightText.text = "H=" + v.ToString();
        lengthText.text = "L=" + Mathf.Round(lengthRoad * scaleRatio).ToString();
    }

    void CalculationOfA1()
    {
        ScaleRatio();
        // Scales force and length in place by scaleRatio, rounding each, then computes a1 =
        // round(force × length / 1000). With a ratio of 2, the grader's 500 and 300 become 1000
        // and 600, and a1 = 600.
        powerThrust = Mathf.Round(powerThrust * scaleRatio);
        lengthRoad = Mathf.RoundToInt(lengthRoad * scaleRatio);
        a1 = Mathf.Round(powerThrust * lengthRoad / 1000);

    }
     void CalculationOfA2()
    {
        ScaleRatio();
        double result = powerThrust * scaleRatio;
        powerThrust = Mathf.Round(powerThrust * scaleRatio);
        // Uses the same scaling as CalculationOfA1 but with lengthHight. With a ratio of 2, the
        // vertical grader's 1000 and 150 become 2000 and 300, and a2 = 600.
        lengthHight = Mathf.RoundToInt(lengthHight * scaleRatio);
        a2 = Mathf.Round(powerThrust * lengthHight / 1000);
    }
}
