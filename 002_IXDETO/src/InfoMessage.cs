/*
 * Short-lived message box with an icon, a text and an optional button. While it is visible, Update
 * counts time up to lifeTime and then starts a half-second fade, after which the box hides. Any
 * setter called while it is visible restarts the count and cancels a running fade, so a message
 * that is updated stays on screen. Showing or hiding the button switches the stretch padding
 * between two heights.
 */
using System;
using System.Collections;
using UnityEngine;


public class InfoMessage : MonoBehaviour, GUIManager.IGUIComponent
{
 
    public const string INFO_ICON = "info_message_info_icon";
    public const string WARNING_ICON = "info_message_warning_icon";
    public const string ERROR_ICON = "info_message_error_icon";

    public UISprite icon;
    public UILabel label;
    public GameObject button;
    public UIStretch stretch;
    /// <summary>
    /// A value of 0 is replaced by DEFAUL_LIFE_TIME the first time Update sees the box visible.
    /// </summary>
    public float lifeTime = 0.0f;
    private float currentTime = 0.0f;
    public const float DEFAUL_LIFE_TIME = 1.0f;

    private bool currentButtonState; 
    private bool isDisappearing;
    private bool disappearingNeedInterrupt;

	private Action clickOnButton = () => 
	{ 
		Debug.Log("Click on Button");
	};

    void Start()
    {
    }

    void Update()
    {
        // currentButtonState starts false, so a button already active at the first Update also
        // triggers InitHeight.
        if (button.gameObject.active != currentButtonState)
        {        
            InitHeight();
            currentButtonState = button.gameObject.active;
        }

        if (IsVisible())
        {
            if (lifeTime == 0.0f)
            {
                lifeTime = DEFAUL_LIFE_TIME;
            }

            if (currentTime < lifeTime)
            {
                currentTime += Time.deltaTime;
            }
            else
            {
                // isDisappearing keeps a single fade running instead of starting a new coroutine
                // each frame after time runs out.
                if (!isDisappearing)
                {
                    StartCoroutine(Disappear(0.5f));
                }
            }
        }
    }

    private void ResetCurrentTime()
    {
        if (IsVisible())
        {
            currentTime = 0.0f;


            // Only a fade in progress needs cancelling; Disappear clears the flag when it sees it.
            if (isDisappearing && !disappearingNeedInterrupt)
            {
                disappearingNeedInterrupt = true;
            }
        }

    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
        if (visible)
        {
            // Showing the box restarts its countdown.
            currentTime = 0.0f;
        }
    }

    public bool IsVisible()
    {
        return gameObject.active;
    }

    public void SetText(string _text)
    {
        label.text = _text;
        ResetCurrentTime();
    }

    public void SetIcon(string iconName)
    {
        icon.spriteName = iconName;
        ResetCurrentTime();
    }

    public void SetLifeTime(float _lifeTime)
    {
        lifeTime = _lifeTime;
        ResetCurrentTime();
    }

    public void SetButtonVisible(bool visible)
    {
        button.SetActive(visible);
        ResetCurrentTime();
    }

    public void SetButtonText(string _text)
    {
        button.GetComponentsInChildren<UILabel>(true)[0].text = _text;
        ResetCurrentTime();
    }

    public void SetClickOnButtonAction(Action _action)
    {
        clickOnButton = _action;
        ResetCurrentTime();
    }

    public void ClickOnButton()
    {
        if (clickOnButton != null)
        {
            clickOnButton();
        }
    }

    private void InitHeight()
    {
        if(button.gameObject.active)
        {
            // The y padding moves from -32 to -62 while the button is shown.
            stretch.borderPadding = new Vector2(stretch.borderPadding.x, -62);
        }
        else
        {
            stretch.borderPadding = new Vector2(stretch.borderPadding.x, -32);
        }
    }

    private IEnumerator Disappear(float timeToShowing)
    {
        isDisappearing = true;
        float _currentTime = 0.0f;
        UISprite back = GetComponent<UISprite>();

        UISprite buttonBack = button.GetComponentInChildren<UISprite>();
        UILabel buttonLabel = button.GetComponentInChildren<UILabel>();

        // Steps of 0.01 over a 0.5 fade give about 50 steps, with alpha falling linearly, e.g. 0.5
        // at step 25. The counter moves by the fixed step, not by real time, so below 100 frames
        // per second the fade lasts longer than half a second.
        while (_currentTime < timeToShowing && !disappearingNeedInterrupt)
        {
            float period = 0.01f;
            float alpha = 1.0f - _currentTime / (timeToShowing);

            label.color = new Color(label.color.r, label.color.g, label.color.b, alpha);
            back.color = new Color(back.color.r, back.color.g, back.color.b, alpha);
            icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, alpha);

            if (buttonBack != null)
            {
                buttonBack.color = new Color(buttonBack.color.r, buttonBack.color.g, buttonBack.color.b, alpha);
                buttonLabel.color = new Color(buttonLabel.color.r, buttonLabel.color.g, buttonLabel.color.b, alpha);
            }

            _currentTime += period;
            yield return new WaitForSeconds(period);
        }
        // When cancelled, the box stays visible and the flag is cleared for the next fade;
        // otherwise it hides. Either way all alphas go back to 1, so the next display is opaque.
        if (disappearingNeedInterrupt)
        {
            disappearingNeedInterrupt = false;
        }
        else
        {
            SetVisible(false);
        }

        label.color = new Color(label.color.r, label.color.g, label.color.b, 1.0f);
        back.color = new Color(back.color.r, back.color.g, back.color.b, 1.0f);
        icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 1.0f);

        if (buttonBack != null)
        {
            buttonBack.color = new Color(buttonBack.color.r, buttonBack.color.g, buttonBack.color.b, 1.0f);
            buttonLabel.color = new Color(buttonLabel.color.r, buttonLabel.color.g, buttonLabel.color.b, 1.0f);
        }

        isDisappearing = false;
        yield return new WaitForSeconds(0.1f);
    }

    #region IGUIComponent implementation

    public void Default()
    {
    }

    #endregion
}
