/*
 * Runs a UI stopwatch that adds frame time while running and writes it to a UILabel each frame.
 * Begin restarts from zero, Pause and Resume keep the count, and Stop zeroes and displays it.
 * Releasing a press on the object asks the GUIManager focus controller to focus it, and Default
 * stops and hides it.
 */
using UnityEngine;

public class Timer : MonoBehaviour, FocusController.IFocusable, GUIManager.IGUIComponent
{
    private float CURRENT_TIME;
    private bool IS_STOP = true;

    public UILabel label; 

    private void Update()
    {
        if (!IS_STOP)
        {
            CURRENT_TIME += Time.deltaTime;
            label.text = TimeFormat();
        }
    }

    void Start()
    {
        // When label is set, it shows 00:00'00 until Begin is called.
        Stop();
    }
    public void Begin()
    {
        IS_STOP = false;
        CURRENT_TIME = 0;
    }

    public void Pause()
    {
        IS_STOP = true;
    }

    public void Resume()
    {
        IS_STOP = false;
    }

    public void Stop()
    {
        IS_STOP = true;
        CURRENT_TIME = 0;

        if (label != null)
        {
            label.text = TimeFormat();
        }
    }

    public float GetCurrentTime()
    {
        return CURRENT_TIME;
    }

    private string TimeFormat()
    {
        // Example: 75.456 seconds gives 1 minute, 15 seconds and hundredths of 45, shown as
        // 01:15'45.
        return string.Format("{0:00}:{1:00}'{2:00}", (int)(CURRENT_TIME / 60), (int)CURRENT_TIME % 60, (int)(CURRENT_TIME * 100 % 100));
    }

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    public bool IsVisible()
    {
        return gameObject.active;
    }

    private void OnPress(bool pressed)
    {
        if (!pressed)
        {
            GUIManager.Instance.FocusController.Focus(this);
        }
    }

    public void OnReceiveFocus()
    {
    }

    public void OnLostFocus()
    {
    }

    public void Default()
    {
        Stop();
        SetVisible(false);
    }
}
