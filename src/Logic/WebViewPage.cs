/*
 * Hosts a UniWebView page inside this form. ShowWebViewPanel rotates to portrait if needed. Load
 * then appends user and build query parameters, creates a fresh web view from the prefab, wires
 * its events and loads the URL. While a page loads, the view is hidden and the global loading form
 * is shown; when loading finishes, the form closes and the view appears. Page messages can close
 * the form, open a payment URL, share to WeChat, show a form or post a notification. Hiding or
 * freezing destroys the view and later restores the saved orientation.
 */
using Core;
using System;
using Tool;
using UIFrame;
using UnityEngine;
using UnityEngine.UI;
using ApplicationManager;
namespace Logic
{
    public class WebViewPage : BaseUIForm
    {
        #region UI Control Properties
        public Button BackBtn;

        /// <summary>
        /// Set by WebViewInit from the webViewPre prefab and destroyed by CloseWebView.
        /// </summary>
        public UniWebView webView;

        public UniWebView webViewPre;

        public RectTransform ViewContenet;
        #endregion

        #region Private and Proctected Member

        /// <summary>
        /// 设备方向
        /// </summary>
        ScreenOrientation startOrient;
        #endregion

        #region UIBaseForm Override API 
        public override void Display()
        {
            base.Display();

            ApplicationHelper.AddBtnListener(this.BackBtn, this.CloseWebViewPage);

            this.Init();
        }

        public override void Redisplay()
        {
            base.Redisplay();
        }

        public override void Hiding()
        {
            // Both Hiding and Freeze destroy the web view, so showing the page again needs a new
            // Load.
            this.HideWebViewPanel();
            base.Hiding();
        }

        public override void Freeze()
        {
            this.HideWebViewPanel();
            base.Freeze();
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// 页面初始化
        /// </summary>
        void Init()
        {
        }

        public void ShowWebViewPanel(string url)
        {
            // Every "http:" substring is rewritten, including any inside the query string.
            url = url.Replace("http:", "https:");
            Tool.LogHelper.Log("ShowWebViewPanel" + url);
            // Saved so that CloseWebView can restore it after the page closes.
            startOrient = Screen.orientation;
            if (Screen.orientation != ScreenOrientation.Portrait) //非竖屏时先切换为竖屏再打开网页
            {
                // Loading waits for the rotation callback, so the page opens only once the screen
                // is portrait.
                SceneHelper.SetScreeOrientationWithCallback(ScreenOrientation.Portrait, () =>
                {
                    Load(url);
                });
            }
            else
            {
                Load(url);
            }
        }

        /// <summary>
        /// 初始化webview
        /// </summary>
        void WebViewInit()
        {
            // Each call creates a new instance under ViewContenet and replaces the reference held
            // in webView.
            webView = Instantiate(webViewPre, ViewContenet.transform);
            webView.name = "UniWebView";
            webView.gameObject.SetActive(true);
            if (webView != null)
            {
                // Handlers are removed before being added, so each is subscribed only once on this
                // instance.
                WebViewRelease();
                webView.OnPageStarted += OnPageStarted;
                webView.OnPageFinished += OnPageFinished;
                webView.OnPageErrorReceived += OnPageErrorReceived;
                webView.OnKeyCodeReceived += OnKeyCodeReceived;
                webView.OnOreintationChanged += OnOreintationChanged;
                webView.OnWebContentProcessTerminated += OnWebContentProcessTerminated;
                webView.OnMessageReceived += OnReceivedMessage;
                webView.OnShouldClose += OnShouldClose;
                webView.SetBackButtonEnabled(false);
                webView.SetVerticalScrollBarEnabled(false);
                webView.SetHorizontalScrollBarEnabled(false);
                webView.SetShowSpinnerWhileLoading(false);// ios参数1.但是仅在ios上可用。默认没有加载指示器。
            }
        }

        /// <summary>
        /// 加载WEB页面
        /// </summary>
        /// <param name="url"></param>
        public void Load(string url)
        {
            // Parameters are appended before the view is created, and the cache is cleared so the
            // page is fetched fresh.
            url = GetAppendURL(url);

            this.WebViewInit();
            webView.CleanCache();

            webView.Load(url);
        }

        string GetAppendURL(string url)
        {
            // Builds the url plus a separator, uid, version, an optional pad marker and the
            // current Time.time. The separator is "&" when the url already contains "?". For
            // example, "page?a=1" becomes "page?a=1&uid=U&version=V&deltaTime=12.5" on a phone,
            // and "&utype=pad" is inserted before deltaTime on a pad. Because Time.time changes,
            // the URL differs between loads.
            url = StringBuilderManager.getSingleton().AppendStrings(new string[]
            {
                url,
                (url.Contains("?") ? "&" : "?"),
                "uid=",
                LoginUserManager.getSingleton().GetUserAccount(),
                "&version=",
                StringConstant.VERSION,
                DeviceHelper.CheckDeviceisPad() ? "&utype=pad":string.Empty,  //pad 用以区分ipad
                "&deltaTime=",
                Time.time.ToString(),
            });

            return url;
        }

        /// <summary>
        /// 接收客户端消息
        /// </summary>
        /// <param name="webView"></param>
        /// <param name="message"></param>
        protected void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
        {
            LogHelper.LogInfo(">>>OnReceivedMessage:{0}", message.RawMessage);

            // Each key is checked on its own, so one message can trigger several actions; close
            // fires only when its value is exactly "1".
            if (message.Args.ContainsKey("close") && message.Args["close"] == "1")
            {
                OnShouldClose();
            }

            // 使用系统浏览器充值（如支付宝）
            if (message.Args.ContainsKey("paymenturl"))
            {
                Application.OpenURL(message.Args["paymenturl"]);
            }
            //微信分享
            if (message.Args.ContainsKey("wechatshare"))
            {
                //标题_链接/图片URL_类型_场景_描述_WXmini
                string[] wechatShareArgs = message.Args["wechatshare"].Split('_');
                // At least four '_'-separated fields are required; the fifth (description) and
                // sixth (mini-program) default to empty when absent.
                string title = wechatShareArgs[0];
                string urlOrImg = wechatShareArgs[1];
                string type = wechatShareArgs[2];
                string scene = wechatShareArgs[3];
                string subText = wechatShareArgs.Length < 5 ? string.Empty : wechatShareArgs[4];
                string wxMini = wechatShareArgs.Length < 6 ? string.Empty : wechatShareArgs[5];
                if (type == "image")
                {
                    // Image shares first download the picture as a 512x512 texture and share it
                    // from the callback. Scene "0" means a chat session, and any other value means
                    // the timeline.
                    TextureHelper.GetTexture(urlOrImg, 512, 512, (tex) =>
                    {
                        WechatManager.getSingleton().WechatShare(new WechatManager.WechatShareContent(tex), scene == "0" ? WechatManager.WechatShareScene.Session : WechatManager.WechatShareScene.Timeline);
                    });
                }
                else
                {
                    WechatManager.getSingleton().WechatShare(new WechatManager.WechatShareContent(title, urlOrImg, subText, type, wxMini), scene == "0" ? WechatManager.WechatShareScene.Session : WechatManager.WechatShareScene.Timeline);
                }

            }
            //显示页面消息透传
            if (message.Args.ContainsKey("showuiform"))
            {
                // Only the text before the first '_' is used as the form name.
                string[] array = message.Args["showuiform"].Split('_');
                string pageName = array[0];
                UIManager.GetInstance().ShowUIForms(pageName);
            }

            //扩展extensions,提供细化的参数传递
            if (message.Args.ContainsKey("notification"))
            {
                // The value is split on '+': the first part's string hash is the notification key
                // and the second part, if present, is its payload. For example, "refresh+3" posts
                // hash("refresh") with "3", and a value without '+' posts its hash with null.
                string[] array = message.Args["notification"].Split('+');
                if (array.Length > 1)
                {
                    Notification.getSingleton().Post(array[0].GetHashCode(), array[1]);
                }
                else if (array.Length > 0)
                {
                    Notification.getSingleton().Post(array[0].GetHashCode(), null);
                }
            }
        }

        /// <summary>
        /// 隐藏网页
        /// </summary>
        public void HideWebViewPanel()
        {
            LogHelper.Log("HideWebView");
            if (webView != null)
            {
                // Stops loading and hides the view before CloseWebView destroys the object.
                webView.Stop();
                webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
                CloseWebView();
            }
        }

        void OnWebViewStateChanged(object o)
        {
            // The argument is boxed and must be a WebViewState. Every state except OnPageStarted
            // closes the global loading form, and OnShouldClose also closes this page.
            switch ((WebViewState)o)
            {
                case WebViewState.OnPageStarted:
                    UIManager.GetInstance().ShowUIForms(UIConstant.GlobalLoadingPage);
                    break;
                case WebViewState.OnPageFinished:
                    UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
                    break;
                case WebViewState.OnPageErrorReceived:
                    UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
                    break;
                case WebViewState.OnWebContentProcessTerminated:
                    UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
                    break;
                case WebViewState.OnShouldClose:
                    UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
                    CloseWebViewPage();
                    break;
            }
        }

        /// <summary>
        /// 关闭WEB页面
        /// </summary>
        public void CloseWebViewPage()
        {
            // Asks UIManager to close or return from this form; called by the back button and by
            // the OnShouldClose state.
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.WebViewPage);
        }

        /// <summary>
        /// 外部调用h5方法
        /// </summary>
        /// <param name="o"></param>
        public void UnityCallWebView(object o)
        {
            string jsStr;

            // The argument must be a string, and webView must already exist from an earlier Load.
            jsStr = (string)o;

            webView.AddJavaScript(jsStr);
        }
        #endregion
        #region WebView回调

        /// <summary>
        /// webview开始加载
        /// </summary>
        /// <param name="webView"></param>
        /// <param name="url"></param>
        protected virtual void OnPageStarted(UniWebView webView, string url)
        {
            LogHelper.LogInfo("OnPageStarted url={0}", url);
            this.OnWebViewStateChanged(WebViewState.OnPageStarted);
            // The view stays hidden while loading and is shown again by OnPageFinished.
            webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
        }

        /// <summary>
        /// webview加载完成
        /// </summary>
        /// <param name="webView"></param>
        /// <param name="statusCode"></param>
        /// <param name="url"></param>
        protected virtual void OnPageFinished(UniWebView webView, int statusCode, string url)
        {
            LogHelper.LogInfo("OnPageFinished url={0}", url);
            this.OnWebViewStateChanged(WebViewState.OnPageFinished);
            webView.gameObject.SetActive(true);
            webView.Show(false, UniWebViewTransitionEdge.None, 0.4f);
        }


        /// <summary>
        /// 错误信息回调
        /// </summary>
        /// <param name="webView"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public virtual void OnPageErrorReceived(UniWebView webView, int errorCode, string errorMessage)
        {
            // Only closes the loading form; the view stays hidden, as OnPageStarted left it.
            LogHelper.LogError("OnPageErrorReceived errorCode={0}; errorMessage={1}", errorCode.ToString(), errorMessage);
            this.OnWebViewStateChanged(WebViewState.OnPageErrorReceived);
        }

        /// <summary>
        /// 按键回调
        /// </summary>
        /// <param name="webView"></param>
        /// <param name="keyCode">Key code.</param>
        protected virtual void OnKeyCodeReceived(UniWebView webView, int keyCode)
        {
            LogHelper.LogInfo("OnKeyCodeReceived {0}", keyCode.ToString());
            if (keyCode == 4) // Android 返回键
            {
                OnShouldClose();
            }
        }

        /// <summary>
        /// 屏幕方向调整
        /// </summary>
        /// <param name="webView">Web view.</param>
        /// <param name="orientation">Orientation.</param>
        protected virtual void OnOreintationChanged(UniWebView webView, ScreenOrientation orientation)
        {
            LogHelper.LogInfo("OnOreintationChanged orientation={0}", orientation.ToString());
        }

        /// <summary>
        /// 进程被中断
        /// </summary>
        /// <param name="webView"></param>
        protected virtual void OnWebContentProcessTerminated(UniWebView webView)
        {
            LogHelper.LogInfo("OnWebContentProcessTerminated");
            this.OnWebViewStateChanged(WebViewState.OnWebContentProcessTerminated);
            // The loading form is closed, then the current page is reloaded.
            webView.Reload();
        }


        /// <summary>
        /// 执行js回调
        /// </summary>
        /// <param name="webView"></param>
        /// <param name="result"></param>	
        protected void OnEvalJavaScriptFinished(UniWebView webView, string result)
        {
            LogHelper.LogInfo(">>>OnEvalJavaScriptFinished" + result);
        }

        /// <summary>
        /// WEB视图关闭操作
        /// </summary>
        /// <param name="webView"></param>
        /// <returns></returns>
        public bool OnShouldClose(UniWebView webView = null)
        {
            // UniWebView calls this with the view as argument, and this class calls it with none;
            // it returns true only in the first case.
            this.OnWebViewStateChanged(WebViewState.OnShouldClose);
            return webView != null;
        }
        /// <summary>
        /// 销毁webview
        /// </summary>
        public void CloseWebView()
        {
            if (webView != null)
            {
                webView.gameObject.SetActive(false);
                webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
                webView.CleanCache();
                // Destroying the object ends this instance; a later Load creates a new one from
                // the prefab.
                Destroy(webView.gameObject);
                Resources.UnloadUnusedAssets();
            }
            // Runs even when no web view exists; the orientation saved by ShowWebViewPanel is
            // restored after a one-second wait.
            ApplicationHelper.WaitForSecond(1, () => SceneHelper.SetScreeOrientation(startOrient));
        }


        /// <summary>
        /// 释放资源
        /// </summary>
        void WebViewRelease()
        {
            // Detaches the same eight handlers that WebViewInit attaches.
            webView.OnPageStarted -= OnPageStarted;
            webView.OnPageFinished -= OnPageFinished;
            webView.OnPageErrorReceived -= OnPageErrorReceived;
            webView.OnKeyCodeReceived -= OnKeyCodeReceived;
            webView.OnOreintationChanged -= OnOreintationChanged;
            webView.OnWebContentProcessTerminated -= OnWebContentProcessTerminated;
            webView.OnMessageReceived -= OnReceivedMessage;
            webView.OnShouldClose -= OnShouldClose;
        }
        #endregion

        /// <summary>
        /// unity应用进入后台
        /// </summary>
        /// <param name="pause"></param>
        void OnApplicationPause(bool pause)
        {
            // Falls back to a UniWebView component on this object when no instance has been
            // created yet.
            if (webView == null)
            {
                webView = GetComponent<UniWebView>();
            }
            // Acts only while this form is active: pausing hides the view and resuming shows it.
            if (webView != null && gameObject.activeSelf)
            {
                if (pause)
                {
                    webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
                }
                else
                {
                    webView.Show(false, UniWebViewTransitionEdge.None, 0.4f);
                }
            }
        }
    }
}
