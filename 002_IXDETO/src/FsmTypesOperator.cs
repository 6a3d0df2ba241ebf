/*
 * Uses reflection on the PlayMaker assembly to map the plain type of each NamedVariable subclass's
 * Value property to that subclass. A subclass whose Value is float, for example, gives the entry
 * float to that subclass. The other methods return the map's values or keys as lists or type
 * names, or look up a subclass by plain type.
 */
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using System;
using System.Reflection;

public class FsmTypesOperator
{
    /// <summary>
    /// Built when the class is first used; GetFsmTypes rebuilds it only if it is null.
    /// </summary>
    private static Dictionary<Type, Type> FSM_TYPES = CreateFSMTypesDictionary();

    public static Dictionary<Type, Type> GetFsmTypes()
    {
        return FSM_TYPES ?? (FSM_TYPES = CreateFSMTypesDictionary());
    }

    private static Dictionary<Type, Type> CreateFSMTypesDictionary()
    {
        var result = new Dictionary<Type, Type>();

        var fsmTypes = typeof(NamedVariable)
            .Assembly.GetTypes()
            .Where(type => type.IsSubclassOf(typeof(NamedVariable)));

        foreach (var fsmType in fsmTypes)
        {
            // DeclaredOnly skips inherited Value properties, so a subclass without its own Value
            // gets no entry.
            var properties = fsmType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            foreach (var propertyInfo in properties.Where(propertyInfo => propertyInfo.Name == "Value"))
            {
                // Add throws if two subclasses declare the same Value type, which makes the static
                // initializer fail.
                result.Add(propertyInfo.PropertyType, fsmType);
                break;
            }
        }
        return result;
    }

    public static List<string> GetPlaymakerTypesAsString()
    {
        return ListTypesToListNames(GetPlayMakerTypes());
    }

    public static List<Type> GetPlayMakerTypes()
    {
        return GetFsmTypes().Values.ToList();
    }

    public static List<string> GetCommonTypesAsString()
    {
        return ListTypesToListNames(GetCommonTypes());
    }

    public static List<Type> GetCommonTypes()
    {
        return GetFsmTypes().Keys.ToList();
    }

    private static List<string> ListTypesToListNames(List<Type> types)
    {
        var result = new List<string>();
        foreach (var type in types)
        {
            // ToString gives the namespace-qualified type name.
            result.Add(type.ToString());
        }
        return result;
    }

    public static List<string> NamedVariablesToNamesArray(NamedVariable[] variables)
    {
        var names = new List<string>(0);
        foreach (var variable in variables)
        {
            names.Add(variable.Name);
        }
        return names;
    }

    public static Type GetFsmTypeByCommonType(Type t)
    {
        var types = GetFsmTypes();
        Type result;
        // A type with no entry returns null instead of throwing.
        if (types.TryGetValue(t, out result))
        {
            return result;
        }
        return null;
    }

}
