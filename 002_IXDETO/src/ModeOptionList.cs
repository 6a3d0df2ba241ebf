/*
 * Shows the stereo 3D mode picker: a current-mode icon that opens a list of mode buttons, each of
 * which writes the chosen mode into the shared Stereo3DSettings value. Changes to that value,
 * whether from this list or elsewhere, come back through OnStereoModeChange, which swaps the icon,
 * shows a one-second info message and logs the change. The list closes on a second click, on a
 * mode choice or when focus is lost. The control hides itself on Android and iOS, and it hides its
 * icon and label while no Stereo3D instance exists.
 */
using System.Collections.Generic;
using UnityEngine;


public class ModeOptionList : MonoBehaviour, FocusController.IFocusable , GUIManager.IGUIComponent {
    public UISprite CurrentIcon;
    public UITable ButtonList;
    public UISprite ButtonListBack;
    public UILabel Label;

    /// <summary>
    /// True while the mode button list is open; ShowOrCloseButtonList shows the current icon
    /// exactly when this is false.
    /// </summary>
    private bool isOpen;

    /// <summary>
    /// Starts true, so the first Update with no Stereo3D instance sees a change and hides the icon
    /// and label; after that the widgets are only touched when availability flips.
    /// </summary>
    private bool is3dAvailable = true;

    private Dictionary<Stereo3D.StereoMode, string> iconsDictionary;
    private Dictionary<Stereo3D.StereoMode, string> messagesDictionary;

    #region FocusController

    public void OnReceiveFocus() {
    }

    public void OnLostFocus() {
        isOpen = false;
        ButtonList.gameObject.SetActive(false);
        this.ButtonListBack.gameObject.SetActive(false);
        CurrentIcon.gameObject.SetActive(true);
    }

    public void Default() {
    }

    /// <summary>
    /// Sets the mode directly without toggling the list, unlike the click handlers.
    /// </summary>
    public void ReceiveKeyDown(Stereo3D.StereoMode target) {
        BaseSettings<Stereo3DSettings>.Instance.StereoMode.Value = target;
    }

    #endregion FocusController

    public void SetVisible(bool visible) {
        gameObject.SetActive(visible);
    }

    public void ClickOnBaseIcon() {
        ShowOrCloseButtonList();
        GUIManager.Instance.FocusController.Focus(this);
    }

    public void ClickOnCurrentIcon() {
        ShowOrCloseButtonList();
        GUIManager.Instance.FocusController.Focus(this);
    }

    public void ClickOnOffModeButton() {
        ClickOnChangeModeButton(Stereo3D.StereoMode.Off );
    }

    public void ClickOnChessModeButton() {
        ClickOnChangeModeButton(Stereo3D.StereoMode.Chess);
    }

    public void ClickOnInterlaceModeButton() {
        ClickOnChangeModeButton(Stereo3D.StereoMode.Interlaced);
    }

    public void ClickOnVerticalModeButton() {
        ClickOnChangeModeButton(Stereo3D.StereoMode.VerticalStereo);
    }

    public void ClickOnHorizontalModeButton() {
        ClickOnChangeModeButton(Stereo3D.StereoMode.HorizontalStereo);
    }

    public void ClickOnAnagliphModeButton() {
        ClickOnChangeModeButton(Stereo3D.StereoMode.Anaglyph);
    }

    /// <summary>
    /// The list is open when a mode button is clicked, so the toggle closes it before the new mode
    /// is stored.
    /// </summary>
    void ClickOnChangeModeButton(Stereo3D.StereoMode target) {
        ShowOrCloseButtonList();
        BaseSettings<Stereo3DSettings>.Instance.StereoMode.Value = target;
    }

    private void OnEnable() {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    private void Start() {
        SetupDictionaries();
        // Must come after SetupDictionaries, because the handler looks up both dictionaries.
        BaseSettings<Stereo3DSettings>.Instance.StereoMode.OnValueChange += OnStereoModeChange;
    }

    /// <summary>
    /// Unsubscribes so the settings value stops calling into a destroyed component.
    /// </summary>
    private void OnDestroy() {
        BaseSettings<Stereo3DSettings>.Instance.StereoMode.OnValueChange -= OnStereoModeChange;
    }

    #region Messages

    private void OnStereoModeChange(Stereo3D.StereoMode target) {
        SetupIcon(target);
        SetupInfoMessage(target);

        //Report
        GUIManager.Instance.UserActionLogger.AddChange3dMode( target );
    }

    #endregion Messages

    private void SetupDictionaries() {
        iconsDictionary = new Dictionary<Stereo3D.StereoMode, string>();
        // There is no entry for Off: SetupIcon hides the icon for Off instead of looking it up,
        // and any other mode missing here would throw KeyNotFoundException.
        iconsDictionary.Add(Stereo3D.StereoMode.Anaglyph, "3d_list_anaglif_icon");
        iconsDictionary.Add(Stereo3D.StereoMode.Chess, "3d_list_chess_icon");
        iconsDictionary.Add(Stereo3D.StereoMode.HorizontalStereo, "3d_list_horizontal_icon");
        iconsDictionary.Add(Stereo3D.StereoMode.Interlaced, "3d_list_interlaced_icon");
        iconsDictionary.Add(Stereo3D.StereoMode.VerticalStereo, "3d_list_vertical_icon");

        messagesDictionary = new Dictionary<Stereo3D.StereoMode, string>();
        // Every mode, Off included, needs a message, because SetupInfoMessage looks up whichever
        // mode is set.
        messagesDictionary.Add(Stereo3D.StereoMode.Off, "Режим выключен");
        messagesDictionary.Add(Stereo3D.StereoMode.Anaglyph, "Выбран анаглифный режим");
        messagesDictionary.Add(Stereo3D.StereoMode.Chess, "Выбран шахматный режим");
        messagesDictionary.Add(Stereo3D.StereoMode.HorizontalStereo, "Выбран горизонтальный режим режим");
        messagesDictionary.Add(Stereo3D.StereoMode.Interlaced, "Выбран черезстрочный режим");
        messagesDictionary.Add(Stereo3D.StereoMode.VerticalStereo, "Выбран вертикальный режим режим");
    }

    private void SetupIcon(Stereo3D.StereoMode targetMode) {
        if (targetMode != Stereo3D.StereoMode.Off) {
            this.CurrentIcon.gameObject.SetActive(true);
            CurrentIcon.spriteName = iconsDictionary[targetMode];
        } else {
            this.CurrentIcon.gameObject.SetActive(false);
        }
    }

    private void SetupInfoMessage(Stereo3D.StereoMode targetMode) {
        IXDETO.ThreeGenUI.InfoMessageTool.ShowSimpleInfoMessage(messagesDictionary[targetMode], 1f);
    }

    private void Update() {
        Check3dAvailable();
    }

    private void Check3dAvailable() {
        bool is3dNow = Stereo3D.Instance != null;
        if (is3dAvailable != is3dNow) {
            is3dAvailable = is3dNow;
            CurrentIcon.gameObject.SetActive(is3dAvailable);
            Label.gameObject.SetActive(is3dAvailable);
        }
    }

    private void ShowOrCloseButtonList() {
        // Each call flips the state, so two clicks on the icon open the list and then close it.
        isOpen = !isOpen;
        ButtonList.gameObject.SetActive(isOpen);
        this.ButtonListBack.gameObject.SetActive(isOpen);
        CurrentIcon.gameObject.SetActive(!isOpen);
    }
}
