/*
 * Static helpers used across the app: file and streaming-asset loading; string parsing and
 * formatting for numbers, cell vectors, sequences, colours, enums and resolutions; camera
 * geometry; transform and layer utilities; list shuffling; reflection type lookup; and two
 * confirmation dialogs driven through GUIManager. Most methods stand alone.
 * ParseCellsPositionFromString calls parseVectorFromString, which calls ParseRowNumbersFromString,
 * and StringToColor goes through NameToColor. Several parsers read the formats their matching
 * to-string methods write.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using HutongGames.PlayMaker;
using System.ComponentModel;
using System.Reflection;
using DG.Tweening;
using System.Text.RegularExpressions;

public partial class OtherUtils
{
    /// <summary>
    /// Seeded once from the clock ticks cast to int; only RandomString draws from it, while the
    /// shuffles create their own generators.
    /// </summary>
    static private System.Random random = new System.Random((int)System.DateTime.Now.Ticks);

    /// <summary>
    /// Reads the file line by line and joins the lines with no separator, so a file with lines ab
    /// and cd returns abcd. Any failure, such as a missing file, is logged and yields an empty
    /// string.
    /// </summary>
    public static string Load(string fileName)
    {
        try
        {
            string line;
            string buffer = string.Empty;
            StreamReader sr = new StreamReader(fileName, Encoding.Default);
            using (sr)
            {
                do
                {
                    line = sr.ReadLine();
                    if (line != null)
                        buffer = buffer + line;
                }
                while (line != null);
                sr.Close();
                return buffer;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return string.Empty;
        }
    }

    /// <summary>
    /// True only when inputValue lies strictly between standartValue minus and plus deviation. With
    /// 10 and 2, 9.5 passes but 8 and 12 fail because the bounds are exclusive, and a deviation of
    /// 0 never passes.
    /// </summary>
    public static bool CheckError(float standartValue, float deviation, float inputValue)
    {
        var minTarget = standartValue - deviation;
        var maxTarget = standartValue + deviation;

        Debug.Log("standartValue = " + standartValue + " deviation = " + deviation + " inputValue = " + inputValue);

        return (minTarget < inputValue && maxTarget > inputValue);
    }

    /// <summary>
    /// World-space corners of the rectangle the camera sees at a given distance.
    /// </summary>
    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }

    /// <summary>
    /// Uses the vertical fieldOfView: half-height is tan(fov/2) times distance, and half-width is
    /// that times aspect. With fov 60, distance 10 and aspect 16/9, half-height is about 5.77 and
    /// half-width about 10.26. Each corner is the point straight ahead, plus or minus those amounts
    /// along the camera's right and up axes.
    /// </summary>
    public static ClipPlanePoints CameraClipPlanePoints(Camera camera, float Distance)
    {
        ClipPlanePoints cp = new ClipPlanePoints();


        Transform transform = camera.transform;
        Vector3 position = transform.position;
        float halfFOV = (camera.fieldOfView / 2.0f) * Mathf.Deg2Rad;
        float aspect = camera.aspect;

        float distance = Distance;
        float height = Mathf.Tan(halfFOV) * distance;
        float width = height * aspect;

        cp.LowerRight = position + transform.forward * distance;
        cp.LowerRight += transform.right * width;
        cp.LowerRight -= transform.up * height;

        cp.LowerLeft = position + transform.forward * distance;
        cp.LowerLeft -= transform.right * width;
        cp.LowerLeft -= transform.up * height;

        cp.UpperRight = position + transform.forward * distance;
        cp.UpperRight += transform.right * width;
        cp.UpperRight += transform.up * height;

        cp.UpperLeft = position + transform.forward * distance;
        cp.UpperLeft -= transform.right * width;
        cp.UpperLeft += transform.up * height;

        return cp;
    }
    
    /// <summary>
    /// Assigning transform.parent keeps world position and scale by changing the local values.
    /// Copying local scale and position first and writing them back afterwards makes the object
    /// keep its old local values under the new parent.
    /// </summary>
    public static GameObject AddObjectToParentWithNormalScale(GameObject _obj, GameObject parent)
    {
        Vector3 _objScale = new Vector3(_obj.transform.localScale.x, _obj.transform.localScale.y, _obj.transform.localScale.z);
        Vector3 _objLocalPosition = new Vector3(_obj.transform.localPosition.x, _obj.transform.localPosition.y, _obj.transform.localPosition.z);

        _obj.transform.parent = parent.transform;

        _obj.transform.localScale = _objScale;
        _obj.transform.localPosition = _objLocalPosition;

        return _obj;
    }

    /// <summary>
    /// Splits on commas and keeps only the pieces int.TryParse accepts, so "1, x,3" gives {1,3}.
    /// Null input throws inside the try and returns a one-element array holding 0.
    /// </summary>
    public static int[] ParseRowNumbersFromString(string _rowNumbers)
    {
        try
        {
            var numberSources = _rowNumbers.Split(',');
            List<int> numbers = new List<int>();

            foreach(var numSouce in numberSources)
            {
                int number;
                if (int.TryParse(numSouce, out number))
                    numbers.Add(number);
            }
            return numbers.ToArray();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return new int[1];
        }
    }

    /// <summary>
    /// Splits on semicolons, skips empty pieces such as the one after a trailing ';', and parses
    /// each piece with parseVectorFromString. "[1,2];[3,4];" gives (1,2) and (3,4), and null or
    /// empty input gives an empty list.
    /// </summary>
    public static List<Vector2> ParseCellsPositionFromString(string source)
    {
        List<Vector2> vectors = new List<Vector2>();
        if (source != null && source != string.Empty)
        {
            string[] vectorsSource = source.Split(';');
            foreach (string str in vectorsSource)
            {
                if (str != string.Empty)
                {
                    var vector = parseVectorFromString(str);
                    vectors.Add(vector);
                }
            }
        }
        Debug.Log("Vector size = " + vectors.Count);
        return vectors;
    }

    /// <summary>
    /// Strips the square brackets and reads the comma-separated integers, so "[3,4]" gives (3,4).
    /// Extra numbers are ignored; fewer than two throws on indexing, which is caught and yields
    /// (0,0).
    /// </summary>
    public static Vector2 parseVectorFromString(string source)
    {
        try
        {
            source = source.Replace("[", string.Empty);
            source = source.Replace("]", string.Empty);
            var cellPosition = ParseRowNumbersFromString(source);
            Debug.Log("Success");
            return new Vector2(cellPosition[0], cellPosition[1]);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return new Vector2();
        }
    }

    /// <summary>
    /// Writes each vector as [x,y]; with whole numbers, (3,4) becomes "[3,4];", which
    /// ParseCellsPositionFromString reads back.
    /// </summary>
    public static string CellVectorsConvertToString(List<Vector2> vectors)
    {
        string source = string.Empty;
        foreach (var v2 in vectors)
        {
            source += "[" + v2.x.ToString() + "," + v2.y.ToString() + "];";
        }
        Debug.Log("Returning = " + source);
        return source;
    }

    /// <summary>
    /// Compares source with each value's name exactly and case-sensitively, and returns the first
    /// match or valueOnDefault. T must be an enum, or Enum.GetValues throws.
    /// </summary>
    public static T StringToEnumValue<T>(string source, T valueOnDefault)
    {
        var inputTypesList = (T[])Enum.GetValues(typeof(T));
        foreach (var type in inputTypesList)
        {
            if (type.ToString() == source)
                return type;
        }
        return valueOnDefault;
    }

    /// <summary>
    /// Unknown names fall back to InputType.String.
    /// </summary>
    public static NewModelData.InputType StringToInputType(string source)
    {
        return StringToEnumValue(source, NewModelData.InputType.String);
    }

    public static bool StringToColor(string colorSource, out Color returnColor)
    {
        return NameToColor(colorSource, out returnColor);
    }

    /// <summary>
    /// First looks up the lowercased name among Unity's named colours, so "Red" and "RED" both
    /// match; otherwise it tries ParseColor on the lowercased text. On failure, returnColor is
    /// Color.clear and the result is false. The table is rebuilt on every call.
    /// </summary>
    private static bool NameToColor(string colorName, out Color returnColor)
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        colors.Add("black", Color.black);
        colors.Add("blue", Color.blue);
        colors.Add("clear", Color.clear);
        colors.Add("cyan", Color.cyan);
        colors.Add("gray", Color.gray);
        colors.Add("green", Color.green);
        colors.Add("grey", Color.grey);
        colors.Add("magenta", Color.magenta);
        colors.Add("red", Color.red);
        colors.Add("white", Color.white);
        colors.Add("yellow", Color.yellow);

        if (colors.TryGetValue(colorName.ToLower(), out returnColor))
            return true;

        if (ParseColor(colorName.ToLower(), out returnColor))
            return true;

        returnColor = Color.clear;
        return false;
    }

    /// <summary>
    /// Always throws a plain Exception whose message names the method.
    /// </summary>
    public static void ThrowNotRealizedMethodException(string methodName)
    {
        throw new Exception(string.Format("Method {0} is not realized", methodName));
    }

    /// <summary>
    /// Copies the Value of each FsmInt in order, giving the same result as
    /// FsmIntArrayToCommonIntArray.
    /// </summary>
    public static int[] FmsIntArrToGeneralIntArr(FsmInt[] _numbers)
    {
        List<int> numbers = new List<int>();
        foreach (var fmsNum in _numbers)
        {
            numbers.Add(fmsNum.Value);
        }
        return numbers.ToArray();
    }

    /// <summary>
    /// Tries three places in turn. First Type.GetType, which searches the calling assembly and
    /// mscorlib unless the name is assembly-qualified. Next an assembly named by the text before
    /// the first dot, so "UnityEngine.Camera" tries assembly UnityEngine. Last, every assembly the
    /// executing assembly references. Returns null for an empty name or when all three fail.
    /// </summary>
    public static Type getType(string TypeName)
    {

        // Get the type from the executing assembly

        if (TypeName == string.Empty)
            return null;

        Type type = Type.GetType(TypeName);
        if (type != null)
            return type;

        // It wasn't in this assembly. Let's
        // crack the name and try to get an
        // assembly name for further searching.

        if (TypeName.Contains("."))
        {
            string assemblyName = TypeName.Substring(0, TypeName.IndexOf('.'));
            // Assembly.Load throws rather than returning null when the assembly is not found, so a
            // dotted name with an unknown prefix falls through to the referenced assemblies.
            Assembly assembly = null;
            try { assembly = Assembly.Load(assemblyName); }
            catch (Exception) { }
            if (assembly != null)
            {
                type = assembly.GetType(TypeName);
                if (type != null)
                    return type;
            }
        }

        // We still don't have it. Check
        // all referenced Assemblies.


        Assembly executingAssembly = Assembly.GetExecutingAssembly();
        AssemblyName[] referencedAssemblies = executingAssembly.GetReferencedAssemblies();
        // Assembly.Load throws if a referenced assembly cannot be loaded, and that exception is
        // not caught in this loop.
        foreach (var assemblyName in referencedAssemblies)
        {
            // Load each assembly...
            Assembly loadedAssembly = Assembly.Load(assemblyName);
            if (loadedAssembly != null)
            {
                // ...and see if it has the desired type
                type = loadedAssembly.GetType(TypeName);
                if (type != null)
                    return type;
            }
        }



        // If we've gotten through all of that,
        // we don't have a type, so return null.

        return null;
    }

    /// <summary>
    /// 26 * NextDouble() + 65 lies in [65, 91), and flooring gives 65 to 90, so each character is
    /// an uppercase letter A to Z. A size of 0 or less gives an empty string.
    /// </summary>
    public static string RandomString(int size)
    {
        StringBuilder builder = new StringBuilder();
        char ch;
        for (int i = 0; i < size; i++)
        {
            ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
            builder.Append(ch);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Scales 0-255 components to Unity's 0-1 range, so (255, 128, 0) gives (1, about 0.502, 0);
    /// alpha is 1 in this overload, and out-of-range input is not clamped.
    /// </summary>
    public static Color ConvertColor(int r, int g, int b)
    {
        return new Color((float)r/255, (float)g/255, (float)b/255);
    }

    public static Color ConvertColor(int r, int g, int b, int a)
    {
        return new Color((float)r / 255, (float)g / 255, (float)b / 255, (float)a / 255);
    }

    /// <summary>
    /// Walks the list once and, for each node, swaps its value with the last or the first node's
    /// value with equal chance. Nodes keep their places; only values move, in place.
    /// </summary>
    public static void Shuffle<T>(LinkedList<T> list)
    {
        System.Random random = new System.Random();
        for (LinkedListNode<T> node = list.First; node != null; node = node.Next)
        {
            T value = node.Value;

            if (random.Next(0, 2) == 1)
            {
                node.Value = list.Last.Value;
                list.Last.Value = value;
            }
            else
            {
                node.Value = list.First.Value;
                list.First.Value = value;
            }
        }
    }

    /// <summary>
    /// Builds a new list by repeatedly removing a random element from the input. The result is a
    /// random permutation, and the caller's list is left empty.
    /// </summary>
    public static List<T> Shuffle<T>(List<T> list)
    {
        List<T> returnList = new List<T>();
        System.Random random = new System.Random();
        while (list.Count > 0)
        {
            int i = random.Next(0, list.Count);
            returnList.Add(list[i]);
            list.RemoveAt(i);
        }
        return returnList;
    }

    /// <summary>
    /// Splits on semicolons and keeps only integer pieces, so "3;1;;x;2;" gives 3, 1, 2 in that
    /// order; this reads what SequenceToString writes.
    /// </summary>
    public static LinkedList<int> ParseSequence(string source)
    {
        LinkedList<int> sequence = new LinkedList<int>();
        string[] indexesSource = source.Split(';');
        foreach(string str in indexesSource)
        {
            int parsedValue;
            if(int.TryParse(str, out parsedValue))
            {
                sequence.AddLast(parsedValue);
            }
        }
        return sequence;
    }

    /// <summary>
    /// Writes each value followed by ';', including after the last, so 3, 1, 2 becomes "3;1;2;"; an
    /// empty list gives an empty string.
    /// </summary>
    public static string SequenceToString(LinkedList<int> source)
    {
        StringBuilder builder = new StringBuilder();

        foreach(int value in source)
        {
            builder.Append(value.ToString()).Append(";");
        }

        return builder.ToString();
    }

    /// <summary>
    /// Returns the positions of set bits among the lowest count bits of mask: mask 5 (binary 101)
    /// with count 3 gives [0, 2]. The flag shifts out to 0 after 32 steps, so positions 32 and
    /// above are never returned.
    /// </summary>
    public static List<int> CalculateMaskIndexes(int mask, int count)
    {
        List<int> indexes = new List<int>();
        int flag = 1;
        for (int i = 0; i < count; i++)
        {
            if ((mask & flag) != 0)
            {
                indexes.Add(i);
            }
            flag <<= 1;
        }
        return indexes;
    }

    /// <summary>
    /// Maps 1 to A (or a), 2 to B and so on by adding number - 1 to the letter's code; numbers
    /// outside 1 to 26 give characters that are not letters.
    /// </summary>
    public static string Number2String(int number, bool isCaps)
    {
        return ((char)((isCaps ? 'A' : 'a') + (number - 1))).ToString();
    }

    /// <summary>
    /// Copies each Value into a new array of the same length.
    /// </summary>
    public static int[] FsmIntArrayToCommonIntArray(FsmInt[] source)
    {
        int[] comArray = new int[source.Length];
        for (int i = 0; i < source.Length; i++)
        {
            comArray[i] = source[i].Value;
        }
        return comArray;
    }

    /// <summary>
    /// Copies each Value into a new array of the same length.
    /// </summary>
    public static string[] FsmStringArrayToCommonStringArray(FsmString[] source)
    {
        string[] comArray = new string[source.Length];
        for (int i = 0; i < source.Length; i++)
        {
            comArray[i] = source[i].Value;
        }
        return comArray;
    }

    /// <summary>
    /// Relies on Unity's overloaded null comparison, so a missing component gives false.
    /// </summary>
    public static bool ComponentIsConsist<T>(GameObject go) where T : UnityEngine.Component
    {
        T component = go.GetComponent<T>();
        return component != null;
    }

    /// <summary>
    /// Same test, also handing back the component found, if any.
    /// </summary>
    public static bool ComponentIsConsist<T>(GameObject go, out T component) where T : UnityEngine.Component
    {
        component = go.GetComponent<T>();
        return component != null;
    }

    /// <summary>
    /// Arrays that are the same reference, including both null, are equal; one null or different
    /// lengths is not. Otherwise elements are compared pairwise with the default comparer, stopping
    /// at the first difference.
    /// </summary>
    public static bool ArraysEqual<T>(T[] a1, T[] a2)
    {
        if (ReferenceEquals(a1, a2))
            return true;

        if (a1 == null || a2 == null)
            return false;

        if (a1.Length != a2.Length)
            return false;

        EqualityComparer<T> comparer = EqualityComparer<T>.Default;
        for (int i = 0; i < a1.Length; i++)
        {
            if (!comparer.Equals(a1[i], a2[i])) return false;
        }
        return true;
    }

    /// <summary>
    /// Splits on runs of non-digits, so "1920 x 1080 (60Hz)" gives 1920, 1080, 60 and a trailing
    /// empty piece, while "1920x1080" gives only width and height and leaves refreshRate 0. Text
    /// must start with a digit, or the first piece is empty and int.Parse throws. Any third piece
    /// is parsed too, so "1920x1080 " throws on its empty third piece.
    /// </summary>
    public static Resolution StringToResolution(string source)
    {
        Resolution r = new Resolution();
        var sourceArrayOfNumbers = Regex.Split(source, @"\D+");
        r.width = int.Parse(sourceArrayOfNumbers[0]);
        r.height = int.Parse(sourceArrayOfNumbers[1]);
        if (sourceArrayOfNumbers.Count() > 2)
        {
            r.refreshRate = int.Parse(sourceArrayOfNumbers[2]);
        }
        return r;
    }

    /// <summary>
    /// With withHZ the output, such as "1920 x 1080 (60Hz)", is in the form StringToResolution
    /// reads back.
    /// </summary>
    public static string ResolutionToString(Resolution resolution, bool withHZ = true)
    {
        if (withHZ)
            return String.Format("{0} x {1} ({2}Hz)", resolution.width, resolution.height, resolution.refreshRate);
        else
            return String.Format("{0} x {1}", resolution.width, resolution.height);
    }

    public static string GetStringFromStreamingAssets(string fileName)
    {
        var path = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);;

        if (path.Contains("://"))
        {
            var www = new WWW(path);
            while (!www.isDone){}
            string text = System.Text.Encoding.UTF8.GetString(www.bytes);
            Debug.Log(text);
            return text;
        }
        else
        {
            return System.IO.File.ReadAllText(path);
        }
    }

    public static AssetBundle GetAssetBundleFromStreamingAssets(string fileName)
    {
        var path = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
        Debug.Log(path);

        string url = "file:///" + System.Uri.EscapeUriString(path.Replace('\\', '/'));

        var www = new WWW(url);
        // Blocks until WWW completes, logs the error (null when there is none), and returns
        // assetBundle whether or not loading succeeded.
        while (!www.isDone) { }
        Debug.Log(www.error);
        return www.assetBundle;
    }

    /// <summary>
    /// The GuiTag check stops a second identical dialog while one is showing. Yes hides the dialog,
    /// clears the tag and loads MainScene; No only hides the dialog and clears the tag. The tag is
    /// set after SetParams, so the check matches from then on.
    /// </summary>
    public static void ShowExitToMainMenuDialog()
    {
        if (GUIManager.Instance.Dialog.IsVisible() && GUIManager.Instance.Dialog.GuiTag == "ExitToMainMenu")
            return;

        Dialog.Param par = new Dialog.Param();
        par.buttons = new List<Dialog.Button>(){
			new Dialog.Button { click = 
			() => {
                    GUIManager.Instance.Dialog.SetParams(new Dialog.Param { visible = false });
                    GUIManager.Instance.Dialog.GuiTag = string.Empty;
                    GUIManager.Instance.SceneLoaderGui.LoadLevel("MainScene");
                          }, name = "ДА"},
            new Dialog.Button { click = 
			() =>
                    {
                        GUIManager.Instance.Dialog.SetParams(new Dialog.Param { visible = false });
                        GUIManager.Instance.Dialog.GuiTag = string.Empty;
                    },name="НЕТ"}};
        par.content = "Вы действительно хотите выйти в главное меню?";
        par.visible = true;
        GUIManager.Instance.Dialog.SetParams(par);
        GUIManager.Instance.Dialog.GuiTag = "ExitToMainMenu";
    }

    /// <summary>
    /// Hides the main menu while the dialog is up. No restores the menu; Yes quits the application.
    /// </summary>
    public static void ShowExitFromAppDialog()
    {
        if (GUIManager.Instance.Dialog.IsVisible() && GUIManager.Instance.Dialog.GuiTag == "ExitFromApp")
            return;

        Dialog.Param par = new Dialog.Param();
        par.buttons = new List<Dialog.Button>(){
			new Dialog.Button { click = 
			() => {
                        Application.Quit();
                          }, name = "ДА"},
            new Dialog.Button { click = 
            () => {
                    GUIManager.Instance.Dialog.SetParams(new Dialog.Param { visible = false });
                    GUIManager.Instance.Dialog.GuiTag = string.Empty;
                    GUIManager.Instance.MainMenu.Visibility = true;
                      },
                                      name="НЕТ"}};
        par.content = "Вы действительно хотите выйти из приложения?";
        par.visible = true;
        GUIManager.Instance.MainMenu.Visibility = false;
        GUIManager.Instance.Dialog.SetParams(par);
        GUIManager.Instance.Dialog.GuiTag = "ExitFromApp";
    }

    /// <summary>
    /// Maps the running platform to a build-target name string; platforms not listed fall to the
    /// Android default.
    /// </summary>
    public static string RuntimePlatformToBuildTarget(RuntimePlatform platform)
    {
        switch (platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.BB10Player:
                return "BlackBerry";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.LinuxPlayer:
                return "StandaloneLinuxUniversal";
            case RuntimePlatform.OSXDashboardPlayer:
                return "StandaloneOSXUniversal";
            case RuntimePlatform.OSXEditor:
                return "StandaloneOSXUniversal";
            case RuntimePlatform.OSXPlayer:
                return "StandaloneOSXUniversal";
            case RuntimePlatform.OSXWebPlayer:
                return "WebPlayer";
            case RuntimePlatform.PS3:
                return "PS3";
            case RuntimePlatform.PS4:
                return "PS4";
            case RuntimePlatform.PSM:
                return "PSM";
            case RuntimePlatform.PSP2:
                return "PSP2";
            case RuntimePlatform.SamsungTVPlayer:
                return "SamsungTV";
            case RuntimePlatform.TizenPlayer:
                return "Tizen";
            case RuntimePlatform.WP8Player:
                return "WP8Player";
            case RuntimePlatform.WSAPlayerARM:
                return "Android";
            case RuntimePlatform.WSAPlayerX64:
                return "WSAPlayer";
            case RuntimePlatform.WSAPlayerX86:
                return "WSAPlayer";
            case RuntimePlatform.WebGLPlayer:
                return "WebGL";
            case RuntimePlatform.WindowsEditor:
                return "StandaloneWindows";
            case RuntimePlatform.WindowsPlayer:
                return "StandaloneWindows";
            case RuntimePlatform.WindowsWebPlayer:
                return "WebPlayer";
            case RuntimePlatform.XBOX360:
                return "XBOX360";
            case RuntimePlatform.XboxOne:
                return "XboxOne";
            default:
                return "Android";
        }
    }

    /// <summary>
    /// Depth-first: sets the layer on obj, then recurses into each direct child, so every
    /// descendant gets newLayer; a null obj or child is skipped.
    /// </summary>
    public static void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    /// <summary>
    /// Finds the enum field named by value.ToString() and returns its first DescriptionAttribute
    /// text, or the name when the field has none.
    /// </summary>
    public static string GetEnumDescription(Enum value)
    {
        FieldInfo fi = value.GetType().GetField(value.ToString());

        DescriptionAttribute[] attributes =
            (DescriptionAttribute[])fi.GetCustomAttributes(
            typeof(DescriptionAttribute),
            false);

        if (attributes != null && attributes.Length > 0)
        {
            return attributes[0].Description;
        }
        else
        {
            return value.ToString();
        }
    }

    /// <summary>
    /// Rejects a non-enum T by checking its base type, then returns all declared values in
    /// Enum.GetValues order. Each value is unboxed as int and parsed back from its number, so the
    /// enum's underlying type must be int or Cast&lt;int&gt; throws.
    /// </summary>
    public static IEnumerable<T> EnumToList<T>()
    {
        Type enumType = typeof(T);

        if (enumType.BaseType != typeof(Enum)) throw new ArgumentException("T must be of type System.Enum");

        Array enumValArray = Enum.GetValues(enumType);

        List<T> enumValList = new List<T>(enumValArray.Length);
        enumValList.AddRange(enumValArray.Cast<int>().Select(val => (T)Enum.Parse(enumType, val.ToString())));
        return enumValList;
    }
}
