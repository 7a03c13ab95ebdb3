/*
 * Declares a screen form whose four lifecycle overrides only forward to BaseUIForm. It also
 * declares a ChineseItem component that holds the references for one entry: a button, a highlight
 * image and a body image, title and body text, and canvas groups for the day, continue and finish
 * tips.
 */
using DG.Tweening;
using Tool;
using UnityEngine;
using UnityEngine.UI;
using ApplicationManager;
using Logic;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using XLua;

namespace Logic
{
    public class ChineseEXMap : BaseUIForm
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



public class ChineseItem : MonoBehaviour
{
    public Button ItemBtn;
    public Image LightImage;
    public Text TitleText;
    public Image BodyImage;
    public Text BodyText;

    public CanvasGroup DayTips;
    public Text DayText;

    public CanvasGroup ContinueTips;
    public CanvasGroup FinishTips;
}
