using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a function later from a coroutine: after some seconds, after one frame, once a condition
/// stops holding, or once an object of a given name exists in the scene. Even a delay of zero
/// runs the function on a later frame, never inline.
/// </summary>
public class FunctionDelayer : IXTELIXSingleton<FunctionDelayer>
{
    /// <summary>
    /// Kept across scene loads, so a call delayed while a scene is left (such as clearing
    /// Utilities.appIsQuitting after the switch) still runs in the next scene.
    /// </summary>
    private void Awake()
    {
        doNotDestroy = true;
    }

    public void DelayFunction(Action aFunction, float aSeconds = 0f)
    {
        StartCoroutine(DelayFunctionCo(aFunction, aSeconds));
    }

    public void DelayFunctionOneFrame(Action aFunction)
    {
        StartCoroutine(DelayFunctionOneFrameCo(aFunction));
    }

    /// <summary>
    /// Waits while aWhileTrue returns true, checking once a frame, then runs aFunction.
    /// </summary>
    public void DelayFunctionUntil(Action aFunction, Func<bool> aWhileTrue)
    {
        StartCoroutine(DelayFunctionUntilCo(aFunction, aWhileTrue));
    }

    /// <summary>
    /// Waits until an active object named aObjectName is in the scene (objects of the jobsite are
    /// named by their ID), then runs aFunction.
    /// </summary>
    public void DelayFunctionUntilObjectLoaded(Action aFunction, string aObjectName)
    {
        StartCoroutine(DelayFunctionUntilCo(aFunction, () => GameObject.Find(aObjectName) == null));
    }

    private IEnumerator DelayFunctionCo(Action aFunction, float aSeconds)
    {
        yield return new WaitForSeconds(aSeconds);
        aFunction?.Invoke();
    }

    private IEnumerator DelayFunctionOneFrameCo(Action aFunction)
    {
        yield return null;
        aFunction?.Invoke();
    }

    private IEnumerator DelayFunctionUntilCo(Action aFunction, Func<bool> aWhileTrue)
    {
        while (aWhileTrue())
        {
            yield return null;
        }
        aFunction?.Invoke();
    }
}
