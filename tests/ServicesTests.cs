/*
 * Checks the app's services through ScriptTest: audio sources kept under AudioSourceContent,
 * texture loading and the memory and file caches, and downloads over both the www and the BestHttp
 * paths. It also covers HTTP requests over BestHttp, the queue and date tools, log keeping and
 * upload, share, push and permissions. Several tests replace the test server with raw TcpListener
 * endpoints from Serve, which can stall a connection or cut a body short, to check timeouts,
 * retries and resumed downloads. Each check waits for callbacks with Player.RunUntil and counts
 * the server's logged requests to prove caching and retry counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ApplicationManager;
using Core;
using Tool;
using UnityEngine;
using Xunit;

/// <summary>
/// The app's services: sounds, textures and caches, downloads, logs, share, push and permissions.
/// </summary>
public class ServicesTests : ScriptTest
{
    /// <summary>
    /// Gives the source under AudioSourceContent that is currently playing the named clip, or null
    /// when none is, so callers can check both playback and stopping.
    /// </summary>
    private static AudioSource Playing(string clip)
    {
        return GameObject.Find("AudioSourceContent").GetComponentsInChildren<AudioSource>().FirstOrDefault(s => s.clip != null && s.clip.name == clip && s.isPlaying);
    }

    [Fact]
    public void SoundsPlayOnceLoopAndStop()
    {
        // Showing the Splish animation page is expected to start this clip, and it should stop
        // within 3 s, which shows it was played once and not looped.
        UIManager.GetInstance().ShowUIForms("SplishAniPage");
        Assert.NotNull(Playing("HotFixLoding_pre_Mic"));
        Assert.True(Player.RunUntil(() => Playing("HotFixLoding_pre_Mic") == null, 3));

        // The loop is started by the bare clip name; the 1.5 s wait lets it pass its clip length,
        // so the source is only still playing if it loops.
        Notification.getSingleton().Post(GameConstant.AUDIO_CLIP_PLAY_LOOP_START, "CourseLoading");
        Player.RunUntil(() => false, 1.5f);
        AudioSource loop = Playing("CourseLoading");
        Assert.True(loop.loop);
        // The stop message carries the name with ".mp3" and the test expects it to match the clip
        // anyway; the stop takes effect at once, without a frame.
        Notification.getSingleton().Post(GameConstant.AUDIO_CLIP_PLAY_LOOP_END, "CourseLoading.mp3");
        Assert.False(loop.isPlaying);

        int ended = 0;
        AudioClipManager.getSingleton().PlayOnceWithCallback("CourseEnter", () => ended++);
        // The source freed by the stopped loop is reused for the next clip, so it is the same
        // AudioSource object.
        Assert.Same(loop, Playing("CourseEnter"));
        Assert.True(Player.RunUntil(() => ended == 1, 3));
        AudioClipManager.getSingleton().PlayOnceWithCallback("CourseLoaded", () => ended++);
        // Stopping a clip runs its end callback right away, so ended goes from 1 to 2 without
        // waiting.
        AudioClipManager.getSingleton().StopPlayAndRunCallback("CourseLoaded");
        Assert.Equal(2, ended);

        // A missing clip only logs its name; nothing is thrown.
        AudioClipManager.getSingleton().PlayOnce("NoSuchClip");
        Assert.True(Logged("Audio Clip is null name: NoSuchClip"));
        Player.RunUntil(() => false, 0.5f);
        Notification.getSingleton().Post(GameConstant.AUDIO_CLIP_PlAY_ONCE, "CoursePauseAlert");
        Assert.NotNull(Playing("CoursePauseAlert"));
        Player.RunUntil(() => false, 0.7f);
        Assert.NotNull(Playing("CoursePauseAlert"));
    }

    [Fact]
    public void CoversAndPicturesAreFetchedOnceAndKept()
    {
        int saved = 0;
        // Counts the cover saves that report true; a failed save adds nothing.
        Notification.getSingleton().AddObserver("Dispatcher_On_Course_Cover".GetHashCode(), (ok) => saved += (bool)ok ? 1 : 0);
        List<string> covers = new List<string> { server.Url + "/img/cover_1.png", server.Url + "/img/cover_2.png" };
        new ApplicationManager.ApplicationManager().GetHomeBosterBanner(covers);
        Assert.True(Player.RunUntil(() => saved == 2, 10));
        // The second call for the same covers is expected to use the saved files, so cover_1 is
        // requested only once.
        new ApplicationManager.ApplicationManager().GetHomeBosterBanner(covers);
        // The saved file's path is the texture directory, a slash, and the full cover URL exactly
        // as given.
        Assert.True(File.Exists(StringConstant.TextureDirPath + "/" + covers[1]));
        Assert.Equal(1, Requests("GET /img/cover_1.png 200"));

        string url = server.Url + "/img/avatar.png", copy = Application.persistentDataPath + "/pictures/avatar.png";
        Texture2D first = null, second = null;
        // GetTexturePro loads the avatar over HTTP and also keeps a copy on disk at the copy path.
        TextureHelper.GetTexturePro(url, copy, 0, 0, (tex) => first = tex, null);
        Assert.True(Player.RunUntil(() => first != null, 10));
        Assert.Equal(84, first.width);
        Assert.True(File.Exists(copy));
        TextureHelper.GetTexture(url, 0, 0, (tex) => second = tex);
        // GetTexture returns the object already in the memory cache, the same Texture2D instance.
        Assert.Same(first, second);
        // After the texture cache is cleared, the next load gives a new object. The request count
        // stays at 1, so that load comes from the disk copy.
        CacheManager.getSingleton().CleanCacheByType("Texture");
        TextureHelper.GetTexturePro(url, copy, 0, 0, (tex) => second = tex, null);
        Assert.NotSame(first, second);
        Assert.Equal(84, second.height);
        Assert.Equal(1, Requests("GET /img/avatar.png 200"));
        CacheManager.getSingleton().RemoveCache("Texture", url);
        Assert.Null(CacheManager.getSingleton().GetCacheofObject("Texture", url));

        TextureHelper.SaveJPGTexture(second, copy + ".jpg");
        Assert.Equal(84, TextureHelper.LoadByIO(copy + ".jpg", 0, 0).width);
        string error = null;
        // An empty URL with no callback must not throw.
        TextureHelper.GetTexture(string.Empty, 0, 0, null);
        // A missing image reaches the error callback instead of hanging.
        TextureHelper.GetTexture(server.Url + "/img/none/none.png", 0, 0, null, (err) => error = err);
        Assert.True(Player.RunUntil(() => error != null, 10));
    }

    [Fact]
    public void DownloadsGoOverWwwOrBestHttpWithProgressAndReportFailures()
    {
        string url = server.Url + "/files/video/sample.mp4", error = null;
        byte[] sample = File.ReadAllBytes(Path.Combine(server.DataDir, "files/video/sample.mp4"));
        // Runs the same download once over www and once over BestHttp, checking progress, the
        // bytes and the stored path for each.
        foreach (bool www in new[] { true, false })
        {
            DownloadManager.getSingleton().usewww = www;
            string path = Application.persistentDataPath + "/videos/" + www + ".mp4";
            float progress = 0;
            bool done = false;
            // DownloadFileByKey records the saved path in PlayerPrefs under the key "video"; both
            // passes use that key.
            DownloadManager.getSingleton().DownloadFileByKey("video", url, path, (value) => progress = value, () => done = true, (err) => error = err);
            Assert.True(Player.RunUntil(() => done, 10), error);
            Assert.Equal(1f, progress);
            Assert.Equal(sample, File.ReadAllBytes(path));
            Assert.Equal(path, PlayerPrefsHelper.GetString("video"));
        }
        // Once the BestHttp pass has stored its path under "video", the file from the www pass is
        // expected to be gone.
        Assert.False(File.Exists(Application.persistentDataPath + "/videos/True.mp4"));

        DownloadManager.getSingleton().usewww = true;
        // A 404 over www is expected to produce four requests for this one call before the error
        // callback runs.
        DownloadManager.getSingleton().DownloadFile(server.Url + "/files/none.mp4", Application.persistentDataPath + "/none.mp4", null, null, (err) => error = err);
        Assert.True(Player.RunUntil(() => error != null, 10));
        Assert.Equal(4, Requests("GET /files/none.mp4 404"));
        error = null;
        // With 0 retries, BestHttp makes exactly one more request, bringing the count from 4 to 5.
        DownloadManager.getSingleton().HTTPRequestDownLoad(server.Url + "/files/none.mp4", Application.persistentDataPath + "/none.mp4", null, null, (err) => error = err, 0);
        Assert.True(Player.RunUntil(() => error != null, 10));
        Assert.Equal(5, Requests("GET /files/none.mp4 404"));
    }

    private static string Url(TcpListener listener)
    {
        // Serve answers any path, so the path only gives the downloader a file name.
        return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/file.bin";
    }

    /// <summary>Answers a file of body.Length bytes with its first length bytes, then closes.</summary>
    private static async Task Answer(Stream stream, byte[] body, int length)
    {
        // The header always announces the whole body, so when length is shorter the connection
        // closes before the announced size is reached.
        await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
        await stream.WriteAsync(body, 0, length);
    }

    [Fact]
    public void BestHttpDownloadsKeepTheWholeFileAcrossFragmentsAndABrokenConnection()
    {
        // 2,500,000 random bytes seeded with 1, big enough to arrive in several fragments and the
        // same on every run.
        byte[] big = new byte[2500000], got = null;
        new Random(1).NextBytes(big);
        File.WriteAllBytes(Path.Combine(server.DataDir, "files/video/big.mp4"), big);
        DownloadManager.getSingleton().HTTPRequestDownLoad(server.Url + "/files/video/big.mp4", Application.persistentDataPath + "/big.mp4", null, (bytes) => got = bytes);
        Assert.True(Player.RunUntil(() => got != null, 10));
        Assert.Equal(big, got);

        got = null;
        // The first connection closes after 1,500,000 of the announced 2,500,000 bytes; the second
        // sends them all. The file on disk must still end up whole and equal to the source bytes.
        TcpListener listener = Serve((n, stream) => Answer(stream, big, n == 1 ? 1500000 : big.Length));
        DownloadManager.getSingleton().HTTPRequestDownLoad(Url(listener), Application.persistentDataPath + "/broken.mp4", null, (bytes) => got = bytes);
        Assert.True(Player.RunUntil(() => got != null, 15));
        Assert.Equal(big, File.ReadAllBytes(Application.persistentDataPath + "/broken.mp4"));
        listener.Stop();
    }

    [Fact]
    public void StalledDownloadsAreRestartedWithinTheirRetries()
    {
        int wwwHits = 0, bestHits = 0;
        string error = null;
        // Records the latest connection number and never answers, so every attempt stalls.
        TcpListener www = Serve((n, stream) => { wwwHits = n; return Task.Delay(20000); });
        Player.RunUntil(() => false, 0.1f); // frames at their pace first, as the www stall is timed by frame times
        // The www download is expected to give up on the stalled first connection and open a
        // second within 5 s.
        DownloadManager.getSingleton().DownloadFile(Url(www), Application.persistentDataPath + "/www.bin", null, null, null, 1, 1);
        Assert.True(Player.RunUntil(() => wwwHits == 2, 5));

        TcpListener best = Serve((n, stream) => { bestHits = n; return Task.Delay(20000); });
        // The BestHttp download stalls the same way and must reach its error callback within 10 s.
        DownloadManager.getSingleton().HTTPRequestDownLoad(Url(best), Application.persistentDataPath + "/best.bin", null, null, (err) => error = err, 1, 1);
        Assert.True(Player.RunUntil(() => error != null, 10));
        // No third connection is opened in the next 3 s, so the download stops after its retry
        // instead of trying forever.
        Assert.False(Player.RunUntil(() => bestHits > 2, 3));
        www.Stop();
        best.Stop();
    }

    [Fact]
    public void RequestsGoOverBestHttpTooAndTellItsFailures()
    {
        HttpWrapper.HttpMsg answer = null;
        string error = null;
        // Routes requests over BestHttp instead of www for the rest of this test.
        HttpWrapper.getSingleton().useWWW = false;
        LoginDataManager.PostUserDeviceInfo((msg) => answer = msg, (err) => error = err);
        Assert.True(Player.RunUntil(() => answer != null, 5), error);
        Assert.Equal("1", answer.resultStr);
        HttpWrapper.getSingleton().HttpRequestCombineUrl("/web/v1.0/none", false, false, null, (err) => error = err, null, 0);
        Assert.True(Player.RunUntil(() => error != null, 5));
        // A BestHttp failure passes on its status code in the error text.
        Assert.Contains("Status Code: 404", error);
        error = null;
        // An address where the test expects no connection, so the request fails before any HTTP
        // answer and gives the connection-failure text.
        StringConstant.HTTPRequestHead = "http://127.0.0.1:9";
        HttpWrapper.getSingleton().HttpRequestCombineUrl("/web/v1.0/none", false, false, null, (err) => error = err, null, 0);
        Assert.True(Player.RunUntil(() => error != null, 5));
        Assert.Equal("网络连接失败, 请检查你的网络", error);
    }

    [Fact]
    public void ToolsKeepTheirRules()
    {
        List<string> ran = new List<string>();
        Action next = null;
        // The first action of an empty queue runs at once. Each action gets a done callback that
        // starts the next, and next keeps the latest one.
        PoolManager.getSingleton().AddActions("queue", new List<Action<Action>> { (done) => { ran.Add("a"); next = done; }, (done) => { ran.Add("b"); next = done; } });
        // "c" is queued behind "b" and does not run yet.
        PoolManager.getSingleton().AddAction("queue", (done) => ran.Add("c"));
        Assert.Equal(new[] { "a" }, ran);
        next();
        Assert.Equal(new[] { "a", "b" }, ran);
        // Drops the queued "c", so calling b's done below runs nothing.
        PoolManager.getSingleton().RemoveActions("queue");
        next();
        // The queue is empty again, so "d" runs at once: ran ends as a, b, d.
        PoolManager.getSingleton().AddAction("queue", (done) => ran.Add("d"));
        Assert.Equal(new[] { "a", "b", "d" }, ran);

        StringBuilderManager.getSingleton().AppendStrings("x", "y");
        Assert.Equal("[1]_2", StringBuilderManager.getSingleton().AppendStringsFormat("[{0}]_{1}", "1", "2"));
        // 2000 is divisible by 400 and gets 29 days, 1900 is divisible by 100 but not 400 and gets
        // 28, 2024 gets 29, and November has 30.
        Assert.Equal(new[] { 29, 28, 29, 30 }, new[] { DateHelper.MouthDays(2000, 2), DateHelper.MouthDays(1900, 2), DateHelper.MouthDays(2024, 2), DateHelper.MouthDays(2023, 11) });
        // 75 seconds is 1 minute and 15 seconds, each part padded to two digits.
        Assert.Equal("01:15", DateHelper.GetTime00_00FromSecond(75));
        Assert.Null(PlayerPrefsHelper.GetString("never"));
        PlayerPrefsHelper.SaveString("kept", "value");
        Assert.Equal("value", PlayerPrefsHelper.GetString("kept"));

        string dir = Application.persistentDataPath + "/files/json";
        FileHelper.CreateDirectory(dir);
        Assert.True(Directory.Exists(dir));
        File.WriteAllText(dir + "/paths.json", "{}");
        // ReadStreamFromResources reads the file from the given directory on disk.
        Assert.Equal("{}", FileHelper.ReadStreamFromResources(dir, "paths.json"));
        // Copying the same resource twice to the same file gives the same text both times.
        string copied = FileHelper.CopyFromResourcesToFile(dir + "/audio.json", "Jsons/AudioClipPathJson");
        Assert.Equal(copied, FileHelper.CopyFromResourcesToFile(dir + "/audio.json", "Jsons/AudioClipPathJson"));
    }

    [Fact]
    public void LogsAreKeptLocallyUploadedAndClearedOnceTheServerHasThem()
    {
        LogManager manager = LogManager.getSingleton();
        manager.Log("hello", LogType.Log);
        // A line that mentions the log upload path is expected to be left out of the local log.
        manager.Log("sent " + StringConstant.HTTPRequestString.DeviceObserverPostString.POST_appLog, LogType.Log);
        Assert.Contains(".[Log]_hello", manager.GetLocalLogData());
        Assert.DoesNotContain("sent", manager.GetLocalLogData());
        // With ShowLog off, the line is kept locally but not passed on to Unity's log.
        Assert.False(Logged(".[Log]_hello", 0));
        manager.ShowLog = true;
        // With ShowLog on, an Assert entry is shown with the "[Info]" label.
        manager.Log("shown", LogType.Assert);
        Assert.True(Logged(".[Info]_shown", 0));

        byte[] kept = File.ReadAllBytes(StringConstant.LogFilePath);
        // The uploaded object is expected to hold exactly the bytes of the local log file.
        LoginUserManager.getSingleton().UploadLogFile();
        Assert.True(Player.RunUntil(() => server.Stored("TestBucket", "/AppLog.txt") != null, 5));
        Assert.Equal(kept, server.Stored("TestBucket", "/AppLog.txt"));

        // An Error entry is expected to post the log to /web/v1.0/log/app and then clear the local
        // log, leaving text that starts with "Clear at ".
        manager.Log("broken", LogType.Error);
        Assert.True(Player.RunUntil(() => manager.GetLocalLogData().StartsWith("Clear at "), 5));
        Assert.Contains("POST /web/v1.0/log/app 200", server.RequestLog());

        // With the host unreachable, the upload at start fails and logs its failure, and the
        // warning stays in the local log.
        StringConstant.HTTPRequestHead = "http://127.0.0.1:9";
        manager.Log("lost", LogType.Warning);
        manager.OnApplicationStart();
        Assert.True(Logged("LogHelper.UploadLog Falied"));
        Assert.Contains(".[Warning]_lost", manager.GetLocalLogData());

        string answer = null;
        StringConstant.HTTPRequestHead = server.Url;
        // A second upload to the same key with these arguments is expected to answer with failure
        // text.
        QiniuWrapper.UploadFile("/AppLog.txt", StringConstant.LogFilePath, QiniuWrapper.Bucket.TestBucket, (text) => answer = text, false, 1);
        Assert.True(Player.RunUntil(() => answer != null, 5));
        Assert.Contains("上传失败", answer);
        manager.Destroy();
    }

    [Fact]
    public void ShareSdkAnswersThroughNotifications()
    {
        Dictionary<int, object> results = new Dictionary<int, object>();
        foreach (int key in new[] { GameConstant.WECHAT_AUTOHORIZE_RESULT, GameConstant.WECHAT_GET_USER_INFO_RESULT, GameConstant.WECHAT_SHARE_RESULT })
        {
            Notification.getSingleton().AddObserver(key, (o) => results[key] = o);
        }
        ShareSDKManager share = ShareSDKManager.getSingleton();
        share.Authorize();
        share.GetUserResult();
        // Authorize and GetUserResult each report on their own key, so the test waits for two
        // entries.
        Assert.True(Player.RunUntil(() => results.Count == 2, 5));
        Assert.Equal("0", results[GameConstant.WECHAT_AUTOHORIZE_RESULT]);
        Assert.Contains("\"nickname\"", (string)results[GameConstant.WECHAT_GET_USER_INFO_RESULT]);
        share.ShareWechat(ShareSDKManager.ShareContent("看看", server.Url + "/img/share.png", "小实验", 2));
        Assert.True(Player.RunUntil(() => results.Count == 3, 5));
        results.Clear();
        // Both shares report on the share key, so the cleared dictionary only ever holds one
        // entry.
        share.ShareWechatMoment(ShareSDKManager.SetContent(7, "小实验", server.Url));
        share.ShareContent(server.Url);
        Assert.True(Player.RunUntil(() => results.Count == 1, 5));
        // Release destroys the share object, which is gone after a frame; the next Authorize
        // creates it again.
        share.Release();
        Player.Frame();
        Assert.Null(GameObject.Find("ShareSDKPre(Clone)"));
        share.Authorize();
        Assert.NotNull(GameObject.Find("ShareSDKPre(Clone)"));
    }

    [Fact]
    public void PushRegistersItsDeviceAndIsReleased()
    {
        Start();
        MobPushManager push = MobPushManager._instance;
        string id = null;
        // ??= keeps only the first id if the callback runs more than once.
        push.GetRegistrationId((regId) => id ??= regId);
        Assert.True(Player.RunUntil(() => id != null, 2));
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, id);
        id = null;
        Player.RunUntil(() => false, 0.2f);
        // The second call is checked without running any frames, so the id is expected to be known
        // already and given at once.
        push.GetRegistrationId((regId) => id ??= regId);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, id);
        foreach (string answer in new[] { "{}", "no id" })
        {
            // Feeding an answer with no readable id makes later calls give "unknown".
            push.mobPush.onRegIdCallback(answer);
            id = null;
            push.GetRegistrationId((regId) => id ??= regId);
            Assert.Equal("unknown", id);
        }
        push.Release();
        Player.Frame();
        Assert.Null(GameObject.Find("MobPushManager"));
        Assert.Null(MobPushManager._instance);
    }

    [Fact]
    public void ARefusedPermissionAsksToOpenTheSettings()
    {
        int entered = 0;
        // With no permission refused, both checks run their callbacks at once.
        PhonePermmissionHelper.CheckAudioAndEnterCourse(() => entered++);
        PhonePermmissionHelper.CheckAndGetNetWork(() => entered++);
        Assert.Equal(2, entered);
        // Marks the audio permission as refused and clears it right after the check, so only that
        // check sees the refusal.
        science.telletia.com.MainActivity.RefusedPermissions.Add("android.permission.RECORD_AUDIO");
        PhonePermmissionHelper.CheckAudioAndEnterCourse(() => entered++);
        science.telletia.com.MainActivity.RefusedPermissions.Clear();
        Assert.Equal(2, entered);
        Await("麦克风权限");
        // The dialog's first button is expected to open the settings page and close the dialog.
        Player.Click("GlobalSelectionWindowPage/Btn1");
        Assert.True(Logged("settings page opens"));
        Assert.DoesNotContain("麦克风权限", Player.Screen());
    }
}
