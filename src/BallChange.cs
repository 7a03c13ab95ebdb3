using ApplicationManager;
using Core;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Stateless hotfix target; Display and Hiding only forward to the base class.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class BallChange : CourseModuleBase
{

    /// <summary>
    /// 界面显示
    /// </summary>
    public override void Display()
    {
        base.Display();
    }

    // Update is called once per frame
    public void Update()
    {
    }

    /// <summary>
    /// 界面隐藏
    /// </summary>
    public override void Hiding()
    {
        base.Hiding();
    }
}
