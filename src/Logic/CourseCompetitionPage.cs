/*
 * Quiz competition page. Showing the page runs Init, which requests quiz data and then shows the
 * question at the one-based curQuizIndex, writing its number into titleText. Once the index passes
 * the end of quizList, the time text fades in over one second. When the fade ends, the completion
 * panel appears with a congratulation message, the countdown object is hidden and Complete runs. A
 * separate coroutine waits about thirty-one seconds and then shows the completion panel.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Core;
using UnityEngine.UI;
using DG.Tweening;

namespace Logic
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class CourseCompetitionPage : CourseModuleBase
    {
        public Text titleText;
        public Text timeText;
        public Text finishText;
        public Slider slider;
        public GameObject complete;
        public Texture Picture;
        public GameObject BG;
        public GameObject CountTime;

        public Button button;

        public List<QuizData> quizList = new List<QuizData>();
        /// <summary>
        /// One-based: a value of 1 selects quizList[0], because ShowQuizPanel subtracts one when
        /// indexing.
        /// </summary>
        private int curQuizIndex = 1;
        private QuizData curQuiz;

        private int correctCount;

        public override void Display()
        {
            base.Display();
            Init();
        }

        void Awake()
        {

        }

        void InitScence()
        {

        }

        [XLua.LuaCallCSharp(XLua.GenFlag.No)]
        public void Init()
        {
            RequestQuizData();
            ShowQuizPanel();
        }


        // Use this for initialization
        void Start()
        {

        }

        [XLua.LuaCallCSharp(XLua.GenFlag.No)]
        public void RequestQuizData()
        {

        }





        /// <summary>
        /// 显示题目
        /// 题目用数组index访问，显示的时候需要+1
        /// </summary>
        [XLua.LuaCallCSharp(XLua.GenFlag.No)]
        public void ShowQuizPanel()
        {
            Debug.Log("quizList.count" + quizList.Count);
            //如果当前的需目数表小于答题列表则显示题目

            if (curQuizIndex <= quizList.Count)
            {
                //获得当前的题目
                curQuiz = quizList[curQuizIndex - 1];
                //显示指定文本
                titleText.text = string.Format("第 {0} 题", curQuizIndex);
            }
            else
            {

                // Also taken when quizList is empty, since index 1 already exceeds a count of 0.
                timeText.DOFade(1, 1f).OnComplete(() => {
                    complete.SetActive(true);
                    CountTime.SetActive(false);
                    complete.transform.GetChild(0).GetComponent<Text>().text = "恭喜你! 完成了竞赛!";
                    Complete();
                });

            }

        }



        [XLua.LuaCallCSharp(XLua.GenFlag.No)]
        public void OnQuizChoiced(int index)
        {
        }

        [XLua.LuaCallCSharp(XLua.GenFlag.No)]
        void UpdateQuizSlider()
        {
        }

        [XLua.LuaCallCSharp(XLua.GenFlag.No)]
        IEnumerator TimeCount()
        {
            // Yields once per frame with no exit, so it ends only when the coroutine is stopped or
            // its object goes away.
            while (true)
            {
                yield return null;
            }
        }

        [XLua.LuaCallCSharp(XLua.GenFlag.No)]
        void Complete()
        {
        }



        /// <summary>
        /// 倒计时
        /// </summary>
        /// <returns></returns>
        IEnumerator FauleTime()
        {
            // The loop runs for time 30 down to 0, which is 31 one-second waits, before the
            // completion panel appears.
            int time = 30;

            while (time >= 0)
            {
                yield return new WaitForSeconds(1f);
                time -= 1;
            }
            complete.SetActive(true);

        }
    }
}
