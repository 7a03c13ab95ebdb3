/*
 * Sends HTTP requests through Unity's WWW class and returns the response text or an error message
 * through callbacks. wwwHttpRequestCore picks Post or Get. Those build a form body or a query
 * string, merge in headers, create the WWW and hand a SendWWW coroutine to FastCoroutine. SendWWW
 * polls the request once per frame. While retries remain, it restarts the request whenever
 * progress stalls for more than ten seconds, then calls exactly one of the two callbacks.
 * Exceptions thrown while a request is being built are caught, reported through the error callback
 * and logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Tool;
namespace Core
{
    /// <summary>
    /// 2019.4.18
    /// WWW请求核心
    /// </summary>
    public class WWWHttpCore
    {
        /// <summary>
        /// 请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="post">请求类型，post或者get</param>
        /// <param name="callback">请求成功时的回掉方法</param>
        /// <param name="errorCallback">请求错误回掉方法</param>
        /// <param name="fileds">填充form表单数据</param>
        /// <param name="head">头部信息</param>
        /// <param name="retry">重试次数</param>
        /// <returns></returns>
        public static void wwwHttpRequestCore(string url, bool post, Action<string> callback = null, Action<string> errorCallback = null,
            Dictionary<string, object> fileds = null, Dictionary<string, string> head = null, int retry = 3)
        {
            // A true flag sends fileds as a form body. A false flag appends them to the URL as
            // query parameters. The retry count is forwarded explicitly, so Post and Get never
            // fall back to their own defaults from here.
            if (post)
            {
                Post(url, fileds, head, callback, errorCallback, retry);
            }
            else
            {
                Get(url, fileds, head, callback, errorCallback,retry);
            }
        }


        /// <summary>
        /// [Post请求]
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postData">表单数据</param>
        /// <param name="header">头部信息</param>
        /// <param name="callback">返回成功回调</param>
        /// <param name="errcallback">返回不成功回掉</param>
        /// <param name="retry">重试次数</param>
        private static void Post(string url, Dictionary<string, object> postData, Dictionary<string, string> header, Action<string> callback, Action<string> errcallback, int retry = 30)
        {
            WWW www = null;
            try
            {
                WWWForm from = new WWWForm();
                if (postData != null)
                {
                    foreach (KeyValuePair<string, object> parms in postData)
                    {
                        // A null value is logged and skipped, so that key is left out of the form
                        // entirely rather than sent as an empty field.
                        if (parms.Value == null)
                        {
                            SendLog("POST key =" + parms.Key + " value is null", url);
                            continue;
                        }
                        // The check uses the exact runtime type. Strings become text fields and
                        // byte arrays become binary data. Anything else goes through
                        // Convert.ToString, so an int 5 is sent as the text "5".
                        if (parms.Value.GetType() == typeof(string))
                        {
                            from.AddField(parms.Key, parms.Value as string);
                        }
                        else if (parms.Value.GetType() == typeof(byte[]))
                        {
                            from.AddBinaryData(parms.Key, parms.Value as byte[]);
                        }
                        else
                        {
                            from.AddField(parms.Key, Convert.ToString(parms.Value));
                        }
                    }
                }
                // When the caller passes a header dictionary, the form's headers are written into
                // that same dictionary, so the caller's object is changed.
                if(header ==null)
                {
                    header = new Dictionary<string, string>();
                }
                // Form headers are applied last, so they overwrite any caller header with the same
                // name.
                foreach (KeyValuePair<string, string> parms in from.headers)
                {
                    header[parms.Key] = parms.Value;
                }
                www = new WWW(url, from.data, header);
                // The body bytes and headers are passed along so SendWWW can rebuild an identical
                // request when it retries.
                FastCoroutine.getSingleton().AddCoroutine(SendWWW(www, callback, errcallback,retry, from.data, header), false);
            }
            catch (Exception ex)
            {
                // The caller gets a fixed message; the exception text goes only to the log. A WWW
                // that was already created is disposed so it is not left running.
                errcallback?.Invoke("上传数据出错");
                SendLog("poster has error" + ex, url);
                if (www != null)
                {
                    www.Dispose();
                    www = null;
                }
                SendLogError("WWW POST Exception", url);
            }
        }
        /// <summary>
        /// [GET请求]
        /// </summary>
        /// <param name="url"></param>
        /// <param name="paramsData">get参数</param>
        /// <param name="header">头部信息</param>
        /// <param name="callback">请求成功回掉</param>
        /// <param name="errcallback">请求不成功回掉</param>
        /// <param name="retry">重试次数</param>
        private static void Get(string url, Dictionary<string, object> paramsData, Dictionary<string, string> header, Action<string> callback, Action<string> errcallback, int retry = 10)
        {
            WWW www = null;
            try
            {
                if (paramsData != null && paramsData.Count > 0)
                {
                    foreach (KeyValuePair<string, object> parms in paramsData)
                    {
                        // The first parameter is added with '?' and later ones with '&'; if the
                        // URL already contains '?', every parameter uses '&'. For example, "a"
                        // with {x:1, y:2} becomes "a?x=1&y=2". Only values are escaped, and a null
                        // value becomes an empty string through Convert.ToString.
                        if (!url.Contains("?"))
                        {
                            url = ApplicationManager.StringBuilderManager.getSingleton().AppendStringsFormat("{0}?{1}={2}", url, parms.Key, Uri.EscapeDataString(Convert.ToString(parms.Value)));
                        }
                        else
                        {
                            url = ApplicationManager.StringBuilderManager.getSingleton().AppendStringsFormat("{0}&{1}={2}", url, parms.Key, Uri.EscapeDataString(Convert.ToString(parms.Value)));
                        }
                    }
                }
                // Headers from a fresh WWWForm are merged into the caller's dictionary before the
                // request is created. With no header dictionary, the plain URL constructor is
                // used.
                if (header != null)
                {
                    WWWForm form = new WWWForm();
                    foreach (KeyValuePair<string, string> parms in form.headers)
                    {
                        header[parms.Key] = parms.Value;
                    }
                    www = new WWW(url, null, header);
                }
                else
                {
                    www = new WWW(url);
                }
                // Null data means any retry in SendWWW is also sent without a body.
                FastCoroutine.getSingleton().AddCoroutine(SendWWW(www, callback, errcallback,retry, null, header), false);
            }
            catch (Exception ex)
            {
                errcallback?.Invoke("数据请求出错");
                SendLog("Get has error:" + ex, url);
                if (www != null)
                {
                    www.Dispose();
                    www = null;
                }
                SendLogError("WWW GET Exception", url);
            }
        }

        /// <summary>
        /// Drives one request to completion. The timeout measures time since progress last changed,
        /// not total time. With retry 3, a request that keeps stalling is restarted three times,
        /// each after more than ten seconds without progress, and the fourth stall reports "请求超时".
        /// If the stall time exceeds the limit, the request keeps waiting as long as progress keeps
        /// moving.
        /// </summary>
        static IEnumerator SendWWW(WWW _w, Action<string> callback, Action<string> errcallback, int retry, byte[] data, Dictionary<string, string> header)
        {
            SendLog("SendWWW", _w.url);
            if (_w != null)
            {
                float timeOut = 10f;
                float curTime = Time.time;
                float lastProgressTime = curTime;
                float lastProgress = _w.progress;
                // The loop ends as soon as the request finishes or reports an error; yielding null
                // below makes it run once per frame.
                while (!_w.isDone && string.IsNullOrEmpty(_w.error))
                {
                    SendLog("www continue", _w.url);
                    curTime = Time.time;
                    // Any change in progress, up or down, resets the stall timer.
                    if (_w.progress != lastProgress)
                    {
                        lastProgressTime = curTime;
                        lastProgress = _w.progress;
                    }
                    else
                    {

                        if (curTime - lastProgressTime > timeOut)
                        {
                            if (retry > 0)
                            {
                                SendLog("SendWWW Time Out and retry count =" + retry, _w.url);
                                retry -= 1;
                                // The timer is reset so the replacement request gets a full ten
                                // seconds before it can be judged stalled.
                                lastProgressTime = curTime;
                                // The replacement is built from the same URL, body and headers,
                                // and only then is the stalled request disposed.
                                WWW stalled = _w;
                                _w = new WWW(stalled.url, data, header);
                                stalled.Dispose();
                            }
                            else
                            {
                                SendLog("SendWWW Time Out", _w.url);
                                errcallback?.Invoke("请求超时");
                                _w.Dispose();
                                _w = null;
                                yield break;
                            }
                        }

                        //超时 
                    }

                    yield return null;
                }

                SendLog("www isDone", _w.url);

                // Errors are checked before success, so a request that is done but has an error
                // still goes to errcallback. The caller gets a fixed message, and the details are
                // only logged.
                if (!string.IsNullOrEmpty(_w.error))
                {
                    errcallback?.Invoke("网络请求出错");
                    SendLog("SendWWW has error:" + _w.error, _w.url);
                    SendLogError("WWW Request return Error Msg", _w.url);
                }
                else if (_w.isDone)
                {
                    callback?.Invoke(_w.text);
                }
                // The request is disposed on both the success and the error path once the callback
                // has run.
                _w.Dispose();
                _w = null;
            }
        }
        /// <summary>
        /// Wraps the URL and the message in one line tagged "[WWWHttpCore]".
        /// </summary>
        private static void SendLog(object log, string url)
        {
            LogHelper.Log($"WWWHttpCore: URL = { url}; LogMsg = {log}", "[WWWHttpCore]");
        }

        private static void SendLogError(object err, string url)
        {
            // The message is cast with "as string", so a non-string argument is logged as null.
            LogHelper.LogError("WWWHttpCore: ErrMsg = {0}; url={1}", err as string, url);
        }
    }
}
