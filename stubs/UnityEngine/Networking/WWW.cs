// Stand-in for Unity's WWW and WWWForm (UnityEngine): real HTTP, polled by the coroutine that yields the WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Http http;

        public WWW(string url) : this(url, null, null)
        {
        }

        /// Posts postData; with null postData it is a GET (content headers such as Content-Type are then dropped).
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            http = new Http(url, postData, headers);
        }

        public string url { get; }
        public bool isDone => http.isDone;
        public float progress => http.progress;
        /// Null unless the request failed or the status was 400 or more.
        public string error => http.isDone ? http.error : null;
        public byte[] bytes => http.isDone ? http.data ?? new byte[0] : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public override bool keepWaiting => !isDone;

        public void Dispose() => http.Abort();
    }

    /// Fields and files as multipart/form-data.
    public sealed class WWWForm
    {
        readonly string boundary = Guid.NewGuid().ToString("N");
        readonly MemoryStream body = new MemoryStream();

        public void AddField(string fieldName, string value) => Part("name=\"" + fieldName + "\"", "text/plain; charset=\"utf-8\"", Encoding.UTF8.GetBytes(value ?? ""));

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            Part("name=\"" + fieldName + "\"; filename=\"" + (fileName ?? fieldName + ".dat") + "\"", mimeType ?? "application/octet-stream", contents);
        }

        void Part(string disposition, string contentType, byte[] content)
        {
            byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; " + disposition + "\r\nContent-Type: " + contentType + "\r\n\r\n");
            body.Write(head, 0, head.Length);
            body.Write(content, 0, content.Length);
            body.Write(new byte[] { 13, 10 }, 0, 2);
        }

        public byte[] data
        {
            get
            {
                byte[] end = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
                var all = new MemoryStream();
                body.WriteTo(all);
                all.Write(end, 0, end.Length);
                return all.ToArray();
            }
        }

        /// <summary>
        /// Always multipart, even when only text fields were added. Unity's WWWForm sends
        /// application/x-www-form-urlencoded data until binary data is added.
        /// </summary>
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "multipart/form-data; boundary=" + boundary };
    }
}
