using UnityEngine;
using System.IO;

public class VersionLoader : MonoBehaviour
{
    public UILabel label;
	
	// Use this for initialization
	void Start ()
    {
        string path;
#if UNITY_ANDROID || UNITY_IOS
            path = Application.persistentDataPath + "/version.txt";
		if (File.Exists(path))
        {
			string fileString = System.IO.File.ReadAllText(path);
            label.text = fileString;
        }
#else
        path = Application.dataPath + "/StreamingAssets/UDF/version.txt";
        if (File.Exists(path))
        {
            string fileString = System.IO.File.ReadAllText(path);
            label.text = fileString;
        }
#endif
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
