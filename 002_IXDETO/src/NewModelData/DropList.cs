/*
 * Models a drop-down grid cell whose values are typed by T: an initial value, a standard value and
 * a list of other selectable values, plus the input type name and normal and error background
 * colors. CreateXMLElement writes a DropList element with those attributes and a Values child
 * holding the initial and standard values followed by an OtherValues group. LoadFromXml reads the
 * same shape but picks the concrete T itself from the inputType attribute, so the T a caller names
 * on the static call does not decide the result type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace NewModelData {
    public class DropList<T> : ModelItemParent {
        /// <summary>
        /// Kept as the raw text from XML or the caller; only LoadFromXml interprets it, by mapping
        /// it to the InputType enum.
        /// </summary>
        private string inputType;
        private string errorBackgroundColor;

        private Value<T> initValue;
        private Value<T> standartValue;
        private List<Value<T>> otherValues;
        /// <summary>
        /// Stores every argument as given, with no check for null values or for a mismatch between
        /// inputType and T, and logs each creation.
        /// </summary>
        public DropList(int _i, int _j, string _inputType, string _backgroundColor, string _errorBackgroundColor, Value<T> _initValue, Value<T> _standartValue, List<Value<T>> _otherValues)
                : base(_i, _j, _backgroundColor) {
            InputType = _inputType;
            ErrorBackgroundColor = _errorBackgroundColor;
            InitValue = _initValue;
            StandartValue = _standartValue;
            OtherValues = _otherValues;
            Debug.Log(string.Format("Create dropList i = {0} ; j = {1} ; inputvalues = {2} ; backgroundColor = {3} errorBackColor = {4}", _i, _j, _inputType, _backgroundColor, _errorBackgroundColor));
        }

        public string InputType {
            get { return inputType; }
            set { inputType = value; }
        }
        public string ErrorBackgroundColor {
            get { return errorBackgroundColor; }
            set { errorBackgroundColor = value; }
        }
        public Value<T> InitValue {
            get { return initValue; }
            set { initValue = value; }
        }
        public Value<T> StandartValue {
            get { return standartValue; }
            set { standartValue = value; }
        }
        public List<Value<T>> OtherValues {
            get { return otherValues; }
            set { otherValues = value; }
        }

        public override XmlElement CreateXMLElement(XmlDocument doc) {
            XmlElement dropListElem = doc.CreateElement("DropList");
            dropListElem.SetAttribute("i", I.ToString());
            dropListElem.SetAttribute("j", J.ToString());
            dropListElem.SetAttribute("inputType", InputType);
            dropListElem.SetAttribute("backgroundColor", BackgroundColor);
            dropListElem.SetAttribute("errorBackgroundColor", ErrorBackgroundColor);


            XmlElement valuesElem = doc.CreateElement("Values");
			// The initial and standard values are written before OtherValues, each by the value's
			// own CreateXMLElement.
			valuesElem.AppendChild(initValue.CreateXMLElement(doc));
			valuesElem.AppendChild(standartValue.CreateXMLElement(doc));

            XmlElement otherValuesElem = doc.CreateElement("OtherValues");
            // An empty otherValues list still writes an empty OtherValues element, which loads
            // back as an empty list.
            foreach (Value<T> item in otherValues) {
                otherValuesElem.AppendChild(item.CreateXMLElement(doc));
            }
            valuesElem.AppendChild(otherValuesElem);
            dropListElem.AppendChild(valuesElem);


            return dropListElem;
        }

        public static ModelItemParent LoadFromXml(XmlNode dropListNode) {
            int i, j;
            string inputType, backgroundColor, errorBackgroundColor;
            XmlAttributeCollection attr = dropListNode.Attributes;
            i = int.Parse(attr.GetNamedItem("i").Value);
            j = int.Parse(attr.GetNamedItem("j").Value);
            inputType = attr.GetNamedItem("inputType").Value;
            backgroundColor = attr.GetNamedItem("backgroundColor").Value;
            errorBackgroundColor = attr.GetNamedItem("errorBackgroundColor").Value;

            XmlNode valuesNode = dropListNode.SelectSingleNode("Values");
            XmlNode initValueNode = valuesNode.SelectSingleNode("InitValue");
            XmlNode standartValueNode = valuesNode.SelectSingleNode("StandartValue");
            // Values and OtherValues must both exist; a missing one is null, and the
            // SelectSingleNode or SelectNodes call on it throws.
            XmlNode otherValuesNode = valuesNode.SelectSingleNode("OtherValues");
            XmlNodeList otherValuesList = otherValuesNode.SelectNodes("OtherValue");
            Debug.Log("sdf");
            // An unknown inputType falls back to None. For example, a text that maps to Integer
            // builds a DropList<int> whose values are each read with Value<int>.LoadFromXml, while
            // None or any unhandled type returns null, which callers must check.
            switch (OtherUtils.StringToEnumValue<InputType>(inputType, NewModelData.InputType.None)) {
                case NewModelData.InputType.Float: {
                        Value<float> initValue = Value<float>.LoadFromXml<float>(initValueNode, "InitValue");
                        Value<float> standartValue = Value<float>.LoadFromXml<float>(standartValueNode, "StandartValue");
                        List<Value<float>> others = new List<Value<float>>();
                        foreach (XmlNode otherNode in otherValuesList) {
                            others.Add(Value<float>.LoadFromXml<float>(otherNode, "OtherValue"));
                        }
                        // The original inputType text is passed on unchanged, so it is written
                        // back as-is on the next save.
                        return new DropList<float>(i, j, inputType, backgroundColor, errorBackgroundColor, initValue, standartValue, others);
                    }
                case NewModelData.InputType.Integer: {
                        Value<int> initValue = Value<int>.LoadFromXml<int>(initValueNode, "InitValue");
                        Value<int> standartValue = Value<int>.LoadFromXml<int>(standartValueNode, "StandartValue");

                        List<Value<int>> others = new List<Value<int>>();
                        foreach (XmlNode otherNode in otherValuesList) {
                            others.Add(Value<int>.LoadFromXml<int>(otherNode, "OtherValue"));
                        }
                        return new DropList<int>(i, j, inputType, backgroundColor, errorBackgroundColor, initValue, standartValue, others);
                    }
                case NewModelData.InputType.String: {
                        Value<string> initValue = Value<string>.LoadFromXml<string>(initValueNode, "InitValue");
                        Value<string> standartValue = Value<string>.LoadFromXml<string>(standartValueNode, "StandartValue");
                        List<Value<string>> others = new List<Value<string>>();
                        foreach (XmlNode otherNode in otherValuesList) {
                            others.Add(Value<string>.LoadFromXml<string>(otherNode, "OtherValue"));
                        }
                        return new DropList<string>(i, j, inputType, backgroundColor, errorBackgroundColor, initValue, standartValue, others);
                    }
                case NewModelData.InputType.None:
                default:
                    return null;
            }
        }

        public override ModelItemParent CreateClone() {
            return CreateClone(I, J);
        }
        public override ModelItemParent CreateClone(int _i, int _j) {
            // The clone gets new coordinates but shares the same OtherValues list instance with
            // the original.
            return new DropList<T>(_i, _j, InputType, BackgroundColor, ErrorBackgroundColor, InitValue, StandartValue, OtherValues);
        }
    }
}
