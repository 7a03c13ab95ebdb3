/*
 * Course tests, each starting at the home page through StartAtHome or StartAsBuyer, enter a course
 * through ScenesManager and then follow it. They wait on object names or text in Player.Screen()
 * and check the in-process server's request log, PlayerPrefs and the pages left on screen. A
 * module's end is simulated by calling CourseManager.OnModuleComplete directly. Video lengths must
 * be put in MediaPlayer.Durations before a course is entered. Tests that change process-wide
 * statics (HTTPRequestHead, IsDevelopmentEnvironment, CurrentCulture) restore them in finally
 * blocks, which matters because the tests share these statics and run one at a time.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using ApplicationManager;
using Core;
using Logic;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using Xunit;
using static ApplicationManager.CourseDataManager;

/// <summary>
/// Courses, each from the start: a course entered as the home's course item enters it (the console's `course`),
/// its modules run to the end and back to the list, the video page, the next course and the monitors, the module
/// forms, the course list and maps. Where a module's hotfix script ends its module, the test makes that call.
/// </summary>
public class CourseTests : AppTest
{
    /// <summary>
    /// Server path of the course video; log assertions and Durations keys both use it, the keys
    /// with server.Url in front.
    /// </summary>
    private const string Video = "/files/video/sample.mp4";

    /// <summary>Enters a course by its keys (a science course unless said); its videos last the given seconds.</summary>
    private void Enter(string classId, string productId, float videoSeconds = 3, string type = "科学课")
    {
        // Durations is keyed by the full URL, so the key joins the server's base URL and the video
        // path.
        MediaPlayer.Durations[server.Url + Video] = videoSeconds;
        // The product name is made up from the product id; the tests never check it.
        Singleton<ScenesManager>.getSingleton().EnterCourseByKeys(classId, productId, "课程" + productId, type);
    }

    private void AwaitRequest(string line)
    {
        // Unlike Requested, this counts only log lines equal to the whole text, status code
        // included.
        Assert.True(Player.RunUntil(() => Requests(line) > 0, 10), "not requested: " + line);
    }

    /// <summary>Starts at home as a user who has bought the special course 401, whose modules are forms.</summary>
    private Server.User StartAsBuyer()
    {
        Server.User user = StartAtHome();
        // Added after the home page shows, so only requests made from here on can see the
        // purchase.
        user.Purchases["order_1"] = "4";
        return user;
    }

    /// <summary>What a module's script calls when its module is done.</summary>
    private static void CompleteModule()
    {
        // Moves the running course past its module; after the last one the course sends its quit
        // request.
        CourseManager.GetInstance().OnModuleComplete();
    }

    [Fact]
    public void ACourseRunsThroughItsModulesAndBackToTheList()
    {
        Server.User user = StartAtHome();
        Enter("1001", "101");
        Await(" CourseLoadingPage");
        // The loading page plays its audio while bundles download.
        Assert.Contains("Audio: CourseLoading", Player.Screen());
        Await(" SpringScaleExperiment");
        Assert.DoesNotContain("CourseLoadingPage", Player.Screen());
        string[] log = server.RequestLog();
        // The video was fetched in full; the bundle requests carry a query string, so only their
        // prefixes are matched.
        Assert.Contains("GET " + Video + " 200", log);
        Assert.Contains(log, l => l.StartsWith("GET /hotfix/bundle/Course_%E7%A7%91%E5%AD%A6%E8%AF%BE?"));
        Assert.Contains(log, l => l.StartsWith("GET /hotfix/bundle/Course_101_3?"));
        AwaitRequest("POST /web/v1.0/user/parent/ab 200");
        // The progress record is keyed by product id followed by user id.
        Assert.Equal(2, PlayerPrefs.GetInt("101" + user.Id));

        CompleteModule();
        // The first completion replaces the experiment with the next module's screen.
        Await("恭喜你! 完成了竞赛!");
        Assert.DoesNotContain("SpringScaleExperiment", Player.Screen());
        // The second completion ends the course: it quits, returns to the list, and the record is
        // deleted.
        CompleteModule();
        AwaitRequest("POST /web/v1.0/course/quit 200");
        Await(" CourseListPage");
        // Teardown of the video page and manager can take frames after the list shows, so it is
        // polled.
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("CourseVideoPage") && !Player.Screen().Contains("CourseManager"), 5));
        Assert.False(PlayerPrefs.HasKey("101" + user.Id));
    }

    [Fact]
    public void TheConsoleLuaEndsAFormModuleInTheCoursesLuaEnv()
    {
        StartAtHome();
        Enter("1001", "101");
        Await(" SpringScaleExperiment");
        // The console's lua command reaches the same CourseManager, so the module ends as with
        // CompleteModule.
        Host.Run("lua CS.Logic.CourseManager.GetInstance():OnModuleComplete()");
        Await(" StarQuiz");
        Assert.DoesNotContain("SpringScaleExperiment", Player.Screen());
    }

    [Fact]
    public void ACourseQuitInTheMiddleResumesAtItsRecordedModule()
    {
        Server.User user = StartAsBuyer();
        Enter("4001", "401", type: "专题课");
        Await(" BallInteraction");
        CompleteModule();
        Await(" BallBucket");
        // Quitting partway keeps the progress record, unlike finishing.
        CourseManager.GetInstance().QuitCourse();
        Await(" CourseListPage");
        Assert.Equal(2, PlayerPrefs.GetInt("401" + user.Id));

        Enter("4001", "401", type: "专题课");
        // Waiting for any module whose name starts with " Ball" stops at the first one shown, so a
        // start at BallInteraction would fail the next check.
        Assert.True(Player.RunUntil(() => Player.Screen().Contains(" Ball"), 20));
        Assert.Contains(" BallBucket", Player.Screen());
    }

    [Fact]
    public void ARecordedModulePastTheCoursesModulesStartsAtTheFirst()
    {
        Server.User user = StartAsBuyer();
        // recorded when the course had more modules than it has now
        PlayerPrefs.SetInt("401" + user.Id, 6);
        Enter("4001", "401", type: "专题课");
        Await(" BallInteraction");
    }

    [Fact]
    public void EnteringIsRefusedForAnEmptyIdAndAnUnpaidCourse()
    {
        StartAtHome();
        // An empty class id is refused before the video page opens.
        Singleton<ScenesManager>.getSingleton().EnterCourseByKeys("", "101", "认识星星", "科学课");
        Await("进入失败,请重新刷新页面");
        Assert.DoesNotContain("CourseVideoPage", Player.Screen());

        // Course 201 is unpaid: the server answers its start request with 403 and the dialog's
        // button returns to the list.
        Enter("2001", "201");
        Await("获取信息失败,需退出重试");
        AwaitRequest("POST /web/v1.0/course/start 403");
        Player.Click("GlobalSelectionWindowPage/Btn1");
        Await(" CourseListPage");
    }

    [Fact]
    public void AModuleBundleThatFailsToDownloadKeepsTheLoadingPage()
    {
        // Rebuilds the server on a copy of its data without module 2's bundle, so that download
        // answers 404.
        string data = Directory.CreateTempSubdirectory("course-data").FullName;
        foreach (string file in Directory.GetFiles(server.DataDir, "*", SearchOption.AllDirectories).Where(f => !f.Contains("Course_101_2")))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file.Replace(server.DataDir, data)));
            File.Copy(file, file.Replace(server.DataDir, data));
        }
        server.Dispose();
        // The new server gets a new port, so the app's base URL is pointed at it before the user
        // is added.
        server = Server.App.Start("http://127.0.0.1:0", data);
        StringConstant.HTTPRequestHead = server.Url;
        StartAtHome();
        Enter("1001", "101");
        AwaitRequest("GET /hotfix/bundle/Course_101_2 404");
        // The trailing newline matches the page's whole screen line; for 3 seconds the video page
        // must not appear.
        Assert.False(Shows("CourseVideoPage(Clone)\n", 3));
        Assert.Contains(" CourseLoadingPage", Player.Screen());
        Await("获取信息失败,需退出重试");
        Player.Click("GlobalSelectionWindowPage/Btn1");
        Await(" CourseListPage");
    }

    [Fact]
    public void ADamagedModuleBundleTellsTheUserAndQuits()
    {
        StartAsBuyer();
        Enter("4001", "401", type: "专题课");
        Await(" BallInteraction");
        CourseManager.GetInstance().QuitCourse();
        // Waiting until the manager is gone lets the kept bundle files be overwritten after the
        // course is torn down.
        Assert.True(Player.RunUntil(() => Player.Screen().Contains(" CourseListPage") && !Player.Screen().Contains("CourseManager"), 20));
        // the kept bundle of the module to start at is damaged
        File.WriteAllText(Directory.GetFiles(HotFixDataManager.CourseResourceSavePath, "CourseModule_6_*").Single(), "damaged");
        Enter("4001", "401", type: "专题课");
        Await("获取信息失败,需退出重试");
        Assert.Contains(" CourseLoadingPage", Player.Screen());
        Player.Click("GlobalSelectionWindowPage/Btn1");
        Await(" CourseListPage");
    }

    [Fact]
    public void FailedCourseRequestsAreRetriedOnTheUsersTapOrAfterAWait()
    {
        Server.User user = StartAsBuyer();
        bool dropped = false;
        // The callback fires once, on the log line sent as the common bundle is requested, and
        // points the app at another loopback port.
        Application.LogCallback drop = (text, trace, type) =>
        {
            // the network drops as the course's common bundle is asked for
            if (!dropped && text.Contains("开始请求课程通用包数据"))
            {
                dropped = true;
                StringConstant.HTTPRequestHead = "http://127.0.0.1:9";
            }
        };
        // The threaded log event also sees lines logged off the main thread; it is unhooked in
        // finally so later steps are untouched.
        Application.logMessageReceivedThreaded += drop;
        try
        {
            Enter("4001", "401", type: "专题课");
            Await("网络请求失败,请点击重试");
        }
        finally
        {
            Application.logMessageReceivedThreaded -= drop;
        }
        // The base URL is restored before the tap so the retry reaches the server.
        StringConstant.HTTPRequestHead = server.Url;
        Player.Click("GlobalSelectionWindowPage/Btn1");
        Await(" BallInteraction");

        CompleteModule();
        Await(" BallBucket");
        CompleteModule();
        Await(" BallRanking");
        // the finish is refused (the account signed in elsewhere), then taken again
        string token = user.Token;
        // Changing the token on the server's user makes it refuse the quit with 401.
        user.Token = "elsewhere";
        CompleteModule();
        AwaitRequest("POST /web/v1.0/course/quit 401");
        // No second 401 within 2 seconds: the refused quit is not retried at once.
        Assert.False(Player.RunUntil(() => Requests("POST /web/v1.0/course/quit 401") > 1, 2));
        user.Token = token;
        // With the token back, the quit is sent again after a wait and succeeds.
        AwaitRequest("POST /web/v1.0/course/quit 200");
    }

    [Fact]
    public void TheVideoPagePlaysPausesAndQuits()
    {
        StartAtHome();
        float time = 0;
        bool applicationPaused = false;
        // Observers are added before entering so they catch the video's first time and pause
        // posts.
        Singleton<Notification>.getSingleton().AddObserver(GameConstant.COURSE_VIDEO_CURRENT_TIME, t => time = (float)t);
        Singleton<Notification>.getSingleton().AddObserver(GameConstant.COUTSE_ON_APPLICATION_PAUSE, p => applicationPaused = (bool)p);
        Enter("1002", "102", 60);
        Assert.True(Player.RunUntil(() => time > 0.5f, 20));
        // A course not yet done shows no speed control; a done one does, as the next test shows.
        Assert.DoesNotContain("SpeedControler", Player.Screen());
        MediaPlayer media = GameObject.Find("MediaPlayer(Clone)").GetComponent<MediaPlayer>();

        // "0" pauses at once; "1" resumes, possibly a frame later, so that is polled.
        Singleton<Notification>.getSingleton().Post(GameConstant.COURSE_VIDEO_OPERATION, "0");
        Assert.False(media.Control.IsPlaying());
        Singleton<Notification>.getSingleton().Post(GameConstant.COURSE_VIDEO_OPERATION, "1");
        Assert.True(Player.RunUntil(() => media.Control.IsPlaying(), 3));

        // Simulated application pause posts the pause notification immediately and shows the exit
        // panel.
        Player.Pause(true);
        Assert.True(applicationPaused);
        Await(" ExitPanelContinueBtn");
        Player.Pause(false);
        Player.Click("ExitPanel/ExitPanelContinueBtn");
        Assert.True(Player.RunUntil(() => media.Control.IsPlaying(), 3));
        Player.Click("CourseVideoPage/ExitBtn");
        Await(" ExitPanelExitBtn");
        Player.Click("ExitPanel/ExitPanelExitBtn");
        Await(" CourseListPage");
    }

    [Fact]
    public void TheSpeedChoicesShowForADoneCourseAndTheSkipsInADevelopmentBuild()
    {
        StartAtHome();
        MediaPlayer.Durations[server.Url + Video] = 60;
        // Entered directly with status "1" (a done course), so the speed control shows; the
        // duration is set by hand because Enter is not used.
        Singleton<ScenesManager>.getSingleton().EnterCourse(new TouchCourseDatas.CourseData { class_id = "1002", product_id = "102", status = "1" });
        Await(" SpeedControler");
        MediaPlayer media = GameObject.Find("MediaPlayer(Clone)").GetComponent<MediaPlayer>();
        Assert.True(Player.RunUntil(() => media.Control.IsPlaying(), 10));
        // A culture with comma decimals checks that choosing "1.5" still gives a rate of 1.5.
        CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        (comma.NumberFormat.NumberDecimalSeparator, comma.NumberFormat.NumberGroupSeparator) = (",", ".");
        CultureInfo.CurrentCulture = comma;
        try
        {
            Player.Click("CourseVideoPage/SpeedControler");
            Player.Toggle("Template/1.5");
            Assert.Equal(1.5f, media.Control.GetPlaybackRate());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        // Picking a speed closes the choice list and shows the multiplier.
        Assert.DoesNotContain(" Template", Player.Screen());
        Player.Click("CourseVideoPage/SpeedControler");
        Await(" Template");
        Player.Toggle("Template/2");
        Assert.Equal(2f, media.Control.GetPlaybackRate());
        Assert.DoesNotContain(" Template", Player.Screen());
        Assert.Contains(" Mulitplier", Player.Screen());

        // Outside a development build both skip buttons do nothing: the rate stays 2 and the list
        // does not appear.
        Player.Click("CourseVideoPage/SpeedUpBtn");
        Player.Click("CourseVideoPage/JumpBtn");
        Assert.Equal(2f, media.Control.GetPlaybackRate());
        Assert.False(Shows(" CourseListPage", 1));
        StringConstant.IsDevelopmentEnvironment = true;
        try
        {
            // In a development build the speed button steps the rate from 2 to 1, then to 4.
            Player.Click("CourseVideoPage/SpeedUpBtn");
            Assert.Equal(1f, media.Control.GetPlaybackRate());
            Player.Click("CourseVideoPage/SpeedUpBtn");
            Assert.Equal(4f, media.Control.GetPlaybackRate());
            // The jump button skips to the end, so the course finishes and returns to the list.
            Player.Click("CourseVideoPage/JumpBtn");
            Await(" CourseListPage");
        }
        finally
        {
            StringConstant.IsDevelopmentEnvironment = false;
        }
    }

    [Fact]
    public void TheHeadPanelsVideoEndsItsModule()
    {
        StartAtHome();
        Enter("1002", "102", 60);
        Await(" ExitBtn");
        // the head video that the panel's prefab names
        CourseVideoHeadPanel head = (CourseVideoHeadPanel)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.CourseVideoHeadPanel);
        // An empty file stands in for the head video; its 2-second length comes from Durations.
        string clip = Path.Combine(Application.persistentDataPath, "head.mp4");
        File.WriteAllBytes(clip, new byte[0]);
        MediaPlayer.Durations[clip] = 2;
        head.mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, clip, false);
        head.mediaPlayer.Play();
        // When the head video ends, its module ends, the course returns to the list and the panel
        // closes.
        Await(" CourseListPage");
        Assert.DoesNotContain("CourseVideoHeadPanel", Player.Screen());
    }

    [Fact]
    public void TheMonitorsAreRecordedAndTheNextCourseFollows()
    {
        StartAtHome();
        Enter("1001", "101");
        Await(" SpringScaleExperiment");
        CourseManager course = CourseManager.GetInstance();
        course.VideoMonitor("stars", "2", 1);
        course.LabMonitor(1);
        course.MatchMonitor(3, 1, 3, 20, 2);
        // The match monitor is sent to the server as its own request.
        AwaitRequest("POST /web/v1.0/live/user/action/match 200");
        string result = null, next = null;
        // The course result comes back through a callback as a comma-joined string.
        course.GetCourseResult(r => result = (string)r);
        Assert.True(Player.RunUntil(() => result != null, 10));
        Assert.Equal("1,2,1", result);

        // RequireNextCourse answers through a callback.
        course.RequireNextCourse(b => next = b);
        Assert.True(Player.RunUntil(() => next != null, 10));
        Assert.Equal("1", next);
        // With a next course, quitting loads course 102's modules and opens its video page instead
        // of the list.
        course.QuitCourse();
        AwaitRequest("GET /web/v1.0/courses/102/modules 200");
        Assert.True(Player.RunUntil(() => Player.Screen().Contains("ExitBtn") && !Player.Screen().Contains("SpringScaleExperiment"), 10));
    }

    [Fact]
    public void TheSpringScaleExperimentRunsByTouchAndContact()
    {
        StartAtHome();
        Enter("1001", "101");
        Await(" tip1");
        // Drags the ball by 120 by 40 pixels; it stays on screen.
        Player.Drag("Ball/b1/bal1", 120, 40);
        Assert.Contains(" bal1", Player.Screen());
        // Contact simulates two named objects touching; each contact moves the experiment to its
        // next tip.
        Player.Contact("image1", "lali");
        Await(" tip2");
        Player.Contact("Tensimeter", "bal1");
        Await(" tip4");
        Assert.DoesNotContain(" lali", Player.Screen());
        Assert.Contains(" ball1", Player.Screen());
        Assert.DoesNotContain(" ball2", Player.Screen());
        Player.Contact("ResultPanel/one", "ResultShow/one");
        Await(" tip5");
        Assert.DoesNotContain(" ball1", Player.Screen());
    }

    [Fact]
    public void TheModuleFormsShowWithTheirPartsAndScripts()
    {
        StartAsBuyer();
        int bucket = 0;
        // Counts posts of notification 1; the ball reaching the bucket posts it once.
        Singleton<Notification>.getSingleton().AddObserver(1, o => bucket++);
        Enter("4001", "401", type: "专题课");
        Await(" BallInteraction");
        Assert.DoesNotContain(server.RequestLog(), l => l.StartsWith("GET /hotfix/bundle/Course_%E4%B8%93"));
        AwaitRequest("POST /web/v1.0/live/user/action/video 200");
        CompleteModule();
        Await(" BallBucket");
        Player.Contact("Ball", "bucket_di");
        Assert.Equal(1, bucket);
        CompleteModule();
        Await(" BallRanking");
        // The ranking page fills ten icons.
        Assert.Equal(10, GameObject.Find("BallRanking(Clone)").GetComponent<CourseRankingPage>().iconList.Count);
        CompleteModule();
        // The third completion sends the quit and removes the ranking; a fourth returns to the
        // list.
        AwaitRequest("POST /web/v1.0/course/quit 200");
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("BallRanking"), 5));
        CompleteModule();
        Await(" CourseListPage");
    }

    [Fact]
    public void TheCourseListAndMapsEnterACourse()
    {
        StartAtHome();
        Singleton<MainPagesHotfixManager>.getSingleton().ShowHotfixUI(UIConstant.CourseListPage);
        Await(" CourseListPage");
        // Opening the list page requests each of these lists, each answered 200.
        foreach (string list in new[] { "mycourse", "commentedcourse/1", "commentedcourse/origine/1001/detail", "chinesecourse/2", "chinesecourse/chinese_shici/2001", "visitorcourse?type=4", "tyk" })
        {
            AwaitRequest("GET /web/v1.0/" + list + " 200");
        }
        UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.CourseListPage);
        // Closing the page and posting the enter notification reopens it.
        Singleton<Notification>.getSingleton().Post(GameConstant.APP_CONTROL_ENTER_COURSELISTPAGE, null);
        Await(" CourseListPage");

        TouchCourseDatas courses = null;
        // Fetches the course data for map "1"; the error callback is null.
        GetBigScienceDatas("1", msg => courses = new TouchCourseDatas(msg.result), null);
        Assert.True(Player.RunUntil(() => courses != null, 10));
        ScienceMap map = (ScienceMap)UIManager.GetInstance().ShowAndGetUIForm("ScienceMap");
        for (int i = 0; i < courses._Count; i++)
        {
            // Declared inside the loop so each button's closure enters its own course.
            TouchCourseDatas.CourseData course = courses._dataList[i];
            map.CourseItems[i].SetTitle(course.product_name);
            map.CourseItems[i].AddBtnListener(() => Singleton<ScenesManager>.getSingleton().EnterCourse(course));
        }
        Await("月亮的脸");
        MediaPlayer.Durations[server.Url + Video] = 60;
        Player.Click("CourseItems_1/ClickBtn");
        // The modules request for 102 shows which course the click entered.
        AwaitRequest("GET /web/v1.0/courses/102/modules 200");
        Await(" ExitBtn");
    }
}
