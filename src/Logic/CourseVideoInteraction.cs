/*
 * A course module whose display, redisplay, freeze and hiding steps only call into
 * CourseModuleBase, adding no behavior of its own.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using XLua;

namespace Logic
{
    public class CourseVideoInteraction : CourseModuleBase
    {
        #region About Functions

        public override void Display()
        {
            base.Display();
        }

        public override void Redisplay()
        {
            base.Redisplay();
        }

        public override void Freeze()
        {
            base.Freeze();
        }

        public override void Hiding()
        {
            base.Hiding();
        }

        #endregion
    }
}
