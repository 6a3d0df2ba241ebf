/*
 * Generic list with a single built-in cursor, derived from UnityEngine.Object so it can sit in a
 * PlayMaker FsmObject variable. The builder actions fill it and the iterator actions move the
 * cursor. Add and RemoveAt leave the cursor where it is, while Clear also rewinds it.
 */
using System;
using System.Collections.Generic;
using IXDETO;
using UnityEngine;
using Object = UnityEngine.Object;

public class CustomArray<T> : Object
{
    readonly List<T> lst = new List<T>();
    private int currentPos;

    public bool IsInit()
    {
        return lst!=null;
    }

    public void Add(T item)
    {
        lst.Add(item);
    }

    public void RemoveAt(int index)
    {
        lst.RemoveAt(index);
    }

    public void ResetIter()
    {
        currentPos = 0;
    }

    public void Next()
    {
        currentPos++;
    }

    public bool IsComplete()
    {
        return currentPos>=lst.Count;
    }

    public T GetCurrent()
    {
        return lst[currentPos];
    }

    public void Clear()
    {
        lst.Clear();
        ResetIter();
    }
}
