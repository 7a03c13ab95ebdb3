/*
 * A screen form whose Display, Hiding, Redisplay and Freeze overrides each forward to BaseUIForm
 * with no extra work, so all of its behaviour comes from the base form.
 */
using DG.Tweening;
using Core;
using Tool;
using UnityEngine;
using UnityEngine.UI;
using ApplicationManager;
using Qiniu;
using XLua;

namespace Logic
{
    public class CourseMap : BaseUIForm
    {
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
