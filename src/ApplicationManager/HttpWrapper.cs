/*
 * Sends HTTP requests through either the WWWHttpCore path or the BestHttpCore path, chosen by
 * useWWW, and parses the JSON replies into HttpMsg objects whose code "200" means success. The
 * higher-level entry points build an argument dictionary and callbacks, then all call HttpRequest.
 * HttpRequestWithArgs decodes a packed argument string and reports results as Notification posts.
 * The LuaCallCShap methods and HttpRequestCombineUrl serve typed callers, with HttpRequestRetunMsg
 * adding a retry on unreadable replies. When needToken is set, HttpRequest first takes a timestamp
 * and builds a token header from the stored user account and token before the request is sent.
 */
using BestHTTP;
using System;
using System.Collections;
using System.Collections.Generic;
using Tool;
using UnityEngine;
using Core;
using XLua;
using LitJson;
using static ApplicationManager.HttpWrapper;

namespace ApplicationManager
{
    /// <summary>
    /// http请求websocket发送wrapper类
    /// </summary>
    /// 

    [Hotfix]
    public class HttpWrapper : Singleton<HttpWrapper>
    { 
        /// <summary>
        /// 是否启用www库，false使用Best
        /// </summary>
        public bool useWWW = true;

        #region
        /// <summary>
        /// Returns the value stored under key in its string form; data must be a JsonData object
        /// that holds key.
        /// </summary>
        public string GetJsonData(LitJson.JsonData data, string key) {
            return data[key].ToString();
        }
        /// <summary>
        /// 最后一次同步服务器时间
        /// </summary>
        public DateTime LastTimeSpan {
            // Computed again on every read from DateHelper.GetTimeStamp(true), passed through its
            // decimal string form into ConvertIntDateTime; nothing is stored on the wrapper.
            get {
                long timespan = DateHelper.GetTimeStamp(true);
                return DateHelper.ConvertIntDateTime(timespan.ToString());
            }
        }
        /// <summary>
        /// 请求http返回的时间戳
        /// </summary>
        /// <param name="url"></param>
        /// <param name="callback"></param>
        /// <param name="errorCallback"></param>
        public void GetRequestReturnTimeSpan(string url, Action<string> callback, Action<string> errorCallback = null)
        {
            // Without a network the request is never sent, and only errorCallback hears about it.
            if (NetworkHelper.CheckNetwork())
            {
                // The start time is taken before the request goes out, so the callback reports
                // round-trip wall-clock milliseconds. For example, sent at 10:00:00.000 and
                // answered at 10:00:00.250 gives "250". The reply body itself is ignored.
                DateTime startTime = System.DateTime.Now;
                // This is a GET with no token header and no fields, and it passes a retry count of
                // 1 to the transport layer.
                HttpRequest(url, false, false, (resp) =>
                {
                    TimeSpan span = System.DateTime.Now - startTime;
                    if (callback != null)
                        callback(span.TotalMilliseconds.ToString());
                },
                errorCallback, null, 1);
            }
            else
            {
                if (errorCallback != null) errorCallback("没有网络");
            }

        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <param name="callback"></param>
        public void GetTimeSpan(Action<string> callback)
        {
            // With a null callback nothing is computed at all.
            if (callback == null) return;
            // The callback runs synchronously, before this method returns; HttpRequest relies on
            // this to build the token and send at once.
            long timespan = DateHelper.GetTimeStamp(true);
            callback(timespan.ToString());
        }

        /// <summary>
        /// 图片上传
        /// </summary>
        public void UploadTexture(Texture2D texture, Action<HttpMsg> Callback, Action<string> ErrorCallback)
        {
            string url = StringConstant.HTTPRequestString.UserCenterRequestString.POST_avatar;
            // POST with a token header and a uid field taken from the logged-in account, plus a
            // "file" entry holding the JPG bytes. HttpRequestRetunMsg merges uid into the same
            // dictionary as the file entry. Up to 3 extra attempts are made if a reply cannot be
            // parsed.
            HttpRequestCombineUrl(url, true, true, Callback,ErrorCallback,new Dictionary<string, string> { { "uid", LoginUserManager.getSingleton().GetUserAccount() } },3, new Dictionary<string, object> { { "file", texture.EncodeToJPG() } });
        }
        /// <summary>
        /// 延迟
        /// </summary>
        /// <param name="second"></param>
        /// <param name="retry"></param>
        /// <returns></returns>
        static IEnumerator RetryWait(float second, Action retry)
        {
            // Only runs when started as a coroutine. WaitForSeconds uses scaled game time, and
            // after that wait retry is invoked once.
            yield return new WaitForSeconds(second);
            retry();
        }
        /// <summary>
        /// 请求http，返回jsonMessage规定的wrapper
        /// 使用前检查websocket是否关闭
        /// </summary>
        /// <param name="url"></param>
        /// <param name="post">true=>post;false=>get</param>
        /// <param name="args"></param>
        /// <param name="callback"></param>
        /// <param name="errorCallback"></param>
        /// <returns></returns>
        public void HttpRequestWithArgs(string url, bool post, bool needToken = true, string callbackId = null, string errorCallbackId = null, string argStr = null, int retry = 3)
        {
            //argStr "arg1:arg1_arg2:arg2" 下划线相连 冒号拆分键值
            Dictionary<string, object> dic = null;
            // Example: "a:1_b:x_y" splits on '_' into "a:1", "b:x" and "y". This gives a→"1" and
            // b→"x", and then "y" has no colon, so it is appended to b to make "x_y". In "c:1:2"
            // only "1" is kept, and a colonless segment before any key is dropped.
            if (argStr != null)
            {
                string[] arg = argStr.Split('_');
                dic = new Dictionary<string, object>();
                string lastKey = null;
                for (int i = 0; i < arg.Length; i++)
                {
                    string[] key = arg[i].Split(':');
                    if (key.Length < 2)
                    {
                        //无冒号的一段是上一个值里下划线后的部分
                        if (lastKey != null)
                            dic[lastKey] = dic[lastKey] + "_" + arg[i];
                        continue;
                    }
                    lastKey = key[0];
                    // Dictionary.Add throws ArgumentException if the same key appears twice in
                    // argStr.
                    dic.Add(key[0], key[1]);
                }
            }
            // ErrorCallback is declared before the success lambda, which only reads it when a
            // reply arrives. A non-200 reply can therefore reach the error handler that is
            // assigned further down.
            Action<string> callback = null;
            Action<string> ErrorCallback = null;
            if (!string.IsNullOrEmpty(callbackId))
            {
                callback = (resp) =>
                {
                    //将结果转化为Message，然后抛出
                    HttpMsg message = GetHttpMsgStr(resp);
                    // A reply counts as success only if it parses and its code is exactly "200".
                    if (message != null && message.code == "200")
                    {
                        // The message is posted under the hash of callbackId, and then the
                        // observers for both ids are removed. Each registration therefore fires at
                        // most once.
                        Notification.getSingleton().Post(callbackId.GetHashCode(), message);
                        Notification.getSingleton().RemoveObservers(callbackId.GetHashCode());
                        if (errorCallbackId != null)
                            Notification.getSingleton().RemoveObservers(errorCallbackId.GetHashCode());
                    }
                    else
                    {
                        // When errorCallbackId is empty, ErrorCallback stays null and a failed
                        // reply is dropped without any notice.
                        if (ErrorCallback != null)
                            ErrorCallback(message == null ? "msg is null" : message.msg);
                    }
                };
            }

            if (!string.IsNullOrEmpty(errorCallbackId))
            {
                ErrorCallback = (err) =>
                {
                    // The error string is posted under the hash of errorCallbackId, and then both
                    // observer lists are cleared.
                    Notification.getSingleton().Post(errorCallbackId.GetHashCode(), err);
                    if (callbackId != null)
                        Notification.getSingleton().RemoveObservers(callbackId.GetHashCode());
                    Notification.getSingleton().RemoveObservers(errorCallbackId.GetHashCode());
                };
            }
            // callback and ErrorCallback are still null here when their ids were empty.
            HttpRequest(url, post, needToken, callback, ErrorCallback, dic,retry);
        }

        public void LuaCallCShapHttpRequestCombineUrl(string suburl, bool post, bool needToken = true, Action<HttpMsg> callback = null, Action<string> errorCallback = null, HttpArgsData args = null, int retry = 3)
        {
            // Adds StringConstant.HTTPRequestHead to suburl, then takes the same path as
            // LuaCallCShapHttpRequest.
            LuaCallCShapHttpRequest(CombineUrl(suburl), post, needToken, callback, errorCallback, args, retry);
        }
        public void LuaCallCShapHttpRequest(string url, bool post, bool needToken = true, Action<HttpMsg> callback = null, Action<string> errorCallback = null, HttpArgsData args = null, int retry = 3)
        {
            // args.argsDic goes in as the binary dictionary with no separate fields, so nothing is
            // merged and the Lua-built entries are sent unchanged.
            HttpRequestRetunMsg(url, post, needToken, callback, errorCallback, null, retry, args == null ? null : args.argsDic);
        }

        public void HttpRequestCombineUrl(string url, bool post, bool needToken,Action<HttpMsg> Callback, Action<string> ErrorCallback, Dictionary<string, string> fileds = null, int errorCount = 3, Dictionary<string, object> binarys = null)
        {
            HttpRequestRetunMsg(CombineUrl(url), post, needToken, Callback, ErrorCallback, fileds, errorCount, binarys);
        }
        /// <summary>
        /// Copies fileds into binarys, creating binarys if needed, and writes into the caller's
        /// dictionary; a field replaces a binary entry with the same key. On a retry the same
        /// fileds are written again over identical keys.
        /// </summary>
        private void HttpRequestRetunMsg(string url, bool post, bool needToken, Action<HttpMsg> Callback, Action<string> ErrorCallback, Dictionary<string, string> fileds, int retry, Dictionary<string, object> binarys = null)
        {
            if (fileds != null)
            {
                if (binarys == null)
                {
                    binarys = new Dictionary<string, object>();
                }
                foreach (var item in fileds)
                {
                    binarys[item.Key] = item.Value;
                }
            }

            HttpRequest(url, post, needToken, (resp) =>
            {
                HttpMsg msg = GetHttpMsgStr(resp);
                // A null msg means the body was empty or unparseable. With retry 3 the request is
                // sent again at 2, 1 and 0, so up to four sends happen at this level, on top of
                // any transport retries.
                if (msg == null && retry > 0)
                {
                    HttpRequestRetunMsg(url, post, needToken, Callback, ErrorCallback, fileds, retry - 1, binarys);
                }
                else if (msg != null && msg.code == "200")
                {
                    if (Callback != null)
                        Callback(msg);
                }
                else
                {
                    // Reached for a non-200 code, or for an unparseable reply once retry hits 0; a
                    // fixed message stands in when there is no msg.
                    if (ErrorCallback != null)
                        ErrorCallback(msg == null ? "网络请求出错" : msg.msg);
                }
            }, ErrorCallback, binarys, retry);
        }


        public void HttpRequest(string url, bool post, bool needToken, Action<string> Callback, Action<string> ErrorCallback, Dictionary<string, object> fileds,int retry)
        {
            LogHelper.LogInfo("[HttpWrapper] HttpRequest start Request , url = {0}", url);
            if (!useWWW)
            {
                // The request is only built here. The token header must be added before Send, so
                // sending happens inside the timestamp callback.
                HTTPRequest request = BestHttpCore.HttpRequestCore(url, post, (resp) => { if (Callback != null) Callback(resp.DataAsText); }, ErrorCallback, fileds, retry);

                GetTimeSpan((timespan) =>
                {
                    if (needToken)
                        request.AddHeader("token", GetToken(timespan));
                    request.Send();
                });
            }
            else
            {

                GetTimeSpan((timespan) =>
                {
                    // headers stays null when no token is needed.
                    Dictionary<string, string> headers = null;
                    if (needToken) {
                        headers = new Dictionary<string, string>();
                        headers.Add("token", GetToken(timespan));
                    }
                   WWWHttpCore.wwwHttpRequestCore(url, post, Callback, ErrorCallback, fileds, headers, retry);
                });
            }
        }

        /// <summary>
        /// 返回Http数据对象
        /// </summary>
        /// <param name="resp"></param>
        /// <returns></returns>
        HttpMsg GetHttpMsg(HTTPResponse resp)
        {
            // Reads the reply body as text and parses it the same way as GetHttpMsgStr.
            return GetHttpMsgStr(resp.DataAsText);
        }
        public HttpMsg GetHttpMsgStr(string respText) {
            // The try block also covers the HttpMsg constructor, so an exception from reading the
            // code field yields null as well.
            try
            {
                LogHelper.Log("GetHttpMsgStr respText {0}", respText);
                if (!string.IsNullOrEmpty(respText))
                {

                    JsonData data = LitJson.JsonMapper.ToObject(respText);
                    return new HttpMsg(data);
                }
                // An empty or null body returns null, and the callers treat that as "retry or
                // fail".
                return null;
            }
            catch (Exception e)
            {
                LogHelper.LogError("GetHttpMsgStr err:{0} ; respText = {1}", e.ToString(), respText);
                return null;
            }
        }
        public string CombineUrl(string suburl)
        {
            // Plain concatenation with no slash added or trimmed, so the head and suburl must
            // already join correctly.
            return string.Format("{0}{1}", StringConstant.HTTPRequestHead, suburl);
        }

        /// <summary>
        /// 获取请求token
        /// </summary>
        /// <returns></returns>
        string GetToken(string timespan)
        {
            string uid = string.Empty;
            string token = string.Empty;
            // The account and token are read only when UserDataManager confirms both are present.
            if (UserDataManager.CheckUserAccount() && UserDataManager.CheckUserToken())
            {
                uid = LoginUserManager.getSingleton().GetUserAccount();
                token = UserDataManager.GetUserToken();
            }

            // If either piece is missing the header value is empty, and a warning is logged.
            if (string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(token))
            {
                LogHelper.LogWarning("Not Exist User Info Please Login first id ={0}", uid);
                return string.Empty;
            }
            // The final value is derived from uid, the request timestamp and the stored token, so
            // each request gets a token tied to its own timestamp.
            token = CodeHelper.GetToken(uid, timespan, token);
            return token;
        }
        /// <summary>
        /// jsondata的封装
        /// 包含code，msg和result
        /// </summary>
        public class HttpMsg
        {
            /// <summary>
            /// Wraps a JsonData that may be null and resolves paths of keys against it.
            /// </summary>
            public class JsonDataWrap
            {
                public JsonData json;
                public JsonDataWrap(JsonData jsonData)
                {
                    json = jsonData;
                }
                /// <summary>
                /// 数据数量
                /// </summary>
                public int Count
                {
                    get
                    {
                        // Throws NullReferenceException when json is null, as it is for the
                        // default resultWrap of a reply with no result.
                        return json.Count;
                    }
                }

                /// <summary>
                /// 获取一个json返回一个string
                /// 0-1000都会按顺序组装返回，遇到第一个空值就返回
                /// </summary>
                /// <param name="keys"></param>
                /// <returns></returns>
                public string GetStringByParam(params string[] keys)
                {
                    // Resolves the path twice, once for the check and once for the text. When the
                    // path ends at null the result is an empty string.
                    if (GetJsonByParam(keys).json != null)
                    {
                        return GetJsonByParam(keys).json.ToString();
                    }
                    return string.Empty;
                }

                /// <summary>
                /// 获取一个json返回一个Jsonwrap
                /// 0-1000都会按顺序组装返回，遇到第一个空值就返回
                /// </summary>
                /// <param name="keys"></param>
                /// <returns></returns>
                public JsonDataWrap GetJsonByParam(params string[] keys)
                {
                    // The key-path walk is done by CodeHelper.GetJsonValueByParamKeys; the result
                    // is always wrapped, even when it is null.
                    return new JsonDataWrap(CodeHelper.GetJsonValueByParamKeys(json, keys));
                }
            }
            public JsonData msgJson;           //当前msjson，同时存了其他信息
            public string code;            //请求编号
            public JsonData result;        //返回的json串
            public string msg;             //返回的讯息
            public string resultStr;       //result的字符串模式
            /// <summary>
            /// The default wrapper keeps resultWrap non-null when the reply has no result.
            /// </summary>
            public JsonDataWrap resultWrap = new JsonDataWrap(null);//result的包装对象

            public HttpMsg(LitJson.JsonData jsonData)
            {
                if (jsonData != null)
                {
                    this.msgJson = jsonData;
                    // The code is read on every non-null reply, and its string form is what
                    // callers compare with "200".
                    this.code = jsonData["code"].ToString();
                    if (jsonData["result"] != null)
                    {
                        this.result = jsonData["result"];
                        // resultStr keeps the JSON text of result, and it stays null when result
                        // is absent.
                        this.resultStr = this.result.ToJson().ToString();
                        this.resultWrap = new JsonDataWrap(this.result);
                    }
                    if (jsonData["msg"] != null)
                    {
                        this.msg = jsonData["msg"].ToString();
                    }
                    else
                    {
                        this.msg = string.Empty;
                    }
                }
                else
                {
                    // A null input gives code "700", which never equals "200", so such a message
                    // always takes the failure branch.
                    this.code = "700";
                    this.result = null;
                    this.resultStr = "null";
                    this.msg = "Get HTTPMsg Error";
                }
            }
            /*
                对外暴露的接口
            */
            public JsonDataWrap GetDataWrapFromResult(params string[] keys) {
                // Path lookup inside result, for example GetDataWrapFromResult("list","0").
                return resultWrap.GetJsonByParam(keys);
            }
            public string GetStringFromResult(params string[] keys) {
                return resultWrap.GetStringByParam(keys);
            }
        }

        /// <summary>
        /// Holds named request arguments for callers such as Lua; LuaCallCShapHttpRequest sends
        /// argsDic as the request body entries.
        /// </summary>
        public class HttpArgsData
        {
            public Dictionary<string, object> argsDic;
            public HttpArgsData()
            {
                argsDic = new Dictionary<string, object>();
                argsDic = new Dictionary<string, object>();
            }
            public HttpArgsData(params string[] keyvaluePair)
            {
                argsDic = new Dictionary<string, object>();
                argsDic = new Dictionary<string, object>();
                for (int i = 0; i < keyvaluePair.Length; i++)
                {
                    // Each item must look like "key:value". An item with no colon throws
                    // IndexOutOfRangeException at key[1], and text after a second colon is
                    // dropped.
                    var key = keyvaluePair[i].Split(':');
                    argsDic.Add(key[0], key[1]);
                }
            }
            public void AddArg(string key, object value) {
                // Dictionary.Add throws if the key was already added, whether through the
                // constructor or an earlier AddArg.
                argsDic.Add(key, value);
            }
        }
        #endregion
    }
}
