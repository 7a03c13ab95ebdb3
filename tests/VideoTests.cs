/*
 * Drives the video player end to end by starting at home, running the `video` script command and
 * reading the rendered screen text. The scenarios cover controls, the end of a video, a failed
 * load with a retry, the season list and casting to a TV. Each test seeds the shared
 * `MainActivity.LeLinkTvs` list in the constructor, so every test starts with the same two TVs at
 * indexes 0 and 1. The private helpers wrap repeated waits, such as reading the played time,
 * tapping a TV and waiting for a request line.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ApplicationManager;
using Core;
using RenderHeads.Media.AVProVideo;
using science.telletia.com;
using UnityEngine;
using Xunit;

/// <summary>
/// Picture-book videos: one played as the home's script starts it (`video ID`), its list, finding a TV and casting to it.
/// </summary>
public class VideoTests : AppTest
{
    /// <summary>This test's TVs on the local network (the plug-in stand-in's setting).</summary>
    public VideoTests()
    {
        // The list is reached through the type and outlives a single test, so it is cleared first
        // and then refilled with exactly two TVs; the casting tests rely on index 1 being the
        // second one.
        MainActivity.LeLinkTvs.Clear();
        MainActivity.LeLinkTvs.Add(new LeLinkTv("客厅电视", "127.0.0.2", "tv-1"));
        MainActivity.LeLinkTvs.Add(new LeLinkTv("卧室电视", "127.0.0.3", "tv-2"));
    }

    /// <summary>Starts at home, plays the video as the home's script does and shows the player's controller.</summary>
    private void Play(string id, string title)
    {
        StartAtHome();
        // Must follow `StartAtHome`, because the command is run from the home screen's script.
        Host.Run("video " + id);
        Await("VerticalVideoPlayerPage");
        // The controller is tapped into view, because the title and pause button below are only
        // awaited after that tap.
        Player.Click("Videoplayer/ContollerDisplayBtn");
        Await("Title [Text \"" + title + "\"]");
        Await("PauseBtn [Button]");
    }

    /// <summary>
    /// Reads the five-character played time from the screen text; the prefix `PlayedTimeText [Text
    /// "` is 22 characters long, so `at + 22` lands on the first digit of a value such as `00:02`.
    /// </summary>
    private string Played()
    {
        string screen = Player.Screen();
        int at = screen.IndexOf("PlayedTimeText [Text \"");
        return screen.Substring(at + 22, 5);
    }

    /// <summary>Taps the TV of that index in the device list and waits for the projection panel.</summary>
    private void Cast(int index, string tv)
    {
        Await("Title [Text \"" + tv + "\"]");
        // The `#index` suffix picks the item by position, so index 1 taps the second TV in
        // `LeLinkTvs`.
        Player.Click("ProjectionListPanel/ListContent/Content/itemPre/ClickBtn#" + index);
        Await("DeviceNameText [Text \"" + tv + "\"]");
        // A successful connect closes the device list and leaves the projection panel in its
        // place.
        Assert.DoesNotContain("ProjectionListPanel", Player.Screen());
    }

    private void Gone(string text)
    {
        // Polls for up to 3 time units; the message names the text that stayed on screen.
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains(text), 3), "still shown: " + text);
    }

    private bool Reported(string line)
    {
        // Passes once the named request line has been counted at least once within 5 time units.
        return Player.RunUntil(() => Requests(line) > 0, 5);
    }

    [Fact]
    public void AVideoPlaysWithItsControlsAndBackClosesIt()
    {
        Play("302", "影子去哪了");
        // past the start, when the controls are held for a moment
        Assert.True(Player.RunUntil(() => string.CompareOrdinal(Played(), "00:02") >= 0, 5));
        Assert.True(Reported("POST /web/v1.0/user/parent/video/status 200"));
        VideoPlayerWithController video = GameObject.Find("Videoplayer").GetComponent<VideoPlayerWithController>();
        // The image type is set to Filled so that `fillAmount` is the value that counts; after one
        // frame the bar is expected to read as fully buffered.
        video.Controller.BufferedValueBar.type = UnityEngine.UI.Image.Type.Filled;
        Player.Frame();
        Assert.Equal(1f, video.Controller.BufferedValueBar.fillAmount);

        // Dragging the seek bar 40 units to the right should move the played time into the 00:3x
        // range.
        Player.Drag("Controller/ProcessScrollbar", 40, 0);
        Await("PlayedTimeText [Text \"00:3");

        Player.Click("Controller/PauseBtn");
        Await("PlayBtn [Button]");
        string paused = Played();
        // the app to the background and back, on a phone that gives the focus back before it resumes
        Player.Pause(true);
        video.gameObject.SendMessage("OnApplicationFocus", true);
        Player.Pause(false);
        // The 1.2 wait gives a wrongly resumed video time to advance, so an unchanged played time
        // shows it stayed paused.
        Player.RunUntil(() => false, 1.2f);
        Assert.Equal(paused, Played());
        Player.Click("Controller/PlayBtn");
        Await("PauseBtn [Button]");
        Assert.True(Player.RunUntil(() => Played() != paused, 3));

        Player.Click("Controller/AudioBtn");
        // Dragging 200 units to the left takes the volume to zero; reopening the panel afterwards
        // checks that the zero is kept.
        Player.Drag("Controller/AudioVolumeControlScrollbar", -200, 0);
        Player.Click("Controller/AudioBtn");
        Player.Click("Controller/AudioBtn");
        Await("AudioVolumeControlScrollbar [Scrollbar 0]");

        Player.Click("Videoplayer/ContollerDisplayBtn");
        Await("Controller (hidden)");
        Player.Click("VerticalVideoPlayerPage/BackBtn");
        Gone("VerticalVideoPlayerPage");
    }

    [Fact]
    public void AVideoWatchedToTheEndIsMarkedDoneInTheList()
    {
        // The duration is keyed by the full file URL, so only this clip gets the short length of 2
        // and reaches its end quickly, which brings back the play button.
        MediaPlayer.Durations[server.Url + "/files/video/sample.mp4"] = 2;
        Play("301", "小水滴旅行记");
        Await("PlayBtn [Button]");
        Player.Click("VerticalVideoPlayerPage/ListIcon");
        Await("Title [Text \"影子去哪了\"]");
        // The disabled button must sit directly above the finished video's title at 12 spaces of
        // indent, which ties the disabled state to that item.
        Assert.Contains("ClickBtn [Button disabled]\n" + new string(' ', 12) + "Title [Text \"小水滴旅行记\"]", Player.Screen());
    }

    [Fact]
    public void AVideoThatFailsToOpenShowsTheWarningAndRetries()
    {
        string data = Directory.CreateTempSubdirectory("program-data").FullName;
        // Every data file except the `.mp4` files is copied into a new directory, so the videos
        // themselves return 404.
        foreach (string file in Directory.GetFiles(server.DataDir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".mp4")))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(data, Path.GetRelativePath(server.DataDir, file))));
            File.Copy(file, Path.Combine(data, Path.GetRelativePath(server.DataDir, file)));
        }
        server.Dispose();
        // Port 0 lets the system choose a port, so the new URL is copied into the app's request
        // base right after the start.
        server = Server.App.Start("http://127.0.0.1:0", data);
        StringConstant.HTTPRequestHead = server.Url;
        StartAtHome();
        Host.Run("video 301");
        Await("MsgText [Text \"加载失败，请检查网络\"]");
        Player.Click("GlobalSelectionWindowPage/Btn1");
        // Exactly two 404 requests are expected: the first load and the retry started by the
        // warning's button.
        Assert.True(Player.RunUntil(() => Requests("GET /files/video/sample.mp4 404") == 2, 5));
    }

    [Fact]
    public void TheListPlaysTheTappedVideoOfASeason()
    {
        Play("302", "影子去哪了");
        Player.Click("VerticalVideoPlayerPage/ListIcon");
        Await("Title [Text \"第二季\"]");
        Await("Title [Text \"小水滴旅行记\"]");
        // `#1` taps the second entry of the season table, which replaces the list shown below it.
        Player.Click("TableContent/Content/itemPre/ClickBtn#1");
        Await("Title [Text \"会唱歌的杯子\"]");
        Assert.DoesNotContain("小水滴旅行记", Player.Screen());
        Player.Click("ListContent/Content/itemPre/ClickBtn");
        Player.Click("VideoListPanel/CloseBtn");
        Await("Controller (hidden)");
        Player.Click("Videoplayer/ContollerDisplayBtn");
        Await("Title [Text \"会唱歌的杯子\"]");
        // Checks that the picked video also became the current course bundle and not only the
        // title on screen.
        Assert.Equal("303", ((CourseDataManager.VideoCourseDatas.CourseData)Core.BundleManager.getSingleton().GetBundle(Core.GameConstant.CurVideoCourseData)).id);
    }

    [Fact]
    public void TheProjectionButtonFindsTheTvsAndOpensTheHelp()
    {
        Play("302", "影子去哪了");
        Player.Click("VerticalVideoPlayerPage/ProjectionIcon");
        Await("Title [Text \"卧室电视\"]");
        Assert.Contains("Title [Text \"客厅电视\"]", Player.Screen());
        Assert.DoesNotContain("ListNotify", Player.Screen());
        Player.Click("ProjectionListPanel/MoreBtn");
        Await("ProjectionHelpPage");
        Player.Click("ProjectionHelpPage/CloseBtn");
        Assert.DoesNotContain("ProjectionHelpPage", Player.Screen());
        Player.Click("ProjectionListPanel/CloseBtn");
        Gone("ProjectionListPanel");
    }

    [Fact]
    public void TheProjectionButtonWaitsForAVideo()
    {
        StartAtHome();
        UIManager.GetInstance().ShowUIForms(UIConstant.VerticalVideoPlayerPage);
        Await("VerticalVideoPlayerPage");
        Player.Click("VerticalVideoPlayerPage/ProjectionIcon");
        // With no video loaded through the script, the icon opens no device list within 1 time
        // unit.
        Assert.False(Shows("ProjectionListPanel", 1));
    }

    [Fact]
    public void CastingPlaysOnTheTvAndStopReturnsToThePhone()
    {
        Play("302", "影子去哪了");
        Player.Click("VerticalVideoPlayerPage/ProjectionIcon");
        Cast(1, "卧室电视");
        LeLinkTv tv = MainActivity.LeLinkTvs[1];
        Assert.Contains("StateText [Text \"已连接\"]", Player.Screen());
        Assert.Contains("TitleText [Text \"影子去哪了\"]", Player.Screen());
        Assert.True(Player.RunUntil(() => tv.State == "onStart" && tv.PlayedSeconds >= 1, 5));

        LeLinkManager leLink = LeLinkManager.getSingleton();
        leLink.Pause();
        Assert.True(Player.RunUntil(() => tv.State == "onPause", 2));
        leLink.Resume();
        leLink.AddVolum();
        leLink.SubVolum();
        leLink.SubVolum();
        leLink.SeekPlayer(30);
        Assert.True(Player.RunUntil(() => tv.State == "onStart" && tv.PlayedSeconds >= 30, 2));
        // One step up and two steps down leave a net step down, which is expected to end at 0.4,
        // compared to 3 decimal places.
        Assert.Equal(0.4f, tv.Volume, 3);
        List<string> heard = new List<string>();
        // The listener is set before the stop, so it collects the messages from the stop and the
        // reconnect; reconnecting with the same device index and URL should report `onStart`.
        leLink.SetPlayListener((msg, args) => heard.Add(msg));
        leLink.StopPlayer();
        leLink.ConnectDeviceAndStartPlay(leLink.currentConnectedDeviceInfo.index, tv.Url, null, null);
        Assert.True(Player.RunUntil(() => heard.Contains("onStart"), 2));

        Player.Click("ProjectionPlayerPanel/ListIcon");
        Await("Title [Text \"小水滴旅行记\"]");
        Player.Click("ListContent/Content/itemPre/ClickBtn");
        Player.Click("VideoListPanel/CloseBtn");
        Await("TitleText [Text \"小水滴旅行记\"]");
        // Switching videos while casting is expected to post the projection report.
        Assert.True(Reported("POST /web/v1.0/user/parent/projection 200"));

        Player.Click("ProjectionPlayerPanel/ProjectionIcon");
        Await("ProjectionListPanel");
        Player.Click("ProjectionListPanel/CloseBtn");
        Gone("ProjectionListPanel");

        Player.Click("ProjectionPlayerPanel/StopConnectBtn");
        Await("VerticalVideoPlayerPage");
        Assert.DoesNotContain("ProjectionPlayerPanel", Player.Screen());
        Assert.Equal("onStop", tv.State);
        // After stopping, the plug-in reports no connected device, which is an empty string.
        Assert.Equal("", Tool.PluginWrap.GetLeLinkConnectedInfo());
        Player.Click("Videoplayer/ContollerDisplayBtn");
        Await("Title [Text \"小水滴旅行记\"]");
        Await("PauseBtn [Button]");
    }

    [Fact]
    public void TheTvCastToLastIsConnectedAgainWithoutTheList()
    {
        Play("302", "影子去哪了");
        Player.Click("VerticalVideoPlayerPage/ProjectionIcon");
        Cast(1, "卧室电视");
        Player.Click("ProjectionPlayerPanel/StopConnectBtn");
        Await("VerticalVideoPlayerPage");
        Player.Click("VerticalVideoPlayerPage/ProjectionIcon");
        // The last TV is reconnected straight away, so only the projection panel appears and the
        // list does not.
        Await("DeviceNameText [Text \"卧室电视\"]");
        Assert.DoesNotContain("ProjectionListPanel", Player.Screen());

        // the saved TV gone: the list opens
        Player.Click("ProjectionPlayerPanel/StopConnectBtn");
        Await("VerticalVideoPlayerPage");
        // With the saved TV removed, the icon has to fall back to the list.
        MainActivity.LeLinkTvs.RemoveAt(1);
        Player.Click("VerticalVideoPlayerPage/ProjectionIcon");
        Await("Title [Text \"客厅电视\"]");
    }

    [Fact]
    public void NoTvFoundARefusedConnectAndATvDroppingWhilePlaying()
    {
        // The TVs are saved so that they can be added back after the empty search.
        LeLinkTv[] tvs = MainActivity.LeLinkTvs.ToArray();
        MainActivity.LeLinkTvs.Clear();
        Play("302", "影子去哪了");
        Player.Click("VerticalVideoPlayerPage/ProjectionIcon");
        Await("ProjectionListPanel");
        // Half a unit passes so the search can finish with nothing found before the notice is
        // checked.
        Player.RunUntil(() => false, 0.5f);
        Assert.Contains("ListNotify", Player.Screen());
        Player.Click("ProjectionListPanel/CloseBtn");
        Gone("ProjectionListPanel");

        MainActivity.LeLinkTvs.AddRange(tvs);
        // Tapping the first TV, which refuses, should show the failure text, drop the loading page
        // and leave the list open.
        tvs[0].Refuses = true;
        Player.Click("VerticalVideoPlayerPage/ProjectionIcon");
        Await("Title [Text \"客厅电视\"]");
        Player.Click("ProjectionListPanel/ListContent/Content/itemPre/ClickBtn");
        Await("连接失败,请重试");
        Assert.DoesNotContain("GlobalLoadingPage", Player.Screen());
        Assert.Contains("ProjectionListPanel", Player.Screen());

        Cast(1, "卧室电视");
        // Emptying the list while casting makes the connected TV drop; stopping must still return
        // to the phone, where local playback resumes.
        MainActivity.LeLinkTvs.Clear();
        Player.RunUntil(() => false, 0.5f);
        Player.Click("ProjectionPlayerPanel/StopConnectBtn");
        Await("VerticalVideoPlayerPage");
        Assert.DoesNotContain("ProjectionPlayerPanel", Player.Screen());
        Player.Click("Videoplayer/ContollerDisplayBtn");
        Await("PauseBtn [Button]");
    }

    [Fact]
    public void ADeviceInfoIsNameIpAndUid()
    {
        // The info string is split on underscores into name, IP and uid.
        LeLinkManager.LeLinkDeviceInfo info = new LeLinkManager.LeLinkDeviceInfo("客厅电视_192.168.1.20_tv-1", true, true);
        Assert.Equal(("客厅电视", "192.168.1.20", true), (info.name, info.Ip, info.isConnected));
        // An empty string yields no name instead of throwing.
        Assert.Null(new LeLinkManager.LeLinkDeviceInfo(string.Empty).name);
    }
}
