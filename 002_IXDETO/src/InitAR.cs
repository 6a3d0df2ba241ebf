/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class InitAR : MonoBehaviour
{
    void Start ()
    {
    }

    void Update ()
    {
        
    }   
}
