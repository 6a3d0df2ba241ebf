/*
 * Shows MinValue on a TextMesh, then after Call adds a random step from range every 0.1 to 0.15
 * seconds until the value passes MaxValue.
 */
using UnityEngine;
using System.Collections;

public class D0824_Amp : MonoBehaviour {

	public TextMesh NumMesh;//文字
	public float MinValue = 0;
	public float MaxValue = 2.3f;
	public Vector2 range = new Vector2 (0.1f, 0.2f);
	private float currentvalue ;
	// Use this for initialization
	void Start () {
		NumMesh.text = MinValue.ToString ("0.0");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void Call(){
		StartCoroutine ("ChangeValue");
	}
	IEnumerator ChangeValue(){
		// Counting starts from zero, not MinValue, and is never reset; the last shown value may
		// exceed MaxValue.
		while (currentvalue <= MaxValue)
		{
			currentvalue+=Random.Range(range.x,range.y);
			NumMesh.text = currentvalue.ToString("0.0");
			yield return new WaitForSeconds(Random.Range(0.1f,0.15f));
		}
	}
}
