// Stand-in for BestHTTP's WebSocket (BestHTTP.WebSocket): a ClientWebSocket whose events come on the main thread.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);

    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, string reason);

    public class WebSocket
    {
        private readonly ClientWebSocket socket = new ClientWebSocket();

        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        public WebSocket(Uri uri)
        {
            InternalRequest = new HTTPRequest(uri, null);
            socket.Options.CollectHttpResponseDetails = true;
        }

        /// <summary>The handshake request; its Response holds the server's status when the upgrade is refused.</summary>
        public HTTPRequest InternalRequest { get; private set; }

        public void Open()
        {
            HTTPManager.Ensure();
            Task.Run(Run);
        }

        private async Task Run()
        {
            try
            {
                await socket.ConnectAsync(InternalRequest.Uri, CancellationToken.None);
                HTTPManager.Post(() => OnOpen?.Invoke(this));
                byte[] buffer = new byte[16 * 1024];
                MemoryStream message = new MemoryStream();
                while (true)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        ushort code = (ushort)(socket.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                        string reason = socket.CloseStatusDescription ?? string.Empty;
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                        HTTPManager.Post(() => OnClosed?.Invoke(this, code, reason));
                        return;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        // Binary messages are gathered and then dropped here, whereas BestHTTP
                        // hands them to an OnBinary handler.
                        if (result.MessageType == WebSocketMessageType.Text)
                        {
                            string text = Encoding.UTF8.GetString(message.ToArray());
                            HTTPManager.Post(() => OnMessage?.Invoke(this, text));
                        }
                        message.SetLength(0);
                    }
                }
            }
            catch (Exception e)
            {
                int status = (int)socket.HttpStatusCode;
                HTTPManager.Post(() =>
                {
                    if (status != 0)
                    {
                        InternalRequest.Response = new HTTPResponse(status, e.Message);
                    }
                    OnError?.Invoke(this, e.Message);
                });
            }
        }
    }
}
