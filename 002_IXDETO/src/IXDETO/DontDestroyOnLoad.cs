using UnityEngine;

namespace IXDETO
{
    public class DontDestroyOnLoad : MonoBehaviour
    {
        // Use this for initialization
        void Start ()
        {
    
        }
    
        // Update is called once per frame
        void Update ()
        {
    
        }

        void Awake()
        {
            // Survives scene loads. Each load of a scene containing this object adds one more
            // persistent copy.
            DontDestroyOnLoad(gameObject);
        }
    }
}
