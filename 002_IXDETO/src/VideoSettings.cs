/*
 * Stores the webcam device name and the capture resolution that apply uses.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VideoSettings : BaseSettings<VideoSettings>
{
    private VideoSettings()
    {
        fileName = "VideoSettings";
    }
    
    /// <summary>
    /// The choices come from a delegate that lists the names of WebCamTexture.devices, and the
    /// default is an empty name.
    /// </summary>
    public UpdateableSetOfValues<string> MainCam = new UpdateableSetOfValues<string>(
        () => WebCamTexture.devices.Select(x => x.name),
        string.Empty,
        null,
        null);

    /// <summary>
    /// Returns the shared static list itself, so any change made through it affects every
    /// VideoSettings value.
    /// </summary>
    public static List<Resolution> ResolutionsList
    {
        get
        {
            return resolutionsList;
        }
    }

    /// <summary>
    /// Twelve fixed sizes ordered by width, mixing 16:9, 4:3 and 5:4 shapes. Every entry has
    /// refreshRate 120, which apply passes on to ResetCam as the fourth argument.
    /// </summary>
    private static List<Resolution> resolutionsList = new List<Resolution>()
    {
        new Resolution() { width = 640, height = 360, refreshRate = 120 },
        new Resolution() { width = 640, height = 480, refreshRate = 120 },
        new Resolution() { width = 800, height = 600, refreshRate = 120 },
        new Resolution() { width = 864, height = 486, refreshRate = 120 },
        new Resolution() { width = 960, height = 540, refreshRate = 120 },
        new Resolution() { width = 960, height = 720, refreshRate = 120 },
        new Resolution() { width = 1280, height = 720, refreshRate = 120 },
        new Resolution() { width = 1280, height = 1024, refreshRate = 120 },
        new Resolution() { width = 1366, height = 768, refreshRate = 120 },
        new Resolution() { width = 1600, height = 900, refreshRate = 120 },
        new Resolution() { width = 1600, height = 1200, refreshRate = 120 },
        new Resolution() { width = 1920, height = 1080, refreshRate = 120 },
    };

    /// <summary>
    /// Instance fields initialise after the static list, so ResolutionsList[0], 640×360, is
    /// available as the default. The list must therefore stay non-empty.
    /// </summary>
    public SetOfValues<Resolution> VideoResolution = 
        new SetOfValues<Resolution>(ResolutionsList, ResolutionsList[0], null, null);

    /// <summary>
    /// The camera is reopened with the chosen device and size only under Torravo. Under other AR
    /// systems these values are stored and have no effect here.
    /// </summary>
    protected override ApplyType apply()
    {
        if (CamManager.Instance.ARSystem == CamManager.ARSystemType.Torravo)
        {
            EVAugmentReality.instance.ResetCam(MainCam.Value, VideoResolution.Value.width, VideoResolution.Value.height, VideoResolution.Value.refreshRate);
        }
        // Nothing is returned whether or not the camera was reset.
        return ApplyType.Nothing;
    }
}
