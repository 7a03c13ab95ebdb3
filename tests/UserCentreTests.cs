/*
 * Tests the user centre from a logged-in home. Host.Run sends the same "open" and "close" commands
 * as the home's script, which load a main page from its user hotfix while a loading page shows.
 * The tests click the user centre's buttons, edit the profile through its panels and check what
 * the server stores. The server's user object is changed before a page is opened so the page shows
 * it, and the last profile test restarts both the server and the app on the same data dir to show
 * the values were kept.
 */
using System;
using System.IO;
using System.Linq;
using ApplicationManager;
using Core;
using UnityEngine;
using Xunit;

/// <summary>
/// The user centre from a logged-in home: main pages opened from their hotfix (`open`), the user centre's page and
/// buttons, the profile editors, and the server's state kept across restarts.
/// </summary>
public class UserCentreTests : AppTest
{
    /// <summary>Starts at home as a user with a profile, then opens the user centre as the home's script does.</summary>
    private Server.User OpenUserCentre()
    {
        // The server user's fields are set before the page opens, so the page reads this profile
        // from the server.
        Server.User user = StartAtHome();
        user.Nick = "小明";
        user.Birth = "2015-6-1";
        Host.Run("open UserCenterPage");
        Await("UserName [Text \"小明\"]");
        return user;
    }

    [Fact]
    public void OpenShowsAMainPageFromItsHotfixAndCloseRemovesIt()
    {
        StartAtHome();
        Host.Run("open UserCenterPage");
        // The loading page is shown at once, before the hotfix has arrived.
        Assert.Contains("ProcessLoadingPage", Player.Screen());
        Await("UserCenterPage(Clone)");
        Assert.DoesNotContain("ProcessLoadingPage", Player.Screen());
        Assert.Contains("GET /web/v1.0/hotfix/user/UserCenterPage 200", server.RequestLog());
        Assert.Contains("UserCenterPage.lua", LuaManager.getSingleton().LuaEnvListDic["UserCenterPage"]);
        Host.Run("close UserCenterPage");
        Player.Frame();
        Assert.DoesNotContain("UserCenterPage", Player.Screen());
        Host.Run("open SMSRegisterPageNew");
        Await("StepsForBaseLogin");
    }

    [Fact]
    public void AnUnknownHotfixKeyClosesTheLoadingPage()
    {
        StartAtHome();
        Host.Run("open NoSuchPage");
        // An unknown key gets a 404 for its hotfix; the loading page must still close and no page
        // is created.
        Assert.True(Requested("GET /web/v1.0/hotfix/user/NoSuchPage 404"));
        Player.RunUntil(() => false, 0.5f);
        Assert.DoesNotContain("ProcessLoadingPage", Player.Screen());
        Assert.DoesNotContain("NoSuchPage", Player.Screen());
    }

    [Fact]
    public void UserCentreShowsTheProfileAndOpensItsPages()
    {
        OpenUserCentre();
        Assert.Contains("AgeText [Text \"" + (DateTime.Now.Year - 2015) + " 岁\"]", Player.Screen());
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("UserImageMask"), 10));
        // Each pair names a button and the web page path it is expected to request with the user's
        // id.
        foreach (string[] page in new[] { new[] { "CurriculumActiveBtn", "activation" }, new[] { "MyPurchaseOrdersBtn", "myorder" }, new[] { "ClassDetailsBtn", "list" },
            new[] { "AccoutInfoBtn", "setting" }, new[] { "SuggestBtn", "suggestion" }, new[] { "AboutUsBtn", "about" } })
        {
            Player.Click("UserCenterPage(Clone)/" + page[0]);
            Assert.True(Requested("GET /h5/usercenter/" + page[1] + "?uid="), page[1]);
            // Going back destroys the web view, so a frame must pass before it leaves the screen.
            Player.Click("WebViewPage(Clone)/BackBtn");
            Player.Frame();
            Assert.DoesNotContain("WebViewPage", Player.Screen());
        }
        Player.Click("UserCenterPage(Clone)/MainVideoBtn");
        Await("MainVideoPlayerPage");
    }

    [Fact]
    public void UserCentreCleansTheCache()
    {
        OpenUserCentre();
        // Creates both cache directories first, so their removal shows that the clean removed
        // them.
        Directory.CreateDirectory(StringConstant.TextureDirPath);
        Directory.CreateDirectory(HotFixDataManager.CourseResourceSavePath);
        Player.Click("UserCenterPage(Clone)/ClearAbBtn");
        Await("确认清除课程缓存数据吗?");
        Player.Click("GlobalSelectionWindowPage/Btn1");
        Await("清除中...");
        Assert.False(Directory.Exists(StringConstant.TextureDirPath) || Directory.Exists(HotFixDataManager.CourseResourceSavePath));
        Await("已成功清除");
    }

    [Fact]
    public void UserCentreRecordsAndSharesFromItsWiredButtons()
    {
        OpenUserCentre();
        object shared = null;
        Notification.getSingleton().AddObserver(GameConstant.WECHAT_SHARE_RESULT, o => shared = o);
        Player.Click("UserCenterPage(Clone)/MicroRecordBtn");
        Player.RunUntil(() => false, 1);
        Player.Click("UserCenterPage(Clone)/StopRecordBtn");
        // About a second of recording is expected to play back as the clip "Test", shorter than 2
        // seconds.
        Assert.Contains(GameObject.Find("AudioSourceContent").GetComponentsInChildren<AudioSource>(), s => s.clip != null && s.clip.name == "Test" && s.isPlaying && s.clip.length < 2);
        Player.Click("UserCenterPage(Clone)/ShareURlBtn");
        Assert.True(Player.RunUntil(() => (string)shared == "0", 5));
    }

    [Fact]
    public void UserCentreClosesWhenTheProfileCannotBeRead()
    {
        StartAtHome();
        // With the host unreachable, the page cannot read the profile; it shows its error and then
        // closes itself.
        StringConstant.HTTPRequestHead = "http://127.0.0.1:9";
        UIManager.GetInstance().ShowUIForms(UIConstant.UserCenterPage);
        Await("获取信息失败,请重试");
        Assert.True(Player.RunUntil(() => !Player.Screen().Contains("UserCenterPage"), 10));
    }

    [Fact]
    public void ProfileEditorsSaveAndTheValuesOutliveRestarts()
    {
        Server.User user = OpenUserCentre();
        Player.Click("UserCenterPage(Clone)/EditUserInfoBtn");
        Player.Click("UserBasicInfoPage(Clone)/NickNameBtn");
        Player.Type("EditNickPanel(Clone)/NickInput", "小红");
        Player.Click("EditNickPanel(Clone)/FinishBtn");
        Await("NickText [Text \"小红\"]");
        Player.Click("UserBasicInfoPage(Clone)/SexBtn");
        Player.Click("EditSexPanel(Clone)/girlBtn");
        Await("SexText [Text \"女\"]");
        Player.Click("UserBasicInfoPage(Clone)/BirthdayBtn");
        // The drags move the year and month wheels; the panel shows 2016-03-01 while the server
        // stores "2016-3-1".
        Player.Drag("EditBirthdayPanel(Clone)/YearsRect", 0, 100);
        Player.Drag("EditBirthdayPanel(Clone)/MonthRect", 0, -300);
        Player.RunUntil(() => false, 0.3f);
        Player.Click("EditBirthdayPanel(Clone)/SubmitBtn");
        Await("BirthdayText [Text \"2016-03-01\"]");
        Assert.Contains("AgeText [Text \"" + (DateTime.Now.Year - 2016) + " 岁\"]", Player.Screen());
        UIManager.GetInstance().ShowUIForms(UIConstant.EditCountryPanel);
        Player.Click("EditCountryPanel(Clone)/scrollRect/Viewport/Content/ItemPre(Clone)");
        Player.Click("EditCountryPanel(Clone)/FinishBtn");
        Player.Click("UserBasicInfoPage(Clone)/UserIconBtn");
        Player.Click("EditUserIconPanel(Clone)/OpenCameraBtn");
        Await("PhotoResizePanel");
        Player.Click("PhotoResizePanel(Clone)/SubmitBtn");
        Assert.True(Requested("POST /web/v1.0/user/avatar 200"));
        Assert.True(File.Exists(StringConstant.UserIconFullPath));
        Player.Click("UserBasicInfoPage(Clone)/BackBtn");
        Assert.True(Requested("POST /web/v1.0/user/update 200"));
        // Choosing girl stores sex "2", and the first country item is "中国".
        Assert.Equal(new[] { "小红", "2", "2016-3-1", "中国" }, new[] { user.Nick, user.Sex, user.Birth, user.Country });
        Assert.EndsWith(".jpg", user.Imgurl);

        string url = server.Url;
        // Restarts the server on the same address and data, and resets the app's data, so the nick
        // shown afterwards must come from the server.
        server.Dispose();
        server = Server.App.Start(url, server.DataDir);
        Reset(Path.GetDirectoryName(Application.persistentDataPath));
        Start();
        Await(" HomePage");
        Host.Run("open UserCenterPage");
        Await("UserName [Text \"小红\"]");
    }

    [Fact]
    public void AgeCountsFromTheBirthdayAndALeapDayBecomesTheLastDayOfAnotherYear()
    {
        Server.User user = StartAtHome();
        // The birthday is tomorrow eight years ago, so the age is still 7; moving it a year
        // earlier gives 8.
        DateTime birth = DateTime.Today.AddDays(1).AddYears(-8);
        user.Birth = birth.Year + "-" + birth.Month + "-" + birth.Day;
        Host.Run("open UserCenterPage");
        Await("AgeText [Text \"7 岁\"]");
        LoginUserManager.getSingleton().User.SetBirthday(birth.AddYears(-1));
        Await("AgeText [Text \"8 岁\"]");

        // After a drag of the year wheel from the leap day 2016-02-29, the date lands in 2017,
        // which has no 29 February, so it becomes 2017-02-28.
        LoginUserManager.getSingleton().User.SetBirthday(new DateTime(2016, 2, 29));
        UIManager.GetInstance().ShowUIForms(UIConstant.EditBirthdayPanel);
        Player.Drag("EditBirthdayPanel(Clone)/YearsRect", 0, 100);
        Player.RunUntil(() => false, 0.3f);
        Player.Click("EditBirthdayPanel(Clone)/SubmitBtn");
        Assert.Equal(new DateTime(2017, 2, 28), LoginUserManager.getSingleton().User.GetBirthday());
    }

    [Fact]
    public void NickEditorRefusesAnEmptyOrTooLongNick()
    {
        OpenUserCentre();
        UIManager.GetInstance().ShowUIForms(UIConstant.EditNickPanel);
        Player.Type("EditNickPanel(Clone)/NickInput", "");
        Assert.Contains("FinishBtn [Button disabled]", Player.Screen());
        // The typed nick has 12 characters; the field keeps only its first 10.
        Player.Type("EditNickPanel(Clone)/NickInput", "一二三四五六七八九十十一");
        Assert.Contains("NickInput [InputField \"一二三四五六七八九十\"]", Player.Screen());
    }
}
