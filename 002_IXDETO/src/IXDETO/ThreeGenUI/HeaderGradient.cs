/*
 * Keeps one HeaderGradient in the scene: an instance that finds another one in Awake destroys its
 * own GameObject.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI
{
    public class HeaderGradient : MonoBehaviour
    {
        void Awake()
        {
            if (FindObjectsOfType<HeaderGradient>().Length > 1)
            {
                Destroy(gameObject);
            }
        }
    } 
}
