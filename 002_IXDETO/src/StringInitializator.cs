/*
 * When the singleton initializes, and again on Reload, loads localized strings from a Resources
 * XML asset under XML/folder/locale/STRINGS into a dictionary keyed by Id. A lookup returns the
 * matching record, or null with a warning. SaveToXml writes a list as a Strings root holding
 * String elements with Id and Value children.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

public class StringInitializator : MonoSingleton<StringInitializator>
{
	private TextAsset currentXML;

	public string LAB_FOLDER_NAME = "Localization";
	public string LOCALE = "RUSSIAN";

	private string STRINGS = "STRINGS";

	private Dictionary<string, LabInitializatorData.String> strings = new Dictionary<string, LabInitializatorData.String>();

	/// <summary>
	/// Загружает xml файл
	/// </summary>
	/// <param name="ASSET_NAME">XML файл</param>
	private TextAsset LoadTextAsset (string ASSET_NAME) {
		// Resources.Load gives null when nothing exists at the path, which with the defaults is
		// XML/Localization/RUSSIAN/STRINGS.
		return (Resources.Load ("XML/" + LAB_FOLDER_NAME + "/" + LOCALE + "/" + ASSET_NAME) as TextAsset);
	}

	/// <summary>
	/// Парсинг STRINGS.xml
	/// </summary>
	private void  ParseStrings () {
		TextAsset asset = LoadTextAsset(STRINGS);
		currentXML = asset;
		List<LabInitializatorData.String> ListStrings = XmlParser.ReadFromText<LabInitializatorData.String> (asset.text, false, false);
		
		// Rebuilt from scratch, so Reload drops keys that are missing from the new file;
		// Dictionary.Add throws on a repeated Id.
		strings = new Dictionary<string, LabInitializatorData.String>();
		foreach (var _string in ListStrings)
		{
			strings.Add (_string.Id, _string);
		}    
	}

	public void SaveToXml(List<LabInitializatorData.String> _strings, string path) {
		XmlDocument xmlDoc = new XmlDocument (); //xmlDoc is the new xml document.
		XmlNode rootNode = xmlDoc.CreateElement( "Strings"); //root node is created.
		
		
		foreach (var _string in _strings) {
			XmlElement StringElement = xmlDoc.CreateElement("String");
			XmlElement IdElement = xmlDoc.CreateElement ("Id");
			IdElement.InnerText = _string.Id;
			XmlElement ValueElement = xmlDoc.CreateElement("Value");
			ValueElement.InnerText = _string.Value;

			StringElement.AppendChild(IdElement);
			StringElement.AppendChild(ValueElement);

			rootNode.AppendChild(StringElement);			
		}
        
		xmlDoc.AppendChild(rootNode);
		
		// XmlDocument.Save overwrites any file already at path.
		xmlDoc.Save (path);
	}

	public TextAsset GetCurrentXML() {
		return currentXML;
	}

	public string GetCurrentPath() {
		return "XML/" + LAB_FOLDER_NAME + "/" + LOCALE + "/";
	}

	public LabInitializatorData.String GetStringById(string id) {
		LabInitializatorData.String resultString;
		
		// TryGetValue leaves resultString null when the id is absent, which triggers the warning.
		strings.TryGetValue(id, out resultString);

		if(resultString == null) {
			Debug.LogWarning("String with ID = " + id + " no found");
		}
		
		return resultString;
	}

	public string[] GetStringsKeys () {
		return strings.Keys.ToArray ();
	}




	protected override void Init() {
		ParseStrings();
	}

	public void Reload() {		
		ParseStrings ();
	}
}
