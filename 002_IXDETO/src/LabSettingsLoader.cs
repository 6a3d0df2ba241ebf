/*
 * Reads one integer, the size attribute of a WebTexturePull element under a LabSettings root, from
 * a TextAsset assigned in the inspector, and exposes it read-only.
 */
using System.Xml;
using UnityEngine;


public class LabSettingsLoader : MonoSingleton<LabSettingsLoader>
{
    private const string LAB_SETTINGS = "LabSettings";
    private const string WEB_TEXTURE_PULL = "WebTexturePull";

    private const string SIZE = "size";

    public TextAsset settings;

    private int webTexturePullSize;

    public int WebTexturePullSize
    {
        get { return webTexturePullSize; }
    }

    /// <summary>
    /// Without an assigned asset, WebTexturePullSize stays 0.
    /// </summary>
    protected override void Init()
    {
        if (settings != null)
        {
            Parse();
        }
    }

    private void Parse()
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(settings.text);

        XmlNode settingsNode = doc.SelectSingleNode(LAB_SETTINGS);
        XmlNode webTexturePullNode = settingsNode.SelectSingleNode(WEB_TEXTURE_PULL);
        ParseWebTexturePull(webTexturePullNode);
    }

    private void ParseWebTexturePull(XmlNode webTexturePullNode)
    {
        XmlAttribute sizeAttribute = webTexturePullNode.Attributes[SIZE];

        int size;
        // A non-numeric size gives 0; a missing size attribute makes sizeAttribute null and
        // throws.
        int.TryParse(sizeAttribute.Value, out size);
        webTexturePullSize = size;
    }
}
