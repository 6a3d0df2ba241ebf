// Stand-in for the iTween tweening library, which can't be had here: MoveFrom with the options the game passes (position, time, islocal, name, oncomplete, oncompletetarget, oncompleteparams), Hash and StopByName.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string tweenName;
    bool isLocal;
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    string onComplete;
    GameObject onCompleteTarget;
    object onCompleteParams;

    // Pairs of option name and value.
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // Puts target at "position" at once and moves it back to where it was over "time" seconds (default 1), easing out exponentially.
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        var t = target.AddComponent<iTween>();
        t.tweenName = args["name"] as string;
        t.isLocal = args["islocal"] is bool && (bool)args["islocal"];
        t.time = args["time"] == null ? 1f : Convert.ToSingle(args["time"]);
        t.onComplete = args["oncomplete"] as string;
        t.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        t.onCompleteParams = args["oncompleteparams"];
        t.to = t.isLocal ? target.transform.localPosition : target.transform.position;
        t.from = (Vector3)args["position"];
        t.Move(0f);
    }

    public static void StopByName(string name)
    {
        foreach (iTween t in FindObjectsOfType<iTween>())
        {
            if (t.tweenName == name)
            {
                Destroy(t);
            }
        }
    }

    void Move(float position)
    {
        float eased = position >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * position);
        Vector3 p = Vector3.LerpUnclamped(from, to, eased);
        if (isLocal)
        {
            transform.localPosition = p;
        }
        else
        {
            transform.position = p;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Move(time > 0f ? Mathf.Clamp01(elapsed / time) : 1f);
        if (elapsed < time)
        {
            return;
        }
        Destroy(this);
        if (onComplete != null)
        {
            onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
        }
    }
}
