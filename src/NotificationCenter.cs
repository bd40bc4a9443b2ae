/*
 * Keeps a list of observers for each notification name and, on a post, calls by reflection each
 * observer's instance method named after the notification. DefaultCenter creates one shared center
 * on first use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Posts named notifications: each observer of the name gets its method of that name called with
/// the Notification. Observers that were destroyed, as a scene left behind, are dropped.
/// </summary>
public class NotificationCenter
{
    public class Notification
    {
        public object sender;
        public string name;
        public Hashtable data;

        public Notification(object aSender, string aName, Hashtable aData)
        {
            sender = aSender;
            name = aName;
            data = aData;
        }
    }

    static NotificationCenter defaultCenter;

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    Dictionary<string, List<object>> notifications = new Dictionary<string, List<object>>();

    public void AddObserver(object observer, string name)
    {
        List<object> observers;
        if (!notifications.TryGetValue(name, out observers))
        {
            observers = new List<object>();
            notifications[name] = observers;
        }
        // An observer is kept once for each name, so adding it again does nothing.
        if (!observers.Contains(observer))
        {
            observers.Add(observer);
        }
    }

    public void PostNotification(object aSender, string aName, Hashtable aData = null)
    {
        List<object> observers;
        if (!notifications.TryGetValue(aName, out observers))
            return;

        // Casting to UnityEngine.Object makes == use Unity's check, which is true for a destroyed
        // object that is still referenced.
        observers.RemoveAll(o => o is UnityEngine.Object && (UnityEngine.Object)o == null);
        Notification note = new Notification(aSender, aName, aData);
        // Loops over a copy, so an observer that adds observers for this name during its call
        // doesn't break the loop.
        foreach (object observer in observers.ToArray())
        {
            // Public and non-public methods both match; an observer without one is skipped.
            MethodInfo method = observer.GetType().GetMethod(aName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                // An observer's exception comes out as itself, not wrapped, and the remaining
                // observers aren't called.
                method.Invoke(observer, BindingFlags.DoNotWrapExceptions, null, new object[] { note }, null);
            }
        }
    }
}
