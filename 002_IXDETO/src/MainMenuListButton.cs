/*
 * One button in the work list. MainMenu hands it a work through SetWork, and it shows the work's
 * name. A click loads that work's scene through the GUI manager's scene loader, after checking
 * that the work supports the current mode. The four sprite names are captured once, from whichever
 * button first starts or becomes available, and are shared by all instances. Available buttons use
 * them; unavailable ones show the pressed sprite in every state.
 */
using UnityEngine;

public class MainMenuListButton : MonoBehaviour
{
    public UILabel Label;
    public UISprite Back;
    public UIImageButton Button;

    // при первой загрузке кнопка имеет неправнильное конечное состояние
    // дружественное для других кнопок. Поэтому сохраняем его.
    private static string disabledSprite;
    private static string hoverSprite;
    private static string normalSprite;
    private static string pressedSprite;
    private static bool spriteSaved = false;

    private MetaInfo.SceneMetaInfoBuild work;
    private bool available;

    public void OnClick()
    {
        HandleClick();
    }

    public void SetWork(MetaInfo.SceneMetaInfoBuild wrk)
    {
        work = wrk;
        SetAvailable(true);
        // Debug builds prefix the name with the normalized scene name.
        SetText(UnityEngine.Debug.isDebugBuild ? wrk.NormalizedSceneName + " " + wrk.Name : wrk.Name);
    }

    private static void SaveSprites(UIImageButton button)
    {
        disabledSprite = button.disabledSprite;
        hoverSprite = button.hoverSprite;
        normalSprite = button.normalSprite;
        pressedSprite = button.pressedSprite;
        spriteSaved = true;
    }

    private void SetText(string text)
    {
        Label.text = text;
    }

    /// <summary>
    /// SetWork runs right after Instantiate, before Start, so the sprites are saved here too if
    /// they are still missing.
    /// </summary>
    private void SetAvailable(bool availability)
    {
        if (!spriteSaved)
        {
            SaveSprites(Button);
        }
        available = availability;
        SetSpites(availability);
        Button.target.Update(); //Фиктивный зов для того, чтобы не возникало белых пятен или неполноценных спрайтов
    }

    private void SetSpites(bool availability)
    {
        if (availability)
        {
            Label.color = Color.black;
            Button.disabledSprite = disabledSprite;
            Button.hoverSprite = hoverSprite;
            Button.normalSprite = normalSprite;
            Button.pressedSprite = pressedSprite;
            Button.target.spriteName = normalSprite;
        }
        else
        {
            Label.color = Color.grey;
            Button.disabledSprite = pressedSprite;
            Button.hoverSprite = pressedSprite;
            Button.normalSprite = pressedSprite;
            Button.pressedSprite = pressedSprite;
            Button.target.spriteName = pressedSprite;
        }
    }

    private void Start()
    {
        if (!spriteSaved)
        {
            SaveSprites(Button);
        }
    }

    /// <summary>
    /// Unsupported works show a message instead of loading. Supported ones load only when they have
    /// a scene name and are marked available, and the action is logged after the load is requested.
    /// </summary>
    private void HandleClick()
    {
        if (work.IsSupportCurrentMode)
        {
            if (!string.IsNullOrEmpty(work.NormalizedSceneName) && available)
            {
                GUIManager.Instance.SceneLoaderGui.LoadLevel(work);
                UserActionLogger.StartNewLabOrDemoAction(work);
            }
        }
        else
        {
            WorkAvailabilityChecker.ShowUnsupportedCurrentModeMessage(work);
        }
    }
}
