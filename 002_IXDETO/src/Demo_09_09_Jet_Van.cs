/*
 * Runs a boiling-then-steam effect once executed. Execute resets the rates and sets a flag. Each
 * physics step then grows boiling emission by 2% until it reaches maxBoilingRate, starts and grows
 * steam once boiling passes 50, and moves the object down once steam passes 90.
 */
using UnityEngine;

public class Demo_09_09_Jet_Van : MonoBehaviour, ExecutableObjectSwitcher.IExecutableObject
{
    private bool isExecuting;
    public ParticleSystem boiling;
    public ParticleSystem fire;
    public ParticleSystem steam;

    public float maxBoilingRate = 100;
    public float maxSteamRate = 100;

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
            if (boiling.emissionRate < maxBoilingRate)
            {
                // Growth is per physics step, not per second: starting from 1 it takes 198 steps
                // to pass 50 (1.02^198 ≈ 50.4).
                boiling.emissionRate *= 1.02f;
            }

            if (boiling.emissionRate > 50 && steam.emissionRate < maxSteamRate)
            {
                // Multiplying zero never grows it, so steam is seeded at 1 before the 2% step.
                if (steam.emissionRate == 0)
                {
                    steam.emissionRate = 1; 
                }

                steam.emissionRate *= 1.02f;
                // Lifetime follows the rate: at rate 50, steam particles live 5 seconds.
                steam.startLifetime = steam.emissionRate / 10f;
            }

            if (steam.emissionRate > 90)
            {
                transform.Translate(Vector3.down * Time.deltaTime);
            }
        }
    }

    public void Execute()
    {
        isExecuting = true;
        boiling.emissionRate = 1;
        steam.emissionRate = 0;
        steam.startLifetime = 0;
    }


}
