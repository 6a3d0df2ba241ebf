/*
 * Implementers return an XmlElement built for the given XmlDocument.
 */
using System.Xml;

public interface IXMLElement
{
    XmlElement CreateXMLElement(XmlDocument doc);
}
