/*
 * Keeps a single MenuButtonBehaviour: an instance that finds another one in Awake destroys its own
 * GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace IXDETO.ThreeGenUI.MenuButton
{
    public class MenuButtonBehaviour: MonoBehaviour
    {
        void Awake()
        {
            if (FindObjectsOfType<MenuButtonBehaviour>().Length > 1)
            {
                Destroy(gameObject);
            }
        }

    } 
}
