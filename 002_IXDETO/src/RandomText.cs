/*
 * Every TickRate seconds from start, shows a random integer from MinValue to MaxValue inclusive on
 * this object's TextMesh.
 */
using UnityEngine;

public class RandomText : MonoBehaviour
{
    public int MinValue;
    public int MaxValue = 9;
    
	// Updates will occur every TickRate seconds
    public float TickRate = 0.3f;
    
    private TextMesh Txt;

    void Start()
    {
        Txt = GetComponent<TextMesh>();
        InvokeRepeating("Tick", 0, TickRate);
    }

    void Tick()
    {
        // Integer Random.Range excludes its maximum, hence the +1: with the defaults the digits 0
        // to 9.
        Txt.text = Random.Range(MinValue, MaxValue+1).ToString();
    }
    
}
