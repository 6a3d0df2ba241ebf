/*
 * Declares plain data records for localized strings, lab stages, dialogs, buttons and locales,
 * each keyed by a string Id. It also declares a LabInitializator singleton that holds a lab folder
 * name, a locale and three descriptor names.
 */
using UnityEngine;

namespace LabInitializatorData
{
    /// <summary>
    /// Inside this namespace the name String means this type, so the built-in type has to be
    /// written as lowercase string.
    /// </summary>
    public class String
    {
        public string Id;
        public string Value;
    }

    public class Stage
    {
        public string Id;
        public string Name;
    }

    public class Dialog
    {
        public string Id;
        public string Content;
        public string Hint;
    }

    public class Button
    {
        public string Id;
        public string Name;
    }

    public class Locale
    {
        public string Id;
        public string Name;
        public string FolderName;
    }
}

public class LabInitializator : MonoSingleton<LabInitializator> {
	
	public  string LAB_FOLDER_NAME = "Lab_07_06";
	public string LOCALE = "RUSSIAN";  
	
	private string GUI_BUTTONS_DESCRIPTION = "GUI_BUTTONS_DESCRIPTION";  
	private string GUI_DIALOGS_DESCRIPTION = "GUI_DIALOGS_DESCRIPTION";  
	private string GUI_STAGES_DESCRIPTION = "GUI_STAGES_DESCRIPTION";  
}
