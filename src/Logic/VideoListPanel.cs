/*
 * A course selection panel. On display or redisplay it reads the current course from BundleManager
 * and requests the package info for its package_id. The reply builds the tab column from tables,
 * and each tab click requests one page of courses to fill the list. Clicking an enabled course
 * stores it back into the bundle and posts ON_VIDEO_LIST_ITEM_CLICKED. curListInfo and
 * curCourseDatas are shared by all callbacks, so tab and list item setters index into the most
 * recent reply.
 */
using Core;
using Tool;
using ApplicationManager;
using static ApplicationManager.HttpWrapper;
using UnityEngine;
using UnityEngine.UI;
using System;


namespace Logic
{
    /// <summary>
    /// 选课列表
    /// </summary>
    public class VideoListPanel : BaseUIForm
    {
        public SelectionTableListContent selectionContent;
        
        public Color NormalColor;

        public Color SelectedColor = Color.white;

        public Button CloseBtn;

        private BaseUIItem curTableItem;
        private BaseUIItem curListItem;
        
        private CourseDataManager.VideoCoursePackageInfo curListInfo;
        private CourseDataManager.VideoCourseDatas curCourseDatas;
        private CourseDataManager.VideoCourseDatas.CourseData curCourseData;


        public override void Display()
        {
            base.Display();
            // Init wires the close button only here; Redisplay skips it and only requests the data
            // again.
            Init();
            RequireListInfo();
        }

        public override void Redisplay()
        {
            base.Redisplay();
            RequireListInfo();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void Init()
        {
            ApplicationHelper.AddBtnListener(CloseBtn, ClosePanel, true);
        }

        public override void Hiding()
        {
            base.Hiding();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void ClosePanel()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.VideoListPanel);
            // The content is cleared after closing so the next display rebuilds tabs and list from
            // fresh replies.
            selectionContent.ClearAll();
        }
        
        
        /// <summary>
        /// 从本地拿到当前课程，从服务器拿到课程列表信息并设置
        /// </summary>
        private void RequireListInfo()
        {
            //拿到当前课程
            curCourseData = Singleton<BundleManager>.getSingleton().GetBundle(GameConstant.CurVideoCourseData) as CourseDataManager.VideoCourseDatas.CourseData;
            
            // Without a current course in the bundle no request is sent and the panel keeps
            // whatever it showed before.
            if (curCourseData != null)
            {
                CourseDataManager.GetVideoCourseInfo(curCourseData.package_id, GetListInfoSuccess, GetListInfoFailed);
            }
        }
        
        /// <summary>
        /// 解析返回的数据
        /// </summary>
        /// <param name="msg"></param>
        private void GetListInfoSuccess(HttpMsg msg)
        {
            curListInfo = new CourseDataManager.VideoCoursePackageInfo(msg.result);
            
            // SetTable calls SetTableItem once for each item, so each tab reads its title from
            // curListInfo.tables by its Index.
            selectionContent.SetTable(curListInfo.tables.Length,SetTableItem);
        }

        private void GetListInfoFailed(string error)
        {
            LogHelper.Log("GetListInfoFailed" + error);
        }

        private void SetTableItem(BaseUIItem item)
        {
            item.SetTitle(curListInfo.tables[item.Index],null);
            // The first tab starts highlighted and becomes curTableItem, which the click handler
            // below needs already set before it can recolour the old tab.
            if (item.Index == 0)
            {
                item.Title.color = SelectedColor;
                curTableItem = item;
            }
            else
            {
                item.Title.color = NormalColor;
            }

            //添加切换右侧面板点击事件
            item.AddBtnListener(
                () =>
                {
                    curTableItem.Title.color = NormalColor;
                    curTableItem = item;
                    curTableItem.Title.color = SelectedColor;
                    
                    // Tab indices start at 0 and pages at 1, so the third tab (Index 2) requests
                    // page 3.
                    RequireListByPage(item.Index+1);
                });
        }

        private void RequireListByPage(int page)
        {
            CourseDataManager.GetVideoCourseListDatas(curListInfo.package_id,curListInfo.package_type, page, GetListSuccess, GetListFailed);
        }
        
        private void GetListSuccess(HttpMsg msg)
        {
            // The reply replaces curCourseDatas before SetList runs, because SetListItem indexes
            // into that field.
            curCourseDatas = new CourseDataManager.VideoCourseDatas(msg.result);
            
            selectionContent.SetList(curCourseDatas._dataList.Count,SetListItem);
        }

        private void GetListFailed(string error)
        {
            LogHelper.Log("GetListFailed" + error);
        }
        
        private void SetListItem(BaseUIItem item)
        {
            item.SetTitle(curCourseDatas._dataList[item.Index].name,null);
            // A showStatus of "0" makes the course grey and not clickable, and no click listener
            // is added for it.
            if (curCourseDatas._dataList[item.Index].showStatus == "0")
            {
                item.ClickBtn.interactable = false;
                item.Title.color = Color.gray;
            }
            else
            {
                item.Title.color = Color.white;
                
                // The course whose video_url equals the one stored in the bundle is recorded as
                // curListItem when the list is built.
                if (curCourseData != null && curCourseDatas._dataList[item.Index].video_url ==
                    curCourseData.video_url)
                {
                    curListItem = item;
                }
                
                //添加课程点击事件
                item.AddBtnListener(() =>
                {
                    // The selection is stored and broadcast before curListItem moves to the
                    // clicked item.
                    OnItemSelected(item.Index);
                    
                    curListItem = item;
                });
            }
        }

        private void OnItemSelected(int index)
        {
            //把当前课程存进去
            Singleton<BundleManager>.getSingleton()
                .AddBundle(GameConstant.CurVideoCourseData, curCourseDatas._dataList[index]);
            
            //发送课程选择变化的消息
            Singleton<Notification>.getSingleton().Post(GameConstant.ON_VIDEO_LIST_ITEM_CLICKED,curCourseDatas._dataList[index]);
        }
    }
}
