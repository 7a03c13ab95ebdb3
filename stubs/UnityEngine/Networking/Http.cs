// Stand-in for Unity's web transport (UnityEngine.Networking): one static HttpClient; a request runs off the player loop.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// A GET (null body) or POST, with progress, the response bytes and an error for failures or status >= 400.
    internal sealed class Http
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        long received, total = -1;
        volatile bool done;

        internal Http(string url, byte[] body, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(body is null ? HttpMethod.Get : HttpMethod.Post, url);
            if (body is not null)
            {
                request.Content = new ByteArrayContent(body);
            }
            foreach (var h in headers ?? new Dictionary<string, string>())
            {
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content is not null)
                {
                    request.Content.Headers.Remove(h.Key);
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            Task.Run(() => Send(request));
        }

        internal bool isDone => done;
        internal string error { get; private set; }
        internal byte[] data { get; private set; }
        internal float progress => done ? 1 : total > 0 ? (float)Interlocked.Read(ref received) / total : 0;

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                {
                    total = response.Content.Headers.ContentLength ?? -1;
                    var buffer = new System.IO.MemoryStream();
                    var chunk = new byte[16384];
                    using (var stream = await response.Content.ReadAsStreamAsync(cancel.Token))
                    {
                        for (int n; (n = await stream.ReadAsync(chunk, 0, chunk.Length, cancel.Token)) > 0;)
                        {
                            buffer.Write(chunk, 0, n);
                            Interlocked.Add(ref received, n);
                        }
                    }
                    data = buffer.ToArray();
                    if ((int)response.StatusCode >= 400)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = cancel.IsCancellationRequested ? "Request aborted" : "Cannot connect to destination host: " + e.Message;
            }
            finally
            {
                request.Dispose();
                done = true;
            }
        }

        internal void Abort() => cancel.Cancel();
    }
}
