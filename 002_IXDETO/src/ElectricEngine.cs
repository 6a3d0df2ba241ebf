using UnityEngine;

public class ElectricEngine : MonoBehaviour
{
    GameObject animObject;
    // Start is called before the first frame update
    void Start()
    {
        if(animObject != null)
        {
            FindObjectOfType<AnimationElectricScript>();
        }        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
