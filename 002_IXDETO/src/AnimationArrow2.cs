/*
 * Bobs the object up and down forever: a coroutine started once in Start raises its local y in
 * 0.0025 steps every 0.01 seconds until it passes 0.32, then lowers it the same way until it drops
 * below 0.23.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationArrow2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DownArrow());        
    }

    // Update is called once per frame
    void Update()
    {
     
    }
    IEnumerator DownArrow()
    {
        while (true)
        {
            while (transform.localPosition.y <= 0.32f)
            {
                transform.localPosition += new Vector3(0, 0.0025f, 0);
                yield return new WaitForSeconds(0.01f);    
            }
            while (transform.localPosition.y >= 0.23f)
            {
                transform.localPosition -= new Vector3(0, 0.0025f, 0);
                yield return new WaitForSeconds(0.01f);    
            }
            
        }
    }
}
