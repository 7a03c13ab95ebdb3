/*
 * A screen form whose Display, Freeze, Redisplay and Hiding overrides each call straight through
 * to BaseUIForm, so it behaves exactly like the base form.
 */
using DG.Tweening;
using Tool;
using UnityEngine;
using UnityEngine.UI;
using Core;
using XLua;

namespace Logic
{
    public class ChineseMainThreePage : BaseUIForm
    {
        public override void Display()
        {
            base.Display();
        }

        public override void Freeze()
        {
            base.Freeze();
        }

        public override void Redisplay()
        {
            base.Redisplay();
        }

        public override void Hiding()
        {
            base.Hiding();
        }
    }
}
