/*
 * Runs actions one at a time per key. Each action receives a completion callback, and the next
 * action under that key starts only after the current one calls it. ActionPoolsDic holds each
 * key's queue, with the running action at index 0.
 */
namespace ApplicationManager
{
    using Core;
    using System;
    using System.Collections.Generic;

    public class PoolManager : Singleton<PoolManager>
    {
        public Dictionary<string, List<Action<Action>>> ActionPoolsDic = new Dictionary<string, List<Action<Action>>>();

        public PoolManager() { }

        public void AddAction(string key, Action<Action> action)
        {
            List<Action<Action>> actionPool;
            if (this.ActionPoolsDic.ContainsKey(key))
            {
                actionPool = this.ActionPoolsDic[key];
            }
            else
            {
                actionPool = new List<Action<Action>>();
                this.ActionPoolsDic.Add(key, actionPool);
            }
            actionPool.Add(action);
            // Only an action added to an empty queue starts at once, and later ones wait. For
            // example, adding A then B runs A, and B starts when A calls its callback.
            if (actionPool.Count == 1)
            {
                Action<Action> mFirstAction = this.ActionPoolsDic[key][0];
                mFirstAction.Invoke(delegate
                {
                    this.OnActionComplete(key);
                });
            }
        }

        public void AddActions(string key, List<Action<Action>> actions)
        {
            for (int i = 0; i < actions.Count; i++)
            {
                this.AddAction(key, actions[i]);
            }
        }

        public void RemoveActions(string key)
        {
            if (this.ActionPoolsDic.ContainsKey(key))
            {
                List<Action<Action>> actionPool = this.ActionPoolsDic[key];
                for (int i = 0; i < actionPool.Count; i++)
                {
                    actionPool[i] = null;
                }
                // Once the key is gone, OnActionComplete for it returns without doing anything.
                actionPool.Clear();
                this.ActionPoolsDic[key] = null;
                this.ActionPoolsDic.Remove(key);
            }
        }

        private void OnActionComplete(string key)
        {
            if (this.ActionPoolsDic.ContainsKey(key))
            {
                if (this.ActionPoolsDic[key].Count > 0)
                {
                    // Removes the finished head. The Count check guards against a queue that has
                    // already been emptied.
                    this.ActionPoolsDic[key].RemoveAt(0);
                }
                if (this.ActionPoolsDic[key].Count > 0)
                {
                    // Starting the next action here chains the queue. An action that calls its
                    // callback synchronously drives the next one recursively.
                    Action<Action> mFirstAction = this.ActionPoolsDic[key][0];
                    mFirstAction.Invoke(delegate
                    {
                        this.OnActionComplete(key);
                    });
                }
            }
        }
    }
}
