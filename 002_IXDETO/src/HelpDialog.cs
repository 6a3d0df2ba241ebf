/*
 * Help window listing the key hints for the current scene. On Awake it takes the parser and the
 * first content container under it, subscribes to GUIManager scene loads and fills itself once for
 * the scene already loaded. On each load it hides the dialog and its button for the menu, splash
 * and presentation scenes. For any other scene it shows the button and rebuilds the list from the
 * common hints plus a per-scene hints file from Resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HelpDialog: MonoBehaviour,  GUIManager.IGUIComponent
{

    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            // Changes made before Init finishes are ignored, because widgetHolder has not been
            // found yet.
            if (!isInit)
            {
                return;
            }
            gameObject.SetActive(value);
            widgetHolder.RecalculateContentPosition();        
        }
    }

    private HelpDialogParser helpDialogParser;

    private HelpDialogContentWidget widgetHolder;

    private bool isInit = false;

    #region MonoBehaviour implementation

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        if (isInit)
        {
            return;
        }

        helpDialogParser = GetComponent<HelpDialogParser>();

        // Inactive children are searched too; the first match holds every hint widget.
        widgetHolder = GetComponentsInChildren<HelpDialogContentWidget>(true)[0];

        GUIManager.Instance.onLevelWasLoaded += OnLevelWasLoad;

        OnLevelWasLoad(Application.loadedLevelName);

        // Set after the first fill; the Visible setter does nothing until here, so the dialog is
        // hidden once it is set.
        isInit = true;
        Visible = false;
    }

    void Start()
    {
    }

    void LoadDefaultHints()
    {
        widgetHolder.Clear();
        // Only KeyHelpHint entries produce widgets; other hint types are skipped.
        foreach (BaseHelpHint hint in helpDialogParser.Helps)
        {
            if (hint is KeyHelpHint)
            {
                KeyHelpHint keyHelpHint = (KeyHelpHint)hint;
                    widgetHolder.AddHelpPrefab<KeyHelpHint>(keyHelpHint);
                    widgetHolder.RecalculateContentPosition();
            }
        }
    }

    void Update()
    {
    }

    #endregion

    private void OnLevelWasLoad(string loadedLevel)
    {
        if (loadedLevel == "MainScene" ||
            loadedLevel == "SplashScreenScene" ||
            loadedLevel == "PresentationScene")
        {
            Visible = false;
            GUIManager.Instance.HelpButtonObject.Visible = false;
            return;
        }
        else
        { 
            GUIManager.Instance.HelpButtonObject.Visible = true;
        }



        // Clears the list and adds the common hints first, so the scene's own hints appear below
        // them.
        LoadDefaultHints();
        // The folder is the scene name up to the first space, e.g. a scene named "Lab 3" reads
        // "Lab/hints"; without that file only the common hints remain.
        string typeOfScene = loadedLevel.Split(new char[]{' '})[0];
        
        TextAsset sceneHints = Resources.Load<TextAsset>(typeOfScene + "/hints");
        if (sceneHints != null)
        {
            List<BaseHelpHint> hints = helpDialogParser.Parse(sceneHints.text);
            
            foreach (BaseHelpHint hint in hints)
            {
                if (hint is KeyHelpHint)
                {
                    KeyHelpHint keyHelpHint = (KeyHelpHint)hint;
                    widgetHolder.AddHelpPrefab<KeyHelpHint>(keyHelpHint);
                    widgetHolder.RecalculateContentPosition();
                }
            }
        }
    }

    #region IGUIComponent implementation

    public void Default()
    {
        Visible = false;
    }


    #endregion
}
