/*
 * Lists devices found by LeLinkManager for casting the current video course and connects to the
 * one the user taps. Display wires the buttons, starts a spinning refresh icon, and then either
 * starts browsing on a local network or shows the Wi-Fi notice. Each browse callback rebuilds the
 * rows from LeLinkManager's DeviceInfosList. A tap requests connection and playback of the course
 * video URL, and success closes this panel and opens the projection panel; Hiding stops browsing
 * and the spin tween.
 */
using ApplicationManager;
using Core;
using DG.Tweening;
using Logic;
using System.Collections.Generic;
using Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
    public class ProjectionListPanel : BaseUIForm
    {
        public Button CloseBtn;
        public Button RefreshBtn;
        public RectTransform RefreshIcon;//刷新图标
        public BaseUIContent ListContent;
        public GameObject ListNotify;
        public GameObject WiFiNotity;

        public Button MoreBtn;
        public Sprite ConnectedImg;
        public Sprite DisConnectedImg;

        /// <summary>
        /// RectTransform of ListContent, cached in Init and resized to fit either the rows or the
        /// empty notice.
        /// </summary>
        private RectTransform listRect;
        /// <summary>
        /// Row recorded by the last successful connect; its icon is reset whenever another connect
        /// is requested.
        /// </summary>
        private BaseUIItem CurConnectItem;
        private List<LeLinkManager.LeLinkDeviceInfo> devicesInfoList;

        public override void Display()
        {
            base.Display();
            Init();
            gameObject.SetActive(true);
            StartBrowse();
            // Moves the panel to the end of its parent's children so it draws above its siblings.
            transform.SetAsLastSibling();
        }

        private void Init()
        {
            listRect = ListContent.GetComponent<RectTransform>();

            ApplicationHelper.AddBtnListener(MoreBtn, OpenProjectionHelp, true, 1.05f, 0.1f);
            ApplicationHelper.AddBtnListener(CloseBtn, ClosePanel, true, 1.05f, 0.1f);

            // Adds -360 degrees every 0.3 s with linear easing and loops forever (-1); it runs
            // until Hiding calls DOKill, and each Display starts a new one through Init.
            RefreshIcon.DOLocalRotate(new Vector3(0, 0, -360), 0.3f, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
        }
        public override void Hiding()
        {
            LeLinkManager.getSingleton().StopBrowse();
            gameObject.SetActive(false);

            // Init starts a fresh rotation on the next Display, so the current tween is killed
            // here.
            RefreshIcon.DOKill();
            base.Hiding();
        }
        private void ClosePanel()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.ProjectionListPanel);
        }

        private void StartBrowse()
        {
            // Without a local area network no scan is started and only the Wi-Fi notice shows;
            // with one, old rows are recycled before scanning.
            if (DeviceHelper.CheckIsLocalAreaNetwork())
            {
                WiFiNotity.gameObject.SetActive(false);
                ListContent.RecycleItems();
                ListContent.gameObject.SetActive(true);
                // The same handler is passed for both callbacks, so either one rebuilds the list
                // from the current DeviceInfosList.
                LeLinkManager.getSingleton().StartBrowse(OnRecevieDeviceList, OnRecevieDeviceList);
            }
            else
            {
                ListContent.gameObject.SetActive(false);
                WiFiNotity.gameObject.SetActive(true);
            }
        }
        private void OnRecevieDeviceList()
        {
            // Every row is recycled first, so each callback rebuilds the list from scratch instead
            // of appending to it.
            ListContent.RecycleItems();
            if (LeLinkManager.getSingleton().DeviceInfosList.Count > 0)
            {
                UpdateList();
                ListNotify.gameObject.SetActive(false);
                ListContent.Content.gameObject.SetActive(true);
                // Height is the row count times the prefab height, e.g. 3 rows of 120 units give
                // 360; the width delta stays 0.
                listRect.sizeDelta = new Vector2(0, ListContent.currentItemList.Count * ListContent.itemPre.GetComponent<RectTransform>().rect.height);
            }
            else
            {
                LogHelper.Log("DeviceInfosList is null");
                ListContent.Content.gameObject.SetActive(false);
                ListNotify.gameObject.SetActive(true);
                // With no devices the content gets a fixed 285-unit height to hold the notice.
                listRect.sizeDelta = new Vector2(0, 285);
            }
        }

        /// <summary>
        /// 更新展示列表
        /// </summary>
        private void UpdateList()
        {
            //显示
            devicesInfoList = LeLinkManager.getSingleton().DeviceInfosList;
            int count = devicesInfoList.Count;
            for (int i = 0; i < count; i++)
            {
                var item = ListContent.GetAndSetItem(i);
                item.SetTitle(LeLinkManager.getSingleton().DeviceInfosList[i].name);
                // Copies the loop variable so each click closure keeps its own row index instead
                // of the final value of i.
                int index = i;
                if (devicesInfoList[i].isConnected)
                {
                    item.SetIcon(ConnectedImg);   //当前设备
                }
                else
                {
                    item.SetIcon(DisConnectedImg);
                }
                (item.UIComponentList[0] as GameObject).SetActive(false);
                item.AddBtnListener(() =>
                {
                    OnDeviceItemClicked(item, index);
                }
                );
            }
        }

        private void OnDeviceItemClicked(BaseUIItem item, int index)
        {
            {
                GameObject loadingTag = item.UIComponentList[0] as GameObject;
                loadingTag.SetActive(true);
                LogHelper.Log("OnDeviceItemClicked index ={0}", index.ToString());
                // The global loading page stays up until one of the two connect callbacks closes
                // it.
                UIManager.GetInstance().ShowUIForms(UIConstant.GlobalLoadingPage);
                // The URL to play comes from the course data stored in BundleManager under
                // GameConstant.CurVideoCourseData.
                var courseData = BundleManager.getSingleton().GetBundle(GameConstant.CurVideoCourseData) as CourseDataManager.VideoCourseDatas.CourseData;
                LeLinkManager.getSingleton().ConnectDeviceAndStartPlay(index, courseData.video_url, () =>
                {
                    UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
                    loadingTag.SetActive(false);
                    // Success records this row as the connected one and leaves for the projection
                    // panel via ConnectSuccess.
                    CurConnectItem = item;
                    CurConnectItem.SetIcon(ConnectedImg);
                    ConnectSuccess();
                }, () =>
                {
                    UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
                    loadingTag.SetActive(false);
                    // On failure the row icons are left as they are and a 2-second toast asks the
                    // user to retry.
                    MessageManager.getSingleton().ShowToast("连接失败,请重试",2,true);
                });
            }
            // Runs as soon as ConnectDeviceAndStartPlay returns, resetting the icon of the row
            // recorded by an earlier successful connect.
            if (CurConnectItem != null)
            {
                CurConnectItem.SetIcon(DisConnectedImg);
            }
        }

        private void ConnectSuccess()
        {
            // Closes this panel before opening ProjectionPanel.
            ClosePanel();
            UIManager.GetInstance().ShowUIForms(UIConstant.ProjectionPanel);
        }
        private void OpenProjectionHelp()
        {
            UIManager.GetInstance().ShowUIForms(UIConstant.ProjectionHelpPage);
        }
    }
}
