/*
 * A setting entry that adds a Style, which wraps only a file path, and a free-text description.
 * The settings loader fills both from a Theme element's Style path attribute and its Description
 * text.
 */
namespace IXDETO.Settings
{
    public class Theme : BaseSettingEntity
    {
        public Theme(int _id, string _name, string _presentationName, Style _style, string _description)
            : base(_id, _name, _presentationName)
        {
            ThemeStyle = _style;
            Description = _description;
        }

        private Style themeStyle;
        public Style ThemeStyle
        {
            get { return themeStyle; }
            set { themeStyle = value; }
        }

        /// <summary>
        /// Nested, so it is named Theme.Style; holds only the path string.
        /// </summary>
        public class Style
        {
            public Style(string _path)
            {
                Path = _path;
            }

            private string path;
            public string Path
            {
                get { return path; }
                set { path = value; }
            }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }
}
