/*
 * Starts coroutines on a hidden MonoBehaviour that is created on first use and kept across scene
 * loads. Each started Coroutine is recorded under its IEnumerator, so RemoveCoroutine can later
 * stop it by the same enumerator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// 协程管理 在常驻物体上运行协程
    /// </summary>
    public class FastCoroutine : Singleton<FastCoroutine>
    {
        private MonoBehaviour runner;
        private Dictionary<IEnumerator, Coroutine> coroutines = new Dictionary<IEnumerator, Coroutine>();

        private MonoBehaviour Runner
        {
            get
            {
                // This is also true once the runner's GameObject has been destroyed, because
                // Unity's null check treats destroyed objects as null, so a fresh runner is built.
                if (runner == null)
                {
                    GameObject go = new GameObject("FastCoroutine");
                    Object.DontDestroyOnLoad(go);
                    runner = go.AddComponent<CoroutineRunner>();
                }
                return runner;
            }
        }

        /// <summary>
        /// 添加协程
        /// </summary>
        /// <param name="waitForFrame">下一帧再开始</param>
        public void AddCoroutine(IEnumerator routine, bool waitForFrame = false)
        {
            // Starting the same enumerator again overwrites its stored handle, so RemoveCoroutine
            // can reach only the latest start.
            coroutines[routine] = Runner.StartCoroutine(waitForFrame ? Delay(routine) : routine);
        }

        /// <summary>
        /// 移除协程
        /// </summary>
        public void RemoveCoroutine(IEnumerator routine)
        {
            Coroutine coroutine;
            if (routine != null && coroutines.TryGetValue(routine, out coroutine))
            {
                coroutines.Remove(routine);
                // A destroyed runner is skipped here; the entry has already been removed from the
                // dictionary either way.
                if (runner != null && coroutine != null)
                {
                    runner.StopCoroutine(coroutine);
                }
            }
        }

        private IEnumerator Delay(IEnumerator routine)
        {
            // The single null yield delays the routine by one frame.
            yield return null;
            yield return routine;
        }

        private class CoroutineRunner : MonoBehaviour
        {
        }
    }
}
