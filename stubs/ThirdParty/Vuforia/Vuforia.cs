// Stand-in for the Vuforia AR SDK (namespace Vuforia), which can't be had here: no camera and no tracker; a target counts as seen only when the host says so.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public class QCARManager
    {
        static readonly QCARManager instance = new QCARManager();

        public static QCARManager Instance
        {
            get { return instance; }
        }

        // There is no AR camera here, so the SDK is up only when the host says so.
        public bool Initialized { get; internal set; }
    }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    // A trackable in the scene (an image target prefab carries one), named as in the target database.
    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED
        }

        public string TrackableName;
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public Status CurrentStatus { get; private set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            handlers.Add(handler);
        }

        internal void SetStatus(Status status)
        {
            Status previous = CurrentStatus;
            CurrentStatus = status;
            foreach (ITrackableEventHandler handler in handlers.ToArray())
            {
                handler.OnTrackableStateChanged(previous, status);
            }
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour
    {
    }

    // What the host (a test, the start) tells the SDK in place of a camera.
    public static class VuforiaHost
    {
        public static void SetInitialized(bool initialized)
        {
            QCARManager.Instance.Initialized = initialized;
        }

        // Marks every trackable of that name as tracked (found) or lost; the registered handlers hear it.
        public static void SetTargetFound(string trackableName, bool found)
        {
            foreach (TrackableBehaviour t in Object.FindObjectsOfType<TrackableBehaviour>())
            {
                if (t.TrackableName == trackableName)
                {
                    t.SetStatus(found ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                }
            }
        }
    }
}
