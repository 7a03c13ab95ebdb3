/*
 * A map screen built on BaseMapCommon. It inherits the course list, sprite and state fields and
 * adds two buttons, AfterClassReportBtn and IntensifyBtn. Its four lifecycle overrides only call
 * the base implementations.
 */
using DG.Tweening;
using Tool;
using UnityEngine;
using UnityEngine.UI;
using ApplicationManager;
using Logic;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using XLua;
using File = System.IO.File;
namespace Logic
{
    public class ScienceMap : BaseMapCommon
    {
        public Button AfterClassReportBtn;
        public Button IntensifyBtn;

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
