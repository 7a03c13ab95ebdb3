/*
 * Downloads a file from a URL to a local path and hands back the bytes, either through a
 * frame-by-frame WWW coroutine or a streamed BestHTTP request, depending on usewww. The public
 * entry points first look up a local record of the URL and a stored completion percent for the
 * save path, and skip the network when both say the file is already complete. The ...ByKey
 * variants also keep the last save path in PlayerPrefsHelper under a caller key, and delete the
 * previous file when that path changes. All coroutines run on the FastCoroutine singleton. Retries
 * re-enter the same download method with one fewer attempt, so each attempt gets fresh request and
 * timer state.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BestHTTP;
using Tool;

namespace ApplicationManager
{
    /// <summary>
    /// Shared singleton. Every download path goes through it, so usewww applies to all callers at
    /// once.
    /// </summary>
    public class DownloadManager : Core.Singleton<DownloadManager>
    {
        /// <summary>
        /// Chooses the backend for DownloadFile and DownloadAndGetFile: true sends them to
        /// DownloadFilewww, false to HTTPRequestDownLoad.
        /// </summary>
        public bool usewww = true;
        /// <summary>
        /// One-second wait reused by DownloadFilewwwIe between writing the file and reporting
        /// completion.
        /// </summary>
        WaitForSeconds WaitForSeconds = new WaitForSeconds(1);
        
        #region 下载方法--HTTPRequest
        /// <summary>
        /// 请求下载文件
        /// </summary>
        public HTTPRequest HTTPRequestDownLoad(string url, string savePath, Action<float> downloadProcess, Action<byte[]> finishCallback, Action<string> ErrorCallback = null, int TryCount = 3, float perprocessOverTime = 30)
        {
            // Streams the response to savePath in 1 MB fragments and collects the bytes in memory.
            // A watchdog coroutine aborts and retries when progress stalls, and erroraction
            // retries after a 3 second pause on failures. TryCount counts the retries left, so the
            // default of 3 allows up to four attempts. The returned request belongs to the first
            // attempt only, because each retry builds a new HTTPRequest.
            SendLog(string.Format("HTTPRequestDownLoad 下载初始化 url = {0};", url));
            string errStr = String.Empty;
            // One-element list shared by reference with DownloadingChecking and OnProgress. Index
            // 0 holds the latest progress fraction, and setting it to 1 lets the watchdog loop
            // end.
            List<float> processValue = new List<float>() {0};
            byte[] datas = new byte[0];
            HTTPRequest request = null;
            // Stall handler for this attempt. It aborts the request, which the response callback
            // then ignores, and deletes the partial file. It then restarts at once with one fewer
            // try, or reports a timeout when no tries are left.
            IEnumerator checkdownloadIe = DownloadingChecking(perprocessOverTime, processValue, () =>
            {
                if (null != request)
                    request.Abort();
                Tool.FileHelper.RemoveFile(savePath);
                if (TryCount > 0)
                    HTTPRequestDownLoad(url, savePath, downloadProcess, finishCallback, ErrorCallback, TryCount - 1, perprocessOverTime);
                else if (null != ErrorCallback)
                    ErrorCallback("下载进度超时");
            });
            // Shared failure path for finish errors and exceptions. It stops the watchdog first so
            // that it cannot start a second retry alongside this one. errStr collects every
            // attempt's error, so the final ErrorCallback gets the whole history.
            Action<string> erroraction = err =>
            {
                Core.Singleton<Core.FastCoroutine>.getSingleton().RemoveCoroutine(checkdownloadIe);
                processValue = null;
                if (TryCount > 0)
                {
                    checkdownloadIe = null;
                    errStr += "TryIndex = " + TryCount + "  :  " + err + "  ;";
                    TryCount--;
                    // The partial file must be removed before retrying, because fragments are
                    // written in Append mode and would otherwise pile onto the old bytes.
                    Tool.FileHelper.RemoveFile(savePath);
                    Core.Singleton<Core.FastCoroutine>.getSingleton()
                        .AddCoroutine(RetryWait(3, () =>
                        {
                            HTTPRequestDownLoad(url, savePath, downloadProcess, finishCallback, ErrorCallback, TryCount, perprocessOverTime);
                        }));
                    SendLog(string.Format("下载报错, err = {0};  TryCount = {1}; url ={2}", err, TryCount, url));
                    SendLogError("HTTPRequestDownLoad 下载出错重试");
                }
                else
                {
                    if (null != ErrorCallback)
                        ErrorCallback(errStr);
                    SendLogError("HTTPRequestDownLoad 下载出错执行出错回调");
                } 
            };
            // With streaming on, this callback can run several times, once per batch of fragments,
            // and each run appends that batch to the file and to datas.
            request = new HTTPRequest(new Uri(url),
                (req, resp) =>
                {
                    //超时中止的请求由超时回调重试
                    if (req.State == HTTPRequestStates.Aborted)
                        return;
                    try
                    {
                        List<byte[]> fragments = resp.GetStreamedFragments();
                        using (FileStream fs = new FileStream(savePath, System.IO.FileMode.Append))
                        {
                            foreach (var fragment in fragments)
                            {
                                fs.Write(fragment, 0, fragment.Length);
                                datas = datas.Concat(fragment).ToArray();
                            }
                        }
                        // The final callback hands the response to BestHttpCore.OnRequestFinished,
                        // with a success action and erroraction to call.
                        if (resp.IsStreamingFinished)
                        {
                            BestHttpCore.OnRequestFinished(req, resp, (response) =>
                            {
                                SendLog("HTTPRequestDownLoad 下载完成");
                                // Setting progress to 1 and then removing the watchdog makes sure
                                // it cannot fire a timeout after success.
                                processValue[0] = 1;
                                if (null != downloadProcess)
                                    downloadProcess(1);
                                if (null != finishCallback)
                                    finishCallback(datas);
                                Core.Singleton<Core.FastCoroutine>.getSingleton().RemoveCoroutine(checkdownloadIe);
                                processValue = null;

                            },erroraction);
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions from file writing or fragment handling go into erroraction,
                        // so they use the same retry count as request errors.
                        if (null != erroraction)
                            erroraction(e.ToString());
                        SendLog(e);
                        SendLogError("HTTPRequestDownLoad 下载出错执行异常回调");
                    }
                });
            // Skips updates once processValue has been cleared by a success or failure. For
            // example, 524288 of 2097152 bytes gives 0.25.
            request.OnProgress = ((req, downloaded, length) =>
            {
                if (null == processValue)
                    return;
                processValue[0] = (float) downloaded/length;
                if (null != downloadProcess)
                    downloadProcess(processValue[0]);
            });
            // Streaming with 1048576-byte fragments keeps the file growing in chunks, and
            // DisableCache makes every retry fetch from the network.
            request.UseStreaming = true;
            request.StreamFragmentSize = 1024 * 1024;
            request.DisableCache = true;
            request.Send();
            SendLog("HTTPRequestDownLoad 开始下载 url="+url);
            // The watchdog starts only after Send, and its first check still reads progress 0.
            Core.Singleton<Core.FastCoroutine>.getSingleton().AddCoroutine(checkdownloadIe);
            return request;
        }


        /// <summary>
        /// 重试等待
        /// </summary>
        static IEnumerator RetryWait(float second, Action retry)
        {
            // Used by erroraction to hold each retry back for the given number of seconds before
            // calling it.
            yield return new WaitForSeconds(second);
            retry();
        }
        #endregion

        #region 检查下载进度
        /// <summary>
        /// 检查下载进度
        /// </summary>
        /// <param name="overTimeSecond">下载进度不更新超时检查 超过限定时间执行超时回调 执行超时回调后不再执行进度检查</param>
        /// <param name="processValue">下载进度值 只检查下载进度索引0值 至于传集合的原因可能只是为了引用类型</param>
        /// <param name="overTimeAction">下载进度超时执行的超时回调</param>
        IEnumerator DownloadingChecking(float overTimeSecond, List<float> processValue,Action overTimeAction)
        {
            // Polls once a second. h_value is the highest progress seen so far, and h_timeIndex
            // counts consecutive checks with no increase. With overTimeSecond 30, the handler
            // fires when the count reaches 31. The loop exits when progress reaches 1, when the
            // list is null or empty, or on the pass after the timeout, because enable is then
            // false.
            float h_value = 0;
            int h_timeIndex = 0;
            var waitForOneSeconds =new WaitForSeconds(1);
            bool enable = true; 
            while (h_value < 1)
            {
                if (enable && null != processValue && processValue.Count >= 1)
                {
                    // Progress starts at 0 and equals h_value, so the stall count begins with the
                    // very first check.
                    if (h_value < processValue[0])
                    {
                        h_value = processValue[0];
                        h_timeIndex = 0;
                    }
                    else
                    {
                        h_timeIndex += 1;
                        SendLog("DownloadingChecking 下载进度未更新 持续时间:"+h_timeIndex+"秒,当前进度"+processValue[0]+"%");
                    }
                    yield return waitForOneSeconds;
                    if (h_timeIndex > overTimeSecond)
                    {
                        if (null != overTimeAction)
                            overTimeAction();
                        enable = false;
                        SendLogError("DownloadingChecking 下载进度超时，执行超时回调");
                    }
                    continue;
                }
                break;
            }
            processValue = null;
        }
        #endregion

        #region 下载方法 --www
        /// <summary>
        /// 从指定的url下载文件保存到本地制定路径,默认失败重试3次
        /// </summary>
        /// <param name="countDownTime">下载超时时间</param>
        /// <param name="retryTimes">重试次数</param>
        public void DownloadFileByKey(string key, string url, string savepath, Action<float> processCallback, Action callback,
            Action<string> errorcallback, float countDownTime = 30f, int retryTimes = 3)
        {
            // If the key already points at a different path, that old file is deleted first. The
            // key is rewritten only after the download succeeds, so a failed download leaves the
            // key pointing at a path whose file may be gone.
            if (PlayerPrefsHelper.GetString(key) != null && PlayerPrefsHelper.GetString(key) != savepath)
            {
                FileHelper.RemoveFile(PlayerPrefsHelper.GetString(key));
            }
            DownloadFile(url, savepath, processCallback, () =>
            {
                PlayerPrefsHelper.SaveString(key, savepath);
                if (null != callback)
                    callback();
            }, errorcallback, countDownTime, retryTimes);
        }

        /// <summary>
        /// 从指定的url下载文件保存到本地制定路径,默认失败重试3次
        /// </summary>
        /// <param name="countDownTime">下载超时时间</param>
        /// <param name="retryTimes">重试次数</param>
        public void DownloadFile(string url, string savepath, Action<float> processCallback, Action callback,
            Action<string> errorcallback, float countDownTime = 30f, int retryTimes = 3)
        {
            // The skip needs all of these: the URL is in the local record, the file exists, and
            // its stored percent is exactly 1. If the URL is recorded but the file is not
            // complete, any leftover file is deleted before downloading.
            if (DeviceHelper.CheckLocalStringExist(url))
            {
                if (FileHelper.CheckFileExist(savepath) && UserDataManager.GetDownloadPercent(savepath) == 1)
                {
                    // 本地已存在
                    SendLog(string.Format("DownloadFile 本地已存在,从本地取 url={0};savepath={1}",url,savepath));
                    if (null != processCallback)
                        processCallback(1);
                    if (null != callback)
                        callback();
                    return;
                }
                else
                {
                    // 本地不存在
                    SendLog(string.Format("DownloadFile 本地不存在 开始下载 url={0};savepath={1}",url,savepath));
                    FileHelper.RemoveFile(savepath);
                }
            }
            // The URL is recorded before the download runs. Later calls then depend on the stored
            // percent to tell whether the file is complete.
            DeviceHelper.SaveStringToLocal(url);
            if(usewww)
                DownloadFilewww(url, savepath, processCallback, (data) =>
                {
                    data = null;
                    if (null != callback)
                        callback();
                }, errorcallback, countDownTime, retryTimes);
            else
                HTTPRequestDownLoad(url, savepath, processCallback, (data) =>
                {
                    data = null;
                    if (null != callback)
                        callback();
                }, errorcallback, 3);
        }

        /// <summary>
        /// 从指定的url下载文件保存到本地制定路径,默认失败重试3次
        /// </summary>
        /// <param name="countDownTime">下载超时时间</param>
        /// <param name="retryTimes">重试次数</param>
        public void DownloadAndGetFileByKey(string key, string url, string savepath, Action<float> processCallback, Action<byte[]> callback,
            Action<string> errorcallback, float countDownTime = 30f, int retryTimes = 3)
        {
            // Same key handling as DownloadFileByKey. The success callback also receives the
            // downloaded or cached bytes.
            if (PlayerPrefsHelper.GetString(key) != null && PlayerPrefsHelper.GetString(key) != savepath)
            {
                FileHelper.RemoveFile(PlayerPrefsHelper.GetString(key));
            }
            DownloadAndGetFile(url, savepath, processCallback, (data) =>
            {
                PlayerPrefsHelper.SaveString(key, savepath);
                if (null != callback)
                    callback(data);
            }, errorcallback, countDownTime, retryTimes);
        }

        /// <summary>
        /// 从指定的url下载文件保存到本地制定路径,默认失败重试3次
        /// </summary>
        /// <param name="countDownTime">下载超时时间</param>
        /// <param name="retryTimes">重试次数</param>
        public void DownloadAndGetFile(string url, string savepath, Action<float> processCallback, Action<byte[]> callback,
            Action<string> errorcallback, float countDownTime = 30f, int retryTimes = 3)
        {
            
            // Same cache check as DownloadFile, but it returns the file's bytes. If LoadFile gives
            // null, it goes on to download again instead of returning.
            if (DeviceHelper.CheckLocalStringExist(url))
            {
                if (FileHelper.CheckFileExist(savepath) && UserDataManager.GetDownloadPercent(savepath) == 1)
                {
                    // 本地已存在

                    SendLog(string.Format("DownloadFile 本地已存在,从本地取 url={0};savepath={1}", url, savepath));
                    byte[] bytes = LoadFile(savepath);
                    if (bytes != null)
                    {
                        if (null != processCallback)
                            processCallback(1);
                        if (null != callback)
                            callback(bytes);
                        return;
                    }
                }
                else
                {
                    // 本地不存在
                    SendLog(string.Format("DownloadFile 本地不存在 开始下载 url={0};savepath={1}", url, savepath));
                    FileHelper.RemoveFile(savepath);
                }
            }


            DeviceHelper.SaveStringToLocal(url);

            if (usewww)
                DownloadFilewww(url, savepath, processCallback, callback, errorcallback, countDownTime, retryTimes);
            else
                HTTPRequestDownLoad(url, savepath, processCallback, callback, errorcallback, 3);
        }

        /// <summary>
        /// 使用www实现的下载
        /// </summary>
        public void DownloadFilewww(string url, string savepath, Action<float> processCallback, Action<byte[]> callback,
            Action<string> errorcallback, float countDownTime = 30f, int retryTimes = 3)
        {
            // Starts the WWW coroutine. Each retry calls this again, so each attempt runs as a
            // fresh coroutine while the old one ends with yield break.
            Core.Singleton<Core.FastCoroutine>.getSingleton().AddCoroutine(DownloadFilewwwIe(url, savepath,
                processCallback, callback, errorcallback,countDownTime, retryTimes));
        }

        /// <summary>
        /// 使用www实现的下载
        /// </summary>
        IEnumerator DownloadFilewwwIe(string url, string savepath, Action<float> processCallback, Action<byte[]> callback,
            Action<string> errorcallback, float countDownTime = 30f, int retryTimes = 3)
        {
            // Runs once per frame. With a null or empty URL it ends without calling any callback.
            // An error resets the stored percent to 0, and then it retries or reports. On success
            // it writes the file, waits a second, calls back, and only then stores percent 1.
            SendLog(url);
            if (!string.IsNullOrEmpty(url))
            {
                var www = new WWW(url);
                float timedelte = 0;
                float h_second = countDownTime;
                while (true)
                {
                    if (www.isDone || !string.IsNullOrEmpty(www.error))
                    {
                        yield return www;
                    }
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        SendLog("DownloadFilewwwIe 下载出错:" + www.error);
                        UserDataManager.SetDownloadPercent(savepath, 0);
                        if (retryTimes > 0)
                        {
                            SendLog("DownloadFilewwwIe 下载出错重试 倒数第"+retryTimes+"次");
                            www.Dispose();
                            DownloadFilewww(url, savepath, processCallback, callback, errorcallback, countDownTime, retryTimes - 1);
                        }
                        else
                        {
                            if (null != errorcallback)
                                errorcallback(www.error);
                            www.Dispose();
                            SendLogError("DownloadFilewwwIe 下载出错,异质性出错回调");
                        }
                        yield break;
                    }
                    if (www.isDone)
                    {
                        SendLog("DownloadFilewwwIe 下载完成 "+savepath);
                        byte[] bytes = www.bytes;
                        www.Dispose();
                        // When the write fails, available memory is turned from a readable size
                        // into bytes and compared with the data length. This only decides which
                        // error message is sent, and no retry follows.
                        if (CreatFile(bytes, savepath))
                        {
                            yield return WaitForSeconds;
                            if (null != processCallback)
                                processCallback(1);
                            if (null != callback)
                                callback(bytes);
                            UserDataManager.SetDownloadPercent(savepath, 1);
                        }
                        else if(CodeHelper.ReadableSizeToFileSize(PluginWrap.GetAvailableMemory()) < bytes.Length)
                        {                            
                            if (null != errorcallback)
                                errorcallback("本地内存不足");
                        }
                        else
                        {
                            if (null != errorcallback)
                                errorcallback("本地存储失败");
                        }
                        yield break;
                    }
                    else
                    {
                        if (null != processCallback)
                            processCallback(www.progress);
                        // Counts down only on frames where progress has not changed, using
                        // Time.deltaTime. At 60 fps, a 30 second limit is about 1800 unchanged
                        // frames. Any change resets the limit and saves the new fraction.
                        if (timedelte == www.progress)
                        {
                            h_second -= Time.deltaTime;
                            // 超时
                            if (h_second <= 0)
                            {
                                SendLog(string.Format("DownloadFilewwwIe 下载进度不更新 超时{0}秒,关闭后重新下载", countDownTime));
                                www.Dispose();
                                if (retryTimes > 0)
                                    DownloadFilewww(url, savepath, processCallback, callback, errorcallback, countDownTime, retryTimes - 1);
                                else if (null != errorcallback)
                                    errorcallback("下载超时");
                                yield break;
                            }
                        }
                        else
                        {
                            h_second = countDownTime;
                            timedelte = www.progress;
                            // Saving a fraction below 1 marks the file as incomplete, so a later
                            // DownloadFile call will fetch it again.
                            UserDataManager.SetDownloadPercent(savepath, timedelte);
                        }
                    }

                    yield return null;
                }
            }
        }

        //*******************www 下载姐需要的方法*****************//
        /// <summary>
        /// 创建文件
        /// </summary>
        bool CreatFile(byte[] bytes, string savepath)
        {
            // The directory is everything before the last "/". A path with no "/" makes
            // LastIndexOf return -1, and Remove then throws outside the try.
            var dir = savepath.Remove(savepath.LastIndexOf("/"));
            if (!FileHelper.CheckDirExist(dir))
            {
                FileHelper.CreateDic(dir);
            }
            // File.Create replaces any existing file. Any write exception turns into false, which
            // DownloadFilewwwIe uses to pick its error message.
            try
            {
                using (var newfile = File.Create(savepath))
                {
                    newfile.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取本地文件
        /// </summary>
        byte[] LoadFile(string savepath)
        {
            // Returns null for a missing file, which makes DownloadAndGetFile download it instead
            // of using the cache.
            if (!FileHelper.CheckFileExist(savepath))
            {
                return null;
            }

            return FileHelper.ReadBytes(savepath);
        }
        #endregion


        #region private method
        /// <summary>
        /// Formats any object, exceptions included, through "{0}" and tags it with
        /// "[DownloadManager]" for LogHelper.
        /// </summary>
        void SendLog(object log)
        {
            Tool.LogHelper.Log(string.Format("{0}", log), "[DownloadManager]");
        }

        /// <summary>
        /// Error-level twin of SendLog, with the same tag.
        /// </summary>
        void SendLogError(object log)
        {
            Tool.LogHelper.LogError(string.Format("{0}", log), "[DownloadManager]");
        }
        #endregion
    }

   
}
