/*
 * Decides at startup whether the product may run, reporting the outcome through the OnCheck
 * callback. Check() either passes at once when WithoutCheck is set, or opens the key entry panel
 * and fails when no activation is stored, or starts the DoRequest coroutine. That coroutine posts
 * the stored key data to the activation service when no UserID is stored, or to the check service
 * otherwise. It parses the JSON reply and sets the key's failure flag through KeyActivatorUtils.
 * It reads shared static state from KeyActivatorUtils and the KeyActivator panel from GUIManager.
 */
using System;
using System.Collections;
using UnityEngine;


public class ActivationChecker : MonoBehaviour
{
	public bool WithoutCheck = false;

	/// <summary>
	/// Starts as an empty lambda, so it can be invoked without a null check; handlers added with +=
	/// are chained after it.
	/// </summary>
	public System.Action<bool, string> OnCheck = (b, message) => { };

	public void Check()
	{
		// Bypass switch: reports success with no message and makes no request.
		if(WithoutCheck)
		{
			OnCheck(true, string.Empty);
			return;
		}

		bool isActivated = KeyActivatorUtils.IsActivated;
		if(isActivated == false)
		{
			// Opens the key entry panel before reporting failure, so the user can type a key while
			// the listener reacts.
			GUIManager.Instance.KeyActivator.Visible = true;
			OnCheck(false, string.Empty);
			return;
		}

		StartCoroutine(DoRequest());
	}

	private void Start()
	{		
	}

	private void Update()
	{
	}

	private IEnumerator DoRequest()
	{
		// Если ключ не прошел активацию
		if(KeyActivatorUtils.KeyIsFailure(KeyActivatorUtils.Key) && !GUIManager.Instance.KeyActivator.Visible)
		{
			OnCheck(false, "Ключ не прошел активацию");
			yield break;
		}

		// An empty UserID means this machine has never finished activation, so the full activation
		// request is sent instead of a check.
		if(KeyActivatorUtils.UserID == string.Empty) // Активация
		{
			// While the panel is open, its own request handles activation, so nothing is sent
			// here.
			if(GUIManager.Instance.KeyActivator.Visible == false)
			{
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
					var result = Newtonsoft.Json.JsonConvert.DeserializeObject<KeyActivatorUtils.ActivationRequestData>(www.text);
					Debug.LogWarning(result.result + " " + result.message + " " + result.userID);
					Debug.LogWarning(www.text);

					// A result of 0 means success; the returned userID is stored so later runs
					// take the check branch below.
					if(result.result == 0)
					{
						KeyActivatorUtils.UserID = result.userID;
						KeyActivatorUtils.MarkKeyAsFailure(KeyActivatorUtils.Key, false);

						GUIManager.Instance.UserActionLogger.AddActivationAttempt(KeyActivatorUtils.Key, KeyActivatorUtils.GetMacAddress(), KeyActivatorUtils.UserName, KeyActivatorUtils.Email, true, true, false);
					}
					else
					{
						// The listener runs before the failure flag is set, so any handler that
						// reads KeyIsFailure still sees the old value.
						OnCheck(false, result.message);
						KeyActivatorUtils.MarkKeyAsFailure(KeyActivatorUtils.Key, true);

						GUIManager.Instance.UserActionLogger.AddActivationAttempt(KeyActivatorUtils.Key, KeyActivatorUtils.GetMacAddress(), KeyActivatorUtils.UserName, KeyActivatorUtils.Email, false, true, false);
					}
				}
				else
				{
					// Ошибка

					GUIManager.Instance.UserActionLogger.AddActivationAttempt(KeyActivatorUtils.Key, KeyActivatorUtils.GetMacAddress(), KeyActivatorUtils.UserName, KeyActivatorUtils.Email, true, true, false);
				}
			}
		}
		else // Валидация
		{
			// Check branch: sends the key, the stored UserID and the MAC address, with no name or
			// email.
			const string url = "http://activation.example/webservices/api/checkSN";
			var form = new WWWForm();
			form.AddField("sn",     KeyActivatorUtils.Key);
			form.AddField("userID", KeyActivatorUtils.UserID);
			form.AddField("mac",    KeyActivatorUtils.GetMacAddress());

			var www = new WWW(url, form);
			yield return www;

			if(string.IsNullOrEmpty(www.error))
			{
				var result = Newtonsoft.Json.JsonConvert.DeserializeObject<KeyActivatorUtils.CheckRequestData>(www.text);
				// Result 0 reports success and clears the failure flag; any other result passes
				// the server message on and sets the flag.
				if(result.result == 0)
				{
					OnCheck(true, string.Empty);
					KeyActivatorUtils.MarkKeyAsFailure(KeyActivatorUtils.Key, false);
				}
				else
				{
					OnCheck(false, result.message);
					KeyActivatorUtils.MarkKeyAsFailure(KeyActivatorUtils.Key, true);
				}
			}
			else
			{
				// Ошибка - разрешаем активацию - не дурак же злонамеренно не прошел хоть раз активацию по интернету
				OnCheck(true, string.Empty);
			}
		}
	}
}
