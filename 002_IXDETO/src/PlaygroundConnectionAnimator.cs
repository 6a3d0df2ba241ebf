/*
 * Animates electrons flowing along a rope wire. While Play is true, a coroutine fills the wire
 * with electrons along the rope's joint path, then spawns one every 0.25 s. Each electron is moved
 * by a DOTween path tween and removed shortly after it arrives. SetDirection names the elements
 * the flow runs from and to, which decides whether the path is reversed. OnDisable and OnEnable
 * remember playback and resume it after deactivation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class PlaygroundConnectionAnimator : MonoBehaviour
{
    List<GameObject> electrons = new List<GameObject>();

    private bool isPlaying;

    public bool Play
    {
        get { return isPlaying; }
        
        set
        {
            // After a deactivation isPlaying is already false, so the equality check below would
            // skip DoStop. This branch still clears the electrons left from the interrupted run.
            if (!value && isInterrupted)
            {
                isInterrupted = false;
                DoStop();
            }
            if (isPlaying == value)
            {
                return;
            }
            if (value)
            {
                DoPlay();
            }
            else
            {
                DoStop();
            }
            isPlaying = value;
        }
    }

    UltimateRope ultimateRope;

    string startDirection;

    string endDirection;

    public void SetDirection(string start, string end)
    {
        startDirection = start;
        endDirection = end;
    }

    bool isInterrupted;

    void OnEnable()
    {
        if (isInterrupted)
        {
            isInterrupted = false;
            isPlaying = true;
            DoPlay();
        }
    }

    /// <summary>
    /// Deactivating the GameObject stops its coroutines, so the playing state is recorded here for
    /// OnEnable to restart.
    /// </summary>
    void OnDisable()
    {
        isInterrupted = isPlaying;
        if (isInterrupted)
        {
            isPlaying = false;
        }
    }

	void Start ()
	{
	    ultimateRope = GetComponent<UltimateRope>();
	}
	
	void Update () {
	
	}

    void DoPlay()
    {
        // Started by name so that StopCoroutine("PlayCoroutine") in DoStop can stop it.
        StartCoroutine("PlayCoroutine");
    }

    IEnumerator PlayCoroutine()
    {
        float speed = 3f;

        Vector3[] maxPath = GeneratePath(0);

        // Prefills the wire: every fifth index starts an electron on the rest of the path, with
        // its duration scaled to the share of points left. For 20 points the durations are 3,
        // 2.25, 1.5 and 0.75 s.
        for (int i = 0; i < maxPath.Length; i++)
        {
            if (i % 5 != 0)
            {
                continue;
            }
            var range = maxPath.ToList().GetRange(i, maxPath.Length - i).ToArray();
            InstantiateElectron(range, speed * ((float)range.Length / (float)maxPath.Length));
        }

        // Runs until DoStop stops the coroutine.
        while (true)
        {
            InstantiateElectron(maxPath, speed);
            yield return new WaitForSeconds(0.25f);
        }

    }

    /// <summary>
    /// Electrons are parented to this object's parent, whose local space the path uses. Each
    /// waypoint change turns an electron toward the waypoint with that index. On arrival it gets a
    /// component that removes it from the list and destroys it 2 s later.
    /// </summary>
    private void InstantiateElectron(Vector3[] onPath, float duration)
    {
        GameObject electron = Instantiate(Resources.Load("CircuitModuleElectron")) as GameObject;
        if (electron != null)
        {
            electron.tag = "electron";

            electrons.Add(electron);

            electron.transform.parent = transform.parent;
            electron.transform.LookAt(transform.parent.TransformPoint(onPath[0]));
            electron.transform.localPosition = onPath[0];
            electron.transform.DOLocalPath(onPath, duration, 
                PathType.Linear, PathMode.Full3D, 10).OnComplete(delegate()
                {
                    PlaygroundConnectionAnimatorItem behaviour = electron.AddComponent<PlaygroundConnectionAnimatorItem>();
                    behaviour.OnDie = (go) => OnDie(go);
                }).OnWaypointChange((index) =>
                {
                    electron.transform.LookAt(transform.parent.TransformPoint(onPath[index]));
                });
        }
    }

    private void OnDie(GameObject go)
    {
        electrons.Remove(go);
    }

    /// <summary>
    /// Uses the link joints of the rope's first node, converted to the parent's local space.
    /// </summary>
    private Vector3[] GeneratePath(int startWith)
    {
        List<Vector3> path = new List<Vector3>();
        ConfigurableJoint[] bottoms = ultimateRope.RopeNodes[0].linkJoints;

        for (int i = startWith; i < bottoms.Length; i++)
        {
            path.Add(transform.parent.InverseTransformPoint(bottoms[i].transform.position));
        }

        if (NeedInverseDirection())
        {
            path.Reverse();
        }

        return path.ToArray();
    }

    private bool NeedInverseDirection()
    {
        CircuitLib.Element startElem =
            ultimateRope.RopeStart.GetComponent<ElementCleatBehaviour>().OwnerElement.
                GetCalculableElement();
        CircuitLib.Element endElem =
            ultimateRope.RopeNodes[0].goNode.GetComponent<ElementCleatBehaviour>().OwnerElement.
                GetCalculableElement();

        // The path is reversed unless the rope start's element is named startDirection and the
        // first node's element is named endDirection.
        return !((startElem.Name == startDirection && endElem.Name == endDirection));
    }

    /// <summary>
    /// Tweens are killed before each Destroy, and a copy of the list is iterated while items are
    /// removed.
    /// </summary>
    void DoStop()
    {
        StopCoroutine("PlayCoroutine");
        foreach (GameObject go in electrons.ToArray())
        {
            electrons.Remove(go);
            go.transform.DOKill();
            Destroy(go);
        }

    }
}
