/*
 * Shared base for map screens. It holds references to the course entries, the sprites for course
 * type, course state and click state, the navigation and tip buttons, the tip panels and a mask.
 * It also keeps protected state for the fetched course data and the current selection. It adds no
 * behaviour of its own; ScienceMap inherits these fields.
 */
using ApplicationManager;
using Core;
using DG.Tweening;
using Qiniu;
using System.Collections.Generic;
using Tool;
using UnityEngine;
using UnityEngine.UI;
using Logic;
using XLua;
namespace Logic
{
    public class BaseMapCommon : BaseUIForm
    {
        /// <summary>
        /// Starts as an empty list, so subclasses can add to it without a null check.
        /// </summary>
        public List<CourseItem> CourseItems = new List<CourseItem>();
        public Sprite[] ShowSprite;
        public ScrollRect scrollRect;
        public Button BackBtn;
        public Button RefreshBtn;
        public Button ClockInBtn;
        public CanvasGroup Tips;
        public CanvasGroup CloseTipsCG;
        public Button TipsCloseBtn;
        public Button EnterBtn;
        public Sprite[] courseType;

        public Sprite[] courseState;
        public Sprite[] ClickState;
        public Text ShowText;
        public Image ShowType;
        public Image ShowState;
        public Image IsClick;

        protected bool IsGetListInfoSucess = false;
        public Image MaskPanel;

        protected CourseDataManager.TouchCourseDatas CurDatas;
        protected CourseDataManager.TouchCourseDatas.CourseData curSelectedData;
        protected CourseDataManager.MyCoursePackageListData.MyCoursePackageData Temp;
        protected int Lock = 0;
        protected int AllStatus = 0;
    }
}
