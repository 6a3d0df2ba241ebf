/*
 * Clones a component onto another GameObject by adding a new component of the original's runtime
 * type and copying every public field by reflection.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Utils
{
    /// <summary>
    /// Properties and non-public fields are not copied, so values exposed only as properties, such
    /// as a BoxCollider's size, keep the new component's defaults.
    /// </summary>
    public static Component CopyComponent(Component original, GameObject destination)
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);
            
        FieldInfo[] fields = type.GetFields();
        foreach (FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy;
    }

    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);

        FieldInfo[] fields = type.GetFields();
        foreach (FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }

        return copy as T;
    }
}
