/*
 * Models the plumbum plate. Every half second it picks a new stopping power from 10 to 100 and
 * subtracts it from a ray's power, so for example a power of 100 ends up between 0 and 90.
 */
using UnityEngine;

public class PlumbumLogic : MonoBehaviour
{
    float stoppingPower;
    float time;
    float _Time;


    // Update is called once per frame
    void Update()
    {
        _Time += Time.deltaTime;
        if (_Time > 0.5f)
        {
            _Time = 0f;
            stoppingPower = Random.Range(10f, 100f);
        }
    }
    public float CalculatingPowerRays(float powerRay)
    {
        return powerRay - stoppingPower;
    }
}
