/*
 * Plays the object's default animation on a loop from Start.
 */
using UnityEngine;

public class StartAnimation : MonoBehaviour

{
    void Start()
    {
        GetComponent<Animation>().wrapMode = WrapMode.Loop;
        GetComponent<Animation>().Play();
    }

    void Update()
    {

    }

}
