/*
 * Lets the user drag the handle along its parent's x axis by raycasting the mouse, and turns its
 * position into a factor from 0 to 1.
 */
using UnityEngine;

public class OerstedMachine2RheostatHandle : MonoBehaviour
{
    public System.Action<float> onChange = (factor) => { };

    private float MIN_X = 0.65f;
    private float MAX_X = -0.65f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDrag()
    {
        RaycastHit hit = new RaycastHit();
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            Vector3 localpos = transform.parent.InverseTransformPoint(hit.point);

            float localX = localpos.x;

            // Hits must lie strictly inside the range, so dragging never sets a factor of exactly
            // 0 or 1.
            if (localX > MAX_X && localX < MIN_X)
            {
                transform.localPosition = new Vector3(localX, transform.localPosition.y, transform.localPosition.z);
                // MIN_X is the larger bound: x 0.65 gives 0, x 0 gives 0.5, x -0.65 gives 1.
                float factor = (MIN_X - localX) / (MIN_X - MAX_X);
                onChange(factor);
            }
        }
    }

    public float GetFactor()
    {
        float localX = transform.localPosition.x;
        return (MIN_X - localX) / (MIN_X - MAX_X);
    }
}
