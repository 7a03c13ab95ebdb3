// Stand-in for the app's backend: accounts (SMS, WeChat, trial), devices and the user centre.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;

namespace Server
{
    /// <summary>An account as UserDataManager.UserInfo and the user centre read it.</summary>
    public class User
    {
        public string Id, Nick = "", Imgurl = "", Mobile = "", Email = "", Birth = "0", Token = "", WxNick = "", WxImgurl = "",
            UnionId = "", LoginTime = "", IsFirst = "1", Sex = "0", Country = "", Province = "", City = "", Password = "";
        /// <summary>Packages bought (POST_applehours), by transaction.</summary>
        public Dictionary<string, string> Purchases = new Dictionary<string, string>();
        public JsonObject Device;

        public JsonObject ToJson()
        {
            return new JsonObject
            {
                ["id"] = Id, ["nick"] = Nick, ["imgurl"] = Imgurl, ["mobile"] = Mobile, ["email"] = Email, ["birth"] = Birth,
                ["access_token"] = Token, ["wxnick"] = WxNick, ["wx_imgurl"] = WxImgurl, ["union_id"] = UnionId,
                ["login_time"] = LoginTime, ["is_first"] = IsFirst, ["sex"] = Sex, ["country"] = Country, ["province"] = Province, ["city"] = City
            };
        }
    }

    public partial class App
    {
        /// <summary>A WeChat user as WechatUserInfo names its fields.</summary>
        class WxUser
        {
            public string unionid, openid, nickname, headimgurl, sex, country, province, city;

            public JsonObject ToJson()
            {
                return new JsonObject
                {
                    ["unionid"] = unionid, ["openid"] = openid, ["nickname"] = nickname, ["headimgurl"] = headimgurl,
                    ["sex"] = sex, ["country"] = country, ["province"] = province, ["city"] = city
                };
            }
        }

        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        readonly Dictionary<string, string> smsCodes = new Dictionary<string, string>();
        /// <summary>QR login codes → the WeChat auth code that scanned them (null until scanned).</summary>
        readonly Dictionary<string, string> loginCodes = new Dictionary<string, string>();
        readonly Dictionary<string, JsonObject> devices = new Dictionary<string, JsonObject>();
        readonly Dictionary<string, byte[]> uploads = new Dictionary<string, byte[]>();
        readonly Random random = new Random();
        int nextId = 10001;
        string guestId;

        #region Public API for tests
        /// <summary>The last SMS code made for a mobile (null if none is pending).</summary>
        public string LastSmsCode(string mobile)
        {
            lock (gate)
            {
                return smsCodes.TryGetValue(mobile, out string code) ? code : null;
            }
        }

        /// <summary>The newest QR login code that GET_wxcode gave out.</summary>
        public string LastLoginCode { get; private set; }

        /// <summary>Marks a QR login code as scanned by the made-up WeChat user of wxCode ("wx_&lt;name&gt;"). False for an unknown code.</summary>
        public bool ScanWeChat(string loginCode, string wxCode = "wx_user")
        {
            lock (gate)
            {
                if (!loginCodes.ContainsKey(loginCode))
                {
                    return false;
                }
                loginCodes[loginCode] = wxCode;
                return true;
            }
        }

        /// <summary>Creates an account (e.g. one a test stores on the device); it gets an id and an access_token.</summary>
        public User AddUser(string mobile, string unionId = "", string password = "")
        {
            lock (gate)
            {
                User u = NewUser();
                u.Mobile = mobile ?? "";
                u.UnionId = unionId ?? "";
                u.Password = password ?? "";
                Login(u);
                return u;
            }
        }

        /// <summary>The account with this mobile, or null.</summary>
        public User UserByMobile(string mobile)
        {
            lock (gate)
            {
                return users.Values.FirstOrDefault(u => u.Mobile == mobile && mobile != "");
            }
        }
        #endregion

        User NewUser()
        {
            User u = new User { Id = (nextId++).ToString() };
            users[u.Id] = u;
            return u;
        }

        /// <summary>A login: a fresh access_token and login time.</summary>
        static JsonObject Login(User u)
        {
            u.Token = Md5(u.Id + Guid.NewGuid());
            u.LoginTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            return u.ToJson();
        }

        static string CheckMobile(Req r)
        {
            string mobile = r["mobile"];
            if (!Regex.IsMatch(mobile, @"^1\d{10}$"))
            {
                throw new Fail("400", "手机号格式不正确");
            }
            return mobile;
        }

        /// <summary>Checks and uses up the SMS code sent to the mobile.</summary>
        void UseSmsCode(string mobile, string vcode)
        {
            if (!smsCodes.TryGetValue(mobile, out string code) || code != vcode)
            {
                throw new Fail("400", "验证码错误");
            }
            smsCodes.Remove(mobile);
        }

        /// <summary>
        /// The WeChat user a request names. A WeChat auth code "wx_&lt;name&gt;" (field code, or unionId holding it) is the made-up
        /// user union_&lt;name&gt;; otherwise the posted fields (unionId, wxnick, wxImgurl, sex, country, province, city).
        /// </summary>
        static WxUser WeChatOf(Req r)
        {
            string code = r["code"] != string.Empty ? r["code"] : r["unionId"];
            if (code.StartsWith("wx_"))
            {
                return WeChatOf(code, r.Base);
            }
            return new WxUser
            {
                unionid = r.Need("unionId", "缺少unionId"), openid = r["openid"], nickname = r["wxnick"], headimgurl = r["wxImgurl"],
                sex = r["sex"] == string.Empty ? "0" : r["sex"], country = r["country"], province = r["province"], city = r["city"]
            };
        }

        static WxUser WeChatOf(string code, string baseUrl)
        {
            string name = code.Substring(3);
            return new WxUser
            {
                unionid = "union_" + name, openid = "open_" + name, nickname = "微信用户" + name, headimgurl = baseUrl + "/img/" + code + ".png",
                sex = "1", country = "中国", province = "北京", city = "北京"
            };
        }

        /// <summary>Logs the WeChat user in: the account with its union id, made on first login.</summary>
        JsonObject WeChatLogin(WxUser wx)
        {
            User u = users.Values.FirstOrDefault(x => x.UnionId == wx.unionid);
            if (u == null)
            {
                u = NewUser();
                u.UnionId = wx.unionid;
                u.Sex = wx.sex;
                u.Country = wx.country;
                u.Province = wx.province;
                u.City = wx.city;
            }
            u.WxNick = wx.nickname;
            u.WxImgurl = wx.headimgurl;
            return Login(u);
        }

        User UserOf(string id)
        {
            if (!users.TryGetValue(id, out User u))
            {
                throw new Fail("404", "用户不存在");
            }
            return u;
        }

        void MapAccounts()
        {
            // the start: device check and review check
            Api("POST", "/web/v1.0/app/device", false, r =>
            {
                devices[r["deviceId"]] = new JsonObject
                {
                    ["deviceType"] = r["deviceType"], ["deviceInfo"] = r["deviceInfo"], ["deviceVersion"] = r["deviceVersion"], ["appVersion"] = r["appVersion"]
                };
                return RefusedModels.Contains(r["deviceInfo"]) ? 0 : 1;
            });
            Api("GET", "/web/v1.0/app/check", false, r => string.IsNullOrEmpty(ReviewVersion) ? "0" : ReviewVersion);

            // SMS
            Api("POST", "/web/v1.0/sms/send", false, r =>
            {
                string mobile = CheckMobile(r);
                string code = random.Next(0, 10000).ToString("D4");
                smsCodes[mobile] = code;
                Console.WriteLine("SMS code for {0}: {1}", mobile, code);
                return new JsonObject { ["mobile"] = mobile, ["type"] = r["type"] };
            });
            Api("POST", "/web/v1.0/login/mobile", false, r =>
            {
                string mobile = CheckMobile(r);
                UseSmsCode(mobile, r["vcode"]);
                User u = users.Values.FirstOrDefault(x => x.Mobile == mobile);
                if (u == null)
                {
                    u = NewUser();
                    u.Mobile = mobile;
                }
                return Login(u);
            });
            Api("POST", "/web/v1.0/login/password", false, r => PasswordLogin(r["mobile"], r["pwd"]));

            // WeChat
            Api("GET", "/web/v1.0/wx/code", false, r =>
            {
                string code = "lc" + random.Next(100000, 1000000);
                loginCodes[code] = null;
                LastLoginCode = code;
                return new JsonObject { ["login_code"] = code, ["code_url"] = r.Base + "/img/qr_" + code + ".png", ["regId"] = r["regId"] };
            });
            // the phone's part: scanning a QR login code as the WeChat user of `code` (default wx_user)
            Api("GET", "/wx/scan", false, r =>
            {
                string wxCode = r["code"] == string.Empty ? "wx_user" : r["code"];
                return ScanWeChat(r.Need("login_code", "缺少login_code"), wxCode) ? "scanned" : throw new Fail("404", "二维码已失效");
            });
            Api("GET", "/web/v1.0/wx/loginask", false, r =>
            {
                WxUser wx = Scanned(r);
                if (wx == null)
                {
                    return new JsonObject { ["status"] = "0" };
                }
                JsonObject user = WeChatLogin(wx);
                user["status"] = "1";
                return user;
            });
            Api("GET", "/web/v1.0/wx/bindask", false, r =>
            {
                WxUser wx = Scanned(r);
                JsonObject info = wx == null ? new JsonObject() : wx.ToJson();
                info["status"] = wx == null ? "0" : "1";
                return info;
            });
            Api("POST", "/web/v1.0/wx/login", false, r => WeChatLogin(WeChatOf(r)));
            Api("POST", "/web/v1.0/wx/bind", false, r =>
            {
                User u = UserOf(r["uid"]);
                WxUser wx = WeChatOf(r);
                User other = users.Values.FirstOrDefault(x => x.UnionId == wx.unionid && x != u);
                if (u.UnionId != string.Empty && u.UnionId != wx.unionid)
                {
                    throw new Fail("400", "该账号已绑定其他微信");
                }
                if (other != null && other.Mobile != string.Empty)
                {
                    throw new Fail("400", "该微信已绑定其他手机号");
                }
                if (other != null)
                {
                    users.Remove(other.Id);
                }
                u.UnionId = wx.unionid;
                u.WxNick = wx.nickname;
                u.WxImgurl = wx.headimgurl;
                return u.ToJson();
            });
            Api("POST", "/web/v1.0/wx/bindmobile", false, r =>
            {
                string mobile = CheckMobile(r);
                User wxUser = users.Values.FirstOrDefault(x => x.UnionId == r["unionId"] && r["unionId"] != string.Empty);
                if (wxUser == null)
                {
                    throw new Fail("404", "微信用户不存在");
                }
                if (wxUser.Mobile != string.Empty && wxUser.Mobile != mobile)
                {
                    throw new Fail("400", "该微信已绑定其他手机号");
                }
                User mobileUser = users.Values.FirstOrDefault(x => x.Mobile == mobile && x != wxUser);
                if (mobileUser != null && mobileUser.UnionId != string.Empty)
                {
                    throw new Fail("400", "该手机号已绑定其他微信");
                }
                UseSmsCode(mobile, r["vcode"]);
                if (mobileUser != null)
                {
                    // the phone's account takes the WeChat identity; the WeChat-only account goes
                    users.Remove(wxUser.Id);
                    mobileUser.UnionId = wxUser.UnionId;
                    mobileUser.WxNick = wxUser.WxNick;
                    mobileUser.WxImgurl = wxUser.WxImgurl;
                    return Login(mobileUser);
                }
                wxUser.Mobile = mobile;
                wxUser.Nick = wxUser.Nick == string.Empty ? r["nick"] : wxUser.Nick;
                return Login(wxUser);
            });

            // trial accounts (review version)
            Api("POST", "/web/v1.0/trial/login", false, r => PasswordLogin(r["mobile"], r["passwd"]));
            Api("POST", "/web/v1.0/trial/register", false, r =>
            {
                string nick = r.Need("nick", "请填写昵称"), mobile = r.Need("mobile", "请填写手机号"), passwd = r.Need("passwd", "请填写密码");
                User u = users.Values.FirstOrDefault(x => x.Mobile == mobile);
                if (u != null && u.Password != string.Empty)
                {
                    throw new Fail("400", "该手机号已注册");
                }
                u = u ?? NewUser();
                u.Mobile = mobile;
                u.Nick = nick;
                u.Password = passwd;
                return Login(u);
            });
            Api("GET", "/web/v1.0/trial/guest", false, r =>
            {
                if (guestId == null)
                {
                    User guest = NewUser();
                    guest.Nick = "游客";
                    guestId = guest.Id;
                    Login(guest);
                }
                return users[guestId].ToJson();
            });

            // the signed-in user
            Api("GET", "/web/v1.0/user/info", true, r => r.User.ToJson());
            Api("POST", "/web/v1.0/user/device", true, r =>
            {
                r.User.Device = new JsonObject
                {
                    ["registerId"] = r["registerId"], ["deviceId"] = r["deviceId"], ["deviceType"] = r["deviceType"],
                    ["deviceInfo"] = r["deviceInfo"], ["deviceVersion"] = r["deviceVersion"]
                };
                return r.User.Device.DeepClone();
            });
            Api("GET", "/web/v1.0/user/detail", true, r => r.User.ToJson());
            Api("POST", "/web/v1.0/user/update", true, r =>
            {
                User u = r.User;
                u.Nick = r.Fields.ContainsKey("nick") ? r["nick"] : u.Nick;
                u.Sex = r["sex"] != string.Empty ? r["sex"] : u.Sex;
                u.Birth = r["birth"] != string.Empty ? r["birth"] : u.Birth;
                u.Country = r.Fields.ContainsKey("country") ? r["country"] : u.Country;
                u.Province = r.Fields.ContainsKey("province") ? r["province"] : u.Province;
                u.City = r.Fields.ContainsKey("city") ? r["city"] : u.City;
                return u.ToJson();
            });
            Api("POST", "/web/v1.0/user/avatar", true, r =>
            {
                IFormFile file = r.Files == null ? null : r.Files.GetFile("file");
                if (file == null || file.Length == 0)
                {
                    throw new Fail("400", "没有上传图片");
                }
                string name = "avatar_" + r.User.Id + "_" + uploads.Count + ".jpg";
                using (MemoryStream ms = new MemoryStream())
                {
                    file.CopyTo(ms);
                    uploads[name] = ms.ToArray();
                }
                r.User.Imgurl = r.Base + "/upload/" + name;
                return new JsonObject { ["avatar"] = r.User.Imgurl };
            });
            Plain("/upload/{name}", r => uploads.TryGetValue(r["name"], out byte[] data) ? Results.Bytes(data, "image/jpeg") : Results.NotFound());
            // the storage's part of a Qiniu form upload: the file kept under its bucket and key
            Api("POST", "/qiniu/{bucket}", false, r =>
            {
                IFormFile file = r.Files == null ? null : r.Files.GetFile("file");
                string name = r["bucket"] + "/" + r.Need("key", "缺少key");
                if (file == null || (uploads.ContainsKey(name) && r["overwrite"] != "True"))
                {
                    throw new Fail("400", "上传失败");
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    file.CopyTo(ms);
                    uploads[name] = ms.ToArray();
                }
                return name;
            });
        }

        JsonObject PasswordLogin(string mobile, string password)
        {
            User u = users.Values.FirstOrDefault(x => x.Mobile == mobile && mobile != string.Empty);
            if (u == null || u.Password == string.Empty || u.Password != password)
            {
                throw new Fail("400", "账号或密码错误");
            }
            return Login(u);
        }

        /// <summary>The WeChat user behind a polled code: a QR login code once scanned (used up then), or a WeChat auth code at once.</summary>
        WxUser Scanned(Req r)
        {
            string code = r.Need("code", "缺少code");
            if (code.StartsWith("wx_"))
            {
                return WeChatOf(code, r.Base);
            }
            if (!loginCodes.TryGetValue(code, out string wxCode))
            {
                throw new Fail("404", "二维码已失效");
            }
            if (wxCode == null)
            {
                return null;
            }
            loginCodes.Remove(code);
            return WeChatOf(wxCode, r.Base);
        }
    }
}
