/*
 * A type-keyed event bus: listeners register per event class, and Raise calls only those
 * registered for the event's exact runtime type, so a GFEvents listener doesn't hear
 * EventsBannerError.
 */
using System;
using System.Collections.Generic;
using Survival.Building;
using UnityEngine;
using UnityEngine.Purchasing;


public class GFEvents : GameEvent {
}


public class EventsBannerError : GFEvents {
   
}


public class GameEvent { }

public class Events {

    private static Events instanceInternal = null;

    public static Events instance {
        get {
            if (instanceInternal == null) {
                instanceInternal = new Events();
            }
            return instanceInternal;
        }
    }

    /// <summary>
    /// Maps each event type to one multicast wrapper, while delegateLookup maps a caller's delegate
    /// to its wrapper so that removal can find it.
    /// </summary>
    private Dictionary<Type, EventDelegate> delegates = new Dictionary<Type, EventDelegate>();
    private Dictionary<Delegate, EventDelegate> delegateLookup = new Dictionary<Delegate, EventDelegate>();

    public delegate void EventDelegate<T>(T e) where T : GameEvent;
    private delegate void EventDelegate(GameEvent e);

    public void AddListener<T>(EventDelegate<T> del) where T : GameEvent {
        // A delegate equal to one already added (same method and target) is ignored, so it is
        // registered only once.
        if (delegateLookup.ContainsKey(del))
            return;

        EventDelegate internalDelegate = (e) => del((T)e);
        delegateLookup[del] = internalDelegate;

        EventDelegate tempDel;
        if (delegates.TryGetValue(typeof(T), out tempDel)) {
            delegates[typeof(T)] = tempDel += internalDelegate;
        } else {
            delegates[typeof(T)] = internalDelegate;
        }
    }

    public void RemoveListener<T>(EventDelegate<T> del) where T : GameEvent {
        EventDelegate internalDelegate;
        if (delegateLookup.TryGetValue(del, out internalDelegate)) {
            EventDelegate tempDel;
            if (delegates.TryGetValue(typeof(T), out tempDel)) {
                tempDel -= internalDelegate;
                // Removing the empty entry lets Raise skip types that have no listeners.
                if (tempDel == null) {
                    delegates.Remove(typeof(T));
                } else {
                    delegates[typeof(T)] = tempDel;
                }
            }

            delegateLookup.Remove(del);
        }
    }

    public void Raise(GameEvent e) {
        EventDelegate del;
        if (delegates.TryGetValue(e.GetType(), out del)) {
            // The multicast runs as it was captured, so listeners added or removed during the call
            // don't change this raise, and a listener that throws stops the rest.
            del.Invoke(e);
        }
    }
}
