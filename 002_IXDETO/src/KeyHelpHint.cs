using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Key help widget
/// </summary>
public class KeyHelpHint : BaseHelpHint  {

    /// <summary>
    /// Gets or sets the key.
    /// </summary>
    /// <value>The key.</value>
    public string Key {get; set;}

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    public string Description {get; set;}

   

    /// <summary>
    /// Parse the specified keyHintsNodeList.
    /// </summary>
    /// <param name="keyHintsNodeList">Key hints node list.</param>
    public static List<KeyHelpHint> Parse(XmlNodeList keyHintsNodeList)
    { 
        List<KeyHelpHint> keyHelpList = new List<KeyHelpHint>();

        // An entry with no Key or no Description child is skipped silently; empty text is still
        // accepted.
        foreach (XmlNode keyHint in keyHintsNodeList)
        {
            XmlNode keyNode = keyHint.SelectSingleNode("Key");

            if (keyNode != null)
            {
                // InnerText joins all nested text, so markup inside Key is flattened.
                string keyContent = keyNode.InnerText;

                XmlNode descriptionNode = keyHint.SelectSingleNode("Description");
                if (descriptionNode != null)
                {
                    string description = descriptionNode.InnerText;
                    keyHelpList.Add (new KeyHelpHint {Key = keyContent, Description = description});
                }
            }
            
        }

        return keyHelpList;
          
    }
}
