/*
 * Added at runtime by GenerateVolume to one grid molecule, it lifts the molecule along its
 * parent's up axis after a random delay, sometimes sinks it back, then has GenerateVolume refill
 * the cell and destroys itself.
 */
using UnityEngine;

public class Demo_08_13 : MonoBehaviour
{

    public GenerateVolume p;
    int ix, iy, iz;
    Vector3 startPos;
    bool back;
    float start;
    bool isUp = true;
    Vector3 target;
    bool gb = false;
    float speed = 0.8f;
    Vector3 locPos;
    public float upCoeff = 2; 
    // Use this for initialization
    void Start()
    {
        locPos = transform.localPosition;

        startPos = transform.localPosition;

        // Integer Random.Range excludes the upper bound, so back is true for one value in six.
        back = (1 == Random.Range(1, 7));

        start = Time.time + Random.Range(0f, 0.5f);
    }
    public void setPos(int x, int y, int z)
    {
        ix = x; iy = y; iz = z;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= start)
        {
            // The target is one unit ahead along the parent's up axis, so MoveTowards moves at
            // speed, 0.8 units per second.
            target = transform.position + transform.parent.up;
            float step = speed * Time.deltaTime;

            // A negative dot product means the molecule is below its parent's origin plane, so it
            // is respawned at once.
            if (Vector3.Dot(transform.position - transform.parent.position, transform.parent.up) < 0)
            {
                p.InstantiateSphere(ix, iy, iz);
                Destroy(gameObject);
            }

            if (Vector3.Dot(transform.position - transform.parent.position, transform.parent.up) <= upCoeff && !gb)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, step);
            }
            else
            {
                if (back)
                {
                    gb = true;
                    startPos = transform.position - transform.parent.up;
                    // Returning molecules sink until within upCoeff / 3 of their start, e.g. 0.67
                    // units for upCoeff 2.
                    if (Vector3.Distance(locPos, transform.localPosition) >= upCoeff / 3)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, startPos, step);
                    }
                    else
                    {
                        p.InstantiateSphere(ix, iy, iz);
                        Destroy(gameObject);
                    }
                }
                else
                {
                    p.InstantiateSphere(ix, iy, iz);
                    Destroy(gameObject);
                }
            }
        }
    }
}
