/*
 * Scrolls the material's _MainTex and _BumpMap offsets along X at speeduplayer, and _DecalTex at
 * speeddownlayer, from elapsed game time. Only the size of each speed counts, since the sign comes
 * from direction.
 */
using UnityEngine;

public class moveTexture : MonoBehaviour {


	public float speeduplayer = 0.5f; 
	public float speeddownlayer = 0.5f;
	public bool direction=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// With direction true the offset moves toward negative X, so at 4 seconds and speed 0.5 it
		// is -2.
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(Time.time*Mathf.Abs(speeduplayer)*(direction?-1:1), 0f));
		GetComponent<Renderer>().material.SetTextureOffset("_DecalTex", new Vector2(Time.time*Mathf.Abs(speeddownlayer)*(direction?-1:1), 0));
		GetComponent<Renderer>().material.SetTextureOffset("_BumpMap", new Vector2(Time.time*Mathf.Abs(speeduplayer)*(direction?-1:1), 0f));
	}
}
