/*
 * Fires the EVType callbacks when this object is tapped or clicked, even if another collider in
 * front of it takes the first ray hit. Update checks touch input each frame and OnMouseDown checks
 * the mouse. Both cast a ray from the main camera and, when something else is hit first, pass the
 * work to CheckHit, which keeps recasting past the objects in between. All three paths share the
 * hit field.
 */
using UnityEngine;

public class EVOnMouseDown : EVType
{
    RaycastHit hit = new RaycastHit();
    void Update()
    {
        if (Input.touchCount > 0)

        {

            if (Input.GetTouch(0).phase == TouchPhase.Began)

            {

                var ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.gameObject == gameObject)
                        EventOccurred();
                    else
                        CheckHit(new Ray(hit.transform.position, ray.direction));
                }

            }

        }
    }


    void OnMouseDown()
    {

        // Acts only for the left button while no touches are active, leaving touches to Update.
        if (Input.GetMouseButtonDown(0) && Input.touchCount == 0)
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.gameObject == gameObject)
                    EventOccurred();
                else
                    CheckHit(new Ray(hit.transform.position, ray.direction));
            }
        }
    }
    void CheckHit(Ray ray)
    {
        while (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.gameObject == gameObject)
            {
                EventOccurred();
                return;
            }
            // Stops when the hit object's pivot is not ahead of the hit point along the ray, since
            // recasting from there would not move forward; e.g. a pivot 2 units beyond the hit
            // point gives a dot of 2, and the search continues from that pivot.
            if (Vector3.Dot(hit.transform.position - hit.point, ray.direction) <= 0f)
                return;
            ray = new Ray(hit.transform.position, ray.direction);
        }
    }
}
