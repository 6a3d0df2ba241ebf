/*
 * Runs the settings window. Tab buttons switch which content object is shown, and each content
 * object carries a ParentSettingsPanel subclass that this class loads, applies or cancels as a
 * group. Panels are reloaded on Start and each time the window is made visible, so the controls
 * reflect the current settings when it opens. Apply and Cancel act only on panels whose IsChanged
 * is true, and Apply folds their ApplyType results into one value for ShowDialog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SettingsPanel : MonoBehaviour, GUIManager.IGUIComponent
{
    /// <summary>
    /// Sprite names for an idle tab and for the selected tab; SetCurrentButton swaps between them.
    /// </summary>
    const string TAB_BUTTON_BACK = "settings_tab_button_back";
    const string TAB_BUTTON_BACK_PRESSED = "settings_tab_button_back_down";

    public UITable tabButtons;
    public UITable contentTable;
    public GameObject commonSettingsContent;
    public GameObject graphicSettingsContent;
    public GameObject videoSettingsContent;
    public GameObject soundSettingsContent;
    public GameObject managmentSettingsContent;
    public GameObject modeSettingsContent;
    public GameObject augmentedRealitySettingsContent;

    private UIImageButton currentButton;
    private GameObject currentWidget;

    List<ParentSettingsPanel> panels;

    void Start()
    {
        // The general tab is selected before loading, so its content is the one shown at start.
        ClickOnGeneralSetting();
        foreach (var parentSettingPanel in GetAllPanels())
        {
            parentSettingPanel.LoadSettings();
        }
    }

    private void Update()
    {
    }

    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            // The reload happens before SetActive, so a panel shows current values from its first
            // visible frame; hiding does not reload.
            if (value)
            {
                foreach (var parentSettingPanel in GetAllPanels())
                {
                    parentSettingPanel.LoadSettings();
                }
            }
            gameObject.SetActive(value);
        }
    }

    public void Cancel()
    {
        // Only flagged panels are reset, and untouched panels keep their state. Setting Visible to
        // false afterwards hides the window without reloading.
        var changedPanels = GetAllPanels().FindAll(x => x.IsChanged());
        foreach (var changedPanel in changedPanels)
        {
            changedPanel.Cancel();
        }
        Visible = false;
    }

    public void MakeDefault()
    {
        // Commits the pending changes and then closes the window; nothing here restores default
        // values.
        Apply();
        Visible = false;
    }

    public void Apply()
    {
        var changedPanels = GetAllPanels().FindAll(x => x.IsChanged());
        var types = changedPanels.Select(x => x.Apply()).ToList();
        if (types.Count > 0)
        {
            // The results are merged by taking the largest underlying integer. For example,
            // results that cast to 0 and 2 merge to the member whose value is 2. The Count > 0
            // check above keeps Mathf.Max from receiving an empty array.
            ApplyType totalType = (ApplyType)(Mathf.Max(types.Select(x => (int)x).ToArray()));
            ShowDialog(totalType);
        }
    }

    public void ClickOnGeneralSetting()
    {
        UIImageButton button = GetButtonFromObject("0_CommonSettingsButton");
        SetCurrentButton(button);
        SetCurrentContentObject(commonSettingsContent);
    }

    public void ClickOnGraphicSetting()
    {
        UIImageButton button = GetButtonFromObject("1_GraphicSettingsButton");
        SetCurrentButton(button);
        SetCurrentContentObject(graphicSettingsContent);
    }

    public void ClickOnVideoSetting()
    {
        UIImageButton button = GetButtonFromObject("2_VideoButton");
        SetCurrentButton(button);
        SetCurrentContentObject(videoSettingsContent);
    }

    public void ClickOnSoundSetting()
    {
        UIImageButton button = GetButtonFromObject("3_SoundButton");
        SetCurrentButton(button);
        SetCurrentContentObject(soundSettingsContent);
    }

    public void ClickOnManagmentSetting()
    {
        UIImageButton button = GetButtonFromObject("4_ManagmentButton");
        SetCurrentButton(button);
        SetCurrentContentObject(managmentSettingsContent);
    }

    public void ClickOn3DModeSetting()
    {
        UIImageButton button = GetButtonFromObject("5_3DModeButton");
        SetCurrentButton(button);
        SetCurrentContentObject(modeSettingsContent);
    }

    public void ClickOnAugmentedRealitySetting()
    {
        UIImageButton button = GetButtonFromObject("6_AugmentedRealityButton");
        SetCurrentButton(button);
        SetCurrentContentObject(augmentedRealitySettingsContent);
    }

    private UIImageButton GetButtonFromObject(string _name)
    {
        // GameObject.Find only sees active objects, so the named tab button must exist and be
        // active when its tab is clicked.
        GameObject go = GameObject.Find(_name);
        return go.GetComponent<UIImageButton>();
    }

    private void SetCurrentButton(UIImageButton button)
    {
        if (button != null)
        {
            // The previous tab gets its collider and the idle sprite back, and the new tab loses
            // its collider so it cannot be clicked again while selected. Turning each component
            // off and on reruns its OnDisable and OnEnable after the sprite names change.
            if (currentButton != null)
            {
                currentButton.GetComponent<Collider>().enabled = true;
                currentButton.hoverSprite = TAB_BUTTON_BACK;
                currentButton.normalSprite = TAB_BUTTON_BACK;
                currentButton.enabled = false;
                currentButton.enabled = true;
            }
            currentButton = button;
            currentButton.GetComponent<Collider>().enabled = false;
            currentButton.hoverSprite = TAB_BUTTON_BACK_PRESSED;
            currentButton.normalSprite = TAB_BUTTON_BACK_PRESSED;
            currentButton.enabled = false;
            currentButton.enabled = true;
        }
    }

    private void SetCurrentContentObject(GameObject contentObject)
    {
        // The old content is hidden before the new one is shown. With a null argument, the old
        // content is hidden but stays recorded as current.
        if (currentWidget != null)
        {
            currentWidget.SetActive(false);
        }
        if (contentObject != null)
        {
            currentWidget = contentObject;
            currentWidget.SetActive(true);
        }
        // Re-lays out the table now that a different child is active.
        contentTable.Reposition();
    }

    private List<ParentSettingsPanel> GetAllPanels()
    {
        // The list is built once and cached, in a fixed order; it expects each of the seven
        // content fields to be assigned.
        if (panels == null)
        {
            panels = new List<ParentSettingsPanel>()
            {
                commonSettingsContent.GetComponent<ParentSettingsPanel>(),
                graphicSettingsContent.GetComponent<ParentSettingsPanel>(),
                videoSettingsContent.GetComponent<ParentSettingsPanel>(),
                soundSettingsContent.GetComponent<ParentSettingsPanel>(),
                managmentSettingsContent.GetComponent<ParentSettingsPanel>(),
                modeSettingsContent.GetComponent<ParentSettingsPanel>(),
                augmentedRealitySettingsContent.GetComponent<ParentSettingsPanel>()
            };
        }
        return panels;
    }

    public bool PanelsIsChanged()
    {
        // True when at least one tab has staged edits.
        return (GetAllPanels().FindAll(x => x.IsChanged()).Count > 0);
    }

    private void ShowDialog(ApplyType totalType)
    {
        switch (totalType)
        {
            case ApplyType.Nothing:
                break;
            case ApplyType.RestartScene:
                break;
            case ApplyType.RestartApplication:
                break;
        }
    }

    public void Default()
    {
        // Default does the same as Cancel: it resets the staged edits on flagged panels and hides
        // the window.
        Cancel();
    }
}
