/*
 * Small shared UI helpers: gating on the network with a retry popup, wiring buttons with an
 * optional pop animation, running delayed calls on the shared coroutine runner, and loading a
 * remote image into a RawImage.
 */
using System;
using System.Collections;
using ApplicationManager;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Tool
{
    /// <summary>
    /// 应用通用操作
    /// </summary>
    public class ApplicationHelper
    {
        /// <summary>
        /// 有网络时执行 无网络时弹窗重试
        /// </summary>
        public static void CheckNetwork(Action action)
        {
            if (NetworkHelper.CheckNetwork())
            {
                action?.Invoke();
            }
            else
            {
                // Retry calls CheckNetwork again, so the popup comes back after each tap until the
                // network is reachable.
                OnRequestFailedPopWindowToRetry(() => CheckNetwork(action));
            }
        }

        /// <summary>
        /// 请求失败 弹窗点击重试
        /// </summary>
        public static void OnRequestFailedPopWindowToRetry(Action retry)
        {
            Singleton<MessageManager>.getSingleton().ShowMessageWindowSingleBtn(MessageType.Confirm, string.Empty, "网络请求失败,请点击重试", "重试", true, retry);
        }

        /// <summary>
        /// 按钮添加点击监听 可带缩放动画
        /// </summary>
        public static bool AddBtnListener(Button button, Action clickAction, bool needAnim = false, float scale = 1.05f, float duration = 0.1f)
        {
            if (button == null || clickAction == null)
            {
                return false;
            }
            // Existing listeners are removed first, so a button holds only the latest action and
            // repeated calls do not stack.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                if (!needAnim)
                {
                    clickAction();
                    return;
                }
                // With the defaults, the button grows to 1.05 over 0.1 s, shrinks back over 0.1 s,
                // and only then runs the action, about 0.2 s after the click.
                button.transform.DOScale(Vector3.one * scale, duration).OnComplete(() =>
                {
                    button.transform.DOScale(Vector3.one, duration).OnComplete(() => clickAction());
                });
            });
            return true;
        }

        /// <summary>
        /// 延迟执行
        /// </summary>
        public static void WaitForSecond(float second, Action action)
        {
            Singleton<FastCoroutine>.getSingleton().AddCoroutine(Wait(second, action));
        }

        private static IEnumerator Wait(float second, Action action)
        {
            yield return new WaitForSeconds(second);
            action?.Invoke();
        }

        /// <summary>
        /// 设置网络图片 地址为空时使用默认图
        /// </summary>
        public static bool SetRawImgUrl(RawImage rawImage, string url, Texture2D defaultTexture)
        {
            if (string.IsNullOrEmpty(url))
            {
                if (defaultTexture != null)
                {
                    rawImage.texture = defaultTexture;
                }
                // An empty url returns false whether or not a default texture was set.
                return false;
            }
            // The request is sized to the image's rect. True is returned before the texture
            // arrives.
            TextureHelper.GetTexture(url, rawImage.rectTransform.rect.width, rawImage.rectTransform.rect.height, (tex) =>
            {
                // The image may be destroyed before the download finishes, so it is checked again
                // here.
                if (rawImage != null)
                {
                    rawImage.texture = tex;
                }
            }, (err) => LogHelper.LogError("SetRawImgUrl failed url={0} err={1}", url, err));
            return true;
        }

        public static void SetSprite(Image image, Sprite sprite)
        {
            image.sprite = sprite;
        }
    }
}
