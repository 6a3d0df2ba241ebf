/*
 * Greys out and disables menu buttons according to the GameObject name they carry: 0_back is
 * usable only while the main menu is hidden, and 2_stage is disabled while level index 1 is
 * loaded. Disable switches to grey text and a half-transparent white icon and turns the collider
 * off; Enable restores the inspector colors.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {
    public Color textColor;
    public Color spriteColor;

    public UISprite IconSprite;
    public UILabel DescriptionLabel;
    public BoxCollider ButtonCollider;

    // Use this for initialization
    void Start() {
        if (gameObject.name == "0_back") {
            // Applied once right away so the initial state matches, then again on every main menu
            // visibility change.
            OnMainMenuCloseEvent();
            GUIManager.Instance.MainMenu.OnVisibleChange += () => {
                OnMainMenuCloseEvent();
            };
        }
    }

    private void OnMainMenuCloseEvent() {
        if (GUIManager.Instance.MainMenu.Visibility == false) {
            Enable();
        } else {
            Disable();
        }
    }

    private void Enable() {
        DescriptionLabel.color = textColor;
        ButtonCollider.enabled = true;
        IconSprite.color = spriteColor;
    }

    private void Disable() {
        DescriptionLabel.color = Color.grey;
        ButtonCollider.enabled = false;
        IconSprite.color = new Color(1, 1, 1, 0.5f);
    }

    private void OnEnable() {
        CheckObject();
    }

    private void OnLevelWasLoaded(int level) {
        Debug.LogWarning("OnLevelWasLoaded");
        if (level != 1) {
            CheckObject();
        }
    }

    private void CheckObject() {
        if (gameObject.name == "2_stage") {
            if (Application.loadedLevel == 1) {
                Disable();
            } else {
                Enable();
            }
        }
    }
}
