/*
 * Declares a UI form that adds no behaviour to BaseUIForm. Start and Update are empty, and
 * Display, Hiding, Redisplay and Freeze each just call the base method.
 */
using System;
using XLua;
using ApplicationManager;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityCamera = UnityEngine.Camera;
using Object = UnityEngine.Object;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Image = UnityEngine.UI.Image;
using Action = System.Action;
using static ApplicationManager.CourseDataManager;
namespace Logic
{
    //lua的基类不能重写


    public class BaseUILuaScript : BaseUIForm
    {
        void Start()
        {
        }
        void Update()
        {

        }


        /// <summary>
        /// Each override forwards to BaseUIForm without change. Any logic added here should keep
        /// the base call, or that step of the base form's handling would be skipped.
        /// </summary>
        public override void Display()
        {
            base.Display();
        }
        public override void Hiding()
        {
            base.Hiding();
        }
        public override void Redisplay()
        {
            base.Redisplay();
        }
        public override void Freeze()
        {
            base.Freeze();
        }
    }

}
