/*
 * Routes the app's logging. Log() tags each message with a ".[Type]_" prefix and either writes it
 * straight to a local log file or hands it to Unity's Debug output. A threaded Unity log callback,
 * hooked in the constructor and unhooked in Destroy, saves every warning, error and exception to
 * the same file and uploads those that carry the prefix. Unhandled exceptions are turned into
 * Debug errors so they take the same path. An upload sends device info plus the whole file, and on
 * success trims the file down to what was written during the upload.
 */
using System;
using UnityEngine;
using Core;
using Tool;
using static ApplicationManager.HttpWrapper;
using System.Collections.Generic;

namespace ApplicationManager
{
    /// <summary>
    /// LogManager管理器 用于日志信息打印、记录、上传等功能
    /// version 210309
    /// </summary>
    public class LogManager : Singleton<LogManager>
    {
        //是否在Release模式下显示log
        public bool ShowLog = false;
        /// <summary>
        /// A message that contains any of these substrings anywhere is dropped by Log(): it is
        /// neither saved nor printed.
        /// </summary>
        public List<string> blackLogList = new List<string>() {
            StringConstant.HTTPRequestString.DeviceObserverPostString.POST_appLog,
            StringConstant.HTTPRequestString.DeviceObserverPostString.POST_network,
            StringConstant.HTTPRequestString.DeviceObserverPostString.GET_timespan,
            StringConstant.HTTPRequestString.DeviceObserverPostString.GET_stemtimespan,
            StringConstant.HTTPRequestString.CourseObservePostString.POST_process
        };

        #region //LifeCycle 
        public LogManager()
        {
            // The threaded variant receives log calls from any thread, so the handler may run off
            // the main thread.
            Application.logMessageReceivedThreaded += OnLogMessageReceivedThreaded;
            AppDomain.CurrentDomain.UnhandledException += _OnUnresolvedExceptionHandler;
        }
        public override void Destroy()
        {
            Application.logMessageReceivedThreaded -= OnLogMessageReceivedThreaded;
            AppDomain.CurrentDomain.UnhandledException -= _OnUnresolvedExceptionHandler;
        }
        void OnLogMessageReceivedThreaded(String condition, String stackTrace, LogType type)
        {
            // Plain Log and Assert entries are ignored here because Log() writes those to the file
            // itself, so printing them does not save them twice.
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Warning)
            {
                try
                {
                    // Any failure while formatting or writing is swallowed, so a broken log file
                    // does not throw out of Unity's logging callback.
                    SaveLocalLog(Singleton<StringBuilderManager>.getSingleton().AppendStringsFormat("{0}_{1}:  \n堆栈信息:\n<----\n{2}\n---->\n", type.ToString(), condition, stackTrace));
                }
                catch (Exception)
                {
                }

                // Messages formatted by Log() begin with ".[", for example ".[Error]_timeout", so
                // they are uploaded. An error logged straight through Debug without that prefix is
                // only saved.
                if (condition.StartsWith(".["))
                {
                    //只有在condition标记为上传等级上传
                    UploadLocalLog(Singleton<StringBuilderManager>.getSingleton().AppendStringsFormat("[{0}]", type.ToString()), condition);
                }
            }
        }



        private void _OnUnresolvedExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // Re-logging as an error sends the exception through OnLogMessageReceivedThreaded,
            // which writes it to the local file.
            Debug.LogError(e.ExceptionObject);
        }
        /// <summary>
        /// 区分等级的日志打印
        /// </summary>
        public void Log(string logMsg, LogType logType)
        {
            //黑名单log 不打
            if (CheckHasBlackList(logMsg))
            {
                return;
            }

            // Assert is labelled Info, so Log("x", LogType.Assert) becomes ".[Info]_x", while
            // LogType.Error gives ".[Error]_x".
            logMsg = Singleton<StringBuilderManager>.getSingleton().AppendStringsFormat(".[{0}]_{1}",
                            logType == LogType.Assert ? "Info" : logType.ToString(), logMsg);
            #region Log Type
            switch (logType)
            {
                //普通Log
                case LogType.Log:
                    {
                        SaveLocalLog(logMsg);
                        // The message is already on disk at this point; ShowLog only decides
                        // whether it also reaches the console.
                        if (!ShowLogAtRelease())
                        {
                            return;
                        }
                        Debug.Log(logMsg);
                    }
                    break;
                //断言Assert
                case LogType.Assert:
                    {
                        SaveLocalLog(logMsg);
                        if (!ShowLogAtRelease())
                        {
                            return;
                        }
                        Debug.Log(logMsg);
                    }
                    break;
                //警告Warning
                case LogType.Warning:
                    {
                        // Warning, Error and Exception are not saved here. Printing them fires the
                        // Unity callback, which saves and uploads them.
                        Debug.LogWarning(logMsg);
                    }
                    break;
                //错误Error
                case LogType.Error:
                    {
                        Debug.LogError(logMsg);
                    }
                    break;
                //Exception异常
                case LogType.Exception:
                    {
                        Debug.LogError(logMsg);
                    }
                    break;
            }
            #endregion
        }
        //日志前附加上时间
        private string AppendLogTime(string log)
        {
            // The newline sits inside the time format, so each entry starts on its own line, for
            // example "\n14:03:07.125  .[Log]_x".
            return Singleton<StringBuilderManager>.getSingleton().AppendStringsFormat("{0}  {1}",
                DateTime.Now.ToString("\nHH:mm:ss.fff"), log);
        }
        #endregion

        #region Method
        public void OnApplicationStart()
        {
            UploadLocalLog("[OnStart]", "OnApplicationStart");
        }
        //log切换时 存储上传的log日志
        private void UploadLocalLog(string level, string Log)
        {
            //读取本地存留的log文件 拼接log内容 上传
            string localLog = GetLocalLogData() ?? string.Empty;
            // Device info goes first, followed by the snapshot of the file read just above.
            string logInfo = Singleton<StringBuilderManager>.getSingleton().AppendStringLine
                (GetDeviceInfo(), localLog);

            LogHelper.UploadLog(level, logInfo, string.Empty, Log,
                (HttpMsg msg) =>
                {
                    //只清除已上传的部分 保留上传期间新写入的log
                    string newLog = GetLocalLogData() ?? string.Empty;
                    ClearLocalLog();
                    // If the file still begins with the uploaded snapshot, only the tail written
                    // since then is kept after the clear marker: a snapshot "AB" and current
                    // content "ABC" leave "Clear at …" followed by "C". Otherwise everything is
                    // dropped.
                    if (newLog.StartsWith(localLog, StringComparison.Ordinal))
                        FileHelper.WriteStream(StringConstant.LogFilePath, newLog.Substring(localLog.Length), true);
                }, (string err) =>
                {
                    // On failure the file is left untouched, so the next upload sends its content
                    // again.
                    LogHelper.Log("LogHelper.UploadLog Falied err={0}", err);
                });
        }
        public void ClearLocalLog()
        {
            // Overwrites rather than appends, leaving only a "Clear at HH:mm:ss.fff" marker in the
            // file.
            FileHelper.WriteStream(StringConstant.LogFilePath,
                Singleton<StringBuilderManager>.getSingleton().AppendStrings("Clear at ", DateTime.Now.ToString("HH:mm:ss.fff")), false);
        }
        public string GetLocalLogData()
        {
            //读取本地存储文件
            return FileHelper.ReadStream(StringConstant.LogFilePath);
        }
        public void SaveLocalLog(string log)
        {
            // Appends, so the file grows until a successful upload or ClearLocalLog rewrites it.
            FileHelper.WriteStream(StringConstant.LogFilePath, AppendLogTime(log), true);
        }
        //返回log上传时附带的设备信息
        private string GetDeviceInfo()
        {
            return Singleton<StringBuilderManager>.getSingleton().AppendStringsFormat(" \n当前可用内存:{0};\n 进程占用内存:{1};\n 设备总内存:{2};\n 设备模型:{3};\n 设备名称:{4};\n",
                PluginWrap.GetAvailableMemory(), PluginWrap.GetCurrentProcessMemory(), DeviceHelper.GetDeviceMemory(), SystemInfo.deviceModel, SystemInfo.deviceName);
        }
        //是否有黑名单 不存log  并且不打印
        private bool CheckHasBlackList(string log)
        {
            // Null or empty messages are treated as blacklisted and dropped.
            if (string.IsNullOrEmpty(log))
            {
                return true;
            }
            for (int i = 0; i < blackLogList.Count; i++)
            {
                if (log.Contains(blackLogList[i]))
                {
                    return true;
                }
            }
            return false;
        }
        public bool ShowLogAtRelease()
        {
            return ShowLog;
        }
        #endregion
    }
}
