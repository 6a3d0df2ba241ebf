// Stand-in for the Unity engine (UnityEngine), which can't be had here: the host's controls of the media devices and of the immediate-mode GUI.

namespace UnityEngine
{
    public static partial class EngineHost
    {
        // Plugs in a camera device: WebCamTexture.devices lists it and a WebCamTexture can play from it.
        public static void AddWebCamDevice(string name)
        {
            WebCamTexture.deviceList.Add(new WebCamDevice { name = name });
        }

        // The next GUI.Button with this text returns true, once. Returns whether the last frame's
        // OnGUI pass drew such a button.
        public static bool PressGuiButton(string text)
        {
            GuiPress.Listen();
            GuiPress.pending = text;
            return GuiPress.WasDrawn(text);
        }
    }
}
