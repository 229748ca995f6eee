/*
 * MonoBehaviour helpers: DelayMethod is a coroutine that waits the given seconds and then runs the
 * action; start it with StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExtension
{
    public static IEnumerator DelayMethod(this MonoBehaviour mono, float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
