/*
 * Provides ScriptTest, a base that adds three things to an app run: capture of every log line,
 * helpers that run Lua in the Main hotfix LuaEnv, and a private copy of the server's data folder
 * that tests can write hotfix files into. HotfixTests builds on it to cover several areas:
 * downloading, caching and replacing hotfix bundles; Lua calling wrapped C# with Lua callbacks;
 * error reporting; asset lookup across bundles and resources; and the failures when a hotfix
 * cannot be had. Files for a bundle are written with Serve before StartAtHome. The first Serve
 * restarts the server at a new URL, which must happen before the app makes its requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ApplicationManager;
using Core;
using Logic;
using Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// An app run whose log is kept, with the host's `lua` command and a server data folder of its own.
/// </summary>
public abstract class ScriptTest : AppTest, IDisposable
{
    /// <summary>
    /// Filled from the log callback, which can run on any thread, and read by Logged on the test
    /// thread. Both take the lock on this list.
    /// </summary>
    private readonly List<string> logs = new List<string>();
    /// <summary>
    /// Null until the first Serve; from then on it holds the temporary folder the restarted server
    /// reads from.
    /// </summary>
    private string data;

    protected ScriptTest()
    {
        // Subscribed for the whole test. Dispose must unsubscribe, or later tests would keep
        // adding to this instance's list.
        Application.logMessageReceivedThreaded += OnLog;
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        lock (logs)
        {
            // Only the message is kept, not the stack trace, so Logged matches message text alone.
            logs.Add(condition);
        }
    }

    protected bool Logged(string text, float seconds = 10)
    {
        // Polls the captured messages each step of the player until one contains the text, giving
        // up after the given seconds (10 by default).
        return Player.RunUntil(() => { lock (logs) { return logs.Any(l => l.Contains(text)); } }, seconds);
    }

    /// <summary>
    /// ScriptTest lists IDisposable again, so xUnit's IDisposable call maps to this method. It
    /// removes the handler before the base teardown.
    /// </summary>
    public new void Dispose()
    {
        Application.logMessageReceivedThreaded -= OnLog;
        base.Dispose();
    }

    /// <summary>Hands a C# object to the Main LuaEnv as a global, as a hotfix script holds the forms it drives.</summary>
    protected void Give(string name, object o)
    {
        XLua.LuaEnv env = LuaManager.getSingleton().GetLuaEnv(ScenesManager.getSingleton().MainHotFixKey);
        // The object is pushed onto the Lua stack, and SetGlobal then pops it into the named
        // global, leaving the stack as it was.
        env.translator.PushAny(env.rawL, o);
        KeraLua.Lua.FromIntPtr(env.rawL).SetGlobal(name);
    }

    /// <summary>As the host's `lua` command at home: CODE run in the Main hotfix's LuaEnv.</summary>
    protected object[] Lua(string code)
    {
        // The chunk name "lua" is what Lua error messages and source locations show as [string
        // "lua"].
        return LuaManager.getSingleton().GetLuaEnv(ScenesManager.getSingleton().MainHotFixKey).DoString(code, "lua");
    }

    /// <summary>Writes a file under the server's data folder (a copy of it, served from the first call on).</summary>
    protected void Serve(string path, string text)
    {
        // On the first call the whole data folder is copied, subfolders included, into a new
        // temporary folder. The running server is disposed and restarted over the copy on port 0,
        // which takes any free port. The request head is then pointed at the new URL. Later calls
        // only write files, so the shared data folder is never changed.
        if (data == null)
        {
            data = Directory.CreateTempSubdirectory("program-data").FullName;
            foreach (string file in Directory.GetFiles(server.DataDir, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(data, Path.GetRelativePath(server.DataDir, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            server.Dispose();
            server = Server.App.Start("http://127.0.0.1:0", data);
            StringConstant.HTTPRequestHead = server.Url;
        }
        // Parent folders are created, so nested paths such as hotfix/Kit/Icon.png work on a fresh
        // copy.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(data, path)));
        File.WriteAllText(Path.Combine(data, path), text);
    }
}

/// <summary>
/// Hotfix bundles and their Lua, reached as the home's hotfix scripts reach them: code run in the Main
/// hotfix's LuaEnv (the host's `lua` command), through the generated wraps.
/// </summary>
public class HotfixTests : ScriptTest
{
    private int Downloads(string key)
    {
        // The "?" after the key keeps one bundle's count from including another whose name starts
        // with the same text.
        return server.RequestLog().Count(l => l.StartsWith("GET /hotfix/bundle/" + key + "?"));
    }

    [Fact]
    public void HotfixPageComesFromItsBundleIsKeptOnDiskAndGivesWayToANewVersion()
    {
        // The bundle's script, the script run when it is disposed, and a prefab given as JSON with
        // a SettingPage component and a FromBundle child.
        Serve("hotfix/SettingPage/SettingPage.lua.txt", "SettingPage = 1");
        Serve("hotfix/SettingPage/SettingPageDispose.lua.txt", "print('SettingPage disposed ' .. SettingPage)");
        Serve("hotfix/SettingPage/SettingPage.prefab", "{\"components\": [\"SettingPage\"], \"children\": [\"FromBundle\"]}");
        StartAtHome();
        // The manager is stored in the Lua global pages, so later Lua calls in the same env reuse
        // it.
        Host.Run("lua pages = CS.ApplicationManager.MainPagesHotfixManager() pages:ShowHotfixUI('SettingPage')");
        Await("FromBundle");
        // The page's script runs in its own LuaEnv keyed by the page name; Lua integers come back
        // as long, hence 1L.
        Assert.Equal(1L, LuaManager.getSingleton().GetLuaEnv("SettingPage").DoString("return SettingPage")[0]);

        // Closing runs the dispose script, which still sees SettingPage = 1. The page leaves the
        // screen one frame later.
        Lua("pages:CloseHotfixUI('SettingPage')");
        Assert.True(Logged("LUA: SettingPage disposed 1"));
        Player.Frame();
        Assert.DoesNotContain("SettingPage", Player.Screen());
        Lua("pages:ShowHotfixUI('SettingPage')");
        Await("FromBundle");
        // Reopening uses the bundle kept on disk, so there is still only one download.
        Assert.Equal(1, Downloads("SettingPage"));

        // The preference under the page name holds the path of the kept bundle file, read here
        // before a new version is served.
        string kept = PlayerPrefsHelper.GetString("SettingPage");
        Serve("hotfix/SettingPage/SettingPage.lua.txt", "SettingPage = 2");
        // A fresh manager is used to show the page again, and the new script is served by then.
        // The page is downloaded again: the old file is deleted and the new path stored.
        Lua("pages:CloseHotfixUI('SettingPage') CS.ApplicationManager.MainPagesHotfixManager():ShowHotfixUI('SettingPage')");
        // The env can be null between closing and reopening, hence the null-conditional call and
        // the pattern test that fails on null.
        Assert.True(Player.RunUntil(() => LuaManager.getSingleton().GetLuaEnv("SettingPage")?.DoString("return SettingPage")[0] is 2L, 10));
        Assert.Equal(2, Downloads("SettingPage"));
        Assert.False(File.Exists(kept));
        Assert.True(File.Exists(PlayerPrefsHelper.GetString("SettingPage")));
        // ReleaseAll takes the page off screen and removes its LuaEnv.
        Lua("pages:ReleaseAll()");
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("FromBundle"), 5));
        Assert.True(Player.RunUntil(() => LuaManager.getSingleton().GetLuaEnv("SettingPage") == null, 5));
    }

    [Fact]
    public void LuaCallsTheWrappedCSharpWithLuaFunctionsAsCallbacks()
    {
        StartAtHome();
        // keep(name) returns a Lua closure that stores the message in the global table got. print
        // is passed as the failure callback, so Lua functions stand in for the C# callbacks. The
        // last call only posts a video action.
        Lua(@"got = {}
            local function keep(name) return function(msg) got[name] = msg end end
            local courses = CS.ApplicationManager.CourseDataManager
            courses.GetHomeBosterBanner(keep('banner'), print)
            courses.GetHomeRecommend(keep('recommend'), print, '2')
            courses.GetBigScienceDatas('1', keep('courses'), print)
            courses.GetVideoCourseListDatas('3', '3', 1, keep('videos'), print)
            courses.MonitorVideoInteract('1001', '101', 1, 'why', 'a', 1)");
        // A chain of ands gives nil until all four replies are stored, since it returns the first
        // nil it meets.
        Assert.True(Player.RunUntil(() => Lua("return got.banner and got.recommend and got.courses and got.videos")[0] != null, 10));
        // Several Lua return values come back as one object array, cast here to the reply type.
        HttpWrapper.HttpMsg[] got = Lua("return got.banner, got.recommend, got.courses, got.videos").Cast<HttpWrapper.HttpMsg>().ToArray();
        Assert.Equal(new[] { 2, 2, 2, 2 }, got.Select(m => m.GetDataWrapFromResult("list").Count));
        Assert.Equal("影子去哪了", got[3].GetStringFromResult("list", "1", "name"));
        // Counts the successful POSTs of the video action sent by MonitorVideoInteract.
        Assert.True(Player.RunUntil(() => Requests("POST /web/v1.0/live/user/action/video 200") > 0, 5));

        // Builds a nested C# class from Lua and sets its field. It then returns enum values from
        // several namespaces, each compared below with its C# value.
        object[] video = Lua(@"local video = CS.ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData()
            video.name = 'rain' return video, video.name, CS.Core.AssetState.Ready, CS.Core.AssetLoadType.AssetBundle,
            CS.Core.AVProMediaPlayerBase.PlayerErrorCode.LoadFailed, CS.Logic.WebViewState.OnPageFinished, CS.Tool.DeviceHelper.ADDRESSFAM.IPv6,
            CS.Tool.Loggers.LOG_LEVEL.ERROR, CS.Tool.Loggers.TARGET_BUILD.RELEASE, CS.Tool.Loggers.TIME_TYPE.HMS, CS.Tool.QiniuWrapper.Bucket.LogBucket,
            CS.LitJson.JsonType.Array, CS.LitJson.JsonIgnoreWhen.Serializing, CS.LitJson.JsonToken.ObjectStart");
        Assert.Equal("rain", ((CourseDataManager.VideoCourseDatas.CourseData)video[0]).name);
        // Skip(1) drops the object itself, already checked through its field.
        Assert.Equal(new object[] { "rain", AssetState.Ready, AssetLoadType.AssetBundle, AVProMediaPlayerBase.PlayerErrorCode.LoadFailed, WebViewState.OnPageFinished,
            DeviceHelper.ADDRESSFAM.IPv6, Loggers.LOG_LEVEL.ERROR, Loggers.TARGET_BUILD.RELEASE, Loggers.TIME_TYPE.HMS, QiniuWrapper.Bucket.LogBucket,
            LitJson.JsonType.Array, LitJson.JsonIgnoreWhen.Serializing, LitJson.JsonToken.ObjectStart }, video.Skip(1));
    }

    [Fact]
    public void LuaDrivesTheWrappedForms()
    {
        StartAtHome();
        // Each pair is a form to open and a public field on it that the wraps must expose.
        foreach ((string name, string field) in new[] { ("WebViewPage", "BackBtn"), ("SMSNumberPage", "GetCaptchaBtn"), ("CourseVideoPage", "ExitBtn"), ("CourseRankingPage", "title_icon"), ("EditSexPanel", "boyBtn"), ("EditUserIconPanel", "OpenAlbumBtn") })
        {
            BaseUIForm form = UIManager.GetInstance().ShowAndGetUIForm(name);
            // The form becomes the Lua global form, as a hotfix script would hold it.
            Give("form", form);
            System.Reflection.FieldInfo member = form.GetType().GetField(field);
            // Reading the field from Lua must give the very same object as reflection does.
            Assert.Same(member.GetValue(form), Lua("return form." + field)[0]);
            // For every form but CourseRankingPage, Hiding is called first, so only that form
            // stays active. Setting the field to nil from Lua must clear the C# field.
            Lua((name == "CourseRankingPage" ? "" : "form:Hiding() ") + "form." + field + " = nil");
            Assert.Null(member.GetValue(form));
            Assert.Equal(name == "CourseRankingPage", form.gameObject.activeSelf);
        }
    }

    [Fact]
    public void LuaErrorsAreReportedAndTheOtherScriptsStillRun()
    {
        // One script fails, one is a module, and one requires the module. The bundle must still
        // finish, with the failure only logged.
        Serve("hotfix/Tools/Broken.lua.txt", "error('broken tool')");
        Serve("hotfix/Tools/Helper.lua.txt", "return { twice = function(x) return 2 * x end }");
        Serve("hotfix/Tools/Uses.lua.txt", "local helper = require 'Helper' Tools = helper.twice(21)");
        StartAtHome();
        bool done = false;
        HotFixHelper.RequireHotFix("Tools", () => done = true, null);
        Assert.True(Player.RunUntil(() => done, 10));
        Assert.True(Logged("require with error"));
        // The script that uses the helper ran despite the failing one: twice(21) gives 42 in the
        // Tools env.
        Assert.Equal(42L, LuaManager.getSingleton().GetLuaEnv("Tools").DoString("return Tools")[0]);

        // A Lua error surfaces as a LuaException carrying its message. A C# exception thrown
        // inside a wrapped call also surfaces as a LuaException, marked "c# exception".
        Assert.Contains("boom", Assert.Throws<XLua.LuaException>(() => Lua("error('boom')")).Message);
        Assert.Contains("c# exception", Assert.Throws<XLua.LuaException>(() => Lua("CS.ApplicationManager.MainPagesHotfixManager():CloseHotfixUI('NoSuchPage')")).Message);
        // A nil failure callback is accepted. The logged line points at the chunk named "lua"
        // given by the Lua helper.
        Lua("CS.ApplicationManager.CourseDataManager.GetHomeBosterBanner(function(msg) end, nil) require('util').print_func_ref_by_csharp()");
        Assert.True(Logged("LUA: [string \"lua\"]:1"));
        // The Main env still runs code after the errors above.
        Assert.Equal(2L, Lua("return 1 + 1")[0]);

        // Both envs are taken before Destroy. Once closed, their raw state pointers read zero
        // within 5 seconds.
        XLua.LuaEnv main = LuaManager.getSingleton().GetLuaEnv("Main"), tools = LuaManager.getSingleton().GetLuaEnv("Tools");
        LuaManager.getSingleton().Destroy();
        Assert.True(Player.RunUntil(() => main.rawL == IntPtr.Zero && tools.rawL == IntPtr.Zero, 5));
    }

    [Fact]
    public void BundleAssetsAreFoundByTypeBeforeResourcesUntilReleased()
    {
        // A bundle holding a script, two images whose files are empty, an audio clip and a
        // SettingPage prefab with a FromKit child.
        Serve("hotfix/Kit/Kit.lua.txt", "Kit = true");
        Serve("hotfix/Kit/Icon.png", "");
        Serve("hotfix/Kit/Cover[ABRes].png", "");
        Serve("hotfix/Kit/CourseEnter.mp3", "");
        Serve("hotfix/Kit/SettingPage.prefab", "{\"components\": [\"SettingPage\"], \"children\": [\"FromKit\"]}");
        StartAtHome();
        bool done = false;
        float process = 0;
        HotFixHelper.RequireHotFix("Kit", () => done = true, null, (value) => process = value);
        Assert.True(Player.RunUntil(() => done, 10));
        // The progress callback must end at exactly 1.
        Assert.Equal(1f, process);
        AssetbundleManager bundles = AssetbundleManager.getSingleton();
        // The text asset is named without its .txt ending.
        Assert.Equal("Kit = true", bundles.GetTextAsset("Kit", "Kit.lua").text);
        Assert.NotNull(bundles.GetSprite("Kit", "Icon"));
        // TextureManager takes a sprite from a bundle only when its name carries [ABRes]. Plain
        // Icon is not found, while Cover[ABRes] is the bundle's own sprite.
        Assert.Null(TextureManager.getSingleton().GetSpriteFromAssestBundle("Icon"));
        Assert.Same(bundles.GetSprite("Kit", "Cover[ABRes]"), TextureManager.getSingleton().GetSpriteFromAssestBundle("Cover[ABRes]"));
        // ResourceLoadManager prefers the bundle's audio clip and prefab over other copies of the
        // same name, while the Main bundle has no such prefab.
        Assert.Same(bundles.GetAudioClip("Kit", "CourseEnter"), ResourceLoadManager.getSingleton().LoadAudioClip("CourseEnter"));
        Assert.NotNull(bundles.GetGameObject("Kit", "SettingPage").transform.Find("FromKit"));
        Assert.Null(bundles.GetGameObject("Main", "SettingPage"));
        Assert.NotNull(ResourceLoadManager.getSingleton().LoadGameObject("SettingPage").transform.Find("FromKit"));

        // Kit and Main are released, but Splish is kept.
        bundles.ReleaseAllAssetbundle();
        Assert.Null(bundles.GetAssetbundle("Kit"));
        Assert.Null(bundles.GetAssetbundle("Main"));
        Assert.NotNull(bundles.GetAssetbundle("Splish"));
        // With the bundles gone, the same names resolve elsewhere: a prefab without FromKit, a
        // clip still named CourseEnter, and no [ABRes] sprite.
        Assert.Null(ResourceLoadManager.getSingleton().LoadGameObject("SettingPage").transform.Find("FromKit"));
        Assert.Equal("CourseEnter", ResourceLoadManager.getSingleton().LoadAudioClip("CourseEnter").name);
        Assert.Null(TextureManager.getSingleton().GetSpriteFromAssestBundle("Cover[ABRes]"));
        // An entry in ResourceDic's Sprite table, mapping a name to a path, lets the same lookup
        // find a sprite with no bundle loaded.
        ResourceLoadManager.getSingleton().ResourceDic["Sprite"] = new Dictionary<string, string> { { "Badge", "Textures/Badge" } };
        Assert.Equal("Badge", TextureManager.getSingleton().GetSpriteFromAssestBundle("Badge").name);
    }

    [Fact]
    public void AHotfixThatCannotBeHadIsReported()
    {
        StartAtHome();
        // An unknown page shows the loading page, which must close again once the server answers
        // 404.
        Lua("CS.ApplicationManager.MainPagesHotfixManager():ShowHotfixUI('NoSuchPage')");
        Await("ProcessLoadingPage");
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("ProcessLoadingPage"), 10));
        Assert.Contains("GET /web/v1.0/hotfix/user/NoSuchPage 404", server.RequestLog());

        string error = null;
        // A 200 reply whose result is empty gives the error callback a fixed message instead of a
        // bundle.
        HotFixHelper.GotHotFixAbByMsg("Empty", HttpWrapper.getSingleton().GetHttpMsgStr("{\"code\":\"200\",\"msg\":\"\",\"result\":{}}"), null, (err) => error = err);
        Assert.Equal("资源获取失败", error);
        error = null;
        // A bundle URL that answers 404 is requested four times in all before the error callback
        // runs.
        HotFixHelper.GotHotFixAbByURL("Gone", server.Url + "/hotfix/bundle/Gone", null, (err) => error = err);
        Assert.True(Player.RunUntil(() => error != null, 10));
        Assert.Equal(4, Requests("GET /hotfix/bundle/Gone 404"));

        HttpWrapper.HttpMsg version = null;
        // The hotfix version the server reports must equal the app's VERSION.
        HotFixDataManager.GetHotfixVersion((msg) => version = msg, null);
        Assert.True(Player.RunUntil(() => version != null, 5));
        Assert.Equal(StringConstant.VERSION, version.GetStringFromResult("version"));
    }
}
