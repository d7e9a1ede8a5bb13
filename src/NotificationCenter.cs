/*
 * Lazily created global registry that maps notification names to observer components.
 * PostNotification calls SendMessage on each observer, using the name as the method name and
 * passing a Notification that carries the sender and name. Destroyed observers are dropped the
 * next time that name is posted.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 消息中心: 按名字把消息 SendMessage 给登记的对象
/// </summary>
public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;
        public object data;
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

    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        // A repeated registration for the same name is ignored, so the observer receives each post
        // once.
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // 已销毁的对象不再接收
        list.RemoveAll(observer => observer == null);
        Notification note = new Notification { sender = sender, name = name };
        // Looping over a copy lets a receiver call AddObserver for this name during delivery
        // without breaking the loop.
        foreach (Component observer in list.ToArray())
        {
            observer.SendMessage(name, note);
        }
    }
}
