/*
 * Executable switcher object: Execute shows the flame particle object and sets a flag. After that,
 * every physics step rotates the first child about its local X axis by speed times frame time.
 */
using UnityEngine;

public class Demo_09_09_Extinguisher : MonoBehaviour, ExecutableObjectSwitcher.IExecutableObject
{
    public GameObject fameParticle;

    private bool isExecuting;
    public float speed = 1f;

    private void Start()
    {
    }

    private void Update()
    {
        
    }

    private void FixedUpdate()
    {
        if (isExecuting)
        {
            transform.GetChild(0).RotateAroundLocal(Vector3.right, speed * Time.deltaTime);
        }
    }

    public void Execute()
    {
        isExecuting = true;
        fameParticle.SetActive(true);
    }  
}
