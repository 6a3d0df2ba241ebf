/*
 * Moves its object in a straight line toward the world point Direction at moveSpeed units per
 * second. It destroys the object after Lifetime seconds or, with destroyOnRadius set, once it is
 * farther than ShereRadus from SphereCenter. StartVector3 and EndVector3 only hold values that
 * other components write.
 */
using UnityEngine;

public class TranslateToDirection : MonoBehaviour
{
    public Vector3 Direction;
    
    private Vector3 movedir;
    
    public Vector3 SphereCenter;
    
    public float ShereRadus;

    public Vector3 StartVector3;

    public Vector3 EndVector3;

    public float moveSpeed = 1f;
    
    public float Lifetime = 3f;

    public bool destroyOnRadius = true;
    
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, Lifetime);
    }

    // Update is called once per frame
    void Update()
    {
        
        // Destroy takes effect at the end of the frame, so the move below still runs this frame.
        if (destroyOnRadius && Vector3.Distance(transform.position, SphereCenter) > ShereRadus)
        {
            Destroy(gameObject);
        }

        float step = moveSpeed * Time.deltaTime;  // calculate distance to move
        // MoveTowards never overshoots, so the object stops on reaching Direction.
        transform.position = Vector3.MoveTowards(transform.position, Direction, step);
    }
}
