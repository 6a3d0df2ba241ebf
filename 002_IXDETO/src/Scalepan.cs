/*
 * Tracks Rigidbody copies dropped onto this pan and weighs them. Awake gives the pan a kinematic
 * Rigidbody as a velocity reference; Mass sums only copies whose velocity along the pan's up axis
 * is within eps of the pan's. RemoveWeight and ClearList destroy copies and drop them from the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scalepan : MonoBehaviour {

    public float Mass
    {
        get
        {
            var res = 0.0f;
            var normalUp = transform.up;
            var velreal = 0.0f;
            try
            {
                velreal = Vector3.Dot(rigB.velocity, normalUp);
            }
            catch (System.Exception)
            {
                Debug.Log("WTF???");
                return 0;
            }
            
            foreach (var rigidbody in spauned)
            {
                // With eps 1 and the pan still, a copy moving −3 along up is skipped while one at
                // −0.5 counts.
                if (Mathf.Abs(velreal - Vector3.Dot(rigidbody.velocity, normalUp)) < eps)
                {
                    res += rigidbody.mass;
                }
            }
            return res;
        }
    }
    Rigidbody rigB;
    float dispersion = 0.2f;
    float eps = 1;
    private List<Rigidbody> spauned = new List<Rigidbody>();

    void Awake()
    {
        rigB = this.gameObject.AddComponent<Rigidbody>();
        rigB.isKinematic = true;
    }
	
    public void AddWeight(Rigidbody rb)
    {
        GameObject go = (GameObject)Instantiate(
            rb.gameObject,
            this.gameObject.transform.position + new Vector3(Random.Range(-dispersion, dispersion), Random.Range(-dispersion, dispersion), Random.Range(-dispersion, dispersion)),
            rb.gameObject.transform.rotation);
        // Matches the source's world scale while the copy is still at the root; the reparent below
        // keeps world scale.
        go.transform.localScale = rb.transform.lossyScale;
        go.transform.parent = this.gameObject.transform.parent.parent.parent;
        go.GetComponent<Rigidbody>().isKinematic = false;
        // Relative to the pan the copy starts at exactly eps, so Mass, using a strict < eps test,
        // leaves it out until it slows.
        go.GetComponent<Rigidbody>().velocity = -transform.up.normalized * eps + rigB.velocity;
        go.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Continuous;
        go.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        spauned.Add(go.GetComponent<Rigidbody>());
    }

    /// <summary>
    /// Removes only the first copy with exactly rb's mass: masses [1, 2, 2] and rb of mass 2
    /// destroy index 1 and return true.
    /// </summary>
    public bool RemoveWeight(Rigidbody rb)
    {
        var weightFinded = false;
        var findInd = -1;
        for (int i = 0; i < spauned.Count; i++)
        {
            Rigidbody rigidbody = spauned[i];
            if (!weightFinded && rigidbody.mass == rb.mass)
            {
                findInd = i;
                weightFinded = true;
            }
        }
        if (findInd != -1)
        {
            Destroy(spauned[findInd].gameObject);
            spauned.RemoveAt(findInd);
            return true;
        }
        
        return false;
    }

	void FixedUpdate () {
	    
	}

    public void ClearList()
    {
        foreach (var r in spauned)
        {
            Destroy(r.gameObject);
        }
        spauned.Clear();
    }
}
