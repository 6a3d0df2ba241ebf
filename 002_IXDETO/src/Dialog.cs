/*
 * A popup dialog with content and hint labels, an optional close button and one to three generated
 * buttons. It is configured through Param, whose null fields mean "leave as is". SetParams applies
 * each set field through a setter that also records it in currentParam. SaveSettings snapshots
 * that record, and LoadSettings reapplies it with restore on, which fills every gap with a
 * default. A nonzero lifetime makes Update hide the dialog after that many seconds. Hiding raises
 * closeDialogEvent and clears the lifetime. Clicks on the close button or on generated buttons
 * first give this dialog focus through GUIManager's FocusController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Dialog : MonoBehaviour, FocusController.IFocusable, GUIManager.IGUIComponent
{
    public UILabel contentLabel;
    public UILabel hintLabel;
    public GameObject closeButton;
    public GameObject buttonsContainer;

    /// <summary>
    /// name becomes the button's label text, and click is added to its ClickOnObject action after
    /// the focus call.
    /// </summary>
    public struct Button
    {
        public string name;
        public Action click;
    }

    /// <summary>
    /// Nullable fields let SetParams change only what the caller sets. A null buttons list leaves
    /// the current buttons in place unless restore is on.
    /// </summary>
    public struct Param
    {
        public bool? visible;
        public string content;
        public string hint;
        public float? lifeTime;

        public bool? closeButtonVisible;
        public List<Button> buttons;
    }

    /// <summary>
    /// The public field and the property expose the same delegate.
    /// </summary>
    public Action closeDialogEvent;
    public System.Action CloseDialogEvent
    {
        get { return closeDialogEvent; }
        set { closeDialogEvent = value; }
    }

    private string guiTag = string.Empty;
    public string GuiTag
    {
        get { return guiTag; }
        set { guiTag = value; }
    }

    void Start()
    {
        ClickOnObject clickOnObjectComponent = closeButton.GetComponent<ClickOnObject>();
        // Clicking the close button focuses this dialog, then hides it.
        clickOnObjectComponent.action += () => ClickOnBody();
        clickOnObjectComponent.action += () => Hide();
    }

    void Update()
    {
        LifeTimeHandle();
    }

    /// <summary>
    /// LifeTime 0 means no auto-hide. currentLifeTime gathers Time.deltaTime until it reaches
    /// LifeTime.
    /// </summary>
    float LifeTime;
    float currentLifeTime;
    void LifeTimeHandle()
    {
        // The check comes before the add, so the hide happens on the first frame after the total
        // reaches LifeTime. With 2 s, that is the frame after the sum hits 2.
        if (LifeTime!=0)
        {
            if (currentLifeTime < LifeTime)
            {
                currentLifeTime += Time.deltaTime;
            }
            else
            {
                SetVisible(false);
            }
        }
    }

    void ClearLifeTimeLogic()
    {
        LifeTime = 0;
        currentLifeTime = 0;
    }

    public void Hide()
    {
        SetVisible(false);
    }

    public void SetVisible(bool visible)
    {
        // Recorded so that SaveSettings captures visibility.
        currentParam.visible = visible;

        if (!visible)
        {
            // Runs on every hide, including those from SetParams, Hide and Default, even when the
            // dialog is already hidden.
            if (closeDialogEvent != null)
            {
                closeDialogEvent();  
            }
            ClearLifeTimeLogic();
        }

        // Deactivating also stops Update, so lifetime counting pauses while the dialog is hidden.
        gameObject.SetActive(visible);
    }

    public bool IsVisible()
    {
        return gameObject.active;
    }

    /// <summary>
    /// Param is a struct, so assigning it copies the fields, but the buttons list is still shared
    /// by reference between the copies.
    /// </summary>
    Param storeParam = new Param();
    Param currentParam = new Param();
    public void SetParams(Param param, bool restore = false)
    {
        // Restore defaults: hidden, no lifetime, empty texts and close button shown. A missing
        // buttons list destroys the existing button objects.
        if (restore)
        {
            if (param.visible == null)
            {
                param.visible = false;
            }
            if (param.lifeTime == null)
            {
                param.lifeTime = 0;
            }
            if (param.content == null)
            {
                param.content = string.Empty;
            }
            if (param.hint == null)
            {
                param.hint = string.Empty;
            }
            if (param.closeButtonVisible == null)
            {
                param.closeButtonVisible = true;
            }
            if (param.buttons == null)
            {
                ClearButtonList();
            }
        }

        // Visibility is applied before the lifetime, because hiding clears the lifetime and would
        // otherwise wipe a value set in the same call.
        if (param.visible != null)
        {
            SetVisible(param.visible.Value);
        }
        if (param.lifeTime != null)
        {
            SetLifeTime(param.lifeTime.Value);
        }
        if (param.content != null)
        {
            SetContent(param.content);
        }
        if (param.hint != null)
        {
            SetHint(param.hint);
        }
        if (param.closeButtonVisible != null)
        {
            SetCloseButtonVisible(param.closeButtonVisible.Value);
        }
        if (param.buttons != null)
        {
            SetButtons(param.buttons);
        }
    }

    void SetContent(string content)
    {
        currentParam.content = content;
        contentLabel.text = content;
    }

    void SetHint(string hint)
    {
        currentParam.hint = hint;
        hintLabel.text = hint;
    }

    void SetCloseButtonVisible(bool visible)
    {
        currentParam.closeButtonVisible = visible;
        closeButton.SetActive(visible);
    }

    public bool CloseButtonIsVisible()
    {
        return closeButton.active;
    }

    void SetLifeTime(float lifeTime)
    {
        currentParam.lifeTime = lifeTime;
        LifeTime = lifeTime;
    }

    List<GameObject> buttonObjects = new List<GameObject>();
    void SetButtons(List<Button> buttons)
    {
        // The list is recorded even when its size is out of range. Zero or more than three buttons
        // leaves the existing objects untouched.
        currentParam.buttons = buttons;

        if (buttons.Count > 0 && buttons.Count <= 3)
        {
            ClearButtonList();

            for (int i = 0; i < buttons.Count; i++)
            {
                Button somebutton = buttons[i];
                GameObject buttonObj = (GameObject)Instantiate(Resources.Load("GUIPrefabs/DialogButton"));

                ClickOnObject clickOnObjectComponent = buttonObj.GetComponent<ClickOnObject>();
                clickOnObjectComponent.action += () => ClickOnBody();
                clickOnObjectComponent.action += somebutton.click;

                buttonObj.GetComponentInChildren<UILabel>().text = somebutton.name;
                // Reparenting keeps the world transform, so the local scale is reset to 1, and
                // repositionNow asks the UITable to lay the buttons out again.
                buttonObj.transform.parent = buttonsContainer.transform;
                buttonObj.transform.localScale = new Vector3(1,1,1);

                
                UITable table = buttonsContainer.GetComponent<UITable>();
                table.repositionNow = true;

                buttonObjects.Add(buttonObj);
            }
        }
    }

    void ClearButtonList()
    {
        // Removes objects from the end. Destroy takes effect later in the frame, but the list is
        // already empty.
        while (buttonObjects.Count > 0)
        {
            int count = buttonObjects.Count;

            GameObject existingButton = buttonObjects[count - 1];
            buttonObjects.Remove(existingButton);
            Destroy(existingButton);
        }
    }

    public void SaveSettings()
    {
        // A struct copy, with the buttons list shared by reference as noted above.
        storeParam = currentParam;
    }

    public void LoadSettings()
    {
        SetParams(storeParam, true);
    }

    void Resize()
    {
    
    }

    public void ClickOnBody()
    {
        GUIManager.Instance.FocusController.Focus(this);
    }

    public void OnReceiveFocus()
    {
        Debug.Log("DIALOG OnReceiveFocus");
    }

    public void OnLostFocus()
    {
        Debug.Log("DIALOG OnLostFocus");
    }
    
    public void Default()
    {
        // A fresh Param with restore applies every default. Clearing currentParam.buttons also
        // empties a list that a previous SaveSettings captured, because the list is shared.
        SetParams(new Param(),true);
        if (currentParam.buttons != null)
        {
            currentParam.buttons.Clear();
        }
        
        ClearButtonList();
    }
}
