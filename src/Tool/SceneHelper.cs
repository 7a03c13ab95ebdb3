/*
 * Sets the screen orientation, with an optional callback after the frame ends. Also loads a scene
 * asynchronously as a coroutine that reports progress.
 */
using System;
using System.Collections;
using Core;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tool
{
    /// <summary>
    /// 场景与屏幕方向
    /// </summary>
    public class SceneHelper
    {
        public static void SetScreeOrientation(ScreenOrientation orientation)
        {
            Screen.orientation = orientation;
        }

        /// <summary>
        /// 设置屏幕方向 旋转完成后回调
        /// </summary>
        public static void SetScreeOrientationWithCallback(ScreenOrientation orientation, Action callback)
        {
            SetScreeOrientation(orientation);
            Singleton<FastCoroutine>.getSingleton().AddCoroutine(WaitRotate(callback));
        }

        private static IEnumerator WaitRotate(Action callback)
        {
            // Only one frame is waited: the callback runs at the end of the frame in which the
            // orientation was set.
            yield return new WaitForEndOfFrame();
            callback?.Invoke();
        }

        /// <summary>
        /// 异步加载场景
        /// </summary>
        public static IEnumerator LoadScene(string sceneName, Action<float> processCallback, Action finishCallback)
        {
            // The caller must start this enumerator as a coroutine; nothing loads until it is
            // iterated.
            AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
            while (!operation.isDone)
            {
                // Progress is sent once per frame until the load completes; finish follows isDone.
                processCallback?.Invoke(operation.progress);
                yield return null;
            }
            finishCallback?.Invoke();
        }
    }
}
