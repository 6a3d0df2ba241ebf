/*
 * Holds a mutable integer x/y pair and converts it to and from a Coordinates element with x and y
 * attributes, for use through IXMLElement.
 */
using System.Xml;

public class Coordinates : IXMLElement {
    private int x = 0;
    private int y = 0;

    public Coordinates(int _x, int _y) {
        x = _x;
        y = _y;
    }

    public int X {
        set { x = value; }
        get { return x; }
    }

    public int Y {
        set { y = value; }
        get { return y; }
    }

    public XmlElement CreateXMLElement(XmlDocument doc) {
        XmlElement coordinatesElem = doc.CreateElement("Coordinates");
        coordinatesElem.SetAttribute("x", x.ToString());
        coordinatesElem.SetAttribute("y", y.ToString());
        return coordinatesElem;
    }

    /// <summary>
    /// An attribute that fails to parse becomes 0, so x="abc" y="7" loads as (0, 7); a missing
    /// attribute makes GetNamedItem return null, and the Value read then throws.
    /// </summary>
    public static Coordinates LoadFromXml(XmlNode coordinatesNode) {
        string xText = coordinatesNode.Attributes.GetNamedItem("x").Value;
        string yText = coordinatesNode.Attributes.GetNamedItem("y").Value;
        int x;
        bool parsed = int.TryParse(xText, out x);
        if (!parsed) {
            x = 0;
        }
        int y;
        parsed = int.TryParse(yText, out y);
        if (!parsed) {
            y = 0;
        }
        return new Coordinates(x, y);
    }
}
