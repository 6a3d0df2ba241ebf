/*
 * Reads hint XML: Parse turns each KeyHint element under a Hints element into a hint object, and
 * Helps parses CommonHintsXML once and caches the list, so every caller shares it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class HelpDialogParser : MonoBehaviour 
{
    public TextAsset CommonHintsXML;

    private List<BaseHelpHint> allHelps;
    public List<BaseHelpHint> Helps
    {
        get
        {
            if (allHelps == null)
            {
                ParseAllHelps();
            }
            return allHelps;
        }
    }

    private void ParseAllHelps()
    { 
        allHelps = Parse(CommonHintsXML.text);
    }

    public List<BaseHelpHint> Parse(string xml)
    {
        List<BaseHelpHint> baseHelpHints = new List<BaseHelpHint>();

        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched while loading.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(xml);
        XmlNode root = xmlDocument.DocumentElement;

        // The // path matches Hints/KeyHint at any depth; a KeyHint with no Key or Description
        // child is dropped.
        XmlNodeList keyHintsNodeList = root.SelectNodes("//Hints/KeyHint");

        List<KeyHelpHint> keyHelpList = KeyHelpHint.Parse(keyHintsNodeList);


        baseHelpHints.AddRange(keyHelpList.ToArray());

        return baseHelpHints;

    }



	// Use this for initialization
	void Start () 
    { 
	}

	// Update is called once per frame
	void Update () 
    {
	}
}
