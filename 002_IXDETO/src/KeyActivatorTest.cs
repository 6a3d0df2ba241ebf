/*
 * Runs IsKeyValid on each line of a text asset at start and logs every line as valid or not valid.
 */
using System;
using UnityEngine;


public class KeyActivatorTest : MonoBehaviour
{
	public TextAsset keys;

	private void Start()
	{
		// Split on '\n' leaves any '\r' in place, and a trailing newline adds an empty final entry
		// that is checked too.
		var split = keys.text.Split('\n');
		var keyActivator = new KeyActivatorUtils();
		foreach(var key in split)
		{
			var result = keyActivator.IsKeyValid(key);
			if(result)
			{
				Debug.LogWarning(key + " VALID");
			}
			else
			{
				Debug.LogError(key + " NOT VALID");
			}
		}
	}

	private void Update()
	{
	}
}
