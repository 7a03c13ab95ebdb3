/*
 * Sends the login, registration, device and QR-code requests to the server, each as one call to
 * the HttpWrapper singleton's HttpRequestCombineUrl. Every method is static and keeps no state: it
 * builds a string form from its arguments or from device information, picks the endpoint from
 * StringConstant, and leaves the reply to the caller's success and error callbacks. The first
 * boolean passed is true for every POST_ endpoint here and false for every GET_ one. Only
 * GetWeChatCode reads the reply itself, turning it into two strings before the caller sees it.
 */
using ApplicationManager;
using Core;
using System;
using System.Collections.Generic;
using Tool;
using UnityEngine;

/// <summary>
/// No method depends on another having run, except that PostWeChatToBindUserInfo takes its uid from
/// the account UserDataManager holds at call time.
/// </summary>
public class LoginDataManager
{
    public static void CheckIsTrail(Action<ApplicationManager.HttpWrapper.HttpMsg> Callback, Action<string> errCallback)
    {
        // Sends no form and passes 0 as the last argument, where the device upload and the QR
        // checks pass 1.
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.GET_check,false,false,Callback,errCallback,null,0);
    }

    /// <summary>
    /// 获取登录二维码的Code
    /// </summary>
    /// <param name="callback">获取二维码code成功的回调</param>
    /// <param name="errorCallback">获取二维码code失败的回调</param>
    public static void GetWeChatCode(string regId, Action<string, string> callback, Action<string> errorCallback)
    {
        // The reply is unwrapped here: login_code and code_url are read from msg.result and passed
        // in that order as the two strings; with a null callback the reply is dropped.
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.GET_wxcode(regId), false, false, msg =>
        {
            callback?.Invoke(msg.result["login_code"].ToString(), msg.result["code_url"].ToString());
        }, errorCallback);
    }

    /// <summary>
    /// 登录
    /// </summary>
    public static void PostToMobilePswLogin(string accout, string vcode, Action<ApplicationManager.HttpWrapper.HttpMsg> callback, Action<string> ErrorCallback)
    {
        // The second argument, named vcode, is sent as the password under the pwd key; TrialLogin
        // uses passwd instead for its own endpoint.
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("mobile", accout);
        dictionary.Add("pwd", vcode);

        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.POST_plogin, true, false, callback, ErrorCallback,dictionary);
    }

    /// <summary>
    /// 验证码登录
    /// </summary>
    public static void PostToMobileVcodeLogin(string mobile, string vcode, Action<ApplicationManager.HttpWrapper.HttpMsg> Callback, Action<string> ErrorCallback)
    {
        // Same mobile key as the password login, but the code goes under vcode and to the
        // POST_mlogin endpoint.
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("mobile", mobile);
        dictionary.Add("vcode", vcode);

        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.POST_mlogin, true, false, Callback, ErrorCallback, dictionary);
    }

    /// <summary>
    /// 新用户绑定手机号
    /// </summary>
    public static void PostToBindMobile(string unionId, string userNick, string mobile, string vcode, Action<ApplicationManager.HttpWrapper.HttpMsg> Callback, Action<string> ErrorCallback)
    {
        // The userNick argument is sent under the nick key; all four values go as given, with no
        // checks here.
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("unionId", unionId);
        dictionary.Add("nick", userNick);
        dictionary.Add("mobile", mobile);
        dictionary.Add("vcode", vcode);

        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.POST_bindmobile2, true, false, Callback, ErrorCallback, dictionary);
    }

    //上传当前的设备标识，设备信息，以及现在的app的版本号
    public static void PostUserDeviceInfo(Action<ApplicationManager.HttpWrapper.HttpMsg> callback,Action<string> failedCallback) 
    {
        // Every value comes from the device rather than from arguments: identifier, model and
        // operating system from SystemInfo, the app version from Application.version, and
        // deviceType from the pad check, so a tablet reports pad and anything else phone.
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("deviceId", SystemInfo.deviceUniqueIdentifier);
        dictionary.Add("deviceType", DeviceHelper.CheckDeviceisPad() ? "pad" : "phone");
        dictionary.Add("deviceInfo", SystemInfo.deviceModel);
        dictionary.Add("deviceVersion", SystemInfo.operatingSystem);
        dictionary.Add("appVersion", Application.version);
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.POST_download,true,false,callback,failedCallback,dictionary,1);
    }

    /// <summary>
    /// 向手机发送验证码
    /// </summary>
    /// <param name="phoneNum">要接受验证码的手机</param>
    public static void PostPhoneNumToGetCaptcha(string phoneNum, bool loginOrRegist = true, Action<ApplicationManager.HttpWrapper.HttpMsg> callback = null, Action<string> errCallback = null)
    {
        // loginOrRegist defaults to true, so a plain call sends type 1 and passing false sends 2;
        // both callbacks default to null and are passed on as they are.
        string type = loginOrRegist ? "1" : "2";
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("mobile", phoneNum);
        dictionary.Add("type", type);
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.POST_sendsms, true, false, callback, errCallback,dictionary);
    }

    /// <summary>
    /// 微信新用户创建用户信息
    /// </summary>
    public static void PostWeChatToCreateUserInfo(ApplicationManager.UserDataManager.WechatUserInfo info, Action<ApplicationManager.HttpWrapper.HttpMsg> Callback, Action<string> ErrorCallback)
    {
        // sex is turned to text with ToString; the other WeChat fields are copied under the key
        // names this endpoint uses, e.g. nickname as wxnick and headimgurl as wxImgurl.
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("wxnick", info.nickname);
        dictionary.Add("wxImgurl", info.headimgurl);
        dictionary.Add("unionId", info.unionid);
        dictionary.Add("sex", info.sex.ToString());
        dictionary.Add("country", info.country);
        dictionary.Add("province", info.province);
        dictionary.Add("city", info.city);
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.POST_wxlogin2, true, false, Callback, ErrorCallback, dictionary);
    }

    /// <summary>
    /// 微信新用户绑定用户信息
    /// </summary>
    public static void PostWeChatToBindUserInfo(ApplicationManager.UserDataManager.WechatUserInfo info, Action<ApplicationManager.HttpWrapper.HttpMsg> Callback, Action<string> ErrorCallback)
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        // Unlike the create call, this one adds uid from UserDataManager.GetUserAccount(), so the
        // uid sent is whatever account is stored at call time; the remaining keys match
        // PostWeChatToCreateUserInfo.
        dictionary.Add("uid", UserDataManager.GetUserAccount());
        dictionary.Add("wxnick", info.nickname);
        dictionary.Add("wxImgurl", info.headimgurl);
        dictionary.Add("unionId", info.unionid);
        dictionary.Add("sex", info.sex.ToString());
        dictionary.Add("country", info.country);
        dictionary.Add("province", info.province);
        dictionary.Add("city", info.city);
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.POST_bindweixin, true, false, Callback, ErrorCallback, dictionary);
    }

    /// <summary>
    /// 检查：当前二维码是否被扫描
    /// </summary>
    /// <param name="code">二维码的code</param>
    /// <param name="callback">判断是否扫描二维码成功的回调</param>
    /// <param name="errorback">判断是否扫描二维码失败的回调</param>
    public static void GetCheckQRCodeToLogin(string code, Action<ApplicationManager.HttpWrapper.HttpMsg> callback, Action<string> errorback)
    {
        // The code is placed in the URL by GET_wxloginask2 rather than sent as a form, and the
        // server's answer arrives unparsed through callback.
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.GET_wxloginask2(code), false, false, callback, errorback, null, 1);
    }

    /// <summary>
    /// 检查：当前二维码是否被扫描
    /// </summary>
    /// <param name="code">二维码的code</param>
    /// <param name="callback">判断是否扫描二维码成功的回调</param>
    /// <param name="errorback">判断是否扫描二维码失败的回调</param>
    public static void GetCheckQRCodeToBind(string code, Action<ApplicationManager.HttpWrapper.HttpMsg> callback, Action<string> errorback)
    {
        // Same shape as GetCheckQRCodeToLogin, but the URL is built with GET_wxbindask2.
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserLoginRequestString.GET_wxbindask2(code),false,false,callback,errorback,null,1);
    }

    /// <summary>
    /// 试听登录
    /// </summary>
    public static void TrialLogin(string mobile, string password,Action<ApplicationManager.HttpWrapper.HttpMsg> Callback, Action<string> ErrorCallback)
    {
        // Uses the TrialLoginString endpoints rather than UserLoginRequestString, with the
        // password under passwd.
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("mobile", mobile);
        dictionary.Add("passwd", password);
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.TrialLoginString.POST_applogin, true, false, Callback, ErrorCallback, dictionary);
    }

    /// <summary>
    /// 试听账户注册
    /// </summary>
    public static void TrialRegist(string nick, string mobile, string password, Action<ApplicationManager.HttpWrapper.HttpMsg> Callback, Action<string> ErrorCallback)
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("nick", nick);
        // type is decided by Application.platform, not StringConstant.PLATFORM: 1 on an Android
        // runtime, 0 everywhere else, including the editor and iOS.
        dictionary.Add("type", Application.platform == RuntimePlatform.Android ? "1" : "0");
        dictionary.Add("mobile", mobile);
        dictionary.Add("passwd", password);
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.TrialLoginString.POST_appbind, true, false, Callback, ErrorCallback, dictionary);
    }

    /// <summary>
    /// 试听访客登录
    /// </summary>
    public static void GuestInfo(Action<ApplicationManager.HttpWrapper.HttpMsg> Callback, Action<string> ErrorCallback)
    {
        // A GET with no form and no account data.
        Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.TrialLoginString.GET_guest,false,false, Callback, ErrorCallback);
    }
}
