using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The licence store. The key, user name and e-mail are kept in PlayerPrefs when the user sends
/// them; UserID is kept only from the activation server's answer when it accepts the key, so the
/// product counts as activated only after that.
/// </summary>
public class KeyActivatorUtils
{
    private const string KeyPref = "ActivationKey";
    private const string UserNamePref = "ActivationUserName";
    private const string EmailPref = "ActivationEmail";
    private const string UserIDPref = "ActivationUserID";
    private const string KeyFailurePref = "ActivationKeyFailure_";

    /// <summary>
    /// The form KeyActivator collects: its five fields of four characters each, joined by "-".
    /// </summary>
    private const string KeyRegExp = @"^[^-\s]{4}(-[^-\s]{4}){4}$";

    /// <summary>
    /// The server's answer codes for an upload of the session logs.
    /// </summary>
    public enum SendResult
    {
        noError = 0
    }

    public class ActivationRequestData
    {
        public int result;
        public string message;
        public string userID;
    }

    public class CheckRequestData
    {
        public int result;
        public string message;
    }

    public class SendRequestData
    {
        public int result;
    }

    public static string Key
    {
        get { return PlayerPrefs.GetString(KeyPref, string.Empty); }
        set { PlayerPrefs.SetString(KeyPref, value); }
    }

    public static string UserName
    {
        get { return PlayerPrefs.GetString(UserNamePref, string.Empty); }
        set { PlayerPrefs.SetString(UserNamePref, value); }
    }

    public static string Email
    {
        get { return PlayerPrefs.GetString(EmailPref, string.Empty); }
        set { PlayerPrefs.SetString(EmailPref, value); }
    }

    public static string UserID
    {
        get { return PlayerPrefs.GetString(UserIDPref, string.Empty); }
        set { PlayerPrefs.SetString(UserIDPref, value); }
    }

    /// <summary>
    /// True only once the activation server has accepted a key and sent back its user ID.
    /// </summary>
    public static bool IsActivated
    {
        get { return !string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(UserID); }
    }

    /// <summary>
    /// The first network adapter's hardware address as hex, or an empty string if none has one.
    /// </summary>
    public static string GetMacAddress()
    {
        var address = NetworkInterface.GetAllNetworkInterfaces()
            .Where(x => x.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .Select(x => x.GetPhysicalAddress().ToString())
            .FirstOrDefault(x => x.Length > 0);
        return address ?? string.Empty;
    }

    public static bool KeyIsFailure(string key)
    {
        return PlayerPrefs.GetInt(KeyFailurePref + key, 0) == 1;
    }

    public static void MarkKeyAsFailure(string key, bool isFailure)
    {
        PlayerPrefs.SetInt(KeyFailurePref + key, isFailure ? 1 : 0);
    }

    /// <summary>
    /// Checks only the key's form; whether the key is genuine is for the activation server.
    /// </summary>
    public bool IsKeyValid(string key)
    {
        return Regex.IsMatch(key, KeyRegExp);
    }
}
