using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dictionary stored as two parallel lists, keys and values, the form a scene or prefab can
/// hold; the value at an index belongs to the key at the same index.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue>
{
    [SerializeField]
    private List<TKey> keys = new List<TKey>();
    [SerializeField]
    private List<TValue> values = new List<TValue>();

    public int Count
    {
        get { return keys.Count; }
    }

    public IEnumerable<TValue> Values
    {
        get { return values; }
    }

    public bool ContainsKey(TKey key)
    {
        return keys.Contains(key);
    }

    public TValue this[TKey key]
    {
        get { return values[keys.IndexOf(key)]; }
    }
}
