using System;
using UnityEngine;

/// <summary>
/// Lives on the GUI object and turns key presses into events for the labs. DisableHotKeys set to
/// ALL (while a text field takes the keys) silences them; MEASURE_BUTTON is set while the marker
/// frame is shown and leaves these keys on.
/// </summary>
public class KeyHandler : MonoBehaviour
{
    public enum DisableHotKey
    {
        ALL,
        NONE,
        MEASURE_BUTTON
    }

    public DisableHotKey DisableHotKeys = DisableHotKey.NONE;

    public Action TabKeyUp = () => { };
    public Action LeftArrowKeyUp = () => { };
    public Action RightArrowKeyUp = () => { };
    public Action LeftArrowKey = () => { };
    public Action RightArrowKey = () => { };
    public Action UpArrowKey = () => { };
    public Action DownArrowKey = () => { };
    /// <summary>
    /// Each release of the Pause key toggles the pause and passes the new state.
    /// </summary>
    public Action<bool> PauseKeyUp = (paused) => { };
    public Action OnCTRLShiftAltA = () => { };
    public Action OnCTRLShiftAltF = () => { };

    private bool paused;

    void Update()
    {
        if (DisableHotKeys == DisableHotKey.ALL)
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.Tab))
        {
            TabKeyUp();
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            LeftArrowKeyUp();
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            RightArrowKeyUp();
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            LeftArrowKey();
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            RightArrowKey();
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            UpArrowKey();
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            DownArrowKey();
        }
        if (Input.GetKeyUp(KeyCode.Pause))
        {
            paused = !paused;
            PauseKeyUp(paused);
        }

        bool ctrlShiftAlt = (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                            && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                            && (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt));
        if (ctrlShiftAlt && Input.GetKeyDown(KeyCode.A))
        {
            OnCTRLShiftAltA();
        }
        if (ctrlShiftAlt && Input.GetKeyDown(KeyCode.F))
        {
            OnCTRLShiftAltF();
        }
    }
}
