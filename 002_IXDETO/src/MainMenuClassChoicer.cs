/*
 * Runs the class drop-down. Clicking the control toggles a list of MainMenuDropButton entries, and
 * hovering an entry highlights it through the static methods. Clicking an entry copies its value
 * into the label, toggles the list and tells MainMenu when the value changed. The static methods
 * reach a single instance found by GameObject name. SetEnable dims the panel and switches its
 * collider.
 */
using UnityEngine;

public class MainMenuClassChoicer : MonoBehaviour
{
    private const string NAME = "NewClassChoicer";

    public GameObject buttonList;
    public UILabel label;
    public MainMenu mainMenu;

    private UIPanel panel;
    private BoxCollider coll;
    private bool isInit;

    static MainMenuClassChoicer instance;
    MainMenuDropButton currentButton;

    /// <summary>
    /// Looked up with GameObject.Find on first access and cached afterwards; the object must carry
    /// the name in NAME.
    /// </summary>
    static MainMenuClassChoicer Instance
    {
        get
        {
            if (instance == null)
            {
                var go = GameObject.Find(NAME);
                var scr = go.GetComponent<MainMenuClassChoicer>();
                if (scr != null)
                {
                    instance = scr;
                }
            }
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    void Init()
    {
        panel = GetComponent<UIPanel>();
        coll = GetComponent<BoxCollider>();
        isInit = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void SetButton(MainMenuDropButton button)
    {
        Instance.currentButton = button;
        Instance.currentButton.ReceiveHover();
    }

    public static void Clear()
    {
        if (Instance.currentButton != null)
        {
            Instance.currentButton.ReturnHover();
        }
        Instance.currentButton = null;
    }

    /// <summary>
    /// The label text is captured before the change, so ChangeClass fires only when a different
    /// value was picked. Toggling the list's active flag closes a list that was open.
    /// </summary>
    public static void WasClick(MainMenuDropButton button)
    {
        var val = Instance.label.text;
        Clear();
        Instance.label.text = button.buttonValue;
        Instance.buttonList.active = !Instance.buttonList.active;
        if (val != button.buttonValue && Instance.mainMenu != null)
        {
            Instance.mainMenu.ChangeClass();
        }
    }

    void OnClick()
    {
        if (buttonList != null)
        {
            buttonList.active = !buttonList.active;
        }
    }

    /// <summary>
    /// Reads the found instance's label, not necessarily this component's own.
    /// </summary>
    public string GetValue()
    {
        return Instance.label.text;
    }

    /// <summary>
    /// Searches inactive children too and applies the first button whose value matches, as if it
    /// were clicked, then forces the list closed. An unknown value changes nothing.
    /// </summary>
    public void SetValue(string val)
    {
        //возвращаем компонент неактивных объектов
        var mmDropButtons = gameObject.GetComponentsInChildren<MainMenuDropButton>(true);
        foreach (var mmDropButton in mmDropButtons)
        {
            if(mmDropButton.buttonValue == val)
            {
                WasClick(mmDropButton);
                Instance.buttonList.active = false;
                return;
            }
        }    
    }

    public void SetEnable(bool enable)
    {
        //panel - waiting for Start 
        if (!isInit) //init on demand
        {
            Init();
        }

        if (enable)
        {
            panel.alpha = 1f;
        }
        else //close list and lock click
        {
            panel.alpha = 0.5f;
            if (buttonList != null)
            {
                if (buttonList.active) buttonList.active = false;
            }
        }
        coll.enabled = enable;
    }
}
