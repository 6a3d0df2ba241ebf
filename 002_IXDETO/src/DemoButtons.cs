/*
 * Lays out up to four demo navigation buttons in one horizontal row centred on this object's
 * origin, and routes their clicks. Because of ExecuteInEditMode, Update also runs in the editor.
 * Each frame it compares the show flags and padding with a snapshot, and on any change it switches
 * the buttons on or off and places the active ones. The Visible setter decides whether Next
 * appears from whether a next demo exists, and keeps the panel hidden when demo controls are
 * turned off in settings. Each click handler runs its caller-supplied action first. Replay and
 * Next then also stop the logged activity, load a scene and start a new logged activity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class DemoButtons : MonoBehaviour, GUIManager.IGUIComponent
{
    public bool ShowPreviousButton;
    public bool ShowReplayButton;
    public bool ShowNextButton;
    public bool ShowCloseButton;

    public GameObject PreviousButton;
    public GameObject ReplayButton;
    public GameObject NextButton;
    public GameObject CloseButton;
    public float HorizontalPadding = 10;

    /// <summary>
    /// Snapshot of the values used at the last layout. The bools start false and the padding starts
    /// at the same default of 10, so the first frame lays out only if a flag is set or the padding
    /// was changed.
    /// </summary>
    bool oldShowPreviousButton;
    bool oldShowReplayButton;
    bool oldShowNextButton;
    bool oldShowCloseButton;
    float oldHorizontalPadding = 10;

    private void Update()
    {
        if (CheckChanged())
        {
            RecalculatePositions();
        }
    }

    private bool CheckChanged()
    {
        // On any difference all five values are copied at once, so one change yields exactly one
        // true and one relayout.
        if(oldShowPreviousButton!=ShowPreviousButton || oldShowCloseButton != ShowCloseButton || oldShowNextButton != ShowNextButton || oldShowReplayButton != ShowReplayButton || oldHorizontalPadding != HorizontalPadding)
        {
            oldShowPreviousButton = ShowPreviousButton;
            oldShowCloseButton = ShowCloseButton;
            oldShowNextButton = ShowNextButton;
            oldShowReplayButton = ShowReplayButton;
            oldHorizontalPadding = HorizontalPadding;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Spacing uses this fixed width, not the size of the button objects.
    /// </summary>
    float buttonWidth = 96;

    private void RecalculatePositions()
    {
        // Active states must be set first, because GetVisibleButtons filters on them.
        PreviousButton.SetActive(ShowPreviousButton);
        CloseButton.SetActive(ShowCloseButton);
        NextButton.SetActive(ShowNextButton);
        ReplayButton.SetActive(ShowReplayButton);
        
        List<GameObject> visibles = GetVisibleButtons();
        if(visibles.Count == 0)
        {
            return;
        }
        // Odd count: the middle button sits at x = 0 and the others step out by buttonWidth +
        // padding. With three buttons and padding 10: center 1, so x = -106, 0, 106.
        if (visibles.Count % 2 == 1)
        {
            int center = visibles.Count/2;
            for (int i = 0; i < visibles.Count;i++ )
            { 
                if(i == center)
                {
                    visibles[i].transform.localPosition = new Vector3(0, 0, 0);
                    continue;
                }
                
                int delta = Math.Abs(center - i);
                delta = i < center ? delta : -delta;
                float local_x = (buttonWidth + HorizontalPadding) * -delta;
                visibles[i].transform.localPosition = new Vector3(local_x, 0, 0);
            }
        }
        else
        {
            // Even count: the two middle buttons straddle x = 0 at plus and minus half_with. With
            // padding 10, half_with = 48 + 5 = 53, so two buttons sit at -53 and 53.
            int center = visibles.Count / 2;
            int left_center = center-1;
            int right_center = left_center+1;
           

            float half_with = buttonWidth / 2 + HorizontalPadding/2;

            for (int i = left_center; i >= 0; i--)
            {
                if (i == left_center)
                {
                    visibles[i].transform.localPosition = new Vector3(-(half_with), 0, 0);
                    continue;
                }

                int delta = Math.Abs(left_center - i);
                // At most four buttons exist, so delta is at most 1 here. This gives half_with
                // plus one full step: with padding 10, four buttons land at -159, -53, 53, 159,
                // each 106 apart.
                float local_x = (buttonWidth *1.5f+ HorizontalPadding) * -delta - HorizontalPadding/2;
                visibles[i].transform.localPosition = new Vector3(local_x, 0, 0);
            }

            for (int i = right_center; i < visibles.Count; i++)
            {
                if (i == right_center)
                {
                    visibles[i].transform.localPosition = new Vector3((half_with), 0, 0);
                    continue;
                }

                int delta = Math.Abs(right_center - i);
                float local_x = (buttonWidth*1.5f + HorizontalPadding) * delta + HorizontalPadding/2;
                visibles[i].transform.localPosition = new Vector3(local_x, 0, 0);
            }
       
        }
    }

    /// <summary>
    /// Keeps the Previous, Replay, Next, Close order of GetAllButtons, which sets left-to-right
    /// placement.
    /// </summary>
    List<GameObject> GetVisibleButtons()
    {
        return GetAllButtons().FindAll(x=>x.active);
    }

    List<GameObject> GetAllButtons()
    {
        return new List<GameObject>(){PreviousButton,ReplayButton,NextButton,CloseButton};
    }

    public bool Visible
    {
        get { return gameObject.active; }
        // Showing asks MainMenuInfoContainer for a next demo to set ShowNextButton, and Update
        // applies this while the object is active. When ShowDemoControls is off, a request to show
        // still leaves the panel inactive. OnVisibleChange fires on every assignment, even if
        // nothing changed.
        set
        {
            if (value)
            {
                MetaInfo.SceneMetaInfoBuild nextDemoInfo;
                ShowNextButton = MainMenuInfoContainer.NextDemo(out nextDemoInfo);
            }

            if (value && !BaseSettings<InterfaceSettings>.Instance.ShowDemoControls.Value)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(value);
            }

            OnVisibleChange.Invoke();
        }
    }

    /// <summary>
    /// These start as empty lambdas so the click methods can call them without a null check, and
    /// Default restores them.
    /// </summary>
    public System.Action PreviousButtonAction = () => { };
    public System.Action ReplayButtonAction = () => { };
    public System.Action NextButtonAction = () => { };
    public System.Action CloseButtonAction = () => { };
    
    public System.Action OnVisibleChange = () => { };

    public void ClickOnPreviousButton()
    {
        PreviousButtonAction();
    }

    /// <summary>
    /// The caller's action runs first. The current activity is stopped before the same scene is
    /// reloaded by name, and logging restarts for ScenesDescriptions.Current.
    /// </summary>
    public void ClickOnReplayButton()
    {
        ReplayButtonAction();

        GUIManager.Instance.UserActionLogger.StopCurrentActivLabOrDemoAction();
        GUIManager.Instance.SceneLoaderGui.LoadLevel(Application.loadedLevelName);
        UserActionLogger.StartNewLabOrDemoAction(ScenesDescriptions.Current);
    }

    public void ClickOnNextButton()
    {
        NextButtonAction();

        GUIManager.Instance.UserActionLogger.StopCurrentActivLabOrDemoAction();
        MetaInfo.SceneMetaInfoBuild nextDemoInfo;
        // When no next demo exists, nothing loads, but logging still stops and restarts.
        if (MainMenuInfoContainer.NextDemo(out nextDemoInfo))
        {
            GUIManager.Instance.SceneLoaderGui.LoadLevel(nextDemoInfo);
        }
        UserActionLogger.StartNewLabOrDemoAction(ScenesDescriptions.Current);
    }

    public void ClickOnCloseButton()
    {
        CloseButtonAction();
    }

    void Next()
    { }

    public void Default()
    {
        // Goes through the Visible setter, so OnVisibleChange fires.
        Visible = false;
        PreviousButtonAction = () => { };
        ReplayButtonAction = () => { };
        NextButtonAction = () => { };
        CloseButtonAction = () => { };
    }
}
