/*
 * Defines persisted settings groups for AR, audio, graphics and interface, each one a lazily
 * created singleton whose public fields are validated value holders. Each holder keeps a value and
 * a default, checks new values with an overridable rule, falls back to the default on rejection,
 * and fires a callback. BaseSettings ties them together. Save writes the object as JSON, and Load
 * replaces the singleton from the file or resets fields to defaults. Apply saves, then either
 * requests a restart or runs the group's apply hook.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Newtonsoft.Json;
using System.IO;

/// <summary>
/// AR options: changes to UseAR, UseLabTable and MarkerSizeScale are pushed out immediately through
/// the callbacks given here, not through apply.
/// </summary>
[Serializable]
public class ARSettings : BaseSettings<ARSettings> {

    public CheckableValue<bool> UseAR = new CheckableValue<bool>(false, OnUserARChange);
    public CheckableValue<bool> UseLabTable = new CheckableValue<bool>(true, CreateTable.SetTableActive);

    /// <summary>
    /// Accepted range is 0.0001 to 5 inclusive, default 1; every stored value is copied to
    /// CamManager.DepthScale.
    /// </summary>
    public MinMaxValue<float> MarkerSizeScale = new MinMaxValue<float>(0.0001f, 
		                                                               5f, 
		                                                               1f, 
		                                                               (float f) => { CamManager.DepthScale = f; });
    
    public enum MarkersType : int { Fiducial, Natural }
    /// <summary>
    /// The enum callbacks are empty, so changing these values only updates the stored choice.
    /// </summary>
    public EnumValue<MarkersType> TypeOfMakers = new EnumValue<MarkersType>(typeof(MarkersType), 
		                                                                    MarkersType.Fiducial, 
		                                                                    (MarkersType f) => { });

    public enum MarkerRecognizeQuality : int {Low, Middle, High}
    public EnumValue<MarkerRecognizeQuality> RecognizeQuality = new EnumValue<MarkerRecognizeQuality>(typeof(MarkerRecognizeQuality), 
		                                                                                              MarkerRecognizeQuality.High, 
		                                                                                              (MarkerRecognizeQuality f) => { });

    private static void OnUserARChange(bool useAR)
    {
        CamManager.ARActive = useAR;
    }

    /// <summary>
    /// Private so that instances come from Singleton; fileName selects ARSettings.json under the
    /// settings folder.
    /// </summary>
    private ARSettings() { fileName = "ARSettings"; }
}
[Serializable]
public class AudioSettings : BaseSettings<AudioSettings>
{
    /// <summary>
    /// Each level runs from 0 to 1 with default 1; a null callback becomes an empty one inside
    /// CheckableValue.
    /// </summary>
    public MinMaxValue<float> CommomLevel = new MinMaxValue<float>(0, 1f, 1f, null);
    public MinMaxValue<float> MusicLevel = new MinMaxValue<float>(0, 1f, 1f, null);
    public MinMaxValue<float> EffectLevel = new MinMaxValue<float>(0, 1f, 1f, null);
    public MinMaxValue<float> VoiceLevel = new MinMaxValue<float>(0, 1f, 1f, null);

    private AudioSettings() { fileName = "AudioSettings"; }

    /// <summary>
    /// This hook always reports Nothing.
    /// </summary>
    protected override ApplyType apply()
    {
        setAudio();

        return ApplyType.Nothing;
    }

    private void setAudio()
    {
        
    }
}
/// <summary>
/// Settings singleton, stored as JSON at persistentDataPath/Settings/&lt;fileName&gt;.json.
/// </summary>
public class BaseSettings<T> where T : BaseSettings<T>
{
    public static T Instance
    {
        get { return Singleton<T>.Instance; }
        set { Singleton<T>.Instance = value; }
    }
    
    [SerializeField]
    protected bool needRestartScene = false;

    [SerializeField]
    protected bool needRestartApp = false;

    protected string fileName = "def";
    
    /// <summary>
    /// Saves first. The application restart flag takes precedence over the scene restart flag, and
    /// only when neither is set does the apply hook run, on the current Instance.
    /// </summary>
    public ApplyType Apply()
    {
        Save();
        if(needRestartApp)
        {
            return ApplyType.RestartApplication;
        }

        if(needRestartScene)
        {
            return ApplyType.RestartScene;
        }

        return Instance.apply();
    }

    /// <summary>
    /// Reloads from disk, dropping unsaved changes, then reapplies without saving.
    /// </summary>
    public ApplyType Reset()
    {
        Load();
        return Instance.apply();
    }

    /// <summary>
    /// Resets every checkable field to its default, then goes through Apply, so the defaults are
    /// also written to disk.
    /// </summary>
    public ApplyType Default()
    {
        LoadDefault();
        return Apply();
    }

    protected virtual ApplyType  apply()
    {
        return ApplyType.Nothing;
    }

    public void Load()
    {
        string path = Application.persistentDataPath + "/Settings/" + fileName + ".json";

        // A missing file falls back to defaults on the current instance instead of creating a new
        // one.
        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);
            // On a parse failure the error is logged and the previous instance stays; the raw JSON
            // is logged either way.
            try
            {
                Singleton<T>.Instance = JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }

            Debug.Log("Load JSON; string = " + json);
        }
        else
        {
            LoadDefault();
        }
    }

    /// <summary>
    /// Uses reflection over public instance fields and works on the Singleton instance, not on this
    /// object.
    /// </summary>
    public void LoadDefault()
    {
        var type = typeof(T);
        System.Reflection.FieldInfo[] fields = type.GetFields();
        
        foreach(var field in fields)
        {
            if (IsSubclassOfRawGeneric(typeof(CheckableValue<>), field.FieldType))
            {
                // Example: a MinMaxValue<float> field matches through its base
                // CheckableValue<float>, and its argument float rebuilds CheckableValue<float>,
                // whose SetValueToDefault is invoked. Setting Value this way validates the default
                // and fires each field's callback.
                var g = typeof(CheckableValue<>).MakeGenericType(field.FieldType.GetGenericArguments());
                System.Reflection.MethodInfo mi = g.GetMethod("SetValueToDefault");
                mi.Invoke(field.GetValue(Singleton<T>.Instance), null);
            }
        }
    }

    /// <summary>
    /// Walks the base-type chain of toCheck, comparing each generic type definition with generic,
    /// and returns false on reaching object or null.
    /// </summary>
    public bool IsSubclassOfRawGeneric(Type generic, Type toCheck)
    {
        while (toCheck != null && toCheck != typeof(object)) {
            var cur = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
            if (generic == cur) {
                return true;
            }
            toCheck = toCheck.BaseType;
        }
        return false;
    }

    /// <summary>
    /// Creates the Settings folder if needed and overwrites this group's file with this object
    /// serialized; callbacks are left out through JsonIgnore.
    /// </summary>
    public void Save()
    {
        if (!Directory.Exists(Application.persistentDataPath + "/Settings/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/Settings/");
        }

        string path = Application.persistentDataPath + "/Settings/" + fileName + ".json";
        string json = JsonConvert.SerializeObject(this);
        
        File.WriteAllText(path, json);
        Debug.Log("Save JSON; string = " + json);
    }
}

/// <summary>
/// The constructor stores the default without firing the callback. Each Value assignment validates
/// the value, stores the default instead on rejection with an error log, and then calls
/// OnValueChange with whatever was stored.
/// </summary>
[Serializable]
public class CheckableValue<T>
{
    [SerializeField]
    private T val;
    
    [JsonIgnore]
    public Action<T> OnValueChange;

    public CheckableValue(T def, Action<T> onValueChange = null) {
        Default = def; val = def;

        if (onValueChange != null) OnValueChange = onValueChange;
		else OnValueChange = (T a) => {};
    }
    
    [SerializeField]
    public T Default { get; private set; }
    
    public T Value {
        get { return val; }
        set {
            if(CanUseThisValue(value)) { val = value; }
            else
            {
                Debug.LogError("Not in range value: " + value + " Type: " + typeof(T) + "Using default: " + Default);
                val = Default;
            }

            if(OnValueChange != null) { OnValueChange(val); }
        }
    }

    /// <summary>
    /// The base rule accepts everything; subclasses narrow it.
    /// </summary>
    protected virtual bool CanUseThisValue(T value)
    {
        return true;
    }

    public void SetValueToDefault()
    {
        Value = Default;
    }
}

/// <summary>
/// Accepts values from Min through Max, both ends included; e.g. for range 0.0001 to 5 with default
/// 1, 5 is kept and 7 becomes 1.
/// </summary>
public class MinMaxValue<T> : CheckableValue<T> where T : IComparable<T>
{
    public MinMaxValue(T min, T max, T def, Action<T> onValueChange = null) : base(def, onValueChange) { Min = min; Max = max; }

    [SerializeField]
    public T Min { get; private set; }

    [SerializeField]
    public T Max { get; private set; }

    protected override bool CanUseThisValue(T value)
    {
        return value.CompareTo(Min) >= 0 && !(value.CompareTo(Max) > 0);
    }
}

/// <summary>
/// Valid values are those Enum.IsDefined accepts for enumType; e.g. a GraphicsQuality cast from 3
/// is rejected and replaced by the default.
/// </summary>
public class EnumValue<T> : CheckableValue<T>
{
    [SerializeField]
    private readonly Type enumType;

    public EnumValue(Type enumType, T def, Action<T> onValueChange = null) : base(def, onValueChange)
    {
        this.enumType = enumType;
    }

    protected override bool CanUseThisValue(T value)
    {
        return Enum.IsDefined(enumType, value);
    }

}

/// <summary>
/// A value must appear in PossibleValues, compared with the given comparer or, without one, with
/// default equality.
/// </summary>
public class SetOfValues<T> : CheckableValue<T>
{
    [JsonIgnore]
    public List<T> PossibleValues;
    [JsonIgnore]
    private readonly IEqualityComparer<T> equalityComparer;

    public SetOfValues(List<T> possibleValues, T def, IEqualityComparer<T> equalityComparer = null, Action<T> onValueChange = null) : base(def, onValueChange)
    { PossibleValues = possibleValues; this.equalityComparer = equalityComparer; }

    protected override bool CanUseThisValue(T value)
    {
        return equalityComparer != null
                ? PossibleValues.Contains(value, equalityComparer)
                : PossibleValues.Contains(value);
    }
}

/// <summary>
/// Like SetOfValues, but the candidates come from the generator, which runs again on every check
/// and every PossibleValues read.
/// </summary>
public class UpdateableSetOfValues<T> : CheckableValue<T>
{
    [JsonIgnore]
    private readonly Func<IEnumerable<T>> generator;
    [JsonIgnore]
    private readonly IEqualityComparer<T> equalityComparer;

    public UpdateableSetOfValues(Func<IEnumerable<T>> generator, T def, IEqualityComparer<T> equalityComparer = null, Action<T> onValueChange = null) 
        : base(def, onValueChange)
    {
        this.generator = generator;
        this.equalityComparer = equalityComparer;
    }
    
    protected override bool CanUseThisValue(T value)
    {
        return equalityComparer != null
                ? PossibleValues.Contains(value, equalityComparer)
                : PossibleValues.Contains(value);
    }

    [JsonIgnore]
    public IEnumerable<T> PossibleValues { get { return generator(); } }
}

/// <summary>
/// Validation is delegated entirely to the supplied predicate.
/// </summary>
public class ConditionValue<T> : CheckableValue<T>
{
    private readonly Func<T, bool> condition;
    
    public ConditionValue(Func<T, bool> condition, T def, Action<T> onValueChange = null) : base(def, onValueChange)
    {
        this.condition = condition;
    }

    protected override bool CanUseThisValue(T value)
    {
        return condition(value);
    }
}
/// <summary>
/// Graphics options, pushed to QualitySettings and Screen by apply.
/// </summary>
[Serializable]
public class GraphicSettings : BaseSettings<GraphicSettings>
{
    /// <summary>
    /// Filled from Screen.resolutions on the first read of SupportResolutions and reused
    /// afterwards.
    /// </summary>
    private static Resolution[] supportResolutions = null;
    
    public EnumValue<GraphicsQuality> GraphicsQualityLevel = new EnumValue<GraphicsQuality>(typeof(GraphicsQuality), GraphicsQuality.High);
    
    public EnumValue<Smooth> SmoothType = new EnumValue<Smooth>(typeof(Smooth), Smooth.X2);

    /// <summary>
    /// Defaults to the last supported entry. With ResolutionComparer, any resolution matching in
    /// width and height counts as supported, whatever its refresh rate.
    /// </summary>
    public SetOfValues<Resolution> CurrentResolution = new SetOfValues<Resolution>(SupportResolutions.ToList(), SupportResolutions[SupportResolutions.Length - 1], new ResolutionComparer());

    public CheckableValue<bool> FullScreen = new CheckableValue<bool>(true);

    public CheckableValue<bool> VerticalSync = new CheckableValue<bool>(true);

    public MinMaxValue<float> GammaValue = new MinMaxValue<float>(0.1f, 5f, 1f);
    

    private GraphicSettings() { fileName = "GraphicSettings"; }

    public class ResolutionComparer : IEqualityComparer<Resolution>
    {

        public bool Equals(Resolution x, Resolution y)
        {
            return x.width == y.width && x.height == y.height;
        }

        public int GetHashCode(Resolution obj)
        {
            return obj.GetHashCode();
        }
    }

    public enum GraphicsQuality { High = 2, Middle = 1, Low = 0 };
    public enum Smooth { Off = 0, X2 = 2, X4 = 4, X8 = 8 };

    
    private float gammaValue;

    private static GraphicSettings Create()
    {
        return new GraphicSettings();
    }

    protected override ApplyType apply()
    {
        // Enum numbers map directly: Low, Middle and High become quality levels 0, 1 and 2, and
        // Smooth X4 becomes antiAliasing 4.
        QualitySettings.SetQualityLevel((int)GraphicsQualityLevel.Value, true);
        QualitySettings.antiAliasing = (int)SmoothType.Value;
        // A vSyncCount of 1 waits for each display refresh; 0 turns this off.
        QualitySettings.vSyncCount = VerticalSync.Value ? 1 : 0;
        Screen.SetResolution(CurrentResolution.Value.width, CurrentResolution.Value.height, FullScreen.Value, CurrentResolution.Value.refreshRate);

        return ApplyType.Nothing;
    }

    public static Resolution[] SupportResolutions{
        get{
            if(supportResolutions == null)
            {
                supportResolutions = Screen.resolutions;
                Debug.Log("Support resolutions count: " + supportResolutions.Length);
            }

            return supportResolutions;
        }
    }
}

/// <summary>
/// Interface flags read elsewhere, e.g. the marker appearance animation checks
/// ShowAnimationOnMarkerAppearance and ShowEffectOnMarkerAppearance.
/// </summary>
[Serializable]
public class InterfaceSettings : BaseSettings<InterfaceSettings>
{
    public CheckableValue<bool> ShowAssistant = new CheckableValue<bool>(false);

    public CheckableValue<bool> ShowEffectOnMarkerAppearance = new CheckableValue<bool>(false);

    public CheckableValue<bool> ShowAnimationOnMarkerAppearance = new CheckableValue<bool>(false);

    public CheckableValue<bool> CalculateScore = new CheckableValue<bool>(false);

    public CheckableValue<bool> ShowDemoControls = new CheckableValue<bool>(true);

    public enum ThemeType { ThemeOne }
    public EnumValue<ThemeType> Theme = new EnumValue<ThemeType>(typeof(ThemeType), ThemeType.ThemeOne);

    /// <summary>
    /// Static fields are set before any instance exists, so SupportLanguages already holds its
    /// single entry RUS here, and that entry becomes the default.
    /// </summary>
    public SetOfValues<string> Language = new SetOfValues<string>(SupportLanguages, SupportLanguages[0]);

    private static List<string> supportLanguages = new List<string> { "RUS" };
    
    private InterfaceSettings() { fileName = "InterfaceSettings"; }

    protected override ApplyType apply()
    {
        setInterface();

        return ApplyType.Nothing;
    }

    private void setInterface()
    {
        
    }

    /// <summary>
    /// Replacing the list affects only instances created later; an existing Language field keeps
    /// the list it was built with.
    /// </summary>
    public static List<string> SupportLanguages {
        get {
            return supportLanguages;
        }
        set {
            supportLanguages = value;
        }
    }
}
/// <summary>
/// Writes each settings group to disk at startup; the first Instance read of each group creates it
/// through Singleton.
/// </summary>
public class SettingsTest : MonoBehaviour
{
    void Start () {
        BaseSettings<ARSettings>.Instance.Save();
        BaseSettings<AudioSettings>.Instance.Save();
        BaseSettings<GraphicSettings>.Instance.Save();
        BaseSettings<InterfaceSettings>.Instance.Save();
        BaseSettings<VideoSettings>.Instance.Save();
        BaseSettings<Stereo3DSettings>.Instance.Save();
        

    }
	
	
	void Update () {
		
	}
}
