/*
 * Models the paper plate. Every half second it picks a new random stopping power from 5 to 20,
 * which CalculatingPowerRays subtracts from a ray's power.
 */
using UnityEngine;

public class PaperLogic : MonoBehaviour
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
            stoppingPower = Random.Range(5f, 20f);
        }
    }
    public float CalculatingPowerRays(float powerRay)
    {
        return powerRay - stoppingPower;
    }
}
