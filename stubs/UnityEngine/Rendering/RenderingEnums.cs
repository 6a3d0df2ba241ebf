// Stand-in for the Unity engine (UnityEngine), which can't be had here: the UnityEngine.Rendering enums the code sets.

namespace UnityEngine.Rendering
{
    public enum DefaultReflectionMode
    {
        Skybox = 0, Custom = 1
    }
}
