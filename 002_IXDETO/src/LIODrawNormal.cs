/*
 * Shows an arrow where a ray meets the required LightInteractObject. The arrow is created hidden,
 * shown when a collision starts, moved on each collision update and hidden again on exit.
 */
using UnityEngine;

[RequireComponent(typeof(LightInteractObject))]
public class LIODrawNormal : MonoBehaviour
{
    public bool Outside = true;
    private ArrowSetPosition origin;

    // Use this for initialization
    void Start()
    {
        origin = Instantiate(Resources.Load<GameObject>("Arrow_1side")).GetComponent<ArrowSetPosition>();
        origin.gameObject.SetActive(false);
        var lio = GetComponent<LightInteractObject>();

        lio.OnCollisionEnter += () =>
        {
            origin.gameObject.SetActive(true);
        };
        lio.OnUpdateCollision += (hit) =>
        {
            // With Outside set, the arrow points from the hit point into the surface, against the
            // normal.
            origin.SetNewPosition(hit.point, hit.point + (Outside ? -hit.normal : hit.normal));
        };
        lio.OnCollisionExit += () =>
        {
            origin.gameObject.SetActive(false);
        };

    }

}
