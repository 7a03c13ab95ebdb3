/*
 * Uploads a file through the app server's qiniu route. A coroutine polls the upload task and
 * retries on any result other than 200.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Core;
using Qiniu;

namespace Tool
{
    /// <summary>
    /// 七牛上传 文件上传到后台的存储
    /// </summary>
    public class QiniuWrapper
    {
        public enum Bucket
        {
            TestBucket,
            LogBucket,
            ReleaseBucket
        }

        /// <summary>
        /// 上传文件 失败时重试retry次
        /// </summary>
        public static void UploadFile(string key, string filePath, Bucket bucket, Action<string> callback, bool overwrite, int retry)
        {
            // The enum and the bool format as names, so LogBucket with overwrite true gives
            // ".../qiniu/LogBucket?overwrite=True".
            string url = string.Format("{0}/qiniu/{1}?overwrite={2}", StringConstant.HTTPRequestHead, bucket, overwrite);
            Singleton<FastCoroutine>.getSingleton().AddCoroutine(Upload(FormUploader.UploadFile(url, filePath, key), () =>
            {
                // Each retry starts a fresh upload with one fewer attempt left.
                UploadFile(key, filePath, bucket, callback, overwrite, retry - 1);
            }, callback, retry));
        }

        private static IEnumerator Upload(Task<HttpResult> task, Action retryAction, Action<string> callback, int retry)
        {
            while (!task.IsCompleted)
            {
                yield return null;
            }
            if (task.Result.Code != 200 && retry > 0)
            {
                retryAction();
                yield break;
            }
            // This runs on success, and also once the retries are used up, so the callback can
            // receive the text of a failed response.
            callback?.Invoke(task.Result.Text);
        }
    }
}
