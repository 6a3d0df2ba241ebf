using UnityEngine;

public class TextureOffset : MonoBehaviour {
	
	public float OffsetPercent;
	
	public Renderer rend;
	
	// Use this for initialization
	void Start () 
	{
		rend = GetComponent<Renderer>();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// OffsetPercent is used directly as the horizontal UV offset. 1 is one full texture width.
		rend.material.SetTextureOffset ("_MainTex", new Vector2(OffsetPercent,0));
		
	}
}
