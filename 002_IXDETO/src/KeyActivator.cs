/*
 * Drives the key entry panel, which has five key fields, a name field, an email field and
 * OK/Cancel buttons. Every edit runs a validator for that field, which colours it red or white and
 * updates a match flag. It then calls CheckIfDataMatch, which enables OK only when all seven flags
 * hold and picks the message shown. OK checks the dashed key with KeyActivatorUtils.IsKeyValid and
 * copies the entries into KeyActivatorUtils' static fields. It then runs DoRequest, which shows a
 * loader, posts to the activation service and closes the panel on success. Visibility is the
 * parent UIPanel's alpha.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;


public class KeyActivator : MonoBehaviour, GUIManager.IGUIComponent
{
	private const string EmailRegExp           = @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$";

	private const string SuccessIcon           = "main_menu_check_icon";
	public  const string ErrorIcon             = "info_message_error_icon";
	private const string WarningIcon           = "info_message_warning_icon";

	private const string WhatToDoForActivation = "Для активации продукта заполните все поля и нажмите кнопку OK. Необходимо подключение к интернету";

	public UIInput   EmailInput;
	public UISprite  EmailInputBack;
	public UIInput   NameInput;
	public UISprite  NameInputBack;
	public UIInput[] KeyInputs;
	public UILabel   MessageLabel;
	public UISprite  MessageIcon;
	public UISprite  LoaderIconOuter;
	public UISprite  LoaderIconInner;
	public UIButton  OkButton;
	public UIButton  CancelButton;

	/// <summary>
	/// One flag per key field, indexed by the field's position in KeyInputs, so KeyInputs must hold
	/// at most five entries.
	/// </summary>
	private bool[] isKeyMatch = new bool[5];
	private bool isEmailMatch;
	private bool isNameMatch;

	private HttpWebRequest request;

	private string requestResult = string.Empty;

	public bool Visible
	{
		get
		{
			// Alpha above 0.1 counts as shown; the setter only ever writes 0 or 1.
			return ParentPanel.alpha > 0.1f;
		}
		set
		{
			// Setting the current value does nothing, so the fields are not refilled from the
			// stored data a second time.
			if( value == Visible )
			{
				return;
			}
			else
			{
				ParentPanel.alpha = value ? 1.0f : 0.0f;

				// Colliders are switched with visibility, so a hidden panel takes no clicks, and
				// hotkeys are blocked only while the panel is shown.
				var colliders = GetComponentsInChildren<Collider>();
				foreach( var collider in colliders )
				{
					collider.enabled = value;
				}

				GUIManager.Instance.KeyHandler.DisableHotKeys = value ? KeyHandler.DisableHotKey.ALL : KeyHandler.DisableHotKey.NONE;

				if( value )
				{
					// Refills the form from the stored data and reruns each validator with an
					// empty previous value. A previous length of 0 cannot trigger the auto-advance
					// in OnChangeValue.
					CheckIfPasteKey(KeyActivatorUtils.Key);
					NameInput.value = KeyActivatorUtils.UserName;
					EmailInput.value = KeyActivatorUtils.Email;
					OnChangeEmail(EmailInput, string.Empty, EmailInput.value);
					OnChangeName(NameInput, string.Empty, NameInput.value);
					foreach(var keyInput in KeyInputs)
					{
						OnChangeValue(keyInput, string.Empty, keyInput.value);
					}
					CheckIfDataMatch();
				}
			}
		}
	}

	private UIPanel ParentPanel
	{
		get
		{
			// Requires the parent transform to carry a UIPanel.
			return transform.parent.GetComponent<UIPanel>();
		}
	}

	private bool IsDataMatch
	{
		get
		{
			// True only when email, name and all five key flags are true.
			return isEmailMatch && isNameMatch && isKeyMatch.ToList().TrueForAll(x => x);
		}
	}

	private string KeyError
	{
		get
		{
			return "Неверный ключ!";
		}
	}

	private string KeyResult
	{
		get
		{
			// Joins the fields with dashes and drops the trailing one:
			// "ABCD","EFGH","IJKL","MNOP","QRST" gives "ABCD-EFGH-IJKL-MNOP-QRST". At least one
			// field is needed, since Remove(-1, 1) on an empty builder throws.
			var sb = new StringBuilder();
			foreach(var input in KeyInputs)
			{
				sb.Append(input.value);
				sb.Append("-");
			}
			sb.Remove(sb.Length - 1, 1);
			return sb.ToString();
		}
	}

	private bool EnableButtons
	{
		get
		{
			// The OK button's collider is the stored state of this flag.
			return OkButton.GetComponent<Collider>().enabled;
		}
		set
		{
			if(EnableButtons == value)
			{
				return;
			}

			var okButtonLabel     = OkButton.GetComponentInChildren<UILabel>();

			// Half alpha marks the button as disabled.
			UiButtonVisible(OkButton,     value ? 1.0f : 0.5f);

			WidgetVisible(okButtonLabel,     value ? 1.0f : 0.5f);

			OkButton.GetComponent<Collider>().enabled = value;

			OkButton.gameObject.SetActive(false);
			OkButton.gameObject.SetActive(true);
		}
	}

	private bool EnableFields
	{
		get
		{
			return false;
		}
		set
		{
			// Covers the five key fields plus email and name; disabled fields are dimmed to half
			// alpha and lose their colliders.
			var fields = new List<UIInput>(KeyInputs);
			fields.Add(EmailInput);
			fields.Add(NameInput);
			foreach(var field in fields)
			{
				WidgetVisible(field.label, value ? 1.0f : 0.5f);
				field.GetComponent<Collider>().enabled = value;
			}
		}
	}

	private bool EnableAllWidgets
	{
		get
		{
			return false;
		}
		set
		{
			EnableButtons = value;
			EnableFields  = value;
		}
	}

	public void ClickOnCancelButton()
	{
		Debug.Log("ClickOnCancelButton");

		// Logs the attempt with the cancel flag set, then quits the application.
		GUIManager.Instance.UserActionLogger.AddActivationAttempt(KeyResult, KeyActivatorUtils.GetMacAddress(), NameInput.value, EmailInput.value, false, false, true);

		Application.Quit();
	}

	public void ClickOnOkButton()
	{
		Debug.Log("ClickOnOkButton");

		var keyActivator = new KeyActivatorUtils();
		// Validates the dashed string, so its format must match what IsKeyValid expects.
		var isKeyValid = keyActivator.IsKeyValid(KeyResult);
		if(isKeyValid)
		{
			// The entries are copied to the static fields first, because DoRequest reads only from
			// KeyActivatorUtils.
			KeyActivatorUtils.Key      = KeyResult;
			KeyActivatorUtils.UserName = NameInput.value;
			KeyActivatorUtils.Email    = EmailInput.value;
			StartCoroutine(DoRequest());
		}
		else
		{
			GUIManager.Instance.UserActionLogger.AddActivationAttempt(KeyResult, KeyActivatorUtils.GetMacAddress(), NameInput.value, EmailInput.value, false, false, false);
			ShowMessage(ErrorIcon, "Неверный ключ!");
		}
	}

	public void Default()
	{
	}

	private static void WidgetVisible(UIWidget widget, bool visible)
	{
		// Keeps the RGB and changes only alpha: true gives 1 and false gives 0.
		widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, visible ? 1.0f : 0.0f);
	}

	private static void WidgetVisible(UIWidget widget, float visible)
	{
		widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, visible);
	}

	private static void UiButtonVisible(UIButton button, float visible)
	{
		// All four state colours get the same alpha, so hover or press does not bring back full
		// opacity.
		button.defaultColor = new Color(button.defaultColor.r, button.defaultColor.g, button.defaultColor.b, visible);
		button.hover        = new Color(button.hover.r,        button.hover.g,        button.hover.b,        visible);
		button.pressed      = new Color(button.pressed.r,      button.pressed.g,      button.pressed.b,      visible);
		button.disabledColor  = new Color(button.disabledColor.r, button.disabledColor.g, button.disabledColor.b, visible);
	}

	private bool IsMatchEmail(string email)
	{
		// Builds a new Regex on each call.
		var regex = new Regex(EmailRegExp);
		var regexMatch = regex.Match(email);
		return regexMatch.Success;
	}

	private void ShowMessage()
	{
		// The loader and the message are switched as a pair, so at any time only one of them is
		// drawn.
		WidgetVisible(LoaderIconInner, false);
		WidgetVisible(LoaderIconOuter, false);
		WidgetVisible(MessageLabel,    true);
		WidgetVisible(MessageIcon,     true);
	}

	private void ShowLoader()
	{
		WidgetVisible(MessageLabel,    false);
		WidgetVisible(MessageIcon,     false);
		WidgetVisible(LoaderIconInner, true);
		WidgetVisible(LoaderIconOuter, true);
	}

	public void ShowMessage(string icon, string message)
	{
		MessageIcon.spriteName = icon;
		MessageLabel.text      = message;
		ShowMessage();
	}

	private bool IsLoaderVisible()
	{
		// Counts as visible only when both loader sprites have alpha above 0.01.
		return LoaderIconInner.color.a > 0.01f && LoaderIconOuter.color.a > 0.01f;
	}

	private void CheckIfDataMatch()
	{
		// Checks run in the order email, name, key, and only the first failing check picks the
		// message. When all checks pass, the current message is left as it is.
		EnableButtons = IsDataMatch;
		if(IsDataMatch)
		{
		}
		else if(isEmailMatch == false)
		{
			// The error shows only once the field has lost focus and is not empty, so it does not
			// appear while the user is still typing.
			if(EmailInput.isSelected == false && EmailInput.value.Length > 0)
			{
				ShowMessage(ErrorIcon, "Введенный e-mail не соответствует формату!");
			}
			else
			{
				ShowMessage(WarningIcon, WhatToDoForActivation);
			}
		}
		else if(isNameMatch == false)
		{
			if(NameInput.isSelected == false && NameInput.value.Length > 0)
			{
				ShowMessage(ErrorIcon, "Имя должно содержать не меньше 3-ех символов!");
			}
			else
			{
				ShowMessage(WarningIcon, WhatToDoForActivation);
			}
		}
		else if(KeyInputs.ToList().Contains(UIInput.selection) == false && KeyResult.Replace("-", string.Empty).Length == 20)
		{
			ShowMessage(ErrorIcon, KeyError);
		}
		else
		{
			ShowMessage(WarningIcon, WhatToDoForActivation);
		}
	}

	private IEnumerator DoRequest()
	{
		// Locks every field and button and shows the loader while the request is pending.
		EnableAllWidgets = false;
		ShowLoader();

		const string url = "http://activation.example/webservices/api/activation";
		var form = new WWWForm();
		form.AddField("sn",    KeyActivatorUtils.Key);
		form.AddField("name",  KeyActivatorUtils.UserName);
		form.AddField("email", KeyActivatorUtils.Email);
		form.AddField("mac",   KeyActivatorUtils.GetMacAddress());

		var www = new WWW(url, form);
		yield return www;

		if(string.IsNullOrEmpty(www.error))
		{
			var result = JsonConvert.DeserializeObject<KeyActivatorUtils.ActivationRequestData>(www.text);
			Debug.LogWarning(result.result + " " + result.message + " " + result.userID);
			Debug.LogWarning(www.text);

			// Result 0: the userID is stored, the panel closes, and hotkeys and colliders follow
			// Visible.
			if(result.result == 0)
			{
				KeyActivatorUtils.UserID = result.userID;
				Visible = false;
				KeyActivatorUtils.MarkKeyAsFailure(KeyActivatorUtils.Key, false);

				GUIManager.Instance.UserActionLogger.AddActivationAttempt(KeyResult, KeyActivatorUtils.GetMacAddress(), KeyActivatorUtils.UserName, KeyActivatorUtils.Email, true, false, false);
			}
			else
			{
				ShowMessage(SuccessIcon, result.message);
				// Fields and buttons are re-enabled so the user can correct the entries and retry.
				EnableAllWidgets = true;
				KeyActivatorUtils.MarkKeyAsFailure(KeyActivatorUtils.Key, true);

				GUIManager.Instance.UserActionLogger.AddActivationAttempt(KeyResult, KeyActivatorUtils.GetMacAddress(), KeyActivatorUtils.UserName, KeyActivatorUtils.Email, false, false, false);
			}
		}
		else
		{
			// On a network error the outcome depends on the key's failure flag. A flagged key
			// shows an error and reopens the form, and any other key closes the panel and is
			// logged as a success.
			if(KeyActivatorUtils.KeyIsFailure(KeyActivatorUtils.Key))
			{
				ShowMessage(ErrorIcon, "Ключ не прошел активацию");
				EnableAllWidgets = true;

				GUIManager.Instance.UserActionLogger.AddActivationAttempt(KeyResult, KeyActivatorUtils.GetMacAddress(), KeyActivatorUtils.UserName, KeyActivatorUtils.Email, false, false, false);
			}
			else
			{
				// Ошибка - разрешаем активацию - не дурак же злонамеренно не прошел хоть раз активацию по интернету
				Visible = false;
				GUIManager.Instance.UserActionLogger.AddActivationAttempt(KeyResult, KeyActivatorUtils.GetMacAddress(), KeyActivatorUtils.UserName, KeyActivatorUtils.Email, true, false, false);
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		// Subscribes to key field events, then runs every validator once so the flags match any
		// prefilled values. The final ShowMessage replaces whatever CheckIfDataMatch chose, so the
		// panel opens with the instruction text.
		foreach(var input in KeyInputs)
		{
			input.OnPaste         += OnPaste;
			input.OnBackspace     += OnBackspace;
			input.OnChangeValue   += OnChangeValue;
		}

		EmailInput.OnChangeValue += OnChangeEmail;
		NameInput.OnChangeValue  += OnChangeName;

		OnChangeEmail(EmailInput, string.Empty, EmailInput.value);
		OnChangeName(NameInput,   string.Empty, NameInput.value);

		foreach(var input in KeyInputs)
		{
			OnChangeValue(input, string.Empty, input.value);
		}

		CheckIfDataMatch();

		ShowMessage(WarningIcon, WhatToDoForActivation);
	}

	private void OnChangeName(UIInput target, string previous, string current)
	{
		// Trims first, so "  Al " becomes "Al" and fails the three-character minimum.
		current         = current.Trim();
		isNameMatch = current.Length >= 3;
		if(isNameMatch == false)
		{
			NameInput.label.color       = Color.red;
			NameInput.activeTextColor = Color.red;
			NameInputBack.color = Color.red;
		}
		else
		{
			NameInput.label.color       = Color.white;
			NameInput.activeTextColor = Color.white;
			NameInputBack.color = Color.white;
		}
		CheckIfDataMatch();
	}

	private void OnChangeEmail(UIInput target, string previous, string current)
	{
		// Trimming means surrounding spaces do not make a valid address fail the pattern.
		current         = current.Trim();
		isEmailMatch = IsMatchEmail(current);
		if(isEmailMatch == false)
		{
			EmailInput.label.color       = Color.red;
			EmailInput.activeTextColor = Color.red;
			EmailInputBack.color = Color.red;
		}
		else
		{
			EmailInput.label.color       = Color.white;
			EmailInput.activeTextColor = Color.white;
			EmailInputBack.color = Color.white;
		}
		CheckIfDataMatch();
	}

	private void OnChangeEmail()
	{
		var current = EmailInput.value;
		isEmailMatch = IsMatchEmail(current);
		if(isEmailMatch == false)
		{
			EmailInput.label.color       = Color.red;
			EmailInput.activeTextColor = Color.red;
			EmailInputBack.color = Color.red;
		}
		else
		{
			EmailInput.label.color       = Color.white;
			EmailInput.activeTextColor = Color.white;
			EmailInputBack.color = Color.white;
		}
		CheckIfDataMatch();
	}

	private void OnChangeValue(UIInput target, string previous, string current)
	{
		// Typing the fourth character moves focus to the next field, except from the fifth field.
		if(previous.Length == 3 && current.Length == 4)
		{
			if(target != KeyInputs[4])
			{
				NextUiInput(target).isSelected = true;
			}
		}

		// The target must be one of KeyInputs; an index of -1 would throw. The field's parent must
		// carry the UISprite that is tinted.
		var index = KeyInputs.ToList().IndexOf(target);
		isKeyMatch[index] = current.Length == 4;
		if(isKeyMatch[index] == false)
		{
			target.label.color = Color.red;
			target.activeTextColor = Color.red;
			target.transform.parent.GetComponent<UISprite>().color = Color.red;
		}
		else
		{
			target.label.color = Color.white;
			target.activeTextColor = Color.white;
			target.transform.parent.GetComponent<UISprite>().color = Color.white;
		}
		CheckIfDataMatch();
	}

	private void OnBackspace(UIInput target, string s)
	{
		// An empty string from the backspace event moves focus back one field, except from the
		// first field.
		if(s.Length == 0)
		{
			if(target != KeyInputs[0])
			{
				PreviousUiInput(target).isSelected = true;
			}
		}
	}

	private UIInput NextUiInput(UIInput target)
	{
		var index = KeyInputs.ToList().IndexOf(target);
		index++;
		// Wraps past the last field to index 0.
		if(index > KeyInputs.Length - 1)
		{
			index = 0;
		}
		return KeyInputs[index];
	}

	private UIInput PreviousUiInput(UIInput target)
	{
		var index = KeyInputs.ToList().IndexOf(target);
		index--;
		// Wraps before the first field to the last index.
		if(index < 0)
		{
			index = KeyInputs.Length - 1;
		}
		return KeyInputs[index];
	}

	private void OnDisable()
	{
		foreach(var input in KeyInputs)
		{
			input.OnPaste         -= OnPaste;
			input.OnBackspace     -= OnBackspace;
			input.OnChangeValue   -= OnChangeValue;
		}
	}

	private void OnPaste(UIInput target, string s)
	{
		CheckIfPasteKey(s);
	}

	private void CheckIfPasteKey(string s)
	{
		// Accepts only exactly 20 characters once dashes are removed; any other length is ignored.
		// "ABCD-EFGH-IJKL-MNOP-QRST" fills the fields with "ABCD" to "QRST", four characters each.
		var key = s.Replace("-", string.Empty);
		if(key.Length != 20)
		{
			return;
		}

		for(var i = 0; i < KeyInputs.Length; i++)
		{
			KeyInputs[i].value = key.Substring(i * 4, 4);
		}

		// Focus returns to the first field, and each field is then revalidated with an empty
		// previous value, which avoids the auto-advance.
		KeyInputs[0].isSelected = true;

		foreach(var input in KeyInputs)
		{
			OnChangeValue(input, string.Empty, input.value);
		}
	}
}
