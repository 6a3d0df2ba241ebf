/*
 * When particles hit an object with a rigidbody, this pushes it with the fixed world force vec and
 * logs the object's name. Trigger entries are logged too.
 */
using UnityEngine;
[ExecuteInEditMode]
public class RefractPS : MonoBehaviour
{
    public Vector3 vec;
 
    private void OnParticleCollision(GameObject other)
    {
        Rigidbody body = other.GetComponent<Rigidbody>();
        if (body)
        {
            Vector3 direction = other.transform.position - transform.position;
            direction = direction.normalized;
            body.AddForce(vec);
        }
        Debug.Log(other.name);
    }

    private void OnTriggerEnter(Collider obj)
    {
        Debug.Log(obj.name);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
