/*
 * Covers the app's start: each test sets up the test server, calls Start, then waits with Await
 * for text that should appear on screen. The server's settings (the review version, refused device
 * models, stored users, a stopped server or an unreachable request head) steer the launcher to the
 * login page, the trial login, the hotfix loading page or one of its retry dialogs. Request log
 * lines confirm which hotfix was fetched.
 */
using System.IO;
using ApplicationManager;
using Core;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: Splish, its hotfix, the launcher's device and review checks, and the page it lands on.
/// </summary>
public class StartTests : AppTest
{
    [Fact]
    public void FreshInstallShowsSplishThenLoginPage()
    {
        Start();
        Await("SplishPage");
        // The leading space matches the login page but not "TrialLoginPage", which contains
        // "LoginPage" without a space before it.
        Await(" LoginPage");
        Assert.Contains("PhoneBtn [Button]", Player.Screen());
        Assert.Contains("Splish.lua", LuaManager.getSingleton().LuaEnvListDic["Splish"]);
    }

    [Fact]
    public void ReviewVersionShowsTrialLogin()
    {
        // Setting the review version to the app's own version is what selects the trial login.
        server.ReviewVersion = StringConstant.VERSION;
        Start();
        Await("TrialLoginPage");
        Assert.DoesNotContain(" LoginPage", Player.Screen());
        Assert.True(LoginUserManager.getSingleton().iosFakeVersion);
    }

    [Fact]
    public void StoredUserGoesToHotFixLoading()
    {
        Server.User user = server.AddUser("13800000001", "union_1");
        // With a stored user, the start fetches the user's Splish hotfix instead of the account
        // one.
        StoreUser(user, user.Token);
        Start();
        Await("HotFixLoadingPage");
        Assert.Contains("GET /web/v1.0/hotfix/user/Splish 200", server.RequestLog());
    }

    [Fact]
    public void AMainHotfixThatFailedToLoadIsEnteredOnTheNextTry()
    {
        StartAtHome();
        string main = Path.Combine(server.DataDir, "hotfix/Main"), error = null;
        bool entered = false;
        // Moving the Main hotfix away makes the first entry fail; after it is moved back, the
        // second entry must succeed rather than stop on the earlier failure.
        Directory.Move(main, main + "-gone");
        ScenesManager.getSingleton().EnterMainPage(null, (err) => error = err, null, false);
        Assert.True(Player.RunUntil(() => error != null, 10));
        Directory.Move(main + "-gone", main);
        ScenesManager.getSingleton().EnterMainPage(() => entered = true, null, null, false);
        Assert.True(Player.RunUntil(() => entered, 10));
    }

    [Fact]
    public void RefusedDeviceIsTold()
    {
        server.RefusedModels.Add(SystemInfo.deviceModel);
        Start();
        Await("暂不支持您的设备");
        Assert.DoesNotContain("LoginPage", Player.Screen());
    }

    [Fact]
    public void FailedSplishHotfixIsRetriedFromItsDialog()
    {
        string url = server.Url;
        // With the server stopped, the Splish hotfix cannot load and the retry dialog appears.
        server.Dispose();
        Start();
        Await("启动出错,请点击重试");
        // The new server uses the same address and data, so the retry button reaches it.
        server = Server.App.Start(url, server.DataDir);
        Player.Click("GlobalSelectionWindowPage/Btn1");
        Await(" LoginPage");
    }

    [Fact]
    public void FailedDeviceCheckIsRetriedFromItsDialog()
    {
        Start();
        // Waits until the account Splish hotfix is fetched, so cutting the request head next makes
        // the device check fail instead of the hotfix.
        Assert.True(Player.RunUntil(() => System.Array.IndexOf(server.RequestLog(), "GET /web/v1.0/hotfix/account/Splish 200") >= 0, 10));
        StringConstant.HTTPRequestHead = "http://127.0.0.1:9";
        Await("网络请求失败,请点击重试");
        StringConstant.HTTPRequestHead = server.Url;
        Player.Click("GlobalSelectionWindowPage/Btn1");
        Await(" LoginPage");
    }
}
