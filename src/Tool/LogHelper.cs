/*
 * A thin logging layer over Unity's Debug log with tolerant formatting. It also has an upload call
 * that posts a log record to the server, and enums for log configuration.
 */
using System;
using System.Collections.Generic;
using ApplicationManager;
using Core;
using UnityEngine;

namespace Tool
{
    /// <summary>
    /// 日志打印与上传
    /// 参数可作格式化参数或标签
    /// </summary>
    public class LogHelper
    {
        public static void Log(string format, params string[] args)
        {
            Debug.Log(Format(format, args));
        }

        /// <summary>
        /// Same output as Log; both go to Debug.Log.
        /// </summary>
        public static void LogInfo(string format, params string[] args)
        {
            Debug.Log(Format(format, args));
        }

        public static void LogWarning(string format, params string[] args)
        {
            Debug.LogWarning(Format(format, args));
        }

        public static void LogError(string format, params string[] args)
        {
            Debug.LogError(Format(format, args));
        }

        /// <summary>
        /// 上传日志
        /// </summary>
        public static void UploadLog(string level, string info, string tag, string log, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            fields.Add("level", level);
            fields.Add("info", info);
            fields.Add("tag", tag);
            fields.Add("log", log);
            // Level, info, tag and log are sent as form fields to the app-log endpoint.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.DeviceObserverPostString.POST_appLog, true, false, callback, errorCallback, fields, 0);
        }

        private static string Format(string format, string[] args)
        {
            if (args == null || args.Length == 0)
            {
                // With no arguments the format is returned as is, so braces in a plain message are
                // never parsed.
                return format;
            }
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                // Placeholders that the arguments cannot fill make string.Format throw. The raw
                // format is then kept and the arguments appended, so ("x={0} y={1}", "1") gives
                // "x={0} y={1} 1".
                return format + " " + string.Join(" ", args);
            }
        }
    }

    /// <summary>
    /// 日志配置
    /// </summary>
    public class Loggers
    {
        public enum LOG_LEVEL
        {
            NONE,
            ERROR,
            LOG
        }

        public enum TARGET_BUILD
        {
            DEBUG,
            RELEASE
        }

        public enum TIME_TYPE
        {
            None,
            YMDHMSF,
            YMHHMS,
            HMSF,
            HMS
        }
    }
}
