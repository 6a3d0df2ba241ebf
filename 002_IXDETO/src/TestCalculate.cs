/*
 * Draws a Calculate button at the top-left of the screen; pressing it logs each playground
 * connection as the owner names of its A and B cleats.
 */
using CircuitLib;
using CircuitLIbrary;
using UnityEngine;

public class TestCalculate : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(15, 15, 100, 30), "Calculate"))
        {
            var conns = Playground.Instance.PlaygroundConnectionManager.AllConnections;

            foreach (var conn in conns)
            {
                Debug.LogWarning(conn.ACleat.OwnerElement.name + "->" + conn.BCleat.OwnerElement.name);
            }
        }
    }
}
