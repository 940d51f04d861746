using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Named notifications between scripts (GameManager.Notifications). A listener registers a
/// notification name; posting it sends the message of that name to each listener's object, as
/// SendMessage does, with the sender as the argument for a method that takes one. Listeners that
/// have been destroyed are skipped and forgotten.
/// </summary>
public class NotificationsManager
{
    private Dictionary<string, List<Component>> listeners = new Dictionary<string, List<Component>>();

    public void AddListener(Component listener, string notificationName)
    {
        if (!listeners.ContainsKey(notificationName))
            listeners.Add(notificationName, new List<Component>());

        if (!listeners[notificationName].Contains(listener))
            listeners[notificationName].Add(listener);
    }

    public void RemoveListener(Component listener, string notificationName)
    {
        if (listeners.ContainsKey(notificationName))
            listeners[notificationName].Remove(listener);
    }

    public void PostNotification(object sender, string notificationName)
    {
        if (!listeners.ContainsKey(notificationName))
            return;

        listeners[notificationName].RemoveAll(listener => listener == null);

        // A copy, because a receiver may add or remove listeners while the message goes round. A
        // listener a receiver destroys is only gone at the end of the frame, so it still gets it.
        foreach (Component listener in listeners[notificationName].ToArray())
            listener.SendMessage(notificationName, sender);
    }
}
