/*
 * Base for the UI windows that UIManager shows, re-shows and hides by switching the window's
 * GameObject on and off. Display also makes sure a CanvasGroup exists, adding one if the object
 * has none. Freeze and Redisplay only activate the object here; subclasses can override them to do
 * more.
 */
using System;
using UnityEngine;

/// <summary>
/// UI窗体基类
/// </summary>
public class BaseUIForm : MonoBehaviour
{
    /// <summary>
    /// NonSerialized keeps this out of the prefab data, so it stays null until CheckCanvasGroup
    /// fills it on the first Display.
    /// </summary>
    [NonSerialized]
    public CanvasGroup _CanvasGroup;

    #region 窗体状态
    /// <summary>
    /// 显示
    /// </summary>
    public virtual void Display()
    {
        gameObject.SetActive(true);
        CheckCanvasGroup();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public virtual void Hiding()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 重新显示
    /// </summary>
    public virtual void Redisplay()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 冻结
    /// </summary>
    public virtual void Freeze()
    {
        gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// 确保窗体带有CanvasGroup
    /// </summary>
    public void CheckCanvasGroup()
    {
        if (_CanvasGroup == null)
        {
            _CanvasGroup = GetComponent<CanvasGroup>();
            if (_CanvasGroup == null)
            {
                _CanvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
        }
    }
}

/// <summary>
/// 热更窗体基类
/// </summary>
public class HotfixBaseUIForm : BaseUIForm
{
}
