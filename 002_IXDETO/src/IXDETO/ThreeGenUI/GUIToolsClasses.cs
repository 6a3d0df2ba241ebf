/*
 * Support components for a uGUI layer that sits beside the NGUI-based GUIManager, plus a reader
 * for the build version file. ThreeGenUIBehavour turns a Canvas into a world-space canvas that
 * follows GUIManager's camera, position, scale and layer. It re-fits that canvas to the screen
 * every frame and can mute NGUI input while it is enabled. UrlElement opens a link when clicked.
 * VersionTool parses the first line of a version file once, when the class is first used, and
 * exposes the result with a validity flag.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace IXDETO.ThreeGenUI
{
	public class ThreeGenUIBehavour : MonoBehaviour
	{
		/// <summary>
		/// When set, enabling this component turns off NGUI mouse, keyboard, touch and controller
		/// input. Disabling it turns input back on, unless another such component is still found.
		/// </summary>
		public bool AllowDisableNGUIEvents;
        public bool DontDestroy;
	    /// <summary>
	    /// Cached in Awake. It stays null when no Canvas sits on the same GameObject, and then
	    /// Update and InitCanvas do no canvas work.
	    /// </summary>
	    private Canvas canvas;

        void Start()
        {
            // Start runs after Awake, so the canvas is already set up before the object is kept
            // across scene loads.
            if (DontDestroy)
                DontDestroyOnLoad(gameObject);
        }

        void Update()
        {
            // Re-fits every frame so the canvas follows changes to the window size.
            if (canvas)
                SetSize();
        }

        void Awake()
        {
            canvas = GetComponent<Canvas>();
            if (canvas)
                InitCanvas();
        }
		void InitCanvas()
		{
			// The canvas is placed in world space with GUIManager's camera, and below its whole
			// hierarchy takes GUIManager's layer.
			canvas.renderMode = RenderMode.WorldSpace;
			canvas.worldCamera = GUIManager.Instance.GUICamera;

            canvas.transform.position = GUIManager.Instance.transform.position;
            SetSize();
            OtherUtils.SetLayerRecursively(this.gameObject, GUIManager.Instance.gameObject.layer);
		}

        void SetSize()
        {
            var rectTr = canvas.GetComponent<RectTransform>();
            // The size is set in screen pixels, for example 1920 by 1080 on a full-HD screen, and
            // then scaled by GUIManager's own local scale.
            rectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.width);
            rectTr.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.height);
            rectTr.localScale = GUIManager.Instance.transform.localScale;
            rectTr.pivot = new Vector2(0.5f, 0.5f);
        }

        void OnEnable()
        {
            if (AllowDisableNGUIEvents)
                EnableNGUIEvents(false);
        }

        void OnDisable()
        {
            // Input is re-enabled only when no other object with AllowDisableNGUIEvents set is
            // found. The x != this test leaves this component out of that search.
            if (AllowDisableNGUIEvents && !AreExistOtherBehaviorSameType())
                EnableNGUIEvents(true);
        }

        void EnableNGUIEvents(bool enable)
        {
            if (GUIManager.Instance)
            {
                // Uses the first UICamera under GUIManager and switches all four input kinds
                // together.
                var uiCamera = GUIManager.Instance.GetComponentInChildren<UICamera>();
                uiCamera.useMouse = enable;
                uiCamera.useKeyboard = enable;
                uiCamera.useTouch = enable;
                uiCamera.useController = enable;
            }
        }

        bool AreExistOtherBehaviorSameType()
        {
            return FindObjectsOfType<ThreeGenUIBehavour>().Count(x => x.AllowDisableNGUIEvents && x != this) > 0;
        }
    }
	
	public class UrlElement : MonoBehaviour, IPointerClickHandler
	{
		public string URL;

		public void OnPointerClick (PointerEventData eventData)
		{
			// A null or empty URL makes the click do nothing.
			if(!string.IsNullOrEmpty(URL))
				Application.OpenURL(URL);
		}
	}

public class VersionTool
{
      public class VersionInfo
      {
          public VersionInfo() {}
        
          public VersionInfo(int majorVersion, int minorVersion, string commitHash, int commitNumber, string version, bool isValidVersionInfo)
          {
              MajorVersion = majorVersion;
              MinorVersion = minorVersion;
              CommitHash = commitHash;
              CommitNumber = commitNumber;
              Version = version;
              IsValidVersionInfo = isValidVersionInfo;
          }

          public int MajorVersion { get; private set; }
          public int MinorVersion { get; private set; }
          public string CommitHash { get; private set; }
          public int CommitNumber { get; private set; }

          public string Version { get; private set; }

          public bool IsValidVersionInfo { get; private set; }

          /// <summary>
          /// Compares major, then minor, then commit number. The commit hash is ignored and equal
          /// versions return false. For example, 1.2 with commit 15 against 1.3 with commit 2 gives
          /// false at the minor step.
          /// </summary>
          public bool IsNewer(VersionInfo then)
          {
              if (MajorVersion != then.MajorVersion)
                  return MajorVersion > then.MajorVersion;
            
              if (MinorVersion != then.MinorVersion)
                  return MinorVersion > then.MinorVersion;

              return CommitNumber > then.CommitNumber;
          }
      }

	  /// <summary>
	  /// Built from Application.dataPath when the type is initialized.
	  /// </summary>
	  private static readonly string Path = Application.dataPath + "/StreamingAssets/UDF/version.txt";

	  /// <summary>
	  /// Parsed once, when VersionTool is first touched, so later edits to the file are not seen.
	  /// </summary>
	  private static VersionInfo info = ParseVersionInfo();
	  public static VersionInfo Info { get { return info; } }

	  private static VersionInfo ParseVersionInfo()
	  {
	      // Every failure path returns the parameterless VersionInfo, whose IsValidVersionInfo is
	      // false and whose numbers are 0.
	      if (!File.Exists(Path))
	          return new VersionInfo();

	      var lines = File.ReadAllLines(Path);
	      if (lines.Length == 0)
	          return new VersionInfo();

	      var versionSting = lines[0];

	      if (string.IsNullOrEmpty(versionSting))
	          return new VersionInfo();

	      // The first line is expected to be major.minor-commitNumber-commitHash, so "1.2-15-abc"
	      // yields "1.2", "15" and "abc". Empty pieces from doubled dashes are dropped and parts
	      // after the third are ignored, while Version keeps the whole line.
	      var versionDatas = versionSting.Split(new[] {'-'}, StringSplitOptions.RemoveEmptyEntries);
	      if (versionDatas.Length<3)
	          return new VersionInfo();

	      // Only the first two dot parts are read, so "1.2.7" still parses as major 1, minor 2.
	      var versions = versionDatas[0].Split(new[] {'.'}, StringSplitOptions.RemoveEmptyEntries);
	      if (versions.Length < 2)
	          return new VersionInfo();
          
	      int majorVersion;
	      if (!Int32.TryParse(versions[0], out majorVersion))
              return new VersionInfo();
          
	      var minorVersion = 0;
	      if (!Int32.TryParse(versions[1], out minorVersion))
              return new VersionInfo();

	      var commitNumber = 0;
	      if (!Int32.TryParse(versionDatas[1], out commitNumber))
              return new VersionInfo();

	      return new VersionInfo(majorVersion, minorVersion, versionDatas[2], commitNumber, versionSting, true);
	  }
}
}
