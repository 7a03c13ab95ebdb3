// Stand-in for UniWebView 3.x's UniWebView component and UniWebViewTransitionEdge (global namespace).
// Load fetches the page over HTTP in the background; its events fire on the main thread from Update: OnPageStarted,
// then OnPageFinished with the status code, or OnPageErrorReceived when no answer comes. Pages are not rendered and run
// no script; the backend stand-in's self-signed certificate is accepted. A page's message (a "uniwebview://path?key=value" address) comes in through SendMessageFromPage.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public enum UniWebViewTransitionEdge
{
    None,
}

public class UniWebView : MonoBehaviour
{
    public delegate void PageStartedDelegate(UniWebView webView, string url);
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);
    public delegate void PageErrorReceivedDelegate(UniWebView webView, int errorCode, string errorMessage);
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool ShouldCloseDelegate(UniWebView webView);
    public delegate void KeyCodeReceivedDelegate(UniWebView webView, int keyCode);
    public delegate void OreintationChangedDelegate(UniWebView webView, ScreenOrientation orientation);
    public delegate void WebContentProcessTerminatedDelegate(UniWebView webView);

    public event PageStartedDelegate OnPageStarted;
    public event PageFinishedDelegate OnPageFinished;
    public event PageErrorReceivedDelegate OnPageErrorReceived;
    public event MessageReceivedDelegate OnMessageReceived;
    public event ShouldCloseDelegate OnShouldClose;
    public event KeyCodeReceivedDelegate OnKeyCodeReceived;
    public event OreintationChangedDelegate OnOreintationChanged;
    /// <summary>Raised by TerminateContentProcesses (the system ending the page processes).</summary>
    public event WebContentProcessTerminatedDelegate OnWebContentProcessTerminated;

    /// <summary>Android's WebViewClient.ERROR_CONNECT, given when the page gets no HTTP answer.</summary>
    private const int ErrorConnect = -6;

    private static readonly HttpClient http = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator });
    private static readonly List<UniWebView> loaded = new List<UniWebView>();

    private string url;
    private Task<int> request;
    private bool startedSent, visible, backButtonEnabled = true;
    private ScreenOrientation? orientation;

    /// <summary>
    /// A page sends <paramref name="url"/>: an address with the scheme "uniwebview" reaches every web view that has
    /// loaded a page as OnMessageReceived. Returns whether one received it (other addresses are not messages).
    /// </summary>
    public static bool SendMessageFromPage(string url)
    {
        UniWebViewMessage message = new UniWebViewMessage(url);
        if (!string.Equals(message.Scheme, "uniwebview", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        bool received = false;
        foreach (UniWebView view in loaded.ToArray())
        {
            if (view != null)
            {
                received = true;
                view.OnMessageReceived?.Invoke(view, message);
            }
        }
        return received;
    }

    /// <summary>Stand-in only, the system's part: ends the page process of every web view that has loaded a page.</summary>
    public static void TerminateContentProcesses()
    {
        foreach (UniWebView view in loaded.ToArray())
        {
            view.OnWebContentProcessTerminated?.Invoke(view);
        }
    }

    public void Load(string url)
    {
        this.url = url;
        startedSent = false;
        request = Fetch(url);
        if (!loaded.Contains(this))
        {
            loaded.Add(this);
        }
    }

    private static async Task<int> Fetch(string url)
    {
        using (HttpResponseMessage response = await http.GetAsync(url).ConfigureAwait(false))
        {
            return (int)response.StatusCode;
        }
    }

    public void Reload()
    {
        if (url != null)
        {
            Load(url);
        }
    }

    public void Stop()
    {
        request = null;
    }

    public void Show(bool fade, UniWebViewTransitionEdge edge, float duration)
    {
        visible = true;
    }

    public void Hide(bool fade, UniWebViewTransitionEdge edge, float duration)
    {
        visible = false;
    }

    public void SetBackButtonEnabled(bool enabled)
    {
        backButtonEnabled = enabled;
    }

    /// <summary>Nothing is drawn: scroll bars and spinner settings have no effect.</summary>
    public void SetVerticalScrollBarEnabled(bool enabled)
    {
    }

    public void SetHorizontalScrollBarEnabled(bool enabled)
    {
    }

    public void SetShowSpinnerWhileLoading(bool show)
    {
    }

    /// <summary>No cache is kept: pages are fetched afresh on every load.</summary>
    public void CleanCache()
    {
    }

    /// <summary>Pages run no script here: the code is accepted and not run.</summary>
    public void AddJavaScript(string jsString)
    {
    }

    private void Update()
    {
        if (request != null)
        {
            if (!startedSent)
            {
                startedSent = true;
                OnPageStarted?.Invoke(this, url);
            }
            else if (request.IsCompleted)
            {
                Task<int> done = request;
                request = null;
                if (done.Status == TaskStatus.RanToCompletion)
                {
                    OnPageFinished?.Invoke(this, done.Result, url);
                }
                else
                {
                    OnPageErrorReceived?.Invoke(this, ErrorConnect, done.Exception?.GetBaseException().Message);
                }
            }
        }

        // The device's back key reaches the page while it shows: a close request, or a key event when the back button is off.
        if (visible && Input.GetKeyDown(KeyCode.Escape))
        {
            if (!backButtonEnabled)
            {
                OnKeyCodeReceived?.Invoke(this, 4);
            }
            else if (OnShouldClose?.Invoke(this) ?? true)
            {
                Destroy(gameObject);
            }
        }

        if (orientation != Screen.orientation)
        {
            bool changed = orientation.HasValue;
            orientation = Screen.orientation;
            if (changed)
            {
                OnOreintationChanged?.Invoke(this, Screen.orientation);
            }
        }
    }

    private void OnDestroy()
    {
        loaded.Remove(this);
    }
}
