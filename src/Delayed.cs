using UnityEngine;
using System.Collections;

/// <summary>
/// Class for delayed invoking of methods of non-mono classes 
/// </summary>
public class Delayed : MonoBehaviour {
    /// <summary>
    /// Holds the last Delayed to run Awake, so run() before any Awake will fail on a null Instance.
    /// </summary>
    static Delayed Instance;
    /// <summary>
    /// An action that will be invoked after 'delay'
    /// </summary>
    public delegate void DelayedAction();

    /// <summary>
    /// Run action after specified delay. Run() should be running somewhere else (not in Delayed class)
    /// otherwise coroutine will not be started or will be stopped immediately
    /// </summary>
    public static void run(float delay, DelayedAction action){
        // The coroutine belongs to this Delayed instance, so disabling or destroying it stops
        // every pending action.
        Instance.StartCoroutine(Instance.invoke(delay, action));
    }

    IEnumerator invoke(float delay, DelayedAction action){
        // WaitForSeconds uses scaled time, so a zero time scale holds the action back.
        yield return new WaitForSeconds(delay);
        action();
    }

    void Awake() {
        Instance = this;
    }
}
