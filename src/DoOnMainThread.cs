/*
 * Runs queued actions on Unity's main thread. Any thread calls AddAction, and a coroutine on one
 * persistent object drains the shared static queue about every tenth of a second of real time.
 * Both sides lock on the queue itself. The object also passes focus and quit callbacks on to other
 * app classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoOnMainThread : MonoBehaviour {
    public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();

    void Awake() {
        // The search includes this object, so a length above one means another copy already
        // exists; this copy destroys itself and never starts draining.
        var objs = FindObjectsOfType<DoOnMainThread>();
        if (objs.Length > 1) {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        StartCoroutine(MyFixedUpdate());
    }

    IEnumerator MyFixedUpdate() {
        while (true) {
            lock (ExecuteOnMainThread) {
                // Count is checked again on each pass, so an action queued by a running action
                // runs in the same drain, because the lock is reentrant for the thread that holds
                // it. Other threads calling AddAction wait until the drain ends.
                while (DoOnMainThread.ExecuteOnMainThread.Count > 0) {
                    var action = ExecuteOnMainThread.Dequeue();
                    if (action != null) {
                        try {
                            action();
                        } catch (Exception e) {
                            Debug.LogError(e);
                        }
                    } else {
                        MyDebug.LogError("DoOnMainThread action == null");
                    }
                }
            }

            // A realtime wait keeps draining while pause holds Time.timeScale at 0.
            yield return new WaitForSecondsRealtime(0.1f);
        }
    }

    public static void AddAction(Action action) {
        if (action == null) {
            Debug.LogError("AddAction == null");
        }

        lock (ExecuteOnMainThread) {
            ExecuteOnMainThread.Enqueue(action);
        }
    }

    public static void Clear() {
        lock (ExecuteOnMainThread) {
            ExecuteOnMainThread.Clear();
        }
    }

    void OnApplicationFocus(bool focusStatus) {
        MyAppodeal.OnApplicationFocus(focusStatus);
        MyOpenURL.OnApplicationFocus(focusStatus);
    }

    void OnApplicationQuit() {
        MApplication.instance.OnApplicationQuit();
        Debug.Log("Application ending after " + Time.time + " seconds");
    }
}
