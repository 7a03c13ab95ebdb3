/*
 * Runs the startup chain once the network is available: initialise plugins, report device info to
 * the server, then ask whether this build is the review build. Each server step has a success and
 * a failure callback, and a failure pops a retry window that reruns that same step. The chain ends
 * by setting LoginUserManager's iosFakeVersion flag. It then shows the trial login form, the
 * hot-fix loading form for a locally registered user, or the login form.
 */
using Core;
using Tool;
using UIFrame;
using UnityEngine;
using ApplicationManager;
using HttpWrapper = ApplicationManager.HttpWrapper;

namespace Logic
{
    public class LauncherPage : BaseUIForm
    {
        public OneStepDragScrollRect dragScroll;

        #region UIBaseForm Override API 
        public override void Display()
        {
            base.Display();
        }

        #endregion

        #region LauncherPage
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            //有网络则进入此页
            ApplicationHelper.CheckNetwork(this.CheckDevice);
        }

        /// <summary>
        /// Turns on the SRDebug console and LogManager's log output.
        /// </summary>
        public void SRDebugInit()
        {
            SRDebug.Init();
            LogManager.getSingleton().ShowLog = true;
        }

        /// <summary>
        /// 完成场景、控制器和事件的初始化之后开始的初始化
        /// </summary>
        void PluginInit()
        {
            PluginWrap.GetInstance();

            // Bugly crash reporting starts only outside the development environment; the rest of
            // the plugin setup runs in both.
            if (!StringConstant.IsDevelopmentEnvironment)
            {
                PluginWrap.InitBugly();
            }
            LeLinkManager.getSingleton().LeLinkInit();
        }

        /// <summary>
        /// 检测设备是否支持
        /// </summary>
        void CheckDevice()
        {
            // Plugins are initialised before the device report, and a retry from CheckDeviceFailed
            // reruns both.
            PluginInit();// 检测到设备信息
            LoginDataManager.PostUserDeviceInfo(this.CheckDeviceSuccess, this.CheckDeviceFailed);
        }

        /// <summary>
        /// 检测设备成功
        /// </summary>
        /// <param name="msg">Message.</param>
        void CheckDeviceSuccess(HttpWrapper.HttpMsg msg)
        {
            //支持机型
            if (msg.result.ToJson().ToString() == "1")
            {
                // The device counts as supported only when the result serialises to exactly "1";
                // any other value shows the unsupported message.
                this.DeviceSupported();
            }
            //不支持
            else
            {
                this.DeviceNotSupported();
            }
        }

        /// <summary>
        /// 检测设备失败
        /// </summary>
        /// <param name="err">Error.</param>
        void CheckDeviceFailed(string err)
        {
            ApplicationHelper.OnRequestFailedPopWindowToRetry(() =>
                {
                    this.CheckDevice();
                });
        }

        /// <summary>
        /// 不支持该机型
        /// </summary>
        void DeviceNotSupported()
        {
            // Shown with an empty title; nothing further in the startup chain runs after this
            // message.
            MessageManager.getSingleton().ShowMessage(MessageManager.MessageStyle.MiddleButton, string.Empty,
                    "抱歉，本应用程序暂不支持您的设备。请更换其他设备进行课程。"
                    , false);
        }

        /// <summary>
        /// 支持该机型
        /// </summary>
        void DeviceSupported()
        {
            this.CheckisTrialVersion();
        }

        /// <summary>
        /// 检测是否是审核版本
        /// </summary>
        void CheckisTrialVersion()
        {
            LoginDataManager.CheckIsTrail(this.CheckTrialVersionSuccess, this.CheckTrialVersionFailed);
        }

        /// <summary>
        /// 审核版本检测成功
        /// </summary>
        /// <param name="msg">Message.</param>
        void CheckTrialVersionSuccess(HttpWrapper.HttpMsg msg)
        {
            string result = msg.result.ToString();//返回审核版本号
            // Only an exact match between the server's answer and StringConstant.VERSION selects
            // the trial path; "0" or any other string goes to the normal path. For example, server
            // "2.1" with local "2.1" gives trial, while server "2.0" with local "2.1" gives
            // normal.
            if (result == "0" || result != StringConstant.VERSION)
            {
                NormalVersion();
            }
            else
            {
                TrialVersion();
            }
        }

        /// <summary>
        /// 审核版本检测失败
        /// </summary>
        /// <param name="err">Error.</param>
        void CheckTrialVersionFailed(string err)
        {
            ApplicationHelper.OnRequestFailedPopWindowToRetry(() =>
                {
                    this.CheckisTrialVersion();
                });
        }

        //显示审核版本
        void TrialVersion()
        {
            LogHelper.Log("当前为审核版本");
            // Set before the trial login form is shown; NormalVersion clears it again.
            LoginUserManager.getSingleton().iosFakeVersion = true;

            UIManager.GetInstance().ShowUIForms(UIConstant.TrialLoginPage);
        }

        //显示普通版本
        void NormalVersion()
        {
            LogHelper.Log("当前版本:" + StringConstant.VERSION);

            //本地记录有账号
            if (UserDataManager.CheckUserIsRegisted())
            {
                // A locally registered account skips login and goes straight to fetching user info
                // and loading the main page.
                UIManager.GetInstance().ShowUIForms(UIConstant.HotFixLoadingPage);
            }
            // 本地未记录账号
            else
            {
                UIManager.GetInstance().ShowUIForms(UIConstant.LoginPage);
            }

            LoginUserManager.getSingleton().iosFakeVersion = false;
        }
        #endregion
    }
}
