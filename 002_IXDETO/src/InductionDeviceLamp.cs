/*
 * Brightens the lamp glow with magnet speed: each frame, every shine's _TintColor alpha becomes
 * 3.5 times the speed capped at 0.5, so 0.2 gives 0.7 and the maximum is 1.75, keeping the first
 * shine's RGB.
 */
using UnityEngine;

public class InductionDeviceLamp : MonoBehaviour {

    public InductionDeviceMagnet magnet;
    public GameObject[] shines;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        float _speed = magnet.Speed < InductionDeviceMagnet.MAX_SPEED ? magnet.Speed : InductionDeviceMagnet.MAX_SPEED;

        Color color = shines[0].GetComponent<MeshRenderer>().material.GetColor("_TintColor");
        Color co = new Color(color.r, color.g, color.b, 3.5f * _speed);
        foreach(GameObject shine in shines)
            shine.GetComponent<MeshRenderer>().material.SetColor("_TintColor", co);
    }
}
