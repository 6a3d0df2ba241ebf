/*
 * Counts a number shown in this TextMesh and in Shadow up from 0 to a target over TimeToCalculate
 * seconds, fast at first and slower near the end. It then shows the exact target, or a given final
 * text.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

[RequireComponent(typeof(TextMesh))]
public class L0704_TextWithShadowCounter : MonoBehaviour {

	public float TimeToCalculate = 3;
	public TextMesh Shadow;

	private TextMesh textMesh;
	private float startTime;
	private float targetCount;
	private string targetText;


	void Start () {
		textMesh = GetComponent<TextMesh>();
		SetCount(0);
	}

	/// <summary>
	/// Running coroutines are not stopped. Because they read the same fields, a new call retargets
	/// any counter still running, but each one still writes its own final text.
	/// </summary>
	public void SetCount(float count){
		startTime = Time.time;
		targetCount = count;

		StartCoroutine(UpdateCount());
	}
	
	public void SetTextWithCounting(float maxVal, string text){
		startTime = Time.time;
		targetCount = maxVal;
		targetText = text;
		
		StartCoroutine(UpdateText());
	}
	
	IEnumerator UpdateCount(){
		while(Time.time < startTime + TimeToCalculate){
			float ratio = (Time.time - startTime) / TimeToCalculate;
			
			// A fourth root eases the count: at a quarter of the time, 0.25 becomes about 0.71, so
			// a target of 100 shows 71.
			ratio = Mathf.Sqrt(Mathf.Sqrt(ratio));
			
			float curCount = Mathf.Round(ratio * targetCount);
			
			textMesh.text = curCount.ToString(CultureInfo.InvariantCulture);
			Shadow.text = curCount.ToString(CultureInfo.InvariantCulture);
			yield return null;
		}
		
		textMesh.text = targetCount.ToString(CultureInfo.InvariantCulture);	
		Shadow.text = targetCount.ToString(CultureInfo.InvariantCulture);	
	}
	
	IEnumerator UpdateText(){
		
		while(Time.time < startTime + TimeToCalculate){
			float ratio = (Time.time - startTime) / TimeToCalculate;
			
			ratio = Mathf.Sqrt(Mathf.Sqrt(ratio));
			
			float curCount = Mathf.Round(ratio * targetCount);
			
			textMesh.text = curCount.ToString(CultureInfo.InvariantCulture);		
			Shadow.text = curCount.ToString(CultureInfo.InvariantCulture);					
			yield return null;
		}
		
		textMesh.text = targetText;	
		Shadow.text = targetText;
	}
}
