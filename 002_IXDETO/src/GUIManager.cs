/*
 * Holds the single persistent GUI root: the first read of Instance loads the "GUI" prefab from
 * Resources, keeps it across scene loads and resets each settings singleton. Its public fields are
 * the scene's GUI widgets, which other scripts reach through GUIManager.Instance. Reset returns
 * the widgets listed in AllComponents to their defaults through IGUIComponent. It also turns the
 * InterfaceSettings language code into a locale name, announcing changes through OnLocaleChange,
 * and passes each loaded scene's name to subscribers of onLevelWasLoaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    /// <summary>
    /// Set only by Init, and cleared by OnDestroy of that same object.
    /// </summary>
    private static GUIManager instance = null;

    private string locale;
    public ComponentButton GraphButtonObject;
    public ComponentButton HandbookButtonObject;
    public ComponentButton TableButtonObject;
    public ComponentButton HelpButtonObject;
    public bool UseReadScenesPrefab = true;
    public bool ShowScenesAreNotInBuild = true;
    public TextInfo TextInfoOne;
    public TextInfo TextInfoSecond;
    public TextInfo TextInfoThird;
    public Dialog Dialog;
    public Header Header;
    public MainMenu MainMenu;
    public MeasureButton MeasureButton;
    public ModeOptionList ModeOptionList;
    public SettingsPanel SettingsPanel;
    public StartButton StartButton;
    public TableLoader TableLoader;
    public DemoButtons DemoButtons;
    public InfoMessage InfoMessage;
    public Timer Timer;
    public Tooltip Tooltip;
    public UpButton UpButton;
    public IXDETO.ZoomZone ZoomZone;
    public IXDETO.ZoomZone ZoomZone2;
    public IXDETO.MarkerIndicator MarkerIndicator;
    public SceneLoaderGUI SceneLoaderGui;
    public FocusController FocusController;
    public Camera GUICamera;
    public KeyHandler KeyHandler;
    public MarkerDetectionZone MarkerDetectionZone;
    public HelpDialog HelpDialog;
    public MarkerBindingButton MarkerBindingButton; 
    public GameObject RootPanel;
    public Menu Menu;
    public KeyActivator KeyActivator;
    public UserActionLogger UserActionLogger;


    /// <summary>
    /// Called by the Locale setter with the new name only when the value really changes; it starts
    /// as an empty handler, so invoking it needs no null check.
    /// </summary>
    public Action<string> OnLocaleChange =
        (s) => {};

    /// <summary>
    /// Invoked by OnLevelWasLoaded with the loaded scene name; HelpDialog subscribes to rebuild its
    /// hints.
    /// </summary>
    public Action<string> onLevelWasLoaded =
        (levelName) => {};


    public string Locale
    {
        get
        {
            // An empty locale is read again from InterfaceSettings through UpdateLocale, which may
            // itself assign a new value through the setter.
            if (locale == string.Empty)
            {
                UpdateLocale();
            }
            return locale;
        }
        set
        {
            if (locale != value)
            {
                locale = value;
                OnLocaleChange.Invoke(locale);
            }
        }
    }

    private List<IGUIComponent> allComponents;
    public List<IGUIComponent> AllComponents
    {
        get
        {
            if (allComponents == null)
            {
                // Built on first access and then cached, so fields reassigned later are not picked
                // up. MarkerBindingButton, Menu, KeyHandler and UserActionLogger are not listed,
                // so Reset does not touch them.
                var components = new List<MonoBehaviour>
                {
                    FocusController,
                    GraphButtonObject,
                    HandbookButtonObject,
                    TableButtonObject,
                    TextInfoOne,
                    TextInfoSecond,
                    TextInfoThird,
                    Dialog,
                    Header,
                    MainMenu,
                    MeasureButton,
                    ModeOptionList,
                    SettingsPanel,
                    StartButton,
                    TableLoader,
                    DemoButtons,
                    InfoMessage,
                    Timer,
                    Tooltip,
                    UpButton,
                    ZoomZone,
                    ZoomZone2,
                    MarkerIndicator,
                    SceneLoaderGui,
                    MarkerDetectionZone,
                    HelpDialog,
                    HelpButtonObject,
                    KeyActivator
                };

                // The cast uses 'as', so an entry whose type lacks IGUIComponent becomes null in
                // the list instead of throwing here.
                allComponents = components.Select(x => x as IGUIComponent).ToList();
            } 
            return allComponents;
        }
    }

    private static bool isInit = false;

    public static GUIManager Instance
    {
        get
        {
			// Once isInit is true the prefab is never loaded again, so after the instance is
			// destroyed this getter returns null.
			if (instance == null && !isInit) {				
                Init();
			}
            return instance;
        }
    }

    private void Awake()
    {
        // Init sets isInit only after Instantiate returns, so the copy it creates passes this
        // check and is kept; any GUI object woken after that is destroyed as a duplicate.
        if (isInit)
        {
            Destroy(gameObject);
        }
        else
        {

            DontDestroyOnLoad(gameObject);
            UpdateLocale();
        }
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    private void OnLevelWasLoaded(int level)
    {
        onLevelWasLoaded.Invoke(Application.loadedLevelName);
    }

    public void ResetToDefault()
    {
        // Only the registered instance resets components.
        if (isInit && instance == this)
            {
                Reset();
            }
    }


    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private static void Init()
    {
        // Read before ResetSettings runs, so it takes the AR setting as stored before the reset.
        CamManager.ARActive = BaseSettings<ARSettings>.Instance.UseAR.Value;

        GameObject gui = (GameObject) Instantiate(Resources.Load("GUI"));
        gui.name = "GUI";
        // Instance stays null while the prefab's own Awake calls run inside Instantiate, and is
        // assigned only after Instantiate returns.
        instance = gui.GetComponent<GUIManager>();
		ResetSettings();
        isInit = true;
    }

    private static void ResetSettings()
    {
        // Each reset has its own try block, so a failing one is logged and the remaining settings
        // are still reset.
        try
        {
            BaseSettings<GraphicSettings>.Instance.Reset();
        }
        catch (Exception e)
        {
            Debug.LogError("GraphicSettings:" + e);
        }
        try
        {
            BaseSettings<AudioSettings>.Instance.Reset();
        }
        catch (Exception e)
        {
            Debug.LogError("AudioSettings:" + e);
        }

        try
        {
            BaseSettings<InterfaceSettings>.Instance.Reset();
        }
        catch (Exception e)
        {
            Debug.LogError("InterfaceSettings:" + e);
        }

        try
        {
            BaseSettings<Stereo3DSettings>.Instance.Reset();
        }
        catch (Exception e)
        {
            Debug.LogError("Stereo3DSettings:" + e);
        }

        try
        {
            BaseSettings<VideoSettings>.Instance.Reset();
        }
        catch (Exception e)
        {
            Debug.LogError("VideoSettings:" + e);
        }

        try
        {
            BaseSettings<ARSettings>.Instance.Reset();
        }
        catch (Exception e)
        {
            Debug.LogError("ARSettings:" + e);
        }
    }

    public void Reset()
    {
        foreach (IGUIComponent component in AllComponents)
        {
            component.Default();
        }
        // Restores normal game speed; a timeScale of 0 left from earlier would otherwise keep
        // time-based updates frozen.
        Time.timeScale = 1;
    }

    public void UpdateLocale()
    {
        // Only "RUS" and "ENG" are mapped, to "russian" and "english"; any other code leaves the
        // locale unchanged. Each assignment goes through the Locale setter and so may fire
        // OnLocaleChange.
        if (BaseSettings<InterfaceSettings>.Instance.Language.Value == "RUS")
            Locale = "russian";
        if (BaseSettings<InterfaceSettings>.Instance.Language.Value == "ENG")
            Locale = "english";
    }


    #region Nested type: IGUIComponent

    /// <summary>
    /// Implemented by the widgets in AllComponents; GUIManager.Reset calls Default on each to
    /// return it to its initial state.
    /// </summary>
    public interface IGUIComponent
    {
        void Default();
    }

    #endregion
}
