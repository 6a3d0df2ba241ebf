/*
 * Simulates iron filings on a sheet: Start clones the template saw NUMBER_OF_SAWS times at random
 * spots, each with at least one coordinate at least min from the centre, and sorts all of them,
 * template included, nearest first. ForceReposition lays the nearest filings out on FORCE
 * concentric rings, and Update repeats that whenever FORCE changes while isWorking is set. Reset
 * destroys the clones and builds a fresh random sheet.
 */
using UnityEngine;
using System.Collections.Generic;

public class OerstedMachine2SawSheet : MonoBehaviour
{
    public GameObject saw;
    public int NUMBER_OF_SAWS = 350;

    public bool isWorking = false;

    List<Transform> saws;

    [Range(3, 20)]
    public int FORCE = 15;
    private int oldForce = 15;
    private int lastForce = 15;
    private float min = 1f;
    private float max = 4.7f;
    // Use this for initialization
    void Start()
    {
        saws = new List<Transform>();
        Create();
    }

    void Create()
    {
        // The template is a list entry too, so it is sorted and moved with the clones.
        saws.Add(saw.transform);
        for (int i = 0; i < NUMBER_OF_SAWS; i++)
        {
            GameObject newSaw = GameObject.Instantiate(saw);
            newSaw.transform.parent = transform;
            newSaw.transform.localScale = saw.transform.localScale;

            float distanceX = Random.Range(min, max);
            float distanceY = Random.Range(0, max);

            if (Random.Range(0, 10) % 2 != 0)
                distanceX = -distanceX;

            if (Random.Range(0, 10) % 2 != 0)
                distanceY = -distanceY;

            // Swapping half the time lets either x or y be the coordinate kept away from the
            // centre.
            if (Random.Range(0, 10) % 2 != 0)
            {
                var t = distanceY;
                distanceY = distanceX;
                distanceX = t;
            }

            distanceX *= Random.Range(1, 1.2f);

            newSaw.transform.localPosition = new Vector3(distanceX, distanceY, 0.1f);
            newSaw.transform.localRotation = Quaternion.Euler(Random.Range(0f, 180f), 90, 90);

            saws.Add(newSaw.transform);
        }

        // Nearest-first order lets the ring loop hand inner filings to inner rings.
        saws.Sort(new TransformDistanceComparer());
    }
    // Update is called once per frame
    void Update()
    {
        Reposition();
    }

    public void Reposition()
    {
        if (isWorking && FORCE != oldForce)
        {
            ForceReposition();
            oldForce = FORCE;
        }
    }

    public void ForceReposition()
    {
        // Example for FORCE 10: ring spacing 0.37, percent 0.3 × 2 = 0.6, so 210 filings in slices
        // of 21 on radii 1 to 4.33.
        float pow = (max - min) / FORCE;
        float percent = 3f / FORCE * (1 + FORCE / 10f);
        // Capped so a low FORCE never asks for more filings than exist: FORCE 3 gives 1.3, cut to
        // 1.
        if (percent > 1)
            percent = 1;
        int numberProcessing = (int)(NUMBER_OF_SAWS * percent);
        // Integer division; leftover filings beyond FORCE × perSector are not moved.
        int perSector = numberProcessing / FORCE;
        for (int i = 0; i < FORCE; i++)
        {
            float radius = min + pow * i;
            List<Transform> source = saws.GetRange(perSector * i, perSector);
            RepositionOnCircle(source, radius);
        }
    }

    void RepositionOnCircle(List<Transform> source, float radius)
    {
        // Drops FORCE filings from the front of each slice that holds more than FORCE. They keep
        // their previous positions, which thins inner rings when FORCE is high.
        source.RemoveRange(0, FORCE >= source.Count ? 0 : FORCE);
        float pow = 360f / source.Count;
        for (int i = 0; i < source.Count; i++)
        {
            // The step is jittered by ±4° and then multiplied by i, so spacing gets more uneven
            // further around the ring.
            float gradus = Random.Range(pow - 4, pow + 4) * i;
            float x = Mathf.Sin(gradus * Mathf.Deg2Rad) * radius;
            float y = Mathf.Cos(gradus * Mathf.Deg2Rad) * radius;
            x *= Random.Range(0.95f, 1.05f);
            y *= Random.Range(0.95f, 1.05f);
            source[i].localPosition = new Vector3(x, y, 0.1f);
            // LookAt faces the sheet's centre; then only that rotation's x and y are kept and z is
            // set to -90.
            source[i].LookAt(transform);
            source[i].localRotation = Quaternion.Euler(source[i].localRotation.eulerAngles.x, source[i].localRotation.eulerAngles.y, -90);
        }
    }

    public void Reset()
    {
        // Taken out first so the template survives; Create adds it back.
        saws.Remove(saw.transform);
        foreach (Transform transform in saws)
        {
            Object.Destroy(transform.gameObject);
        }
        saws.Clear();
        lastForce = 15;
        FORCE = 15;

        Create();
    }

    class TransformDistanceComparer : IComparer<Transform>
    {
        public int Compare(Transform x, Transform y)
        {
            // Distances are scaled by 10000 and cut to int, so filings within 0.0001 of the same
            // distance compare equal.
            return (int)(Vector3.Distance(Vector3.zero, x.localPosition) * 10000f)
                - (int)(Vector3.Distance(Vector3.zero, y.localPosition) * 10000f);
        }
    }
}
