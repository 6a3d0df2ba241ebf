/*
 * Offers a static interface to the three text info panels that GUIManager holds. Which panel
 * SetIcon, SetText, SetHint, SetVisible and IsVisible affect depends on currentTextInfo, which
 * ReInit sets and Reset returns to the first. Each panel remembers its starting icon texture so
 * that Default can restore it.
 */
using UnityEngine;

public class TextInfo : GUIMonoBehaviour, FocusController.IFocusable, GUIManager.IGUIComponent
{
    public const string NAME_FIRST = "TEXT_INFO_ONE";
    public const string NAME_SECOND = "TEXT_INFO_TWO";
    public const string NAME_THIRD = "TEXT_INFO_THREE";

    public UITexture icon;
    public UILabel label;

    Texture defaultTexture;

    bool isInit = false;

    /// <summary>
    /// Shared by all instances; a name that matches none of the three constants falls back to the
    /// first panel.
    /// </summary>
    static string currentTextInfo = NAME_FIRST;
    public static void Reset()
    {
        currentTextInfo = NAME_FIRST;
    }

    static TextInfo instance;
    static TextInfo Instance
    {
        get
        {
            switch (currentTextInfo)
            {
                case NAME_FIRST:
                    return GUIManager.Instance.TextInfoOne;
                case NAME_SECOND:
                    return GUIManager.Instance.TextInfoSecond;
                case NAME_THIRD:
                    return GUIManager.Instance.TextInfoThird;
                default:
                    return GUIManager.Instance.TextInfoOne;

            }
        }
    }

    public static void ReInit(string objectName)
    {
        currentTextInfo = objectName;
    }

    static void Init(string objectName)
    {
    }




    // Use this for initialization
    void Start()
    {
        isInit = true;

        defaultTexture = icon.mainTexture;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void SetIcon(Texture texture)
    {
        Instance.icon.mainTexture = texture;
        // Resizes the icon widget to match the new texture.
        Instance.icon.MakePixelPerfect();
    }

    public static void SetText(string text)
    {
        Instance.label.text = text;
    }

    public static void SetHint(string _hint)
    {
        // hintText comes from GUIMonoBehaviour.
        Instance.hintText = _hint;
    }

    public static void SetVisible(bool visible)
    {
        Instance.gameObject.SetActive(visible);
    }

    public static bool IsVisible()
    {
        return Instance.gameObject.active;
    }

    public bool Visible
    {
        get
        {
            return gameObject.active;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Takes focus through FocusController on release rather than on press.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (!pressed)
            GUIManager.Instance.FocusController.Focus(this);
    }

    public void OnReceiveFocus()
    {
    }

    public void OnLostFocus()
    {
    }

    /// <summary>
    /// Does nothing before Start has run, because the default texture has not been captured yet.
    /// Otherwise it points the static calls back at the first panel, hides this one and clears its
    /// text, hint and icon.
    /// </summary>
    public void Default()
    {
        if (!isInit)
            return;

        Reset();
        gameObject.SetActive(false);
        label.text = string.Empty;
        hintText = string.Empty;
        if (defaultTexture != null)
            icon.mainTexture = defaultTexture;
    }
}
