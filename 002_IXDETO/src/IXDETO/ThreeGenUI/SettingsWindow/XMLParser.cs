/*
 * Turns settings XML into a list of Section objects, each holding its parsed Option entries. Parse
 * reads only Section elements directly under a SettingsWindow root and hands each one to
 * ParseSection, which hands its Option children to ParseOption. A section or option missing a
 * required attribute, or an option with an unknown type, comes back null and is dropped, so bad
 * entries are skipped instead of stopping the load. Optional attributes that are absent or fail to
 * parse leave the object's own defaults in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace IXDETO.ThreeGenUI.SettingsWindow
{
    using UnityEngine;

    public class XMLParser
    {
        private const string NodeSettingsWindow = "SettingsWindow";

        private const string NodeSection = "Section";
        private const string NodeOption = "Option";

        private const string AttributeHeader = "header";
        private const string AttributeIsOn = "isOn";
        private const string AttributeIsInteractable = "isInteractable";

        private const string AttributeText = "text";
        private const string AttributeOptionType = "option_type";
        private const string AttributeHandler = "handler";
        private const string AttributeEnable = "enable";
        private const string AttributeContentController = "contentController";
        private const string AttributeParameters = "parameters";
        
        public static List<Section> Parse(string xml)
        {
            var result = new List<Section>();

            var doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the document are not
            // fetched.
            doc.XmlResolver = null;
            // Malformed XML throws here, and nothing in Parse catches it.
            doc.LoadXml(xml);
            // The path is relative to the document node, so the root element must be
            // SettingsWindow. Section elements nested any deeper are not found.
            var sections = doc.SelectNodes(NodeSettingsWindow + "/" + NodeSection);
            if (sections != null)
            {
                var list = sections.Cast<XmlNode>();
                // Select is lazy, so ParseSection only runs when AddRange enumerates the results.
                var data = list.Select(node => ParseSection(node));
                var parsed = data.Where(section => section != null);
                result.AddRange(parsed);
            }

            return result;
        }

        // *** SECTION ***
        // [Required] header (string)          
        // [Optional] isOn (boolean)
        // [Optional] isInteractable (boolean)
        private static Section ParseSection(XmlNode sectionNode)
        {
            var section = new Section();

            // Setting header
            if (sectionNode.Attributes != null)
            {
                var headerAttribute = sectionNode.Attributes[AttributeHeader];
                // A missing header drops the whole section, including its options.
                if (headerAttribute == null)
                    return null;
                else
                    section.Header = headerAttribute.InnerText;

                // Setting isOn
                var isOnAttribute = sectionNode.Attributes[AttributeIsOn];
                bool isOn;
                // bool.TryParse accepts true or false in any letter case. Other text, such as "1",
                // leaves IsOn at its default.
                if (isOnAttribute != null && bool.TryParse(isOnAttribute.InnerText, out isOn))
                    section.IsOn = isOn;

                // Setting interactable
                var isInteractableAttribute = sectionNode.Attributes[AttributeIsInteractable];
                bool isInteractable;
                if (isInteractableAttribute != null && bool.TryParse(isInteractableAttribute.InnerText, out isInteractable))
                    section.IsInteractable = isInteractable;
                
                //  Setting content controller
                var contentControllerAttribute = sectionNode.Attributes[AttributeContentController];
                if (contentControllerAttribute != null)
                    section.ContentController = contentControllerAttribute.InnerText;

                // Only direct Option children are read, and a section with none gets an empty
                // list.
                var optionNodes = sectionNode.SelectNodes(NodeOption);

                if (optionNodes != null)
                {
                    var optionList =
                            optionNodes.Cast<XmlNode>()
                                .Select(optionNode => ParseOption(optionNode))
                                .Where(option => option != null).ToList();

                    section.Options = optionList;
                }
            }
            else
            {
                return null;
            }

            return section;
        }

        // *** OPTION ***
        // [Required] text (string)         
        // [Required] option_type (string)  values: Toggle, Slider, Dropdown, Text
        // [Optional] handler (string)      def.value: defined from option_type 
        // [Optional] enable (boolean)
        // [Optional] parameters (string)            
        private static Option ParseOption(XmlNode optionNode)
        {
            var option = new Option();

            if (optionNode.Attributes != null)
            {
                var textAttribute = optionNode.Attributes[AttributeText];
                if (textAttribute == null)
                    return null;
                else
                    option.Text = textAttribute.InnerText;


                // A missing option_type drops the option even though its text was already set.
                var typeAttribute = optionNode.Attributes[AttributeOptionType];
                if (typeAttribute == null)
                    return null;
                var typeString = typeAttribute.InnerText;

                try
                {
                    // Enum.Parse is case-sensitive here, so "toggle" fails. It also accepts a
                    // numeric string, which can produce a value with no named member;
                    // XMLCustomizer then builds a text row for it.
                    var type = (Option.Type)Enum.Parse(typeof(Option.Type), typeString);
                    option.OptionType = type;
                }
                catch (Exception e)
                {
                    // The parse exception is logged and the option is dropped.
                    Debug.LogError(e);
                    return null;
                }

                
                // Handler and parameters are copied as written. XMLCustomizer later resolves the
                // handler as a type name.
                var handlerAttribute = optionNode.Attributes[AttributeHandler];
                if (handlerAttribute != null)
                    option.Handler = handlerAttribute.InnerText;


                var parametersAttribute = optionNode.Attributes[AttributeParameters];
                if (parametersAttribute != null)
                    option.Parameters = parametersAttribute.InnerText;

                var enableAttribute = optionNode.Attributes[AttributeEnable];
                bool enable;
                if (enableAttribute != null && bool.TryParse(enableAttribute.InnerText, out enable))
                    option.Enable = enable;
            }

            return option;
        }
    }
}
