using UnityEngine;
using System.Collections;
using System.IO;

public class LocalizeTest : MonoBehaviour
{
    public LocalizeTest()
	{

	}

	// Use this for initialization
	void Start()
	{
		Debug.LogWarning(Time.time);
		StartCoroutine (Parse());
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	IEnumerator Parse()
	{
		// Scans every XML file under the data path synchronously before the first yield.
		var files = Directory.GetFiles(Application.dataPath,"*.xml", SearchOption.AllDirectories);
		foreach(var file in files)
		{
			Debug.LogWarning(file);
		}
		Debug.LogWarning(Time.time);
		yield return 0;
	}
}
