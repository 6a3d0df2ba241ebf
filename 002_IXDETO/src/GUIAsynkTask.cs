/*
 * Run calls OnStart, then a coroutine waits on DoTask's YieldInstruction and calls OnFinish. All
 * three delegates must be set before Run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIAsynkTask: MonoBehaviour
{
    public System.Func<YieldInstruction> DoTask;
    public System.Action OnStart;
    public System.Action OnFinish;

    public void Run()
    {
        OnStart();
        StartCoroutine(RunCoroutine());
    }
		
    void Start()
    {
		
    }

    void Update()
    {

    }

    IEnumerator RunCoroutine()
    {
        yield return DoTask();
        OnFinish();
    }
}
