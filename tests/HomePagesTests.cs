/*
 * Runs the logged-in app through its home-side pages using host commands, simulated clicks and
 * keys. Most tests start with StartAtHome. Each test checks three things: the text of the rendered
 * screen, the server's request log, and the stored or server-side user. OpenWebPage is shared by
 * the web view tests. Purchase tests rely on StandardPurchasingModule refusing every purchase
 * unless ApproveNextPurchase was called just before.
 */
using System.Linq;
using ApplicationManager;
using Core;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The home's other pages from a logged-in home: settings, the first-run guide, the pop-up, web pages and purchases.
/// </summary>
public class HomePagesTests : AppTest
{
    /// <summary>Opens a user-centre page in the web view and waits for it to load.</summary>
    private void OpenWebPage()
    {
        // The caller must already be at home, as OpenWebPage only opens the user centre by host
        // command. It returns once the about page has been requested and the global loading page
        // has gone, or fails after 5 seconds.
        Host.Run("open UserCenterPage");
        Await("UserCenterPage(Clone)");
        Player.Click("UserCenterPage(Clone)/AboutUsBtn");
        Assert.True(Requested("GET /h5/usercenter/about?uid="));
        // RunUntil returns false if the condition is still unmet after the given seconds, so the
        // assertion fails on a page that never finishes loading.
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("GlobalLoadingPage"), 5));
    }

    [Fact]
    public void SettingPageQuitsToTheLoginPage()
    {
        StartAtHome();
        Host.Run("open UserCenterPage");
        Await("UserCenterPage(Clone)");
        Host.Run("open SettingPage");
        Await("SettingPage(Clone)");
        Player.Click("SettingPage(Clone)/BackBtn");
        // After BackBtn the user centre is no longer on screen, yet the settings page is still
        // there to take the quit click below.
        Assert.DoesNotContain("UserCenterPage", Player.Screen());
        Player.Click("SettingPage(Clone)/QuitBtn");
        // The leading space keeps the match off names that merely end in LoginPage, such as
        // TrialLoginPage.
        Await(" LoginPage");
        // Quitting must also clear the stored account, not just change the page.
        Assert.False(UserDataManager.CheckUserAccount());
    }

    [Fact]
    public void FirstEnterPageStepsThroughThenPostsTheFirstVisit()
    {
        Server.User user = StartAtHome();
        Host.Run("open FirstEnterPage");
        Await("StepGbList_0");
        // The first step shows no close button; CloseBtn only appears once the steps are walked
        // through.
        Assert.DoesNotContain("CloseBtn", Player.Screen());
        // Each click of AllBtnForOneStep moves one step on, so StepGbList_0 is replaced by
        // StepGbList_1.
        Player.Click("FirstEnterPage(Clone)/AllBtnForOneStep");
        Assert.Contains("StepGbList_1", Player.Screen());
        Assert.DoesNotContain("StepGbList_0", Player.Screen());
        Player.Click("FirstEnterPage(Clone)/AllBtnForOneStep");
        Player.Click("FirstEnterPage(Clone)/CloseBtn");
        // Closing shows the loading page while the first visit is posted; both pages must then be
        // gone within 5 seconds, and the server's user must have IsFirst set to "0".
        Assert.Contains("GlobalLoadingPage", Player.Screen());
        Assert.True(Requested("POST /web/v1.0/home/first 200"));
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("GlobalLoadingPage") && !Player.Screen().Contains("FirstEnterPage"), 5));
        Assert.Equal("0", user.IsFirst);
    }

    [Fact]
    public void HomePopWindowShowsEachMessageAndItsLink()
    {
        StartAtHome();
        // Each pop command shows the pop window with a message chosen by its arguments; the screen
        // text is checked for that message and its button label.
        Host.Run("pop 2 2");
        Assert.Contains("超过95%的同学都选择", Player.Screen());
        Assert.Contains("SubmitText [Text \"预约固定时间\"]", Player.Screen());
        Host.Run("pop 3 1");
        Assert.Contains("上节课没有见到你呢", Player.Screen());
        Player.Click("HomePopWindow(Clone)/CloseBtn");
        Assert.DoesNotContain("HomePopWindow", Player.Screen());
        // A third argument gives the window a link: SubmitBtn opens it with the uid appended and
        // closes the window.
        Host.Run("pop 5 1 " + server.Url + "/h5/usercenter/suggestion");
        Player.Click("HomePopWindow(Clone)/SubmitBtn");
        Assert.True(Requested("GET /h5/usercenter/suggestion?uid="));
        Assert.DoesNotContain("HomePopWindow", Player.Screen());
        // This combination of arguments must leave no window at all.
        Host.Run("pop 0 1");
        Assert.DoesNotContain("HomePopWindow", Player.Screen());
    }

    [Fact]
    public void WebPageLoadsOverHttpsInPortraitAndTakesItsMessages()
    {
        StartAtHome();
        Host.Run("open UserCenterPage");
        Await("UserCenterPage(Clone)");
        // The web view forces portrait while open. Landscape is set first so the test can see the
        // switch, and later see it restored within 3 seconds of closing.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Player.Click("UserCenterPage(Clone)/AboutUsBtn");
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Await("GlobalLoadingPage");
        Assert.True(Requested("GET /h5/usercenter/about?uid="));
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("GlobalLoadingPage"), 5));
        // The two observers capture the payloads posted by the web page's actions.
        object shared = null, told = null;
        Notification.getSingleton().AddObserver(GameConstant.WECHAT_SHARE_RESULT, o => shared = o);
        // The web action posts under the hash of the notification name, with the text after '+' as
        // payload, so "CourseFinished+1002" arrives here as "1002".
        Notification.getSingleton().AddObserver("CourseFinished".GetHashCode(), o => told = o);
        // The share action is answered through WECHAT_SHARE_RESULT; the test waits up to 5 seconds
        // for the result "0".
        Host.Run("web uniwebview://action?wechatshare=课程_" + server.Url + "/img/share.png_image_0");
        Assert.True(Player.RunUntil(() => (string)shared == "0", 5));
        Host.Run("web uniwebview://action?notification=CourseFinished+1002");
        Assert.Equal("1002", told);
        Host.Run("web uniwebview://action?showuiform=UserBasicInfoPage");
        Assert.Contains("UserBasicInfoPage(Clone)", Player.Screen());
        Host.Run("web uniwebview://action?close=1");
        Assert.DoesNotContain("WebViewPage", Player.Screen());
        Assert.True(Player.RunUntil(() => Screen.orientation == ScreenOrientation.LandscapeLeft, 3));
    }

    [Fact]
    public void WebPageClosesOnTheBackKeyAndOnTheBKey()
    {
        StartAtHome();
        OpenWebPage();
        // Escape closes the web view within two frames, with no page change.
        Player.Key(KeyCode.Escape);
        Player.Frame();
        Player.Frame();
        Assert.DoesNotContain("WebViewPage", Player.Screen());
        OpenWebPage();
        // B closes the web view and also logs out to the login page.
        Player.Key(KeyCode.B);
        Await(" LoginPage");
        Assert.DoesNotContain("WebViewPage", Player.Screen());
    }

    [Fact]
    public void WebPageThatFailsOrDiesClosesTheLoadingPage()
    {
        StartAtHome();
        OpenWebPage();
        // Killing the web content processes makes the view reload the page, so the about URL is
        // requested a second time.
        UniWebView.TerminateContentProcesses();
        Assert.True(Player.RunUntil(() => server.RequestLog().Count(l => l.Contains("/h5/usercenter/about")) == 2, 5));
        // Port 9 on the local host gives a failed load for the next page. The loading page must
        // still close, with 10 seconds allowed.
        StringConstant.HTTPRequestHead = "http://127.0.0.1:9";
        Player.Click("UserCenterPage(Clone)/SuggestBtn");
        Assert.Contains("GlobalLoadingPage", Player.Screen());
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("GlobalLoadingPage"), 10));
    }

    [Fact]
    public void AgreementButtonsOpenTheUserProtocol()
    {
        // Only Start is used here, so this test begins on the login page rather than at home.
        Start();
        Await(" LoginPage");
        Player.Click("LoginPage/PhoneBtn");
        Player.Click("SMSNumberPage/UserAgreementBtn");
        Assert.True(Requested("GET /h5/protocol?uid="));
    }

    [Fact]
    public void BuyingIsRefusedByTheStoreUnlessPaid()
    {
        Server.User user = StartAtHome();
        // With no approval the store refuses. The waiting message goes away and the server records
        // no purchase.
        Host.Run("buy");
        Assert.Contains("正在购买,请稍等", Player.Screen());
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("正在购买"), 5));
        Assert.Empty(user.Purchases);
        StandardPurchasingModule.ApproveNextPurchase();
        Host.Run("buy");
        Await("购买成功");
        Assert.Single(user.Purchases);
        // After a paid purchase, Btn2 of the selection window leads to the user centre.
        Player.Click("GlobalSelectionWindowPage/Btn2");
        Await("UserCenterPage(Clone)");
    }

    [Fact]
    public void PurchaseManagerAnswersFromTheStore()
    {
        StartAtHome();
        // The manager is built on a fresh GameObject outside any page.
        IAPPurchaseManager manager = new GameObject("IAPPurchaseManager").AddComponent<IAPPurchaseManager>();
        string result = null;
        manager.Initialize("1", () => result = "ready", () => result = "failed");
        // Initialize reports ready synchronously, so the result is checked straight away.
        Assert.Equal("ready", result);
        manager.Init();
        // A condition that is never true just lets 0.1 seconds of frames pass after Init.
        Player.RunUntil(() => false, 0.1f);
        manager.InitiatePurchase("1", () => result = "paid", () => result = "unpaid");
        Assert.True(Player.RunUntil(() => result == "unpaid", 2));
        StandardPurchasingModule.ApproveNextPurchase();
        manager.InitiatePurchase("1", () => result = "paid", () => result = "unpaid");
        Assert.True(Player.RunUntil(() => result == "paid", 2));
    }
}
