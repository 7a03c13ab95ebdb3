/*
 * Runs the course loading screen. A head video plays first; then a looping panel shows a progress
 * bar that fills toward the highest progress reported so far, and the form closes and destroys
 * itself once the bar is full. Display and Redisplay both reset the bar and hide the loop panel. A
 * caller starts the sequence with PlayHeadVideo and reports progress through UpdateLoadingProcess.
 * SetLoadingCompleteEvent must be called before the bar fills, or no completion callback runs.
 */
using DG.Tweening;
using UnityEngine.UI;
using XLua;
using System;
using UnityEngine;
using System.Collections;
using Core;
using Tool;

namespace Logic
{
    public class CourseLoadingPage : BaseUIForm
    {
        public Image ProcessBar;
        public VideoPlayerPanel headVideoPlayer;
        public Animator LoadingAnimator;
        public CanvasGroup LoadingProcessBarCG;
        public GameObject CourseLoopLoadingPanel;
        /// <summary>
        /// Seconds over which the shown bar ramps up to the reported progress; UpdateProcess uses
        /// it to scale the target.
        /// </summary>
        private float headVideoDuration = 3;
        private float trueLoadingProcess = 0;

        private System.Action LoadingCompleteEvent;
        WaitForSeconds seconds = new WaitForSeconds(0.3f);

        public override void Display()
        {
            base.Display();
            ResetPage();
        }
        public override void Redisplay()
        {
            base.Redisplay();
            ResetPage();
        }
        private void ResetPage()
        {
            LoadingProcessBarCG.alpha = 0;
            headVideoPlayer.Show();
            CourseLoopLoadingPanel.SetActive(false);
            SetAnimatorAble(false);

            LoadingProcessBarCG.alpha = 0;
            trueLoadingProcess = 0;
            ProcessBar.fillAmount = 0;
        }

        public override void Hiding()
        {
            base.Hiding();
        }

        /// <summary>
        /// Keeps only the largest value seen, so a lower report never moves the bar backwards.
        /// </summary>
        public void UpdateLoadingProcess(float f)
        {
            //可能会组合进度
            if (trueLoadingProcess < f)
            {
                trueLoadingProcess = f;
            }
        }

        /// <summary>
        /// courseType is appended to the resource name; for example, "2" opens "CourseLoadingEnd2".
        /// The loading coroutine starts only in the video's completion callback, right after the
        /// caller's callback.
        /// </summary>
        public void PlayHeadVideo(string courseType, System.Action callback)
        {
            SetAnimatorAble(false);
            SetAnimator(2);
            headVideoPlayer.OpenVideoFromResources("CourseLoadingEnd" + courseType, () =>
            {
                callback?.Invoke();
                //结束转场动画
                StartCoroutine(UpdateProcess());
            }, false, () => { Singleton<AudioClipManager>.getSingleton().PlayOnce("CourseEnter"); });
        }

        IEnumerator UpdateProcess()
        {
            ShowLoading();
            ProcessBar.fillAmount = 0;
            float downT = 0;
            // The loop ends when the bar reaches 1 or when the bar's parent is deactivated. Each
            // step targets the reported progress scaled by elapsed time over headVideoDuration.
            // For example, with progress 0.8 and downT 1.5, the target is 0.8 × 0.5 = 0.4; from 3
            // s on it is the full 0.8. The bar can only fill once the reported progress reaches 1.
            while (ProcessBar.transform.parent.gameObject.activeSelf && ProcessBar.fillAmount < 1)
            {
                var needProcess = trueLoadingProcess * Mathf.Min(1, downT / headVideoDuration);

                // Each tween lasts 0.3 s, the same as the wait, and downT advances by the same
                // amount, so the animation keeps pace with elapsed time.
                DOTween.To(() => ProcessBar.fillAmount, x => ProcessBar.fillAmount = x, needProcess, 0.3f);

                downT += 0.3f;

                yield return seconds;
            }
            Singleton<AudioClipManager>.getSingleton().StopPlay("CourseLoading");
            Singleton<AudioClipManager>.getSingleton().PlayOnce("CourseLoaded");
            SetAnimator(3);
            // Leaves one second for animator step 3 before the form is closed.
            yield return new WaitForSeconds(1f);
            HideLoading();
            // The completion callback runs right after HideLoading returns.
            LoadingCompleteEvent?.Invoke();
            LogHelper.Log("_________________FirstLoadingFinished is true");
        }

        public void SetLoadingCompleteEvent(System.Action callback)
        {
            LoadingCompleteEvent = callback;
        }

        public void HideLoading()
        {
            UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.CourseLoadingPage);
        }

        public void ShowLoading()
        {
            // The activeSelf check makes repeated calls do nothing while the panel is showing, so
            // the loop sound is not started twice.
            if (!CourseLoopLoadingPanel.activeSelf)
            {
                CourseLoopLoadingPanel.SetActive(true);
                Singleton<AudioClipManager>.getSingleton().PlayLoop("CourseLoading");
                LoadingProcessBarCG.alpha = 1;
                SetAnimatorAble(true);
                SetAnimator(5);
                LoadingProcessBarCG.DOFade(1, 0.3f);
                ProcessBar.fillAmount = 0;
            }
        }
        void SetAnimator(int step)
        {
            LoadingAnimator.SetInteger("Step", step);
        }

        void SetAnimatorAble(bool able)
        {
            // Shows or hides the animator through the alpha of a CanvasGroup on the same object,
            // without deactivating it. That CanvasGroup must exist.
            LoadingAnimator.GetComponent<CanvasGroup>().alpha = able ? 1 : 0;
        }
    }
}
