/*
 * On start, logs the value of every string that the StringInitializator singleton has loaded,
 * looking each one up by its key.
 */
using UnityEngine;

public class LocalizationTest : MonoBehaviour
{

	void Start () {
	
		StringInitializator stringInit = StringInitializator.instance;
		
		string[] keys = stringInit.GetStringsKeys();
		foreach(var key in keys) {
			LabInitializatorData.String _string = stringInit.GetStringById(key);
			if(_string != null) {
				Debug.Log("String value = " + _string.Value);
			}
		}
	}

	void Update () {
	
	}
}
