/*
 * Keeps one GameObject of a list active at a time and switches by object, or to the next or
 * previous one with wraparound. Each switch is reported through OnAfterGameObjectActive. The list
 * comes from the inspector or, when that is empty, from the direct children sorted by name.
 * Initialization runs once, in Awake or on the first ListOfGameObjects read, whichever comes
 * first, guarded by needToInit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class ObjectSwitcher : MonoBehaviour
{
    public int CurrentActive;

    [SerializeField]
    private List<GameObject> list = new List<GameObject>();

    public List<GameObject> ListOfGameObjects { get
        {
            CheckInit();
            return list;
        }
    }

    public bool needToInit = true;

    /// <summary>
    /// Starts as an empty delegate so it can be invoked without a null check; initialization
    /// replaces it with a new empty one, dropping any handler added earlier.
    /// </summary>
    public Action<GameObject> OnAfterGameObjectActive = o => { };

    private void Awake()
    {
        if (!needToInit)
        {
            return;
        }
        int cCount = transform.childCount;
        // Example: children named C, A, B become A, B, C; with CurrentActive 0, only A ends up
        // active.
        if(list.Count == 0)
        { 
            for(int i = 0; i < cCount; i++)
            {
                list.Add(transform.GetChild(i).gameObject);
            }
		    list.Sort((GameObject a, GameObject b)=>{ return String.Compare(a.name,b.name); });
        }

        foreach (var go in list)
        {
            go.SetActive(false);
        }
        // CurrentActive must already be a valid index here; this first SetActive fires the
        // callback before the callback is reset below.
        SetActive(list[CurrentActive]);
        CustomAwake();
        
        OnAfterGameObjectActive = (GameObject o) => { };

        needToInit = false;
    }

    protected virtual void CustomAwake() { }

    private void CheckInit()
    {
        if(needToInit)
        {
            Awake();
        }
    }

    public GameObject GetActiveGameObject()
    {
        return list[CurrentActive];
    }

    /// <summary>
    /// Objects not in the list are ignored, with no change and no callback.
    /// </summary>
    public virtual void SetActive(GameObject gObject)
    {
        var ind = list.IndexOf(gObject);
        
        if(ind != -1)
        { 
            list[CurrentActive].SetActive(false);
            CurrentActive = ind;
            list[CurrentActive].SetActive(true);

            OnAfterGameObjectActive(list[CurrentActive]);
        }
    }

    public virtual void ActivateNext()
    {
        // Example with three items and CurrentActive 2: item 2 is turned off, the index becomes 3
        // and wraps to 0, and item 0 is activated.
        list[CurrentActive++].SetActive(false);
        if (CurrentActive >= list.Count)
        {
            CurrentActive = 0;
        }
        SetActive(list[CurrentActive]);
    }

    public virtual void ActivatePrev()
    {
        // Mirror of ActivateNext: from index 0 the index drops to -1 and wraps to the last item.
        list[CurrentActive--].SetActive(false);
        if (CurrentActive < 0)
        {
            CurrentActive = list.Count - 1;
        }
        SetActive(list[CurrentActive]);
    }

    /// <summary>
    /// Re-activates the current item and fires the callback again.
    /// </summary>
    public void Activate()
    {
        SetActive(list[CurrentActive]);
    }
}
