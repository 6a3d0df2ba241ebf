/*
 * Keeps the detection window sized to the screen. Whenever Screen.width or Screen.height differs
 * from the last seen values, it resizes its own sprite to a 4:3 rectangle about 31% of the screen
 * width. The background generator, border and logo are then resized to match.
 */
using UnityEngine;

public class MarkerDetectionZoneScaler : MonoBehaviour
{
    UISprite back;

    public MarkerDetectionBackGenerator BackGenerator;

    public UISprite Border;

    public UISprite logo;

    private int CurrentScreenWidth;

    private int CurrentScreenHeight;

    private int DEFAULT_WIDTH = 640;

    private int DEFAULT_HEIGHT = 480;

    private int DEFAULT_LOGO_WIDTH = 210;

    private int DEFAULT_LOGO_HEIGHT = 210;

    // Use this for initialization
    void Start()
    {
        back = GetComponent<UISprite>();
    }

    void InitSize()
    {
        int newWidth = (int)(Screen.width / 3.2f);
        float ratio = (float)newWidth / back.width;
        newWidth = (int)(back.width * ratio);
        // Example: a 1920-pixel-wide screen gives 600 by 450.
        int newHeight = newWidth * DEFAULT_HEIGHT / DEFAULT_WIDTH;
        back.width = newWidth;
        back.height = newHeight;
    }

    // Update is called once per frame
    void Update()
    {
        CheckScreenSize();
    }

    void CheckScreenSize()
    {
        // Both stored sizes start at 0, so the first Update always triggers a resize.
        bool needChange = false;

        if (CurrentScreenWidth != Screen.width)
        {
            needChange = true;
            CurrentScreenWidth = Screen.width;
        }

        if (CurrentScreenHeight != Screen.height)
        {
            needChange = true;
            CurrentScreenHeight = Screen.height;
        }

        if (needChange)
        {
            OnChangeScreenSize();
        }
    }

    void OnChangeScreenSize()
    {
        InitSize();

        if (BackGenerator != null)
        {
            BackGenerator.Width = back.width;
            BackGenerator.Height = back.height;
            BackGenerator.OnChangeScreenSize();
        }

        if (Border != null)
        {
            // Two pixels wider than the window on each side.
            Border.width = back.width + 4;
            Border.height = back.height + 4;
        }

        if (logo != null)
        {
            // The logo scales with the window from its 210 by 210 default; at 600 wide the ratio
            // is 0.9375 and the logo becomes 196 by 196.
            float ratio = (float)back.width / DEFAULT_WIDTH;
            logo.width = (int)(DEFAULT_LOGO_WIDTH * ratio);
            logo.height = (int)(DEFAULT_LOGO_HEIGHT * ratio);
        }
    }
}
