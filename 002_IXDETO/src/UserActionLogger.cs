/*
 * Records what the user does during one run as a session, and uploads stored sessions on quit.
 * Start calls InitSession, which must run before any action is added, because CurrentSession stays
 * null until then. Each added action is appended and the whole session is rewritten as indented
 * JSON under persistentDataPath/Sessions. Lab and demo launches stay open until Finish stamps an
 * end time; the current one is the first unfinished launch in the list. On quit the end time is
 * saved, every file in the folder is posted, and the files are deleted only when success is
 * reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActionLogger;
using Newtonsoft.Json;
using UnityEngine;
using IXDETO.ThreeGenUI;

public class UserActionLogger : MonoBehaviour {
    /// <summary>
    /// Base of every logged action. createTime holds whole seconds since the Unix epoch at
    /// construction, and actionType is null here, so only subclasses that override it are tagged in
    /// the JSON.
    /// </summary>
    public class UserAction {
        public UserAction() {
            createTime = UserActionLogger.CurrentEpochTime;
        }

        public long createTime { get; private set; }
        public string description { get; set; }

        public virtual String actionType {
            get { return null; }
        }
    }

    public class MomentAction : UserAction {
        public MomentAction() {
        }
    }

    public class ContiniousAction : UserAction {
        public ContiniousAction() {
        }

        public long endTime { get; private set; }

        /// <summary>
        /// An endTime of 0 marks the action as still running; Finish sets it once, and later calls
        /// keep the first time.
        /// </summary>
        public bool isDone() {
            return endTime != 0;
        }

        public void Finish() {
            if(isDone()) {
                return;
            }
            endTime = CurrentEpochTime;
        }
    }

    public class DemoLaunch : ContiniousAction {
        public DemoLaunch() {
            reviewedStages = new List<DemoLaunchStage>();
        }

        /// <summary>
        /// Filled by AddReviewedStageToCurrentDemoAction; each stage stamps its own loadTime when
        /// it is constructed.
        /// </summary>
        public List<DemoLaunchStage> reviewedStages { get; private set; }
        public string demoId { get; set; }

        public override String actionType {
            get { return "demoLaunch"; }
        }

        public void AddReviewedStage(DemoLaunchStage stage) {
            reviewedStages.Add(stage);
        }
    }

    public class DemoLaunchStage {
        public DemoLaunchStage() {
            loadTime = UserActionLogger.CurrentEpochTime;
        }

        public long loadTime { get; private set; }
        public string stageName { get; set; }
    }

    public class LabLaunch : ContiniousAction {
        public LabLaunch() {
        }

        public string labId { get; set; }

        public override String actionType {
            get { return "labLaunch"; }
        }
    }
    
    public class ActivationAttempt : MomentAction {
        public ActivationAttempt() {
        }

        public bool result { get; set; }
        public string sn { get; set; }
        public string mac { get; set; }
        public string userName { get; set; }
        public string email { get; set; }
        public bool isRepeatedInBack { get; set; }
        public bool isInterrupted { get; set; }

        public override String actionType {
            get { return "activationAttempt"; }
        }
    }

    public class Change3dMode : MomentAction {
        public Change3dMode() {
        }

        public Stereo3D.StereoMode mode { get; set; }

        public override String actionType {
            get { return "change3dMode"; }
        }
    }

    /// <summary>
    /// Serialized whole on every save; the version numbers and the Info device data are read again
    /// each time the serializer reads these getters.
    /// </summary>
    protected class Session {
        public Session() {
        }

        public int formatVersion { get { return 2; } } // Update this if Session fields changes.
        public int majorVersion { get { return VersionTool.Info.MajorVersion; } }
        public int minorVersion { get { return VersionTool.Info.MinorVersion; } }
        public int commitVersion { get { return VersionTool.Info.CommitNumber; } }
        public long startTime { get; set; }
        public long endTime { get; set; }
        public List<UserAction> actions { get; set; }
        public Info info {
            get { return new Info(); }
        }
    }

    public UserActionLogger() {
    }

    private static long CurrentEpochTime {
        get {
            var epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            // The UTC clock is subtracted from the UTC epoch, so the value carries no local UTC
            // offset. FromUnixTime applied to it gives back the UTC time.
            return (long)(System.DateTime.UtcNow - epochStart).TotalSeconds;
        }
    }

    private Session CurrentSession { get; set; }

    private String SessionName { get; set; }

    /// <summary>
    /// Scene names starting with "D" log a DemoLaunch and all others a LabLaunch. An earlier
    /// unfinished launch stays open, and because the lookup takes the first unfinished entry, that
    /// older launch remains the current action until it is stopped.
    /// </summary>
    public static void StartNewLabOrDemoAction(MetaInfo.SceneMetaInfoBuild work)
    {
        UserAction action;
        if (work.NormalizedSceneName.StartsWith("D")) {
            action = new DemoLaunch()
            {
                demoId = work.ID.ToString(),
                description = work.Name
            };
        } else {
            action = new LabLaunch()
            {
                labId = work.ID.ToString(),
                description = work.Name
            };
        }
        
        GUIManager.Instance.UserActionLogger.AddUserAction(action);
    }

	public void AddUserAction(UserAction userAction) {
		// Each call rewrites the full session file, so the cost grows with the number of actions.
		CurrentSession.actions.Add(userAction);
		SaveSession();
	}

    public void StopCurrentActivLabOrDemoAction() {
        ContiniousAction currentAction = GetCurrentActivLabOrDemoAction();
        if (currentAction != null) {
            // Only changes the object in memory; the end time reaches disk at the next
            // SaveSession, at the latest when SendLogs runs on quit.
            currentAction.Finish();
        }
    }

    public void AddActivationAttempt(string sn, string mac, string userName, string email, bool result, bool isRepeatedInBack = false, bool isInterrupted = false)
    {
        var action = new ActivationAttempt()
        {
            sn = sn,
            mac = mac,
            userName = userName,
            email = email,
            result = result,
            isRepeatedInBack = isRepeatedInBack,
            isInterrupted = isInterrupted
        };
        AddUserAction(action);
    }

    public void AddChange3dMode(Stereo3D.StereoMode newMode) {
        var action = new Change3dMode()
        {
            mode = newMode
        };
        AddUserAction(action);
    }

    public void AddReviewedStageToCurrentDemoAction(string stageName) {
        ContiniousAction currentAction = GetCurrentActivLabOrDemoAction();
        // Does nothing when no launch is open or the open one is a lab; like Finish, the change is
        // not saved until the next write.
        if (currentAction != null && currentAction is DemoLaunch) {
            DemoLaunch demoAction = (DemoLaunch)currentAction;
            demoAction.AddReviewedStage(new DemoLaunchStage()
                {
                    stageName = stageName
                });
        }
    }

    /// <summary>
    /// Inverse of CurrentEpochTime: for example, 3600 gives one hour after the epoch, in UTC.
    /// </summary>
    private static DateTime FromUnixTime(long unixTime) {
        var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return epoch.AddSeconds(unixTime);
    }

    // Use this for initialization
    void Start() {
        InitSession();
    }

    // Update is called once per frame
    void Update() {

    }

    void InitSession() {
        var currentTime = CurrentEpochTime;
        CurrentSession = new Session();
        // The file name comes from the local start time, using underscores in place of slashes and
        // colons. Two sessions started in the same second get the same name and share one file.
        SessionName = String.Format("{0:dd_MM_yyyy HH_mm_ss}", FromUnixTime(currentTime).ToLocalTime());
        CurrentSession.actions = new List<UserAction>();
        CurrentSession.startTime = currentTime;
        SaveSession();
    }

    ContiniousAction GetCurrentActivLabOrDemoAction() {
        if (CurrentSession == null) {
            return null;
        }
        // Both launch types derive from ContiniousAction, so the Cast cannot fail. Find returns
        // the first unfinished launch in insertion order, or null.
        List<UserAction> allLabAndDemoActions = CurrentSession.actions.FindAll((x) => {
            return x is LabLaunch || x is DemoLaunch;
        });
        List<ContiniousAction> allContinuousActions = allLabAndDemoActions.Cast<ContiniousAction>().ToList();
        return allContinuousActions.Find((x) => {
            return !x.isDone();
        });
    }

    void SaveSession() {
        if (!Directory.Exists(Application.persistentDataPath + "/Sessions/")) {
            Directory.CreateDirectory(Application.persistentDataPath + "/Sessions/");
        }



        var sessionPath = Application.persistentDataPath + "/Sessions/" + SessionName + ".json";
        // Json.NET writes each action with the properties of its runtime type, so subclass fields
        // and actionType appear in the file.
        var JSONData = JsonConvert.SerializeObject(CurrentSession, Formatting.Indented);

        File.WriteAllText(sessionPath, JSONData);
    }

    List<string> GetAllNotSendedSessionFiles() {
        // Returns every file in the folder, including the current session saved just before.
        return Directory.GetFiles(Application.persistentDataPath + "/Sessions/").ToList();
    }

    void OnApplicationQuit() {
        SendLogs();
    }

    void SendLogs() {
        // Stamped and saved first so that the uploaded copy of the current session carries its end
        // time.
        CurrentSession.endTime = CurrentEpochTime;
        SaveSession();

        WWWForm form = new WWWForm();
        form.AddField("registrationID", KeyActivatorUtils.UserID);

        var allNotSendedSessions = GetAllNotSendedSessionFiles();

        for (int i = 0; i < allNotSendedSessions.Count; i++) {
            string fileName = allNotSendedSessions[i];
            byte[] fileContent = File.ReadAllBytes(fileName);
            // Files are posted as sessions[0], sessions[1] and so on, each named by its full path.
            string fileVariableName = string.Format("sessions[{0}]", i);
            form.AddBinaryData(fileVariableName, fileContent, fileName, "application/json");
        }

        WWW web = new WWW("http://sessions.example/webservices/api/addSessions", form);

        // Spins until the request finishes, holding up the quit until the upload succeeds or
        // fails.
        while (!web.isDone) { }

        if (string.IsNullOrEmpty(web.error)) {
            KeyActivatorUtils.SendRequestData sendResult = JsonConvert.DeserializeObject<KeyActivatorUtils.SendRequestData>(web.text);

            // Files are deleted only when the request had no error and the server reports noError;
            // otherwise they remain and are sent again on a later quit.
            if (sendResult.result == (int)KeyActivatorUtils.SendResult.noError) {
                foreach (var sendedSessionFile in allNotSendedSessions) {
                    File.Delete(sendedSessionFile);
                }
            }
        }
    }
}
