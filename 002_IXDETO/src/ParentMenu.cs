/*
 * Makes an image button act as a toggle: each click swaps its sprites between the ones saved at
 * start and the pressed sprite in every slot, flips IsPressed and then raises onPressChange.
 */
using System;
using UnityEngine;

public class ParentMenu : MonoBehaviour {
	private UIImageButton uiButton;

	private string disabledSprite;
	private string hoverSprite;
	private string normalSprite;
	private string pressedSprite;

	private bool isPressed;

	public Action onPressChange = () => { };

	public bool IsPressed {
		get {
			return isPressed;
		}
		// Setting this changes only the flag, not the sprites.
		set {
			isPressed = value;
		}
	}

	// Use this for initialization
	void Start() {
        CustomStart();
	}
    
	// Update is called once per frame
	void Update() {
        CustomUpdate();
	}

    /// <summary>
    /// Overrides must call base.CustomStart(), or Init never runs and no sprites are saved.
    /// </summary>
    protected virtual void CustomStart() {
		Init();
	}

	protected virtual void CustomUpdate() {
	}

	public void OnClick() {
		ReverseState(isPressed);
		onPressChange();
	}

	void Init() {
		uiButton = GetComponent<UIImageButton>();
		if(uiButton != null) {
			SaveAllSprites();
		}
	}

	void ReverseState(bool _isPressed) {
		if(_isPressed) {
			uiButton.disabledSprite = disabledSprite;
			uiButton.hoverSprite = hoverSprite;
			uiButton.normalSprite = normalSprite;
			uiButton.pressedSprite = pressedSprite;
		} else {
			uiButton.disabledSprite = pressedSprite;
			uiButton.hoverSprite = pressedSprite;
			uiButton.normalSprite = pressedSprite;
			uiButton.pressedSprite = pressedSprite;
		}
		// Disabling and re-enabling this component and the button runs their OnDisable and
		// OnEnable again after the sprite swap.
		this.enabled = false;
		this.enabled = true;
		uiButton.enabled = false;
		uiButton.enabled = true;
		isPressed = !isPressed;
	}

	void SaveAllSprites() {
		disabledSprite = uiButton.disabledSprite;
		hoverSprite = uiButton.hoverSprite;
		normalSprite = uiButton.normalSprite;
		pressedSprite = uiButton.pressedSprite;
	}
}
