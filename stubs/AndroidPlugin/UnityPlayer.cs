// Stand-in for Unity's Android player class com.unity3d.player.UnityPlayer: currentActivity and UnitySendMessage,
// whose message reaches GameObject.Find(gameObject).SendMessage(method, arg) on a later frame.
using System.Collections.Generic;
using science.telletia.com;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static MainActivity currentActivity = new MainActivity();

        private static readonly Queue<(int frame, string gameObject, string method, string arg)> messages = new Queue<(int, string, string, string)>();
        private static UnityPlayerLoop loop;

        public static void UnitySendMessage(string gameObject, string methodName, string message)
        {
            EnsureLoop();
            messages.Enqueue((Time.frameCount, gameObject, methodName, message));
        }

        /// <summary>
        /// Starts the hidden object whose Update delivers the messages and runs the plug-in's frame work. When the old one
        /// was destroyed with the whole scene (Player.Reset), the messages meant for that scene go with it.
        /// </summary>
        private static void EnsureLoop()
        {
            if (loop == null)
            {
                messages.Clear();
                GameObject go = new GameObject("UnityPlayer");
                Object.DontDestroyOnLoad(go);
                loop = go.AddComponent<UnityPlayerLoop>();
            }
        }

        private sealed class UnityPlayerLoop : MonoBehaviour
        {
            private void Update()
            {
                MainActivity.Tick(Time.deltaTime);
                while (messages.Count > 0 && messages.Peek().frame < Time.frameCount)
                {
                    (int _, string target, string method, string arg) = messages.Dequeue();
                    GameObject receiver = GameObject.Find(target);
                    if (receiver == null)
                    {
                        Debug.LogWarning("UnitySendMessage: object " + target + " not found");
                    }
                    else
                    {
                        receiver.SendMessage(method, arg);
                    }
                }
            }
        }
    }
}
