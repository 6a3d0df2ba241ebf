/*
 * Models a text grid cell with coordinates i, j, a background color and a default string value. It
 * is saved as a Label element with a DefaultValue child that holds the id attribute and the text,
 * the same DefaultValue layout Button uses, without actions.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace NewModelData {
    [Serializable]
    public class Label : ModelItemParent {
        /// <summary>
        /// Public and mutable; kept in the same RGBA text form as the backgroundColor attribute.
        /// </summary>
        public static string DEFAULT_BACKGROUND_COLOR = "RGBA(0.278, 0.278, 0.278, 0.784)";
        /// <summary>
        /// SerializeField, together with Serializable on the class, lets Unity's serializer store
        /// this private field.
        /// </summary>
        [SerializeField]
        private Value<string> defaultValue;

        public Label(int _i, int _j, string _backgroundColor, Value<string> _defaultValue): base(_i, _j, _backgroundColor) {
            defaultValue = _defaultValue;
        }

        public Value<string> DefaultValue {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        public override XmlElement CreateXMLElement(XmlDocument doc) {
            XmlElement labelElem = doc.CreateElement("Label");
            labelElem.SetAttribute("i", I.ToString());
            labelElem.SetAttribute("j", J.ToString());
            labelElem.SetAttribute("backgroundColor", BackgroundColor);

			XmlElement defaultValueElem = doc.CreateElement ("DefaultValue");
			defaultValueElem.SetAttribute("id", defaultValue.ID);
			defaultValueElem.InnerText = defaultValue.mValue;
			labelElem.AppendChild (defaultValueElem);

            return labelElem;
        }

        public static Label LoadFromXml(XmlNode labelNode) {
            int i, j;
            string backgroundColor;
            Value<string> defaultValue;
            XmlAttributeCollection attr = labelNode.Attributes;
            // int.Parse throws on a malformed i or j, and a missing attribute throws on null
            // rather than falling back to a default.
            i = int.Parse(attr.GetNamedItem("i").Value);
            j = int.Parse(attr.GetNamedItem("j").Value);
            backgroundColor = attr.GetNamedItem("backgroundColor").Value;
            XmlNode defValueNode = labelNode.SelectSingleNode("DefaultValue");
            defaultValue = Value<string>.LoadFromXml<string>(defValueNode, "DefaultValue");
            return new Label(i, j,  backgroundColor, defaultValue);
        }

        public override ModelItemParent CreateClone() {
            return CreateClone(I,J);
        }
        public override ModelItemParent CreateClone(int _i, int _j) {
            // The clone takes new coordinates and is given the same DefaultValue as the original.
            return new Label(_i, _j, BackgroundColor, DefaultValue);
        }
    }
}
