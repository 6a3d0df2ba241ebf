using UnityEngine;

public class LightningBolt : MonoBehaviour {

	// Use this for initialization

	public LightningBolt()
	{}

	void Start () {



        Material lightningMaterial = GetComponent<Renderer>().material;
        // Renderer.material gives this renderer its own copy, so each bolt gets a separate seed in
        // 0–1000.
        lightningMaterial.SetFloat("_StartSeed", Random.value * 1000f);
        GetComponent<Renderer>().material = lightningMaterial;
	}

	// Update is called once per frame
	void Update () {
	}
}
