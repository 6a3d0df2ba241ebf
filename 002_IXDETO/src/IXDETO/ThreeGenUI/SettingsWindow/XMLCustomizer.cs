/*
 * Builds a tabbed settings window at runtime from an XML TextAsset. Awake first finds the
 * Root/Header and Root/ContentHolder children and loads the prefabs from Resources, then Generate
 * parses the XML into sections. Each section gets a header toggle and a content layout. Each
 * option becomes a row holding one control prefab and a row component, chosen by option type or by
 * a handler type named in the XML. Finally the first header toggle is switched on, and every
 * content layout starts inactive.
 */
using IXDETO.ThreeGenUI.SettingsWindow.Rows;

namespace IXDETO.ThreeGenUI.SettingsWindow
{
    using UnityEngine;

    public class XMLCustomizer : MonoBehaviour
    {

        public TextAsset XMLSourse;
        private RectTransform HeaderRectTransform { get; set; }
        private RectTransform ContentHolderRectTransform { get; set; }

        private GameObject HeaderTogglePrefab { get; set; }
        private GameObject ContentLayoutPrefab { get; set; }

        private GameObject RowPrefab { get; set; }
        private GameObject DropdownPrefab { get; set; }
        private GameObject SliderPrefab { get; set; }
        private GameObject TogglePrefab { get; set; }
        private GameObject TextPrefab { get; set; }

        public void Generate()
        {
            // Requires Init to have run, since the header, content holder and prefabs used here
            // are all set there. Awake keeps that order.
            var sections = XMLParser.Parse(XMLSourse.text);

            // After all sections are built, the Toggle on the header's first child is switched on.
            // This needs at least one section to have produced a header.
            foreach (var section in sections)
            {
                ApplySectionPrefab(section);
            }

            //Hacky thing but works
            HeaderRectTransform.transform.GetChild(0).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
        }

        private void ApplySectionPrefab(Section section)
        {
            var headerToggle = Instantiate(HeaderTogglePrefab);
            // SetParent with worldPositionStays false keeps the prefab's own layout values instead
            // of converting them into the parent's space.
            headerToggle.GetComponent<RectTransform>().SetParent(HeaderRectTransform, false);

            var contentLayout = Instantiate(ContentLayoutPrefab);
            contentLayout.GetComponent<RectTransform>().SetParent(ContentHolderRectTransform, false);

            // The controller component must exist before rows are added and before it is fetched
            // with GetComponent below.
            ApplyContentController(section, contentLayout);

            foreach (var option in section.Options)
            {
                ApplyRowPrefab(option, contentLayout);
            }

            // Init runs only after every row is a child of the layout.
            contentLayout.GetComponent<ContentController>().Init();

            headerToggle.GetComponent<HeaderToggle>().Content = contentLayout.GetComponent<ContentController>();
            headerToggle.GetComponent<HeaderToggle>().Init(section);

            // Every layout starts inactive, including the first section's layout.
            contentLayout.SetActive(false);
        }

        private void ApplyRowPrefab(Option option, GameObject parent)
        {
            var row = Instantiate(RowPrefab);
            row.GetComponent<RectTransform>().SetParent(parent.transform, false);

            // Any type without its own case falls back to a text row using the Text320 prefab.
            switch (option.OptionType)
            {
                case Option.Type.Dropdown:
                    ApplyRowComponent<DropdownRow>(option, row, DropdownPrefab);
                    break;
                    
                case Option.Type.Slider:
                    ApplyRowComponent<SliderRow>(option, row, SliderPrefab);
                    break;
                    
                case Option.Type.Text:
                    ApplyRowComponent<TextRow>(option, row, TextPrefab);
                    break;
                    
                case Option.Type.Toggle:
                    ApplyRowComponent<ToggleRow>(option, row, TogglePrefab);
                    break;
                    
                default: 
                    ApplyRowComponent<TextRow>(option, row, TextPrefab);
                    break;
            }

            // Init is called on whichever ContentWindowRow was added, either the default row class
            // or a handler type named in the XML.
            row.GetComponent<ContentWindowRow>().Init(option);
        }

        private void ApplyContentController(Section section, GameObject contentLayout)
        {
            if (!string.IsNullOrEmpty(section.ContentController))
            {
                // Type.GetType with a plain name searches only the calling assembly and mscorlib,
                // so types elsewhere need an assembly-qualified name. Names that don't resolve
                // fall back to ContentController.
                var type = System.Type.GetType(section.ContentController);
                if (type != null)
                {   
                    contentLayout.AddComponent(type);
                }
                else
                {
                    contentLayout.AddComponent<ContentController>();
                }
            }
            else
            {
                contentLayout.AddComponent<ContentController>();
            }
        }

        /// <summary>
        /// Puts the control prefab under the row, then adds a row component: the XML handler type
        /// if it resolves, otherwise T.
        /// </summary>
        private void ApplyRowComponent<T>(Option option, GameObject row, GameObject partPrefab) where T : ContentWindowRow
        {
            var obj = Instantiate(partPrefab);
            obj.GetComponent<RectTransform>().SetParent(row.transform, false);

            if (!string.IsNullOrEmpty(option.Handler))
            {
                var type = System.Type.GetType(option.Handler);
                if (type != null)
                {
                    row.AddComponent(type);
                }
                else
                {
                    row.AddComponent<T>();
                }
            }
            else
            {
                row.AddComponent<T>();
            }
        }
      
        void Awake()
        {
            Init();
            Generate();
        }

        void Init()
        {
            // Paths are relative to this object, and both children must exist for Generate to
            // work.
            HeaderRectTransform = transform.FindChild("Root/Header").GetComponent<RectTransform>();
            ContentHolderRectTransform = transform.FindChild("Root/ContentHolder").GetComponent<RectTransform>();
            // Resources.Load returns null for a missing asset, and instantiating that later
            // throws.
            HeaderTogglePrefab = Resources.Load<GameObject>("Settings/Header Toggle");
            ContentLayoutPrefab = Resources.Load<GameObject>("Settings/ContentLayout");
            RowPrefab = Resources.Load<GameObject>("Settings/Row");
            DropdownPrefab = Resources.Load<GameObject>("Settings/Dropdown");
            SliderPrefab = Resources.Load<GameObject>("Settings/Slider");
            TogglePrefab = Resources.Load<GameObject>("Settings/Toggle");
            TextPrefab = Resources.Load<GameObject>("Settings/Text320");
        }
    }

}
