/*
 * Models a clickable grid cell at row/column i, j that carries a background color, a default
 * string value and an ordered list of script/method action pairs. CreateXMLElement and LoadFromXml
 * mirror each other. The element is a Button with i, j and backgroundColor attributes, a
 * DefaultValue child holding an id attribute and text, and an Actions child with one Action
 * element per pair.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;


namespace NewModelData {
    public class Button : ModelItemParent{
        /// <summary>
        /// Public and mutable; kept in the same RGBA(r, g, b, a) text form as the backgroundColor
        /// attribute.
        /// </summary>
        public static string DEFAULT_BACKGROUND_COLOR = "RGBA(0.448, 0.444, 0.444, 0.290)";
        private Value<string> defaultValue;
        private List<IXDETO.ActionPair> actions;

        public Button(int _i, int _j, string _backgroundColor, Value<string> _DefaultValue, List<IXDETO.ActionPair> _Actions): base(_i, _j, _backgroundColor){
            defaultValue = _DefaultValue;
            actions = _Actions;
        }

        public Value<string> DefaultValue {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
        public List<IXDETO.ActionPair> Actions {
            get { return actions; }
            set { actions = value; }
        }

        public override XmlElement CreateXMLElement(XmlDocument doc) {
            XmlElement buttonElem = doc.CreateElement("Button");
            buttonElem.SetAttribute("i", I.ToString());
            buttonElem.SetAttribute("j", J.ToString());
            buttonElem.SetAttribute("backgroundColor", BackgroundColor);

            XmlElement defaultValueElem = doc.CreateElement("DefaultValue");
			// Written by hand as an id attribute plus inner text; LoadFromXml hands this
			// DefaultValue node to Value<string>.LoadFromXml.
			defaultValueElem.SetAttribute ("id", DefaultValue.ID);
			defaultValueElem.InnerText = DefaultValue.mValue;
			buttonElem.AppendChild(defaultValueElem);

            XmlElement actionsElem = doc.CreateElement("Actions");

            foreach (var a in Actions) {
                XmlElement actionElem = doc.CreateElement("Action");
                actionElem.SetAttribute("script", a.Script);
                actionElem.SetAttribute("method", a.Method);
                actionsElem.AppendChild(actionElem);
            }
            buttonElem.AppendChild(actionsElem);
            return buttonElem;
        }

        public static Button LoadFromXml(XmlNode buttonNode) {
            int i, j;
            string backgroundColor;
            Value<string> defaultValue;
            XmlAttributeCollection attr = buttonNode.Attributes;
            // int.Parse throws on a malformed i or j, and a missing attribute or missing Actions
            // child throws on null, so a malformed element throws here instead of loading with
            // defaults.
            i = int.Parse(attr.GetNamedItem("i").Value);
            j = int.Parse(attr.GetNamedItem("j").Value);
            backgroundColor = attr.GetNamedItem("backgroundColor").Value;
            XmlNode defValueNode = buttonNode.SelectSingleNode("DefaultValue");
            defaultValue = Value<string>.LoadFromXml<string>(defValueNode, "DefaultValue");
            List<IXDETO.ActionPair> actions = new List<IXDETO.ActionPair>();
            XmlNode actionsNode = buttonNode.SelectSingleNode("Actions");
            XmlNodeList actionsList = actionsNode.SelectNodes("Action");
            // An empty Actions element yields an empty list, and document order sets the order of
            // the actions.
            foreach (XmlNode actionNode in actionsList) {
                string script = actionNode.Attributes.GetNamedItem("script").Value;
                string method = actionNode.Attributes.GetNamedItem("method").Value;
                actions.Add(new IXDETO.ActionPair(script, method));
            }
            return new Button(i, j, backgroundColor, defaultValue, actions);
        }

        public override ModelItemParent CreateClone() {
            return CreateClone(I, J);
        }
        public override ModelItemParent CreateClone(int _i, int _j) {
            // The clone gets new coordinates but shares the same Actions list instance with the
            // original, so editing one list changes both.
            return new NewModelData.Button(_i, _j, BackgroundColor, DefaultValue, Actions);
        }
    }
}
