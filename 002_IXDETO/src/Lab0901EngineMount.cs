/*
 * Drives a mounting scene from public flags polled in Update, each cleared after it runs. The
 * flags show a scale arrow or the sphere, move the sphere to its start point, slide the half and
 * pie objects away in coroutines, toggle a collider object, or restore the scene. Showing the
 * sphere also makes two arrows follow the sphere's height on every frame until ResetObject stops
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lab0901EngineMount : MonoBehaviour
{
    public GameObject arrowScale;
    public GameObject sphere;
    public GameObject dotStart;
    public GameObject half;
    public GameObject pie;

    public GameObject gorizontalArrow;
    public GameObject verticalArrow;

    public bool activiteArrowScale;

    public bool activiteSphere;

    /// <summary>
    /// Set when the sphere is shown; while they are true, Update moves the arrows each frame. Only
    /// ResetObject clears them.
    /// </summary>
    bool activiteVerticalArrow;
    bool activiteGorizontalArrow;

    public bool activiteResetObject;

    public bool activiteGoSpherePositionStart;

    public bool activiteAnimationHalf;

    public bool activiteAnimationPie;

    public GameObject colliderMount;
    public bool activiteColliderMount;

    /// <summary>
    /// Toggle state for colliderMount: true means the next toggle activates it.
    /// </summary>
    bool mount = true;

    float savePosition;
    float deltaPos = 0.01f;

    /// <summary>
    /// The scale arrow and sphere start hidden until their flags show them.
    /// </summary>
    void Start()
    {
        arrowScale.SetActive(false);
        sphere.SetActive(false);
    }

    void Update()
    {
        if (activiteArrowScale)
        {
            ActiviteArrowScale();
            activiteArrowScale = false;
        }

        if (activiteSphere)
        {
            ActiviteSphere();
            activiteSphere = false;
            // The arrows start following the sphere from the next check onward, this same frame
            // included.
            activiteVerticalArrow = true;
            activiteGorizontalArrow = true;
        }

        if (activiteVerticalArrow)
        {
            ArrowVerticalGoSphere();
        }

        if (activiteGorizontalArrow)
        {
            ArrowGorizontalGoSphere();
        }

        if (activiteResetObject)
        {
            ResetObject();
            activiteResetObject = false;
        }

        if (activiteGoSpherePositionStart)
        {
            GoSpherePositionStart();
            activiteGoSpherePositionStart = false;
        }

        if (activiteAnimationHalf)
        {
            StartCoroutine(AnimationHalf());
            activiteAnimationHalf = false;
        }

        if (activiteAnimationPie)
        {
            StartCoroutine(AnimationPie());
            // Hiding the horizontal arrow lasts until ResetObject reactivates it.
            gorizontalArrow.SetActive(false);
            activiteAnimationPie = false;
        }

        // Each raise of the flag flips colliderMount between active and inactive, starting with
        // active.
        if (activiteColliderMount)
        {
            if (mount)
            {
                colliderMount.SetActive(true);
                mount = false;
            }
            else
            {
                colliderMount.SetActive(false);
                mount = true;
            }
            activiteColliderMount = false;
        }

    }

    void ActiviteArrowScale()
    {
        arrowScale.SetActive(true);
    }

    void ActiviteSphere()
    {
        sphere.SetActive(true);
    }

    void GoSpherePositionStart()
    {
        sphere.transform.position = dotStart.transform.position;
    }

    /// <summary>
    /// Moves half along −x by 0.05 per step, waiting at least 0.01 s each time, until x drops below
    /// −10. From the reset x of about 3.11, that is 263 steps.
    /// </summary>
    IEnumerator AnimationHalf()
    {
        while (half.transform.localPosition.x >= -10)
        {
            half.transform.localPosition -= new Vector3(0.05f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }

    /// <summary>
    /// Raises pie by 0.05 per step until its local y passes 10, about 200 steps from the reset y of
    /// 0.
    /// </summary>
    IEnumerator AnimationPie()
    {
        while (pie.transform.localPosition.y <= 10)
        {
            pie.transform.localPosition += new Vector3(0, 0.05f, 0);
            yield return new WaitForSeconds(0.01f);
        }
    }

    void ArrowVerticalGoSphere()
    {
        // Only the y coordinate comes from the sphere's local position; the arrow keeps its own x
        // and z.
        verticalArrow.transform.localPosition = new Vector3(verticalArrow.transform.localPosition.x, sphere.transform.localPosition.y, verticalArrow.transform.localPosition.z);
    }

    void ArrowGorizontalGoSphere()
    {
        // The horizontal arrow sits 0.15 below the sphere and 0.09 behind it on z, keeping its own
        // x.
        gorizontalArrow.transform.localPosition = new Vector3(gorizontalArrow.transform.localPosition.x, sphere.transform.localPosition.y - 0.15f, sphere.transform.localPosition.z - 0.09f);
    }

    void ResetObject()
    {
        arrowScale.SetActive(false);
        activiteArrowScale = false;

        sphere.SetActive(false);
        // The sphere is moved back to dotStart while hidden, so it reappears there when shown
        // again.
        GoSpherePositionStart();
        activiteSphere = false;
        activiteVerticalArrow = false;
        activiteGorizontalArrow = false;
        activiteResetObject = false;

        // Fixed local positions of the arrows, half and pie that restore the starting layout.
        gorizontalArrow.transform.localPosition = new Vector3(2.939389f, 0.8462195f, 0.03575063f);
        verticalArrow.transform.localPosition = new Vector3(2.830132f, 0.8614223f, 0.2249505f);
        gorizontalArrow.SetActive(true);

        half.transform.localPosition = new Vector3(3.113308f, 0, -6.930530E-05f);
        pie.transform.localPosition = new Vector3(3.260616f, 0, -1.477106f);
    }


}
