/*
 * Lazily creates one instance of T through T's non-public parameterless constructor, and lets
 * callers replace it.
 */
using UnityEngine;

public class Singleton<T> where T : class
{
    private static T _instance;

    protected Singleton() { }

    private static T CreateInstance()
    {
        // T must declare a non-public parameterless instance constructor, as the settings classes
        // do; public constructors are not looked up.
        var ctor = typeof(T).GetConstructor(
            System.Reflection.BindingFlags.NonPublic |
            System.Reflection.BindingFlags.Instance,
            null,
            new System.Type[0],
            new System.Reflection.ParameterModifier[0]);
        return (T)ctor.Invoke(null);
    }

    public static T Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = CreateInstance();
            }
            return _instance;
        }
        set
        {
            // Replacing the instance is how BaseSettings.Load swaps in a deserialized object.
            _instance = value;
        }
    }
}
