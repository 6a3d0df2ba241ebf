/*
 * Each frame, moves the two wood objects and the collider box to the world positions of their
 * marker objects, so they stay attached to those markers however the markers move.
 */
using UnityEngine;

public class SnapToDot : MonoBehaviour
{
    public GameObject dotWood1;
    public GameObject dotWood2;
    public GameObject dotCollider;
    public GameObject dotStart;
    public GameObject wood1;
    public GameObject wood2;
    public GameObject colliderBox;

    void Start()
    {
        
    }

    void Update()
    {
        wood1.transform.position = dotWood1.transform.position;
        wood2.transform.position = dotWood2.transform.position;
        colliderBox.transform.position = dotCollider.transform.position;
    }
}
