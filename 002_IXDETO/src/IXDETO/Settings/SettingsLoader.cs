/*
 * Reads one XML settings file from streaming assets and turns its localization, theme and mode
 * sections into id-keyed dictionaries, plus a current entry for each. Init builds an XmlDocument
 * from the file text and hands it to Parse. Parse finds the Settings root and passes each section
 * node to its own parse method. Each section method reads the current id, builds the dictionary
 * from the list elements, then looks the current id up in it, so the current entry must be one of
 * the listed ids. Results land in the public properties, which other code can read or replace.
 */
using System.Collections.Generic;
using System.Xml;
using IXDETO.Settings;
using UnityEngine;

namespace IXDETO.Settings
{
    /// <summary>
    /// Element and attribute names used when walking the settings XML; path, id, name and
    /// presentationName are read as attributes, the rest as element names.
    /// </summary>
    public class SettingsXMLConstants
    {
        public const string SETTINGS = "Settings";

        public const string LOCALIZATION_SETTINGS = "LocalizationSettings";
        public const string CURRENT_LOCALE = "CurrentLocale";
        public const string LOCALES_LIST = "LocalesList";
        public const string LOCALE = "Locale";

        public const string THEME_SETTINGS = "ThemeSettings";
        public const string CURRENT_THEME = "CurrentTheme";
        public const string THEMES_LIST = "ThemesList";
        public const string THEME = "Theme";
        public const string STYLE = "Style";
        public const string DESCRIPTION = "Description";

        public const string PATH = "path";

        public const string MODE_SETTINGS = "ModeSettings";
        public const string CURRENT_MODE = "CurrentMode";
        public const string MODES_LIST = "ModesList";
        public const string MODE = "Mode";

        public const string ID = "id";
        public const string NAME = "name";
        public const string PRESENTATION_NAME = "presentationName";
    }
}

/// <summary>
/// Settings loader
/// </summary>
public class SettingsLoader : MonoSingleton<SettingsLoader>
{
    #region Fields

    //пути к файлам:
    private string SETTINGS_PATH = "Data/XML/settings.xml";

    // Данные по языку
    private IXDETO.Settings.Locale currentLocale;

    // Данные по теме
    private IXDETO.Settings.Theme currentTheme;

    // Данные по режиму
    private IXDETO.Settings.Mode currentMode;

    // хранение языков
    private Dictionary<int, IXDETO.Settings.Locale> locales;

    // хранение тем
    private Dictionary<int, IXDETO.Settings.Theme> themes;

    // хранение {AR, VR, AV}
    private Dictionary<int, IXDETO.Settings.Mode> modes;

    #endregion

    #region Properties

    public IXDETO.Settings.Locale CURRENT_LOCALE
    {
        get { return currentLocale; }
        set { currentLocale = value; }
    }

    public IXDETO.Settings.Theme CURRENT_THEME
    {
        get { return currentTheme; }
        set { currentTheme = value; }
    }

    public IXDETO.Settings.Mode CURRENT_MODE
    {
        get { return currentMode; }
        set { currentMode = value; }
    }

    /// <summary>
    /// Maps each parsed id attribute to its entry; Parse replaces the whole dictionary rather than
    /// merging into it.
    /// </summary>
    public Dictionary<int, IXDETO.Settings.Locale> LOCALES
    {
        get { return locales; }
        set { locales = value; }
    }

    public Dictionary<int, IXDETO.Settings.Theme> THEMES
    {
        get { return themes; }
        set { themes = value; }
    }

    public Dictionary<int, IXDETO.Settings.Mode> MODES
    {
        get { return modes; }
        set { modes = value; }
    }

    #endregion

    void Start()
    {
        var loader = SettingsLoader.instance;
    }

    protected override void Init()
    {
        // путь к файлу с данными по всем настройкам 
        XmlDocument doc = new XmlDocument();
        // With no resolver the parser does not fetch external documents or DTDs that the XML
        // refers to.
        doc.XmlResolver = null;
        // A missing file or malformed XML throws here, and nothing is parsed.
        doc.LoadXml(OtherUtils.GetStringFromStreamingAssets(SETTINGS_PATH));
        Parse(doc);
    }

    private void Update()
    {
    }

    /// <summary>
    /// парсинг данных
    /// </summary>
    private void Parse(XmlDocument doc)
    {
        // The root must be an element named Settings; if it is missing, node is null and the
        // section lookups below throw.
        XmlNode node = doc.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.SETTINGS);

        // Локализация
        XmlNode locNode = node.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.LOCALIZATION_SETTINGS);

        // This local hides the field of the same name; the field is only set through the property
        // below.
        IXDETO.Settings.Locale currentLocale;
        LOCALES = ParseLocalizationSettings(locNode, out currentLocale);

        // A null current entry leaves any earlier CURRENT_LOCALE in place.
        if (currentLocale != null)
        {
            CURRENT_LOCALE = currentLocale;
        }

        // Тема
        XmlNode themeNode = node.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.THEME_SETTINGS);

        IXDETO.Settings.Theme currentTheme;
        THEMES = ParseThemeSettings(themeNode, out currentTheme);

        if (currentTheme != null)
        {
            CURRENT_THEME = currentTheme;
        }

        // Режим
        XmlNode modeNode = node.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.MODE_SETTINGS);

        IXDETO.Settings.Mode currentMode;
        MODES = ParseModeSettings(modeNode, out currentMode);

        if (currentMode != null)
        {
            CURRENT_MODE = currentMode;
        }
    }

    /// <summary>
    /// Expects a CurrentLocale element followed by a LocalesList of Locale elements with id, name
    /// and presentationName attributes. The CurrentLocale text is an id, not a position: with ids 0
    /// and 1 listed and CurrentLocale 1, outLocale is the entry whose id attribute is 1.
    /// </summary>
    private Dictionary<int, IXDETO.Settings.Locale> ParseLocalizationSettings(XmlNode localeNode, out IXDETO.Settings.Locale outLocale)
    {
        string curLocale = localeNode.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.CURRENT_LOCALE).InnerText;

        int localeIndex;
        // Non-numeric or empty text leaves localeIndex at 0, so the lookup below then needs an
        // entry with id 0.
        int.TryParse(curLocale, out localeIndex);

        XmlNode localesNode = localeNode.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.LOCALES_LIST);

        Dictionary<int, IXDETO.Settings.Locale> locales = new Dictionary<int, IXDETO.Settings.Locale>();

        foreach (XmlNode childNode in localesNode.SelectNodes(IXDETO.Settings.SettingsXMLConstants.LOCALE))
        {
            // GetNamedItem returns null for a missing attribute, so every Locale element needs all
            // three attributes or .Value throws.
            string _id = childNode.Attributes.GetNamedItem(IXDETO.Settings.SettingsXMLConstants.ID).Value;
            string _name = childNode.Attributes.GetNamedItem(IXDETO.Settings.SettingsXMLConstants.NAME).Value;
            string _presentationName = childNode.Attributes.GetNamedItem(IXDETO.Settings.SettingsXMLConstants.PRESENTATION_NAME).Value;

            int id;
            // An unparsable id becomes 0.
            int.TryParse(_id, out id);

            IXDETO.Settings.Locale locale = new IXDETO.Settings.Locale(id, _name, _presentationName);

            // Add throws on a repeated id, so ids must be unique; two unparsable ids both become 0
            // and collide.
            locales.Add(id, locale);
        }

        // The indexer throws KeyNotFoundException when no listed entry has the current id, and the
        // exception leaves Parse, so the theme and mode sections are never read.
        outLocale = locales[localeIndex];
        return locales;
    }

    /// <summary>
    /// Same pattern as locales, but each Theme element must also contain a Style child with a path
    /// attribute and a Description child whose text becomes the description.
    /// </summary>
    private Dictionary<int, IXDETO.Settings.Theme> ParseThemeSettings(XmlNode themeNode, out IXDETO.Settings.Theme outTheme)
    {
        string curTheme = themeNode.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.CURRENT_THEME).InnerText;

        int themeIndex;
        int.TryParse(curTheme, out themeIndex);

        XmlNode themesNode = themeNode.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.THEMES_LIST);

        Dictionary<int, IXDETO.Settings.Theme> themes = new Dictionary<int, IXDETO.Settings.Theme>();

        foreach (XmlNode childNode in themesNode.SelectNodes(IXDETO.Settings.SettingsXMLConstants.THEME))
        {
            string _id = childNode.Attributes.GetNamedItem(IXDETO.Settings.SettingsXMLConstants.ID).Value;
            string _name = childNode.Attributes.GetNamedItem(IXDETO.Settings.SettingsXMLConstants.NAME).Value;
            string _presentationName = childNode.Attributes.GetNamedItem(IXDETO.Settings.SettingsXMLConstants.PRESENTATION_NAME).Value;

            int id;
            int.TryParse(_id, out id);

            // SelectSingleNode returns null for a missing Style and Attributes returns null for a
            // missing path, so either case throws here.
            string _path = childNode.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.STYLE).Attributes[IXDETO.Settings.SettingsXMLConstants.PATH].Value;

            string _description = childNode.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.DESCRIPTION).InnerText;

            IXDETO.Settings.Theme.Style style = new IXDETO.Settings.Theme.Style(_path);

            IXDETO.Settings.Theme theme = new IXDETO.Settings.Theme(id, _name, _presentationName, style, _description);

            themes.Add(id, theme);
        }

        // The current theme is looked up by id like the locale, and a missing id throws.
        outTheme = themes[themeIndex];
        return themes;
    }

    /// <summary>
    /// Same pattern for a ModesList of Mode elements with the three attributes; CurrentMode holds
    /// an id.
    /// </summary>
    private Dictionary<int, IXDETO.Settings.Mode> ParseModeSettings(XmlNode modeNode, out IXDETO.Settings.Mode outMode)
    {
        string curMode = modeNode.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.CURRENT_MODE).InnerText;

        int modeIndex;
        int.TryParse(curMode, out modeIndex);

        XmlNode modesNode = modeNode.SelectSingleNode(IXDETO.Settings.SettingsXMLConstants.MODES_LIST);

        Dictionary<int, IXDETO.Settings.Mode> modes = new Dictionary<int, IXDETO.Settings.Mode>();

        foreach (XmlNode childNode in modesNode.SelectNodes(IXDETO.Settings.SettingsXMLConstants.MODE))
        {
            string _id = childNode.Attributes.GetNamedItem(IXDETO.Settings.SettingsXMLConstants.ID).Value;
            string _name = childNode.Attributes.GetNamedItem(IXDETO.Settings.SettingsXMLConstants.NAME).Value;
            string _presentationName = childNode.Attributes.GetNamedItem(IXDETO.Settings.SettingsXMLConstants.PRESENTATION_NAME).Value;

            int id;
            int.TryParse(_id, out id);

            IXDETO.Settings.Mode mode = new IXDETO.Settings.Mode(id, _name, _presentationName);

            modes.Add(id, mode);
        }

        // Throws KeyNotFoundException when CurrentMode names an id that is not in the list.
        outMode = modes[modeIndex];
        return modes;
    }
}
