/*
 * Reads an integer revision number from a text file under the application data folder at start and
 * shows it in a label as a three-part version string.
 */
using UnityEngine;
using System.IO;

public class MainInterfaceRevision : MonoSingleton<MainInterfaceRevision>
{
	public UILabel label;

	private string FILE_NAME = @"/Data/revision.txt";
	private int FIRST_NUMBER = 0;

	// Use this for initialization
	void Start()
	{
		try
		{
			StreamReader s = new StreamReader(
				Application.dataPath + FILE_NAME);

			int revisionNumber = int.Parse(s.ReadToEnd());

			s.Close();


			// For a file holding 2345 the parts are 0, 1 + 2345/1000 = 3 and 2345 % 1000 = 345,
			// giving "ver: 0.3.345".
			string fullNumber = string.Format("Увлекательная реальность. ver: {0}.{1}.{2} © ООО \"Пример\". 2013-2014 г.", FIRST_NUMBER,
				1 +revisionNumber/1000, revisionNumber%1000);

			// set label
			label.text = fullNumber;
		}
		catch(System.Exception)
		{
		}
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
