/*
 * Tests the login paths, each from a fresh app start: SMS code, WeChat on a phone and on a pad,
 * the two register pages, trial accounts, logging out, and a stored account at start. Tests type,
 * toggle and click through the pages. Codes are read from the server's last SMS for the fixed
 * number. The checks cover the screen text, the request log, the server's user record and the
 * account UserDataManager keeps. The private helpers chain together: AskCode sends the number,
 * EnterCode types the received code, and LoginByPhoneThenWeChat joins them for an account without
 * WeChat.
 */
using ApplicationManager;
using Core;
using UnityEngine;
using Xunit;

/// <summary>
/// Login: SMS code, WeChat on a phone and a pad, the register pages, trial accounts, entering the
/// app and logging out, each from the start.
/// </summary>
public class LoginTests : AppTest
{
    private const string Mobile = "13812345678";

    private void StartAtLogin()
    {
        // The leading space in the awaited name keeps it from matching TrialLoginPage.
        Start();
        Await(" LoginPage");
    }

    /// <summary>From the number page: types the number, ticks the agreement, asks for the code.</summary>
    private void AskCode(bool tickAgreement = true)
    {
        Player.Type("SMSNumberPage/PhoneNumInput", Mobile);
        // Passing false leaves the agreement as it is. One test expects a refusal this way;
        // another logs in again with the agreement already satisfied.
        if (tickAgreement)
        {
            Player.Toggle("SMSNumberPage/MyAgreement");
        }
        Player.Click("SMSNumberPage/GetCaptchaBtn");
    }

    private void EnterCode()
    {
        // The code is only on the server once the send succeeded. Typing it into the input is
        // enough to submit it, with no click.
        Await("发送验证码成功");
        Player.Type("SMSNoteEnsurePage/MainInput", server.LastSmsCode(Mobile));
    }

    /// <summary>SMS login of a number whose account has no WeChat, then the WeChat button.</summary>
    private void LoginByPhoneThenWeChat()
    {
        StartAtLogin();
        Player.Click("LoginPage/PhoneBtn");
        AskCode();
        EnterCode();
        Await("SMSWeChatEnterPage");
        Player.Click("SMSWeChatEnterPage/WechatLoginBtn");
    }

    [Fact]
    public void SmsLoginOfANewNumberAsksForWeChat()
    {
        StartAtLogin();
        Player.Click("LoginPage/PhoneBtn");
        AskCode();
        EnterCode();
        Await("SMSWeChatEnterPage");
        // SMS login of an unknown number creates the user on the server and stores its id as the
        // account.
        Assert.Equal(server.UserByMobile(Mobile).Id, UserDataManager.GetUserAccount());
        Assert.Equal(Mobile, UserDataManager.GetUserMobile());
    }

    [Fact]
    public void SmsLoginWithWeChatBoundEntersHome()
    {
        // An account whose WeChat is already bound skips the WeChat page and goes through hotfix
        // loading to home, and then posts user hours.
        server.AddUser(Mobile, "union_bound");
        StartAtLogin();
        Player.Click("LoginPage/PhoneBtn");
        AskCode();
        EnterCode();
        Await("HotFixLoadingPage");
        Await("HomePage");
        Assert.True(Player.RunUntil(() => System.Array.IndexOf(server.RequestLog(), "POST /web/v1.0/user/hours 200") >= 0, 5));
    }

    [Fact]
    public void WeChatOnAPhoneThenBindsTheMobile()
    {
        StartAtLogin();
        // WeChat login on a phone asks for the mobile next. After the SMS step, the server's user
        // carries union_user, the union id this WeChat login yields.
        Player.Click("LoginPage/WechatBtn");
        Await("SMSNumberPage");
        AskCode();
        EnterCode();
        Await("HomePage");
        Server.User user = server.UserByMobile(Mobile);
        Assert.Equal("union_user", user.UnionId);
        Assert.Equal(user.Id, UserDataManager.GetUserAccount());
    }

    [Fact]
    public void WeChatOnAPadWaitsForTheScan()
    {
        // This resolution makes the app take the pad path, which shows a QR code instead of a
        // direct WeChat login.
        Screen.SetResolution(2048, 1536, true);
        server.AddUser(Mobile, "union_user");
        StartAtLogin();
        Player.Click("LoginPage/WechatBtn");
        // The trailing newline matches the panel's own entry only.
        Await("QRCodePanel\n");
        // Over 4 seconds the app keeps asking the server about the last login code, and the panel
        // must stay up until the code is scanned.
        Player.RunUntil(() => false, 4);
        Assert.Contains("GET /web/v1.0/wx/loginask?code=" + server.LastLoginCode + " 200", server.RequestLog());
        Assert.Contains("QRCodePanel\n", Player.Screen());
        Assert.True(server.ScanWeChat(server.LastLoginCode));
        Await("HomePage");
        Assert.Equal(server.UserByMobile(Mobile).Id, UserDataManager.GetUserAccount());
    }

    [Fact]
    public void PhoneLoginThenBindsWeChatByScanningOnAPad()
    {
        Screen.SetResolution(2048, 1536, true);
        LoginByPhoneThenWeChat();
        Await("QRCodePanel\n");
        // Scanning with wx_pad binds the union id union_pad to the phone-login account.
        Assert.True(server.ScanWeChat(server.LastLoginCode, "wx_pad"));
        Await("HomePage");
        Assert.Equal("union_pad", server.UserByMobile(Mobile).UnionId);
    }

    [Fact]
    public void PhoneLoginThenBindsWeChat()
    {
        LoginByPhoneThenWeChat();
        Await("HomePage");
        Assert.Equal("union_user", server.UserByMobile(Mobile).UnionId);
    }

    [Fact]
    public void OneScreenRegisterPageLogsIn()
    {
        server.AddUser(Mobile, "union_bound");
        StartAtLogin();
        // The one-screen register page is opened directly; there is no button for it on the login
        // page.
        UIManager.GetInstance().ShowUIForms(UIConstant.SMSRegisterPage);
        Player.Type("SMSRegisterPage/PhoneNumInput", Mobile);
        Player.Click("SMSRegisterPage/GetCaptchaBtn");
        Await("发送验证码成功");
        Player.Type("SMSRegisterPage/CaptchaInput", server.LastSmsCode(Mobile));
        Player.Click("SMSRegisterPage/BindBtn");
        Await("HotFixLoadingPage");
    }

    [Fact]
    public void ThreeStepRegisterPageAsksForWeChat()
    {
        StartAtLogin();
        ((Logic.SMSRegisterPageNew)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.SMSRegisterPageNew)).LoginByMobile();
        Player.Type("StepsForBaseLogin/PhoneNumInput", Mobile);
        Player.Toggle("StepsForBaseLogin/MyAgreement");
        Player.Click("StepsForBaseLogin/GetCaptchaBtn");
        Await("StepsForEnsure");
        string code = server.LastSmsCode(Mobile);
        // The code is typed one character per input box, so it must have at least four characters.
        for (int i = 0; i < 4; i++)
        {
            Player.Type("MaininputMsg/IfArray_" + i, code.Substring(i, 1));
        }
        Await("WechatLoginBtn");
        Assert.DoesNotContain("StepsForEnsure", Player.Screen());
    }

    [Fact]
    public void TrialAccountRegistersThenLogsInAgain()
    {
        // When the server's review version equals the app's VERSION, the app starts on the trial
        // login page and loads the TrialMain bundle.
        server.ReviewVersion = StringConstant.VERSION;
        Start();
        Await("TrialLoginPage");
        Player.Click("TrialLoginPage/registBtn");
        Player.Type("TrialRegistPage/NickInput", "小明");
        Player.Type("TrialRegistPage/MobileInput", Mobile);
        Player.Type("TrialRegistPage/PasswordInput", "secret");
        // The register button stays disabled until the agreement is ticked.
        Assert.Contains("RegistBtn [Button disabled]", Player.Screen());
        Player.Toggle("TrialRegistPage/UserAgreement");
        Player.Click("TrialRegistPage/RegistBtn");
        Await("HomePage");
        Assert.Contains("GET /hotfix/bundle/TrialMain", string.Join("\n", server.RequestLog()));
        Assert.Equal("小明", server.UserByMobile(Mobile).Nick);
    }

    [Fact]
    public void TrialLoginRefusesAWrongPasswordAndLetsAGuestIn()
    {
        // An account with no union id and a password, so only the trial password login applies.
        server.AddUser(Mobile, "", "secret");
        server.ReviewVersion = StringConstant.VERSION;
        Start();
        Await("TrialLoginPage");
        Player.Type("TrialLoginPage/MobileInput", Mobile);
        Player.Type("TrialLoginPage/PasswordInput", "wrong");
        Player.Toggle("TrialLoginPage/UserAgreement");
        Player.Click("TrialLoginPage/LoginBtn");
        Await("账号或密码错误");
        Player.Click("TrialLoginPage/GuestBtn");
        Await("HomePage");
    }

    [Fact]
    public void LoggingOutReturnsToTheLoginPage()
    {
        server.AddUser(Mobile, "union_bound");
        StartAtLogin();
        Player.Click("LoginPage/PhoneBtn");
        AskCode();
        EnterCode();
        Await("HomePage");
        // B logs out. The account is cleared and the Main bundle released, so the login that
        // follows must load it again.
        Player.Key(KeyCode.B);
        Await(" LoginPage");
        Assert.DoesNotContain("HomePage", Player.Screen());
        Assert.False(UserDataManager.CheckUserAccount());
        Assert.Null(AssetbundleManager.getSingleton().GetAssetbundle("Main"));
        Player.Click("LoginPage/PhoneBtn");
        AskCode(false);
        EnterCode();
        Await("HomePage");
        Assert.Equal(server.UserByMobile(Mobile).Id, UserDataManager.GetUserAccount());
        // Once home, this notification opens the course list.
        Notification.getSingleton().Post(GameConstant.APP_CONTROL_ENTER_COURSELISTPAGE, null);
        Await("CourseListPage");
    }

    [Fact]
    public void SmsNumberPageChecksTheNumberTheAgreementAndTheCode()
    {
        StartAtLogin();
        Player.Click("LoginPage/PhoneBtn");
        // A seven-digit number keeps the code button disabled.
        Player.Type("SMSNumberPage/PhoneNumInput", "1381234");
        Assert.Contains("GetCaptchaBtn [Button disabled]", Player.Screen());
        AskCode(false);
        // Without the agreement the app prompts and does not move on to the code page.
        Await("请先勾选");
        Assert.DoesNotContain("SMSNoteEnsurePage", Player.Screen());
        Player.Toggle("SMSNumberPage/MyAgreement");
        Player.Click("SMSNumberPage/GetCaptchaBtn");
        Await("发送验证码成功");
        string code = server.LastSmsCode(Mobile);
        // Types a code sure to differ from the one sent. The account must stay unset after the
        // error.
        Player.Type("SMSNoteEnsurePage/MainInput", code == "1111" ? "2222" : "1111");
        Await("验证码错误");
        Assert.False(UserDataManager.CheckUserAccount());
    }

    [Fact]
    public void StoredUserWithARefusedTokenCannotStart()
    {
        Server.User user = server.AddUser(Mobile, "union_bound");
        // A stored account whose token the server refuses: the first hotfix request gets 401, and
        // the app shows a start error.
        StoreUser(user, "stale");
        Start();
        Await("启动出错");
        Assert.Contains("GET /web/v1.0/hotfix/user/Splish 401", server.RequestLog());
    }

    [Fact]
    public void StoredUserWithoutWeChatIsNotRegisteredAndIsCleared()
    {
        Server.User user = server.AddUser(Mobile);
        StoreUser(user, user.Token);
        // An account without WeChat counts as unregistered, so starting the app clears it and
        // shows the login page.
        Assert.False(UserDataManager.CheckUserIsRegisted());
        Start();
        Await(" LoginPage");
        Assert.False(UserDataManager.CheckUserAccount());
    }

    [Fact]
    public void SplishAniPageRoutesToTheLoginPage()
    {
        // The splash page shown on its own, without Start, still leads to the login page.
        UIManager.GetInstance().ShowUIForms("SplishAniPage");
        Await(" LoginPage");
    }
}
