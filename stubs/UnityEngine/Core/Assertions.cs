// Stand-in for the Unity engine (UnityEngine), which can't be had here: the UnityEngine.Assertions namespace (the callers only import it).
namespace UnityEngine.Assertions
{
    public static partial class Assert
    {
    }
}
