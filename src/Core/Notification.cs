/*
 * Maps each int key to a list of Action<object> observers. Post calls the observers in the order
 * they were added and hands each one the same data object.
 */
using System;
using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// 消息中心 按int键注册和派发
    /// </summary>
    public class Notification : Singleton<Notification>
    {
        private Dictionary<int, List<Action<object>>> observers = new Dictionary<int, List<Action<object>>>();

        public void AddObserver(int key, Action<object> observer)
        {
            if (!observers.ContainsKey(key))
            {
                observers[key] = new List<Action<object>>();
            }
            // Adding the same delegate twice makes it run twice per Post.
            observers[key].Add(observer);
        }

        public void RemoveObserver(int key, Action<object> observer)
        {
            if (observers.ContainsKey(key))
            {
                // List.Remove drops only the first matching entry, so a delegate added twice needs
                // two removals.
                observers[key].Remove(observer);
            }
        }

        public void RemoveObservers(int key)
        {
            // This drops every observer on the key, including ones registered by other callers.
            observers.Remove(key);
        }

        /// <summary>
        /// 派发消息 派发过程中可增删监听
        /// </summary>
        public void Post(int key, object data)
        {
            if (observers.ContainsKey(key))
            {
                // The snapshot lets observers add or remove observers during Post. Such changes
                // take effect from the next Post, so an observer removed mid-post still runs this
                // time.
                foreach (var observer in observers[key].ToArray())
                {
                    observer(data);
                }
            }
        }
    }
}
