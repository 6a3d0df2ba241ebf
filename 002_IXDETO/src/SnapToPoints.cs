/*
 * Each frame, moves archway, the two foliage objects and whipe onto the positions of their
 * matching dot objects so they follow those anchors. Only positions are copied; rotation and scale
 * stay unchanged.
 */
using UnityEngine;


public class SnapToPoints : MonoBehaviour
{
    public GameObject dotArchway;
    public GameObject archway;

    public GameObject dotFoliage03;
    public GameObject dotFoliage04;
    public GameObject foliage003;
    public GameObject foliage004;

    public GameObject whipe;
    public GameObject dotWhipe;

    public GameObject arrowScale;
    public GameObject dotArrowScale;

    void Start()
    {

    }

    void Update()
    {
        archway.transform.position = dotArchway.transform.position;
        foliage003.transform.position = dotFoliage03.transform.position;
        foliage004.transform.position = dotFoliage04.transform.position;
        whipe.transform.position = dotWhipe.transform.position;
    }
}
