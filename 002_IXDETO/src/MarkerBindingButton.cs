/*
 * Toggle button that flips modelsAreBinded on each click and shows a matching info message. An
 * optional AdvancedBehaviour always gets the click first. If its DisableDefault returns true,
 * every default step is skipped, including the level-load subscription in Start. On each level
 * load the button hides itself in MainScene, shows itself elsewhere and re-collects the scene's
 * MarkerObject instances.
 */
using IXDETO.ThreeGenUI;
using UnityEngine;

public class MarkerBindingButton : MonoBehaviour
{
    /// <summary>
    /// Plug-in behaviour: OnClick runs on every click, and DisableDefault returning true turns off
    /// all built-in logic of the button.
    /// </summary>
    public interface IMarkerBindingButtonBehaviour
    {
        bool DisableDefault();

        void OnClick();
    }

    public UISprite Background;
    private MarkerObject[] allMarkers;

    /// <summary>
    /// Starts true, so the first click unbinds.
    /// </summary>
    private bool modelsAreBinded = true;

    public bool Visible
    {
        get
        {
            // Counts as visible only when both the background is active and the collider is
            // enabled.
            return Background.gameObject.active && GetComponent<Collider>().enabled;
        }

        set
        {
            bool prevVis = Visible;
            GetComponent<Collider>().enabled = value;
            Background.gameObject.SetActive(value);
            // When going from hidden to shown, the GameObject is deactivated and reactivated,
            // which makes Unity run its OnDisable and OnEnable handlers again.
            if (value && !prevVis)
            {
                gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
        }
    }

    private IMarkerBindingButtonBehaviour advancedBehaviour;

    public IMarkerBindingButtonBehaviour AdvancedBehaviour
    {
        get
        {
            return advancedBehaviour;
        }

        set
        {
            advancedBehaviour = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        // AdvancedBehaviour must be assigned before Start runs; if it is assigned later, the
        // level-load handler has already been subscribed.
        if (AdvancedBehaviour != null && AdvancedBehaviour.DisableDefault())
        {
            return;
        }

        GUIManager.Instance.onLevelWasLoaded += LevelWasLoad;
        FindAllMarkers();
        SaveMarkerSources();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ClickOnButton()
    {
        if (AdvancedBehaviour != null)
        {
            AdvancedBehaviour.OnClick();
        }

        if (AdvancedBehaviour != null && AdvancedBehaviour.DisableDefault())
        {
            return;
        }

        if (modelsAreBinded)
        {
            UnBindMarkers();
        }
        else
        {
            BindMarkers();
        }
    }

    private void FindAllMarkers()
    {
        if (AdvancedBehaviour != null && AdvancedBehaviour.DisableDefault())
        {
            return;
        }

        // Collects only the active MarkerObjects present at this moment; the array is refreshed on
        // every level load.
        allMarkers = GameObject.FindObjectsOfType<MarkerObject>();
    }

    private void SetAllMarkerOldSources()
    {
        if (AdvancedBehaviour != null && AdvancedBehaviour.DisableDefault())
        {
            return;
        }

        foreach (MarkerObject marker in allMarkers)
        {
        }
    }

    private void SetAllMarkerNewSources()
    {
        if (AdvancedBehaviour != null && AdvancedBehaviour.DisableDefault())
        {
            return;
        }

        foreach (MarkerObject marker in allMarkers)
        {
        }
    }

    private void SaveMarkerSources()
    {
        if (AdvancedBehaviour != null && AdvancedBehaviour.DisableDefault())
        {
            return;
        }
        foreach (MarkerObject marker in allMarkers)
        {
        }
    }

    private void BindMarkers()
    {
        if (AdvancedBehaviour != null && AdvancedBehaviour.DisableDefault())
        {
            return;
        }
        SetAllMarkerOldSources();
        InfoMessageTool.ShowSimpleInfoMessage("Модель привязана к маркеру", 1.0f);
        modelsAreBinded = true;
    }

    private void UnBindMarkers()
    {
       if (AdvancedBehaviour != null && AdvancedBehaviour.DisableDefault())
        {
            return;
        }
        SetAllMarkerNewSources();
        InfoMessageTool.ShowSimpleInfoMessage("Модель отвязана от маркера", 1.0f);
        modelsAreBinded = false;
    }

    private void LevelWasLoad(string level)
    {
        if (AdvancedBehaviour != null && AdvancedBehaviour.DisableDefault())
        {
            return;
        }
        // Compared by exact scene name; every other scene shows the button.
        if (level == "MainScene")
        {
            Visible = false;
        }
        else
        {
            Visible = true;
        }

        Debug.LogWarning("MarkerBindingButton LevelWasLoad");
        FindAllMarkers();
        SaveMarkerSources();
    }
}
