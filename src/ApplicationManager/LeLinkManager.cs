/*
 * Drives a native screen-casting plugin through PluginWrap. The plugin reports results as strings
 * through the Notification singleton, keyed by the hash of an event name. LeLinkInit subscribes to
 * browse results, and StartBrowse starts a search; GetBrowseResult then rebuilds the device list
 * from the plugin. StartConnect first disconnects, then waits for the connect result, records the
 * connected device and saves its info string in PlayerPrefs. OneStepToPlay uses that saved string
 * to reconnect over a local network and play a URL. Player events are parsed into a
 * ProjectionPlayer and forwarded to one external listener.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Core;
using Tool;
using UnityEngine;

namespace ApplicationManager
{
    public class LeLinkManager : Singleton<LeLinkManager>
    {
        //已经发现的可用设备集合
        private List<LeLinkDeviceInfo> browseDeviceInfoList = new List<LeLinkDeviceInfo>();
        /// <summary>
        /// 当前连接的设备
        /// </summary>
        public LeLinkDeviceInfo currentConnectedDeviceInfo = null;
        /// <summary>
        /// 连接设备列表
        /// </summary>
        public List<LeLinkDeviceInfo> DeviceInfosList
        {
            // Puts the connected device first, then the browsed devices with other IPs. The
            // browsed entry with the same Ip is skipped, and its index is copied onto the
            // connected device. Example: browsed A(0), B(1) with B connected gives [B(index 1),
            // A(0)].
            get
            {
                List<LeLinkDeviceInfo> list=new List<LeLinkDeviceInfo>();
                if (currentConnectedDeviceInfo!=null)
                {
                    list.Add(currentConnectedDeviceInfo);
                    for (int i = 0; i < browseDeviceInfoList.Count; i++)
                    {
                        if (currentConnectedDeviceInfo.Ip == browseDeviceInfoList[i].Ip)
                        {
                            currentConnectedDeviceInfo.index = browseDeviceInfoList[i].index;
                        }
                        else
                        {
                            list.Add(browseDeviceInfoList[i]);
                        }
                    }
                }
                else
                {
                    // With nothing connected, this returns the internal list itself rather than a
                    // copy, so a caller's changes alter the stored browse results.
                    list = browseDeviceInfoList;
                }
                LogHelper.Log("DeviceInfosList count =" + list.Count);
                return list;
            }
        }
        /// <summary>
        /// 保存的已连接的设备会话
        /// </summary>
        private const string PlayerPrefsSaveKey = "LeLinkeDeviceInfos";

        /// <summary>
        /// 初始化
        /// </summary>
        public void LeLinkInit()
        {
            SendLog("LeLinkInit");
            PluginWrap.LeLinkInit();
            // Resetting the flag lets the next StartBrowse start a plugin search again.
            isBrowsing = false;
            // Clearing the observers under this key before adding one leaves a single handler when
            // LeLinkInit is called again.
            Singleton<Notification>.getSingleton().RemoveObservers("LeLinkBrowseResult".GetHashCode());
            Singleton<Notification>.getSingleton().AddObserver("LeLinkBrowseResult".GetHashCode(), GetBrowseResult);

        }

        /// <summary>
        /// 开始搜索
        /// </summary>
        /// <param name="successCallback"></param>
        /// <param name="failedCallback"></param>
        public void StartBrowse(Action successCallback, Action failedCallback)
        {
            SendLog("开始搜索");
            browseSuccessCallback = successCallback;
            browseFailedCallback = failedCallback;
            // If a search is already running, only the callbacks are replaced, and they receive
            // that search's result. GetBrowseResult never clears the flag, so after one result a
            // new plugin search starts only after StopBrowse or LeLinkInit.
            if (!isBrowsing)
            {
                isBrowsing = true;
                PluginWrap.LeLinkStartBrowse(0);
            }
        }
        /// <summary>
        /// 终止搜索
        /// </summary>
        public void StopBrowse()
        {
            SendLog("停止搜索");
            if (isBrowsing)
            {
                PluginWrap.LeLinkStopBrowse();
                isBrowsing = false;
            }
        }
        //搜索是否开启过
        private bool isBrowsing = false;
        /// <summary>
        /// 获取搜索结果回调
        /// </summary>
        /// <param name="o"></param>
        private void GetBrowseResult(object o)
        {
            // The payload must be a string; another type makes the cast throw.
            string result = (string)o;
            SendLog("GetBrowseResult =" + o);
            // Only the exact text "Successes" counts as success; any other value goes to the
            // failure callback.
            if (result == "Successes")
            {
                int browseCount = PluginWrap.GetLeLinkBrowserListCount();
                SendLog("GetLeLinkBrowserListCount =" + browseCount);
                // A successful search with zero devices is treated as failure, and the previous
                // device list is kept, because the list is cleared only here.
                if (browseCount > 0)
                {
                    browseDeviceInfoList.Clear();
                    for (int i = 0; i < browseCount; i++)
                    {
                        SendLog("GetLeLinkBrowserListInfo1 at index = " + i);
                        string info = PluginWrap.GetLeLinkBrowserInfoByIndex(i);
                        SendLog("GetLeLinkBrowserListInfo2 at index = " + i + "info ==" + info);
                        LeLinkDeviceInfo leLinkDeviceInfo = new LeLinkDeviceInfo(info);
                        // The position in the plugin's list is stored because LeLinkStartConnect
                        // takes this index, not the device info.
                        leLinkDeviceInfo.index = i;
                        browseDeviceInfoList.Add(leLinkDeviceInfo);
                    }

                    if (browseSuccessCallback != null)
                    {
                        browseSuccessCallback();
                    }
                }
                else
                {
                    if (browseFailedCallback != null)
                        browseFailedCallback();
                }
            }
            else if (browseFailedCallback != null)
                browseFailedCallback();
        }
        //搜索完成回调
        private Action browseSuccessCallback;
        //搜索超时或失败回调
        private Action browseFailedCallback;
        /// <summary>
        /// 开始连接设备
        /// </summary>
        /// <param name="browseInfoindex"></param>
        /// <param name="successCallback"></param>
        /// <param name="failedCallback"></param>
        public void StartConnect(int browseInfoindex, Action successCallback, Action failedCallback)
        {
            //先断开当前设备
            StopConnect(() =>
            {
                // Runs only after StopConnect reports success. If the disconnect fails,
                // StopConnect calls failedCallback and no connection is attempted.
                SendLog("开始连接");
                // The handler removes itself on the first result, so each StartConnect gets
                // exactly one connect result.
                Singleton<Notification>.getSingleton().AddObserver("LeLinkConnectResult".GetHashCode(), s =>
                {
                    //移除线程监听
                    Singleton<Notification>.getSingleton().RemoveObservers("LeLinkConnectResult".GetHashCode());
                    string result = (string)s;
                    string[] resultArray = result.Split('_');
                    if (result == "Successes")
                    {
                        string info = PluginWrap.GetLeLinkConnectedInfo();
                        if (!string.IsNullOrEmpty(info))
                        {
                            // Built from the plugin's connected-info string, so index stays at its
                            // default of -1 until the DeviceInfosList getter copies the browse
                            // index onto it.
                            currentConnectedDeviceInfo = new LeLinkDeviceInfo(info, true, true);
                            SaveConnectedDeviceInfo(info);
                            successCallback?.Invoke();
                            SendLog("连接成功" + info);
                        }
                        else
                        {
                            failedCallback?.Invoke();
                            currentConnectedDeviceInfo = null;
                            SendLog("连接失败1" + info);
                        }
                    }
                    else
                    {
                        failedCallback?.Invoke();
                        SendLog("连接失败2");
                    }
                });
                // The player listener is registered before connecting, so player events that
                // follow the connection are not missed.
                ListenPlayer();
                PluginWrap.LeLinkStartConnect(browseInfoindex);
            }, failedCallback);
        }
        /// <summary>
        /// 监听投屏播放状态 只保留一个监听
        /// </summary>
        private void ListenPlayer()
        {
            // Removing observers under this key first keeps a single player handler across
            // repeated connects and plays.
            Singleton<Notification>.getSingleton().RemoveObservers("LeLinkPlayerListener".GetHashCode());
            Singleton<Notification>.getSingleton().AddObserver("LeLinkPlayerListener".GetHashCode(), s =>
            {
                LeLinkePlayerListener((string)s);
            });
        }
        /// <summary>
        /// 终止连接
        /// </summary>
        /// <param name="successCallback"></param>
        /// <param name="failedCallback"></param>
        public void StopConnect(Action successCallback, Action failedCallback = null)
        {
            // Asks the plugin for the connected device rather than trusting
            // currentConnectedDeviceInfo.
            if (!string.IsNullOrEmpty(GetCurrentConnectedInfo()))
            {
                SendLog("先断开当前连接");
                // This asynchronous disconnect result is only logged. Success or failure is
                // decided by the boolean that LeLinkStopConnect returns.
                Singleton<Notification>.getSingleton().AddObserver("LeLinkDisconnectResult".GetHashCode(), s =>
                {
                    Singleton<Notification>.getSingleton().RemoveObservers("LeLinkDisconnectResult".GetHashCode());
                    string result = (string)s;
                    if (result == "Successes")
                    {
                        SendLog("断开成功");
                    }
                });
                if (PluginWrap.LeLinkStopConnect())
                {
                    SendLog("LeLinkStopConnect is true");
                    // A successful stop drops the player listener, the player state and the
                    // connected device, so no stale state survives into the next connection.
                    Singleton<Notification>.getSingleton().RemoveObservers("LeLinkPlayerListener".GetHashCode());
                    _projectionPlayer = null;
                    currentConnectedDeviceInfo = null;
                    successCallback?.Invoke();
                }
                else
                {
                    SendLog("LeLinkStopConnect is false");
                    failedCallback?.Invoke();
                }
            }
            else
            {
                SendLog("当前没有连接");
                // With no device connected, success is reported at once, letting StartConnect go
                // straight to connecting.
                successCallback?.Invoke();
            }
        }
        //获取当前连接设备信息
        private string GetCurrentConnectedInfo()
        {
            return PluginWrap.GetLeLinkConnectedInfo();
        }

        /// <summary>
        /// 获取当前连接设备
        /// </summary>
        public LeLinkDeviceInfo GetCurrentConnectedDevice()
        {
            return currentConnectedDeviceInfo;
        }

        /// <summary>
        /// 保存上次连接设备数据
        /// </summary>
        /// <param name="infoStr"></param>
        public static void SaveConnectedDeviceInfo(string infoStr)
        {
            // Stores the raw plugin info string, name first and then Ip separated by an
            // underscore, which OneStepToPlay parses again.
            PlayerPrefs.SetString(PlayerPrefsSaveKey, infoStr);
        }
        /// <summary>
        /// Returns null when nothing was ever saved, which OneStepToPlay treats as no reconnect
        /// possible.
        /// </summary>
        private static string GetLastConnectedDevicesInfoStr()
        {
            if (PlayerPrefs.HasKey(PlayerPrefsSaveKey))
                return PlayerPrefs.GetString(PlayerPrefsSaveKey);
            else
                return null;
        }

        //连接上一次的设备并投屏（自动尝试）
        public void OneStepToPlay(string url, Action successCallback, Action failedCallback)
        {
            //只有wifi模式下才能自动重连
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork &&
                !string.IsNullOrEmpty(GetLastConnectedDevicesInfoStr()))
            {
                // Runs only on a local-network connection with a saved device. It matches the
                // saved device by both name and Ip among the browse results.
                StartBrowse(() =>
                {
                    SendLog("尝试自动连接" + GetLastConnectedDevicesInfoStr());
                    LeLinkDeviceInfo lastTimeDevice = new LeLinkDeviceInfo(GetLastConnectedDevicesInfoStr());
                    LeLinkDeviceInfo foundDevice = browseDeviceInfoList.Find((info) =>
                    {
                        return info.name == lastTimeDevice.name && info.Ip == lastTimeDevice.Ip;
                    });
                    if (foundDevice != null)
                    {
                        SendLog("存在上次连接的设备");
                        // The list is filled in plugin order, so this position equals the device's
                        // own index field and the plugin's browse index.
                        int findindex = browseDeviceInfoList.IndexOf(foundDevice);
                        if (findindex >= 0)
                        {
                            SendLog("连接设备index=" + findindex);
                            ConnectDeviceAndStartPlay(findindex, url, successCallback, failedCallback);
                        }
                    }
                    else
                    {
                        // A search that succeeds without finding the saved device reports failure,
                        // as does a failed search.
                        failedCallback?.Invoke();
                    }
                }, () => { failedCallback?.Invoke(); });
            }
            else
            {
                failedCallback?.Invoke();
            }
        }

        /// <summary>
        /// 一键链接设备并播放
        /// </summary>
        /// <param name="url">链接</param>
        /// <param name="successCallback"></param>
        /// <param name="failedCallback"></param>
        public void ConnectDeviceAndStartPlay(int index, string url, Action successCallback, Action failedCallback)
        {
            // If the requested browse index belongs to the connected device, playback starts
            // without reconnecting; otherwise StartConnect replaces the current connection first.
            if (currentConnectedDeviceInfo!=null&&index == currentConnectedDeviceInfo.index)
            {
                SendLog("当前设备已连接");
                ListenPlayer();
                LinkURL = url;
                PluginWrap.StartPlayer(0, url);
                // Each play gets a new ProjectionPlayer, so state from the previous media is
                // discarded; it starts in onLoading.
                _projectionPlayer = new ProjectionPlayer(url);
                successCallback?.Invoke();
                return;
            }
            SendLog("ConnectDeviceAndStartPlay" + url);
            StartConnect(index, () =>
           {
               LinkURL = url;
               PluginWrap.StartPlayer(0, url);
               _projectionPlayer = new ProjectionPlayer(url);
               successCallback?.Invoke();
           }, () => { failedCallback?.Invoke(); });
        }

        /// <summary>
        /// The URL most recently sent to the plugin player.
        /// </summary>
        private string LinkURL;
        #region 投屏器控制
        //播放器监听回调
        private Action<string, object> _playerListener;

        //当前设备的播放器数据
        private ProjectionPlayer _projectionPlayer = null;

        #region 投屏播放器类
        /// <summary>
        /// Local mirror of the remote player's state, updated only through LeLinkePlayerListener
        /// from plugin event messages.
        /// </summary>
        public class ProjectionPlayer
        {
            //正在播放的链接
            public string MediaUrl;

            /// <summary>
            /// States are matched by the event-name string in each message, not by these numbers.
            /// </summary>
            public enum ProjectionPlayerState
            {
                onLoading = 0,
                onStart = 1,
                onPause = 2,
                onCompletion = 3,
                onStop = 4,
                onError = 10

            }
            public ProjectionPlayer(string url)
            {
                MediaUrl = url;
                PlayerState = ProjectionPlayerState.onLoading;
            }
            //播放状态
            public ProjectionPlayerState PlayerState;
            // 时长
            public long TotalSecond = 0;

            // 已经播放时长
            public long ProcessSecond = 0;

            // 音量数值
            public float VolumValue = 0.5f;

            //额外参数：例如错误消息
            public string Msg = "";
        }
        #endregion
        #region 播放器外部操作
        /// <summary>
        /// Only one listener is kept. It receives the event name and the whole split message array,
        /// boxed as object.
        /// </summary>
        public void SetPlayListener(Action<string, object> playerListener)
        {
            _playerListener = playerListener;
        }
        public void Pause()
        {
            PluginWrap.PausePlayer();
        }
        public void Resume()
        {
            PluginWrap.ResumePlayer();
        }
        /// <summary>
        /// SetVolum(true) is the increase step and SetVolum(false) the decrease step; the resulting
        /// level arrives later as an onVolumeChanged event.
        /// </summary>
        public void AddVolum()
        {
            PluginWrap.SetVolum(true);
        }
        public void SubVolum()
        {
            PluginWrap.SetVolum(false);
        }
        /// <summary>
        /// Removing the player observer stops further events from reaching _projectionPlayer and
        /// _playerListener until ListenPlayer runs again.
        /// </summary>
        public void StopPlayer()
        {
            PluginWrap.StopPlayer();
            Singleton<Notification>.getSingleton().RemoveObservers("LeLinkPlayerListener".GetHashCode());
        }
        //播放进度跳转
        public void SeekPlayer(int progressSecond)
        {
            // The position is given in whole seconds; confirmation comes back as onSeekComplete.
            PluginWrap.SeekPlayer(progressSecond);
        }
        #endregion
        #region 播放器内部控制
        //收到投屏命令回调，解析命令并更新到PlayerData
        private void LeLinkePlayerListener(string msg)
        {
            SendLog("LeLinkePlayerListener msg=" + msg);
            // Messages have the form event_arg1_arg2, so an argument that itself contains an
            // underscore is split apart.
            string[] resultArray = msg.Split('_');
            if (_playerListener != null)
            {
                // The external listener sees every message, including unknown event names, before
                // the internal state is updated.
                _playerListener(resultArray[0], resultArray);
            }
            if (_projectionPlayer != null)
            {
                switch (resultArray[0])
                {
                    case "onLoading":
                        _projectionPlayer.PlayerState = ProjectionPlayer.ProjectionPlayerState.onLoading;
                        break;
                    case "onStart":
                        _projectionPlayer.PlayerState = ProjectionPlayer.ProjectionPlayerState.onStart;
                        break;
                    case "onPause":
                        _projectionPlayer.PlayerState = ProjectionPlayer.ProjectionPlayerState.onPause;
                        break;
                    case "onCompletion":
                        _projectionPlayer.PlayerState = ProjectionPlayer.ProjectionPlayerState.onCompletion;
                        break;
                    case "onStop":
                        _projectionPlayer.PlayerState = ProjectionPlayer.ProjectionPlayerState.onStop;
                        break;
                    case "onSeekComplete":
                        // Parsed as int and widened to long; a non-numeric argument makes
                        // int.Parse throw a FormatException.
                        long process = int.Parse(resultArray[1]);
                        _projectionPlayer.ProcessSecond = process;
                        break;
                    case "onInfo":
                        // Msg records only the first number; the second is parsed but not stored.
                        int what = int.Parse(resultArray[1]);
                        int extra = int.Parse(resultArray[2]);
                        _projectionPlayer.Msg = what.ToString();
                        break;
                    case "onError":
                        // Only the first segment after the event name is kept as the message.
                        string erromsg = resultArray[1];
                        _projectionPlayer.PlayerState = ProjectionPlayer.ProjectionPlayerState.onError;
                        _projectionPlayer.Msg = erromsg;
                        break;
                    case "onVolumeChanged":
                        // The invariant culture makes "0.5" parse the same on devices whose locale
                        // uses a decimal comma.
                        _projectionPlayer.VolumValue = float.Parse(resultArray[1], CultureInfo.InvariantCulture);
                        break;
                    case "onPositionUpdate":
                        // Example: "onPositionUpdate_120_30" sets TotalSecond to 120 and
                        // ProcessSecond to 30.
                        _projectionPlayer.TotalSecond = int.Parse(resultArray[1]);
                        _projectionPlayer.ProcessSecond = int.Parse(resultArray[2]);
                        break;
                }
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Parsed view of one plugin device string in the form name_ip.
        /// </summary>
        public class LeLinkDeviceInfo
        {
            public string _infoStr;
            public string[] infoArray;
            /// <summary>
            /// Stays -1 until a browse result assigns the plugin's list position.
            /// </summary>
            public int index = -1;
            public string name;
            public string Ip;
            public bool isOnLine;
            public bool isConnected;
            public LeLinkDeviceInfo(string infoStr,bool online=true,bool connected=false)
            {
                Debug.Log(infoStr);
                // A null or empty string leaves every field at its default, including isOnLine
                // false whatever online was passed.
                if (!string.IsNullOrEmpty(infoStr))
                {
                    _infoStr = infoStr;
                    infoArray = infoStr.Split('_');
                    name = infoArray[0];
                    // A string without an underscore has no second element, so this index throws.
                    Ip = infoArray[1];
                    isOnLine = online;
                    isConnected = connected;
                }
               
            }
        }
        /// <summary>
        /// The body discards its argument, so the SendLog calls throughout this class produce no
        /// output.
        /// </summary>
        private void SendLog(object log)
        {
        }

        public void quit()
        {
            // Asks UIManager to close or step back from the form registered under
            // UIConstant.UserCenterPage.
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.UserCenterPage);
        }
    }
}
