/*
 * Reveals the water pieces for Demo_08_05_logic one child at a time, running the emitter only
 * during the reveal and setting ready when done.
 */
using UnityEngine;
using System.Collections;


public class Water_Dynamic : MonoBehaviour
{
    public Demo_08_05_logic k;
    public ParticleEmitter s;
    public Transform water;
    public float waterSpeed = 0.1f;
    int index = 0;
    float baseEmission = 0;
	public void setWater (Transform s)
	{
        water = s;
	}
    void Start()
    {
        // The emitter's starting maxEnergy is kept as its on level, and zero serves as off.
        baseEmission = s.maxEnergy;
        s.maxEnergy = 0.0f;
    }

    public void HideWater()
    {
        foreach (Transform child in water)
        {
            if (child.GetComponent<MeshRenderer>())
                child.GetComponent<Renderer>().enabled = false;
        }
    }

    public IEnumerator StartWater()
    {
        k.ready = false;
        index = 0;
        s.maxEnergy = baseEmission;
        // StartWater has no yield, so its body runs as soon as it is called; the reveal itself
        // runs in DoSomething.
        StartCoroutine("DoSomething");
        return null;
    }
    IEnumerator DoSomething()
    {
        while (true)
        {
            // The first child shows at once and each next one after waterSpeed seconds; e.g. 5
            // children at 0.1 take 0.4 seconds. water must be set through setWater first.
            water.gameObject.transform.GetChild(index).GetComponent<Renderer>().enabled = true;
            index++;
            if (index >= water.gameObject.transform.childCount)
            {
                s.maxEnergy = 0.0f;
                k.ready = true;
                break;
            }
            yield return new WaitForSeconds(waterSpeed);
        }
    }
	// Update is called once per frame
	void Update ()
	{

    }

}
