using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

/// <summary>
/// Reads a list of records from XML: each child of the root element becomes one T, and each of
/// its child elements (or, with fromAttributes, its attributes) sets the public field of the same
/// name. Other names are skipped.
/// </summary>
public class XmlParser
{
    public static List<T> ReadFromText<T>(string text, bool fromAttributes, bool ignoreCase) where T : new()
    {
        var result = new List<T>();

        var doc = new XmlDocument();
        // No resolver, so external entities and DTDs in the XML are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(text);

        BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
        if (ignoreCase)
        {
            flags |= BindingFlags.IgnoreCase;
        }

        foreach (XmlNode itemNode in doc.DocumentElement.ChildNodes)
        {
            if (itemNode.NodeType != XmlNodeType.Element)
            {
                continue;
            }

            T item = new T();
            var valueNodes = fromAttributes ? (IEnumerable<XmlNode>)ToList(itemNode.Attributes) : ToList(itemNode.ChildNodes);
            foreach (XmlNode valueNode in valueNodes)
            {
                FieldInfo field = typeof(T).GetField(valueNode.Name, flags);
                if (field != null)
                {
                    field.SetValue(item, ConvertValue(valueNode.InnerText, field.FieldType));
                }
            }
            result.Add(item);
        }

        return result;
    }

    private static List<XmlNode> ToList(System.Collections.IEnumerable nodes)
    {
        var list = new List<XmlNode>();
        foreach (XmlNode node in nodes)
        {
            if (node.NodeType == XmlNodeType.Element || node.NodeType == XmlNodeType.Attribute)
            {
                list.Add(node);
            }
        }
        return list;
    }

    private static object ConvertValue(string value, Type type)
    {
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
