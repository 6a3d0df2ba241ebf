/*
 * Models an editable grid cell typed by T, with an initial and a standard value, a deviation and a
 * change step, two auto-check flags and normal and error background colors. Numeric inputs (int
 * and float) carry all four values. String inputs use the shorter constructor and never write,
 * read or clone the deviation and step values. LoadFromXml maps the inputType attribute to the
 * InputType enum and builds Input<float>, Input<int> or Input<string>, returning null for anything
 * else; CreateXMLElement writes the matching shape back.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace NewModelData {
    public class Input<T> : ModelItemParent {
        private bool autoCheck;
        private bool autoCheckBackgroundChange;
        private string inputType;
        private string errorBackgroundColor;
        private Value<T> initValue;
        private Value<T> standartValue;
        private Value<T> deviationValue;
        private Value<T> deltaChangeValue;

        /// <summary>
        /// Numeric constructor: runs the nine-argument constructor first, then stores the deviation
        /// and change-step values.
        /// </summary>
        public Input(int _i, int _j, string _inputType, string _backgroundColor, string _errorBackgroundColor, Value<T> _initValue, Value<T> _standartValue, bool _autoCheck, bool _autoCheckBackgroundChange, Value<T> _deviationValue, Value<T> _deltaChangeValue): this(_i, _j, _inputType, _backgroundColor, _errorBackgroundColor, _initValue, _standartValue, _autoCheck, _autoCheckBackgroundChange) {
            deviationValue = _deviationValue;
            deltaChangeValue = _deltaChangeValue;
        }

        /// <summary>
        /// String constructor: deviationValue and deltaChangeValue are left unassigned, which is
        /// why CreateXMLElement and CreateClone skip them when T is string.
        /// </summary>
        public Input(int _i, int _j, string _inputType, string _backgroundColor, string _errorBackgroundColor, Value<T> _initValue, Value<T> _standartValue, bool _autoCheck, bool _autoCheckBackgroundChange): base(_i, _j, _backgroundColor) {
            InputType = _inputType;
            ErrorBackgroundColor = _errorBackgroundColor;
            InitValue = _initValue;
            StandartValue = _standartValue;
            AutoCheck = _autoCheck;
            AutoCheckBackgroundChange = _autoCheckBackgroundChange;
        }

        public bool AutoCheck {
            get { return autoCheck; }
            set { autoCheck = value; }
        }
        public bool AutoCheckBackgroundChange {
            get { return autoCheckBackgroundChange; }
            set { autoCheckBackgroundChange = value; }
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
        public Value<T> DeviationValue {
            get { return deviationValue; }
            set { deviationValue = value; }
        }
        public Value<T> DeltaChangeValue {
            get { return deltaChangeValue; }
            set { deltaChangeValue = value; }
        }

        /// <summary>
        /// Attributes come first (coordinates, type, colors, then the two flags); the value
        /// children follow in the order init, standard, deviation, delta.
        /// </summary>
        public override XmlElement CreateXMLElement(XmlDocument doc) {
            XmlElement inputElem = doc.CreateElement("Input");
            inputElem.SetAttribute("i", I.ToString());
            inputElem.SetAttribute("j", J.ToString());
            inputElem.SetAttribute("inputType", InputType);
            inputElem.SetAttribute("backgroundColor", BackgroundColor);
            inputElem.SetAttribute("errorBackgroundColor", ErrorBackgroundColor);
            // bool.ToString writes True or False, which bool.TryParse in LoadFromXml reads back
            // case-insensitively.
            inputElem.SetAttribute("autoCheck", AutoCheck.ToString());
            inputElem.SetAttribute("autoCheckBackgroundChange", AutoCheckBackgroundChange.ToString());
            
            XmlElement initValueElem = InitValue.CreateXMLElement(doc);
            XmlElement standardValueElem = StandartValue.CreateXMLElement(doc);
            inputElem.AppendChild(initValueElem);
            inputElem.AppendChild(standardValueElem);

            // Only int and float inputs write DeviationValue and DeltaChangeValue, matching the
            // Float and Integer branches of LoadFromXml; any other T, such as string, writes just
            // the initial and standard values.
            if (typeof(T) ==typeof(int)|| typeof(T) == typeof(float)) {
                XmlElement deviationValueElem = DeviationValue.CreateXMLElement(doc);
                XmlElement deltaValueElem = DeltaChangeValue.CreateXMLElement(doc);
                inputElem.AppendChild(deviationValueElem);
                inputElem.AppendChild(deltaValueElem);
            }
            return inputElem;
        }

        /// <summary>
        /// Missing i, j, inputType or color attributes make GetNamedItem return null, and the Value
        /// read throws; a malformed i or j throws from int.Parse.
        /// </summary>
        public static ModelItemParent LoadFromXml(XmlNode inputNode) {
            int i, j;
            string inputType, backgroundColor, errorBackgroundColor;
            bool autoCheck = false, autoCheckBackgroundChange = false;

            XmlAttributeCollection attr = inputNode.Attributes;
            i = int.Parse(attr.GetNamedItem("i").Value);
            j = int.Parse(attr.GetNamedItem("j").Value);
            inputType = attr.GetNamedItem("inputType").Value;
            backgroundColor = attr.GetNamedItem("backgroundColor").Value;
            errorBackgroundColor = attr.GetNamedItem("errorBackgroundColor").Value;
            bool parse;
            // An unparseable flag, such as autoCheck="yes", leaves the false default in place; a
            // missing attribute still throws on null.
            if (bool.TryParse(attr.GetNamedItem("autoCheck").Value, out parse)) {
                autoCheck = parse;
            }
            if (bool.TryParse(attr.GetNamedItem("autoCheckBackgroundChange").Value, out parse)) {
                autoCheckBackgroundChange = parse;
            }

            // The result type follows inputType, not the T named on this static call; an unknown
            // inputType falls back to None and yields null.
            switch (OtherUtils.StringToEnumValue<InputType>(inputType, NewModelData.InputType.None)) {
                case NewModelData.InputType.Float: {
                        // Each value is read from a direct child of the Input element with that
                        // name; a missing child passes null into Value<float>.LoadFromXml.
                        Value<float> initValue = Value<float>.LoadFromXml<float>(inputNode.SelectSingleNode("InitValue"), "InitValue");
                        Value<float> standartValue = Value<float>.LoadFromXml<float>(inputNode.SelectSingleNode("StandartValue"), "StandartValue");
                        Value<float> deviationValue = Value<float>.LoadFromXml<float>(inputNode.SelectSingleNode("DeviationValue"), "DeviationValue");
                        Value<float> deltaValue = Value<float>.LoadFromXml<float>(inputNode.SelectSingleNode("DeltaChangeValue"), "DeltaChangeValue");
                        return new Input<float>(i, j, inputType, backgroundColor, errorBackgroundColor, initValue, standartValue, autoCheck, autoCheckBackgroundChange, deviationValue, deltaValue);
                    }
                case NewModelData.InputType.Integer: {
                        Value<int> initValue = Value<int>.LoadFromXml<int>(inputNode.SelectSingleNode("InitValue"), "InitValue");
                        Value<int> standartValue = Value<int>.LoadFromXml<int>(inputNode.SelectSingleNode("StandartValue"), "StandartValue");

                        Value<int> deviationValue = Value<int>.LoadFromXml<int>(inputNode.SelectSingleNode("DeviationValue"), "DeviationValue");
                        Value<int> deltaValue = Value<int>.LoadFromXml<int>(inputNode.SelectSingleNode("DeltaChangeValue"), "DeltaChangeValue");

                        return new Input<int>(i, j, inputType, backgroundColor, errorBackgroundColor, initValue, standartValue, autoCheck, autoCheckBackgroundChange, deviationValue, deltaValue);
                    }
                case NewModelData.InputType.String: {
                        Value<string> initValue = Value<string>.LoadFromXml<string>(inputNode.SelectSingleNode("InitValue"), "InitValue");
                        Value<string> standartValue = Value<string>.LoadFromXml<string>(inputNode.SelectSingleNode("StandartValue"), "StandartValue");
                        // String inputs read only two values and use the nine-argument
                        // constructor, so the XML needs no deviation or step.
                        return new Input<string>(i, j, inputType, backgroundColor, errorBackgroundColor, initValue, standartValue, autoCheck, autoCheckBackgroundChange);
                    }
                case NewModelData.InputType.None:
                default:
                    return null;

            }
        }

        public override ModelItemParent CreateClone() {
            return CreateClone(I,J);
        }

        public override ModelItemParent CreateClone(int _i, int _j) {
            // Uses the same type test as serialization: string clones take the short constructor,
            // and every other T also copies the deviation and step.
            if (typeof (T) == typeof (string)) {
                return new Input<T>(_i, _j, InputType, BackgroundColor, ErrorBackgroundColor, InitValue, StandartValue, AutoCheck, AutoCheckBackgroundChange);    
            }
            return new Input<T>(_i, _j, InputType, BackgroundColor, ErrorBackgroundColor, InitValue, StandartValue, AutoCheck, AutoCheckBackgroundChange, DeviationValue, DeltaChangeValue);
        }
    }
}
