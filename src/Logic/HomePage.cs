/*
 * Defines the home page form. It holds inspector references to its sections (activity poster,
 * banners, title toggles, tool, hot, tutoring and free-choice course areas), the layout and scroll
 * components and an IAPServer. Its lifecycle overrides only call BaseUIForm, and Display also
 * writes a log line. None of these overrides read the referenced fields.
 */
using System;
using System.Collections.Generic;
using ApplicationManager;
using static ApplicationManager.HttpWrapper;
using Core;
using Tool;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
namespace Logic
{
    public class HomePage : BaseUIForm
    {
        
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<GameObject> ResourcesList = new List<GameObject>();
        public  ContentSizeFitter MainContent;
        
        public RectTransform BosterPart;//活动
        public BaseUIContent BGBoster;
        public BaseUIContent BosterBanner;
        public BaseUIContent CourseIntroducePart;//热门课程/限时特惠
        public BaseUIContent TitleToggleList;//中间title列表
        
        public BaseUIContent HomeBannerPart;//banner
        public BaseUIContent ToolPart;//工具专区
        public BaseUIContent HotCoursePart;//热门专区
        public BaseUIContent SpecialCoursePart;//辅导专区
        public BaseUIContent AnotherCoursesPart;//随心选课
        public Transform BannaerToggle;
        public Transform SpecialToggle;
        public GameObject SpecialPadBg;
        
        public RectTransform rectTitleTooglePart;
        public RectTransform TitleToggleView;
        public ScrollRect MainScorll;
        
        public IAPServer IAPServer;

        public override void Display()
        {
            LogHelper.Log("HomePage Display");
            base.Display();
        }

        /// <summary>
        /// Redisplay, Freeze and Hiding add nothing beyond the base behaviour.
        /// </summary>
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
     
      
   
    }
}
