/*
 * Each mouse click on this object's collider toggles whether go is active.
 */
using UnityEngine;

public class D1107SwitchMf : MonoBehaviour {

    public Transform go;
    void OnMouseDown()
    {
        go.gameObject.SetActive(!go.gameObject.activeSelf);
    }

}
