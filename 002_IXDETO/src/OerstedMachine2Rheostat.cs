/*
 * Passes the handle's drag factor on to its own listeners and exposes FACTOR, read fresh from the
 * handle position on each access.
 */
using UnityEngine;
using System;

public class OerstedMachine2Rheostat : MonoBehaviour
{

    public System.Action<float> onChange = (factor) => { };
    public OerstedMachine2RheostatHandle handle;
    // Use this for initialization
    void Start()
    {
        handle.onChange += (obj) => OnChange(obj);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnChange(float factor)
    {
        onChange(factor);
    }

    public float FACTOR
    {
        get
        {
            return handle.GetFactor();
        }
    }
}
