// Stand-in for BestHTTP's HTTPRequest and HTTPResponse (BestHTTP): requests over HttpClient, answered on the main thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods { Get, Head, Post, Put, Delete, Patch }

    public enum HTTPRequestStates { Initial, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);

    public class HTTPRequest
    {
        /// <summary>
        /// Cookies are neither sent nor stored here, unlike BestHTTP, which keeps and sends cookies
        /// by default.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, UseCookies = false })
        {
            Timeout = TimeSpan.FromSeconds(60)
        };

        private readonly HTTPMethods method;
        private readonly OnRequestFinishedDelegate callback;
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback) : this(uri, methodType, true, false, callback)
        {
        }

        /// <summary>
        /// isKeepAlive is ignored and HttpClient pools connections on its own, unlike BestHTTP,
        /// which closes the connection after the request when isKeepAlive is false.
        /// </summary>
        public HTTPRequest(Uri uri, HTTPMethods methodType, bool isKeepAlive, bool disableCache, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            method = methodType;
            DisableCache = disableCache;
            this.callback = callback;
        }

        public Uri Uri { get; private set; }

        public HTTPRequestStates State { get; private set; }

        public Exception Exception { get; private set; }

        /// <summary>Set once an answer came (a WebSocket's handshake answer too).</summary>
        public HTTPResponse Response { get; internal set; }

        public OnDownloadProgressDelegate OnProgress { get; set; }

        /// <summary>The body comes in fragments of StreamFragmentSize bytes, one callback per fragment, then a last one with IsStreamingFinished.</summary>
        public bool UseStreaming { get; set; }

        public int StreamFragmentSize { get; set; } = 4096;

        /// <summary>There is no local cache; kept as set.</summary>
        public bool DisableCache { get; set; }

        /// <summary>A form field, sent url-encoded.</summary>
        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void Send()
        {
            HTTPManager.Ensure();
            State = HTTPRequestStates.Processing;
            Task.Run(Run);
        }

        public void Abort()
        {
            if (State == HTTPRequestStates.Processing)
            {
                cancel.Cancel();
            }
        }

        private async Task Run()
        {
            try
            {
                using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method.ToString().ToUpperInvariant()), Uri))
                {
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                    if (fields.Count > 0)
                    {
                        message.Content = new FormUrlEncodedContent(fields);
                    }
                    using (HttpResponseMessage answer = await Client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                    {
                        await Receive(answer);
                    }
                }
            }
            catch (Exception e)
            {
                // No path here sets ConnectionTimedOut. A connect that takes longer than the
                // 60-second client timeout ends as TimedOut, unlike BestHTTP, which reports
                // ConnectionTimedOut once its ConnectTimeout passes.
                HTTPRequestStates state = cancel.IsCancellationRequested ? HTTPRequestStates.Aborted
                    : e is OperationCanceledException ? HTTPRequestStates.TimedOut : HTTPRequestStates.Error;
                HTTPManager.Post(() =>
                {
                    Exception = state == HTTPRequestStates.Error ? e : null;
                    Finish(state, null);
                });
            }
        }

        private async Task Receive(HttpResponseMessage answer)
        {
            HTTPResponse response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase);
            long length = answer.Content.Headers.ContentLength ?? -1;
            long downloaded = 0;
            MemoryStream body = new MemoryStream();
            byte[] buffer = new byte[64 * 1024];
            using (Stream stream = await answer.Content.ReadAsStreamAsync(cancel.Token))
            {
                int read;
                while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0)
                {
                    downloaded += read;
                    long sofar = downloaded;
                    HTTPManager.Post(() => OnProgress?.Invoke(this, sofar, length));
                    body.Write(buffer, 0, read);
                    if (UseStreaming && body.Length >= StreamFragmentSize)
                    {
                        PostFragments(response, Split(body.ToArray()), false);
                        body.SetLength(0);
                    }
                }
            }
            if (UseStreaming)
            {
                PostFragments(response, Split(body.ToArray()), true);
            }
            else
            {
                response.data = body.ToArray();
                HTTPManager.Post(() => Finish(HTTPRequestStates.Finished, response));
            }
        }

        private List<byte[]> Split(byte[] bytes)
        {
            List<byte[]> fragments = new List<byte[]>();
            for (int i = 0; i < bytes.Length; i += StreamFragmentSize)
            {
                fragments.Add(bytes.AsSpan(i, Math.Min(StreamFragmentSize, bytes.Length - i)).ToArray());
            }
            return fragments;
        }

        private void PostFragments(HTTPResponse response, List<byte[]> fragments, bool last)
        {
            HTTPManager.Post(() =>
            {
                response.fragments = fragments;
                response.IsStreamingFinished = last;
                Finish(last ? HTTPRequestStates.Finished : HTTPRequestStates.Processing, response);
            });
        }

        private void Finish(HTTPRequestStates state, HTTPResponse response)
        {
            State = state;
            Response = response;
            callback?.Invoke(this, response);
        }
    }

    /// <summary>
    /// The answer's headers are not kept, unlike BestHTTP's HTTPResponse, which exposes them
    /// through Headers and GetFirstHeaderValue.
    /// </summary>
    public class HTTPResponse
    {
        internal byte[] data;
        internal List<byte[]> fragments;

        internal HTTPResponse(int statusCode, string message)
        {
            StatusCode = statusCode;
            Message = message;
        }

        public int StatusCode { get; private set; }

        public string Message { get; private set; }

        public bool IsSuccess
        {
            get { return StatusCode >= 200 && StatusCode < 300; }
        }

        /// <summary>The body as UTF-8 text; empty for a streamed answer.</summary>
        public string DataAsText
        {
            get { return data == null ? string.Empty : Encoding.UTF8.GetString(data); }
        }

        public bool IsStreamingFinished { get; internal set; }

        /// <summary>The fragments that came with this callback (none once taken).</summary>
        public List<byte[]> GetStreamedFragments()
        {
            List<byte[]> taken = fragments ?? new List<byte[]>();
            fragments = null;
            return taken;
        }
    }

    /// <summary>The hidden "[BestHTTP]" object, kept across scenes, that runs the answers' callbacks on the main thread.</summary>
    internal sealed class HTTPManager : MonoBehaviour
    {
        private static HTTPManager instance;
        private static readonly ConcurrentQueue<Action> Pending = new ConcurrentQueue<Action>();

        /// <summary>Called on the main thread before anything is posted; remade after Player.Reset, dropping old answers.</summary>
        internal static void Ensure()
        {
            if (instance == null)
            {
                Pending.Clear();
                GameObject go = new GameObject("[BestHTTP]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<HTTPManager>();
            }
        }

        internal static void Post(Action action)
        {
            Pending.Enqueue(action);
        }

        private void Update()
        {
            Action action;
            while (Pending.TryDequeue(out action))
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
