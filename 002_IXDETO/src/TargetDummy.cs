/*
 * Spawns particles that fly from a sphere surface through a line segment. StartSpawn schedules
 * Spawn every SpawnRate seconds. Each Spawn clones Particle at a random point on the sphere of
 * SphereRadius around this object and picks a random point on a segment along the object's right
 * axis. It adds a kinematic Rigidbody and a TranslateToDirection that heads 10 units past that
 * point and destroys the clone after Lifetime or once it leaves the sphere.
 */
using UnityEngine;

public class TargetDummy : MonoBehaviour
{
    [HideInInspector]
    public Vector3 Direction;

    public Transform reparentTo;
    [Range(0.1f, 10)]
    public float Lifetime;
    
    [Range(0.1f, 10)]
    public float SpawnRate;
    
    [HideInInspector]
    public Vector3 sphereCenter;
    
    [HideInInspector]
    public Vector3 pos;
    
    [SerializeField]
    private GameObject Particle;

    private Vector3 movePos;

    private TranslateToDirection tr;
    
    [Range(0,10)]
    public float Length = 0.5f;
    
    [Range(0, 10)]
    public float SphereRadius = 0.5f;
    
    public Vector3 GetSphereCenter()
    {
        return transform.position;
    }


    public void StartSpawn()
    {
        // Each call adds another schedule, so two calls spawn twice as often.
        InvokeRepeating("Spawn", 0f, SpawnRate);
    }
    
    public Vector3 GeneratePointOnLine()
    {
        Direction = transform.right;
        // The offset is uniform in [-Length, Length]; e.g. Length 0.5 gives a point up to 0.5
        // units either side of the object.
        return transform.position + Direction.normalized * Random.Range(-Length, Length);
    }

    public Vector3 GeneratePointOnSphere()
    {
        return sphereCenter + Random.onUnitSphere * SphereRadius;
    }

    private void Spawn()
    {
        sphereCenter = GetSphereCenter();
        GameObject g = Instantiate(Particle);
        Rigidbody rb = g.AddComponent<Rigidbody>();
        // Kinematic, so physics never moves the body; TranslateToDirection sets its position, and
        // the body lets it raise trigger events.
        rb.isKinematic = true;

        g.transform.position = GeneratePointOnSphere();
        
        if (reparentTo != null)
        {
            g.transform.parent = reparentTo;
        }

        movePos = GeneratePointOnLine();

        tr = g.AddComponent<TranslateToDirection>();
        tr.SphereCenter = sphereCenter;
        tr.ShereRadus = SphereRadius;
        // The target lies 10 units past the line point, going from the spawn point; e.g. spawn
        // (0,1,0) and line point (0,0,0) give (0,-10,0).
        tr.Direction = movePos + (movePos - g.transform.position).normalized * 10f;
        tr.Lifetime = Lifetime;
    }
}
