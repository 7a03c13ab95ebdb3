/*
 * Exercises HttpWrapper, HotFixHelper, DownloadManager, UIManager and Notification against the
 * test server that AppTest provides. Each test starts a request or action, then drives frames with
 * Player.RunUntil until a callback has filled a field or the time limit in seconds runs out. The
 * assertions then check the values and the server's request log. Requests counts the log lines
 * that match a given text, so the retry counts can be checked exactly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ApplicationManager;
using Core;
using Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the start and login rest on: HttpWrapper's answers and retries, hotfix bundles with
/// sub-resources, the download cache, UIManager's forms and Notification.
/// </summary>
public class RulesTests : AppTest
{
    /// <summary>
    /// Set by every failure callback and reset to null before the next request, so the following
    /// RunUntil waits for a new failure instead of passing at once on the old one.
    /// </summary>
    private string error;
    /// <summary>
    /// Set by every success callback; the tests that expect failure assert it stays null.
    /// </summary>
    private HttpWrapper.HttpMsg answer;

    [Fact]
    public void HttpWrapperTellsServerErrorsAndRetriesUnreadableAnswers()
    {
        // "123" is not a valid phone number, so the server refuses it; the test expects the
        // server's own message to reach the error callback and the success callback never to run.
        LoginDataManager.PostPhoneNumToGetCaptcha("123", true, (msg) => answer = msg, (err) => error = err);
        Assert.True(Player.RunUntil(() => error != null, 5));
        Assert.Equal("手机号格式不正确", error);
        Assert.Null(answer);

        error = null;
        // The bundle path answers 200 but its body is not an answer message. With the last
        // argument 2, the test expects the generic network error after three requests in all: one
        // try and two retries.
        HttpWrapper.getSingleton().HttpRequestCombineUrl("/hotfix/bundle/Splish", false, false, (msg) => answer = msg, (err) => error = err, null, 2);
        Assert.True(Player.RunUntil(() => error != null, 5));
        Assert.Equal("网络请求出错", error);
        Assert.Equal(3, Requests("GET /hotfix/bundle/Splish 200"));

        error = null;
        // An unknown web path ends in the same generic error text as the unreadable answer above.
        HttpWrapper.getSingleton().HttpRequestCombineUrl("/web/v1.0/none", false, false, (msg) => answer = msg, (err) => error = err, null, 2);
        Assert.True(Player.RunUntil(() => error != null, 5));
        Assert.Equal("网络请求出错", error);
    }

    [Fact]
    public void HttpWrapperSendsArgumentStringsWhoseValuesHoldUnderscores()
    {
        // Notification keys are the hash codes of strings, so the same "checked" string passed to
        // HttpRequestWithArgs below reaches this observer.
        Notification.getSingleton().AddObserver("checked".GetHashCode(), (msg) => answer = (HttpWrapper.HttpMsg)msg);
        // The argument string is split into pairs. The test expects the underscore inside "reg_01"
        // to stay in the value, while the one before "channel:" separates the pairs, giving
        // regId=reg_01&channel=store.
        HttpWrapper.getSingleton().HttpRequestWithArgs(HttpWrapper.getSingleton().CombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.GET_check), false, false, "checked", null, "regId:reg_01_channel:store");
        Assert.True(Player.RunUntil(() => answer != null, 5));
        Assert.Contains("GET /web/v1.0/app/check?regId=reg_01&channel=store 200", server.RequestLog());
    }

    [Fact]
    public void HttpWrapperSendsAScriptsNumbersAndSendsAStalledRequestAgain()
    {
        HttpWrapper.HttpArgsData args = new HttpWrapper.HttpArgsData();
        // The number is added as an int; the server echoes it, and the answer reads it back as the
        // string "7".
        args.AddArg("regId", 7);
        HttpWrapper.getSingleton().LuaCallCShapHttpRequestCombineUrl("/web/v1.0/wx/code", false, false, (msg) => answer = msg, (err) => error = err, args);
        Assert.True(Player.RunUntil(() => answer != null, 5), error);
        Assert.Equal("7", answer.GetStringFromResult("regId"));
        answer = null;
        // This constructor reads "key:value" pairs from a string, and AddArg then adds one more
        // pair to the same set.
        args = new HttpWrapper.HttpArgsData("mobile:13800000001");
        args.AddArg("type", 2);
        HttpWrapper.getSingleton().LuaCallCShapHttpRequestCombineUrl("/web/v1.0/sms/send", true, false, (msg) => answer = msg, (err) => error = err, args);
        Assert.True(Player.RunUntil(() => answer != null, 5), error);
        Assert.Equal("2", answer.GetStringFromResult("type"));

        // a server that leaves the first request unanswered and answers the second
        using TcpListener listener = Serve((n, stream) => n == 1 ? Task.Delay(20000) : stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok")).AsTask());
        string text = null;
        // The last argument allows one retry, which is what lets the stalled first attempt be
        // abandoned and sent again.
        HttpWrapper.getSingleton().HttpRequest("http://" + listener.LocalEndpoint + "/web/v1.0/app/check", false, false, (resp) => text = resp, (err) => error = err, null, 1);
        Assert.True(Player.RunUntil(() => text != null, 15), error);
        Assert.Equal("ok", text);
    }

    [Fact]
    public void HttpMsgReadsResultPaths()
    {
        LoginDataManager.PostUserDeviceInfo((msg) => answer = msg, (err) => error = err);
        Assert.True(Player.RunUntil(() => answer != null, 5));
        Assert.Equal("1", answer.resultStr);
        // The path arguments walk the result object: "list", then index "1", then "id", so they
        // reach the second element's id, "8".
        HttpWrapper.HttpMsg msg = HttpWrapper.getSingleton().GetHttpMsgStr("{\"code\":\"200\",\"msg\":\"success\",\"result\":{\"list\":[{\"id\":\"7\"},{\"id\":\"8\"}]}}");
        Assert.Equal("8", msg.GetStringFromResult("list", "1", "id"));
        // An index past the end of the two-element list gives an empty string rather than an
        // exception.
        Assert.Equal(string.Empty, msg.GetStringFromResult("list", "2", "id"));
        Assert.Equal(2, msg.GetDataWrapFromResult("list").Count);
        // Text that is not JSON gives null instead of a message.
        Assert.Null(HttpWrapper.getSingleton().GetHttpMsgStr("not json"));
    }

    [Fact]
    public void HotfixWithSubResourcesLoadsThemFirstAndReleasesThemWithIt()
    {
        // Builds a data directory where the Extra hotfix holds one sub-resource folder, sub/Pics,
        // next to its own script.
        string data = Directory.CreateTempSubdirectory("program-data").FullName;
        Directory.CreateDirectory(Path.Combine(data, "hotfix/Extra/sub/Pics"));
        File.WriteAllText(Path.Combine(data, "hotfix/Extra/Extra.lua.txt"), "Extra = 1");
        File.WriteAllText(Path.Combine(data, "hotfix/Extra/sub/Pics/Pics.lua.txt"), "Pics = 1");
        // Replaces the shared server with one serving this directory on any free port (port 0),
        // and points the request head at its address.
        server.Dispose();
        server = Server.App.Start("http://127.0.0.1:0", data);
        StringConstant.HTTPRequestHead = server.Url;
        // Stores a user and token from the new server, as on a logged-in device, before the hotfix
        // is requested.
        Server.User user = server.AddUser("13800000002", "union_2");
        StoreUser(user, user.Token);

        bool done = false;
        float process = 0;
        HotFixHelper.RequireHotFix("Extra", () => done = true, (err) => error = err, (value) => process = value);
        Assert.True(Player.RunUntil(() => done || error != null, 15), error);
        // Progress is expected to reach exactly 1 once the bundle and its sub-resource have
        // loaded.
        Assert.Equal(1f, process);
        // A sub-resource is keyed as "[SubRes]_" plus its parent's name plus its index, 0 for the
        // first.
        Assert.Contains("Pics.lua", LuaManager.getSingleton().LuaEnvListDic["[SubRes]_Extra_0"]);
        Assert.Contains("Extra.lua", LuaManager.getSingleton().LuaEnvListDic["Extra"]);

        // Releasing the parent is expected to unload its sub-resource bundle as well.
        HotFixHelper.ReleaseHotfix("Extra");
        Assert.Null(AssetbundleManager.getSingleton().GetAssetbundle("Extra"));
        Assert.Null(AssetbundleManager.getSingleton().GetAssetbundle("[SubRes]_Extra_0"));
    }

    [Fact]
    public void DownloadedFilesAreServedFromTheCache()
    {
        string url = server.Url + "/hotfix/bundle/Splish";
        string path = Application.persistentDataPath + "/cache/Splish.zip";
        byte[] first = null, second = null;
        // Both calls use the same URL and save path; the second is expected to be answered from
        // the saved file.
        DownloadManager.getSingleton().DownloadAndGetFile(url, path, null, (bytes) => first = bytes, (err) => error = err);
        Assert.True(Player.RunUntil(() => first != null, 10), error);
        DownloadManager.getSingleton().DownloadAndGetFile(url, path, null, (bytes) => second = bytes, (err) => error = err);
        Assert.True(Player.RunUntil(() => second != null, 10), error);
        Assert.Equal(first, second);
        // The server sees only one request, which shows that the second call did not download
        // again.
        Assert.Equal(1, Requests("GET /hotfix/bundle/Splish 200"));
        // CheckAbSize is expected to accept these bytes against a "0.1KB" size text and refuse
        // them against "1GB".
        Assert.True(AssetbundleData.CheckAbSize(first, "0.1KB"));
        Assert.False(AssetbundleData.CheckAbSize(first, "1GB"));
    }

    [Fact]
    public void UIManagerShowsClosesAndDestroysForms()
    {
        // An unknown form name gives null rather than throwing.
        Assert.Null(UIManager.GetInstance().ShowAndGetUIForm("NoSuchPage"));
        BaseUIForm page = UIManager.GetInstance().ShowAndGetUIForm(UIConstant.SMSNumberPage);
        // Showing a form that is already open returns the same instance instead of creating a
        // second one.
        Assert.Same(page, UIManager.GetInstance().ShowAndGetUIForm(UIConstant.SMSNumberPage));
        UIManager.GetInstance().ShowUIForms(UIConstant.SMSWeChatEnterPage);
        // ResetForms hides the open forms; it does not destroy them, so page is still alive here.
        UIManager.GetInstance().ResetForms();
        Assert.False(page.gameObject.activeSelf);
        UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.SMSNumberPage);
        // Unity destroys objects at the end of the frame, so one frame must pass before the page
        // counts as destroyed.
        Player.Frame();
        // Uses Unity's overloaded ==, which is true for a destroyed object; Assert.Null would see
        // a non-null reference and fail.
        Assert.True(page == null);
        Assert.NotSame(page, UIManager.GetInstance().ShowAndGetUIForm(UIConstant.SMSNumberPage));
    }

    [Fact]
    public void NotificationLetsObserversLeaveWhilePosting()
    {
        int calls = 0;
        Action<object> once = null;
        // The observer removes itself while Post is still iterating the observers of key 1.
        once = (o) =>
        {
            calls++;
            Notification.getSingleton().RemoveObserver(1, once);
        };
        Notification.getSingleton().AddObserver(1, once);
        Notification.getSingleton().AddObserver(1, (o) => calls += 10);
        // First Post: once adds 1 and the second observer adds 10, so calls is 11. Second Post:
        // only the second observer is left, so calls is 21. This shows that removing during
        // posting does not skip the other observer.
        Notification.getSingleton().Post(1, null);
        Notification.getSingleton().Post(1, null);
        Assert.Equal(21, calls);
        // RemoveObservers drops every observer of the key, so the third Post changes nothing.
        Notification.getSingleton().RemoveObservers(1);
        Notification.getSingleton().Post(1, null);
        Assert.Equal(21, calls);
    }
}
