/*
 * Plays a splash animation and its audio each time the form is displayed, then moves on after
 * roughly 4.9 seconds. A registered user goes to the hot fix loading page and anyone else to the
 * login page. Display calls Init, which toggles MainAni off and on, and PlayAni replaces any
 * earlier countdown.
 */
using ApplicationManager;
using Core;
using System.Collections;
using Tool;
using UnityEngine;

namespace Logic
{
    public class SplishAniPage : BaseUIForm
    {
        public Transform MainAni;

        Coroutine MyCoroutine = null;

        public override void Display()
        {
            base.Display();

            Init();
        }

        public override void Redisplay()
        {
            base.Redisplay();
        }

        public override void Hiding()
        {
            base.Hiding();
        }

        public override void Freeze()
        {
            base.Freeze();
        }

        public void Init()
        {
            MainAni.transform.gameObject.SetActive(false);
            // Deactivating then reactivating makes the components on MainAni run their disable and
            // enable steps again on every display.
            MainAni.transform.gameObject.SetActive(true);
            PlayAni();
        }

        public void PlayAni()
        {
            Singleton<AudioClipManager>.getSingleton().PlayOnce("HotFixLoding_pre_Mic");

            // Stopping the earlier countdown keeps a repeated display from calling MoveToNextPage
            // twice.
            if (MyCoroutine != null)
            {
                StopCoroutine(MyCoroutine);
                MyCoroutine = null;
            }
            MyCoroutine = StartCoroutine(AnimaPlay(4.9f));
        }

        public void MoveToNextPage()
        {
            Singleton<AudioClipManager>.getSingleton().StopPlay("HotFixLoding_pre_Mic");
            if (ApplicationManager.UserDataManager.CheckUserIsRegisted())
            {
                UIManager.GetInstance().ShowUIForms(UIConstant.HotFixLoadingPage);
            }
            else
            {
                UIManager.GetInstance().ShowUIForms(UIConstant.LoginPage);
            }
            Singleton<LoginUserManager>.getSingleton().iosFakeVersion = false;
        }

        IEnumerator AnimaPlay(float completeTime)
        {
            float elapseTime = 0f;
            // Counts waits of at least 0.1 s each, about 49 of them, so the real delay is at least
            // about 4.9 seconds.
            while (elapseTime < completeTime)
            {
                elapseTime += 0.1f;
                yield return new WaitForSeconds(0.1f);
            }

            MoveToNextPage();
        }
    }
}
