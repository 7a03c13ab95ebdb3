// Stand-in for the app's backend: hotfix bundles, course catalogue and progress, home page, logs, H5 pages and images.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace Server
{
    public partial class App
    {
        /// <summary>Course records by "uid/cid".</summary>
        readonly Dictionary<string, JsonObject> records = new Dictionary<string, JsonObject>();
        /// <summary>Everything else the app reports: app logs, network states, A/B and video events.</summary>
        readonly List<JsonObject> reports = new List<JsonObject>();

        #region Hotfix
        string HotfixRoot
        {
            get { return Path.Combine(DataDir, "hotfix"); }
        }

        /// <summary>The folder of a bundle ("Key" or "Key/sub/Name") under data/hotfix, or null.</summary>
        string BundleDir(string path)
        {
            string dir = Path.GetFullPath(Path.Combine(HotfixRoot, path));
            return dir.StartsWith(HotfixRoot + Path.DirectorySeparatorChar) && Directory.Exists(dir) ? dir : null;
        }

        /// <summary>A bundle's files: all under its folder, but a main bundle leaves out its sub/ resources.</summary>
        static List<string> BundleFiles(string dir, bool main)
        {
            string sub = Path.Combine(dir, "sub") + Path.DirectorySeparatorChar;
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !main || !f.StartsWith(sub)).OrderBy(f => f, StringComparer.Ordinal).ToList();
        }

        static string[] SubResources(string dir)
        {
            string sub = Path.Combine(dir, "sub");
            return Directory.Exists(sub) ? Directory.GetDirectories(sub).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray() : new string[0];
        }

        /// <summary>Hotfix info as HotFixAssetbundleResourceData reads it; the version is a hash of the bundle's files.</summary>
        JsonObject HotfixInfo(string path, Req r)
        {
            string dir = BundleDir(path);
            if (dir == null)
            {
                throw new Fail("404", "没有该热更资源: " + path);
            }
            bool main = !path.Contains('/');
            List<string> files = BundleFiles(dir, main);
            using (IncrementalHash hash = IncrementalHash.CreateHash(HashAlgorithmName.SHA1))
            {
                foreach (string f in files)
                {
                    hash.AppendData(Encoding.UTF8.GetBytes(Path.GetRelativePath(dir, f)));
                    hash.AppendData(File.ReadAllBytes(f));
                }
                string version = Convert.ToHexString(hash.GetHashAndReset()).Substring(0, 8).ToLowerInvariant();
                string url = r.Base + "/hotfix/bundle/" + string.Join("/", path.Split('/').Select(Uri.EscapeDataString)) + "?v=" + version;
                long time = files.Count == 0 ? 0 : new DateTimeOffset(files.Max(File.GetLastWriteTimeUtc)).ToUnixTimeSeconds();
                return new JsonObject
                {
                    ["id"] = BitConverter.ToUInt32(MD5.HashData(Encoding.UTF8.GetBytes(path)), 0) % 100000,
                    ["uid"] = r.User == null ? "0" : r.User.Id, ["version"] = version,
                    ["ios_url"] = url, ["android_url"] = url, ["ipad_url"] = url, ["androidPad_url"] = url, ["pc_url"] = url, ["mac_url"] = url,
                    ["create_time"] = time.ToString(), ["resource_count"] = main ? SubResources(dir).Length : 0
                };
            }
        }

        /// <summary>The bundle zipped: entries are paths relative to its folder.</summary>
        IResult Bundle(string path)
        {
            string dir = BundleDir(path);
            if (dir == null)
            {
                return Results.NotFound();
            }
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    foreach (string f in BundleFiles(dir, !path.Contains('/')))
                    {
                        zip.CreateEntryFromFile(f, Path.GetRelativePath(dir, f).Replace('\\', '/'));
                    }
                }
                return Results.Bytes(ms.ToArray(), "application/zip");
            }
        }
        #endregion

        #region Catalogue
        /// <summary>data/catalogue.json, with "{host}" made this server's address.</summary>
        static JsonObject Catalogue(string dataDir, Req r)
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "catalogue.json")).Replace("{host}", r.Base)).AsObject();
        }

        static IEnumerable<JsonObject> Items(JsonObject cat, string name)
        {
            return cat[name].AsArray().Select(n => n.AsObject());
        }

        static string S(JsonNode node, string key)
        {
            return node[key] == null ? string.Empty : node[key].ToString();
        }

        static JsonObject Package(JsonObject cat, string packageId)
        {
            JsonObject p = Items(cat, "packages").FirstOrDefault(x => S(x, "package_id") == packageId);
            if (p == null)
            {
                throw new Fail("404", "课程包不存在");
            }
            return p;
        }

        static JsonObject Course(JsonObject cat, string key, string value)
        {
            JsonObject c = Items(cat, "courses").FirstOrDefault(x => S(x, key) == value);
            if (c == null)
            {
                throw new Fail("404", "课程不存在");
            }
            return c;
        }

        static bool Owns(User u, JsonObject package)
        {
            return (bool)package["free"] || u.Purchases.ContainsValue(S(package, "package_id"));
        }

        JsonObject Record(User u, string cid)
        {
            records.TryGetValue(u.Id + "/" + cid, out JsonObject rec);
            return rec;
        }

        /// <summary>A course as TouchCourseDatas.CourseData reads it, with this user's progress.</summary>
        JsonObject CourseData(JsonObject cat, JsonObject course, User u)
        {
            JsonObject package = Package(cat, S(course, "package_id"));
            JsonObject rec = Record(u, S(course, "class_id"));
            return new JsonObject
            {
                ["product_id"] = S(course, "product_id"), ["class_id"] = S(course, "class_id"), ["package_id"] = S(course, "package_id"),
                ["package_type"] = S(package, "package_type"), ["product_type"] = S(course, "product_type"), ["product_name"] = S(course, "product_name"),
                ["type"] = S(course, "type"), ["product_desc"] = S(course, "product_desc"),
                ["show_status"] = rec == null ? "-1" : S(rec, "show_status"), ["status"] = rec == null ? "0" : S(rec, "status"),
                ["canView"] = Owns(u, package) ? "1" : "0", ["class_done"] = ClassDone(cat, u, S(package, "package_id")).ToString()
            };
        }

        int ClassDone(JsonObject cat, User u, string packageId)
        {
            return Items(cat, "courses").Count(c => S(c, "package_id") == packageId && Record(u, S(c, "class_id")) is JsonObject rec && S(rec, "status") == "1");
        }

        JsonObject CourseList(Req r, string packageId)
        {
            JsonObject cat = Catalogue(DataDir, r);
            Package(cat, packageId);
            JsonArray list = new JsonArray(Items(cat, "courses").Where(c => S(c, "package_id") == packageId).Select(c => (JsonNode)CourseData(cat, c, r.User)).ToArray());
            return new JsonObject { ["page"] = 1, ["list"] = list };
        }

        /// <summary>A course's modules as CourseManager.CourseModule reads them; "res" names a hotfix bundle for the module's resource (one missing here fails to download).</summary>
        JsonArray Modules(Req r, string pid)
        {
            JsonObject course = Course(Catalogue(DataDir, r), "product_id", pid);
            JsonArray list = new JsonArray();
            foreach (JsonObject m in course["modules"].AsArray().Select(n => n.AsObject()))
            {
                string res = S(m, "res");
                string url = res == string.Empty ? string.Empty : BundleDir(res) != null ? S(HotfixInfo(res, r), "android_url") : r.Base + "/hotfix/bundle/" + res;
                int duration = (int)m["duration"];
                list.Add(new JsonObject
                {
                    ["id"] = (int)m["id"], ["product_id"] = int.Parse(pid), ["comment"] = S(m, "comment"), ["step"] = (int)m["step"], ["step_key"] = S(m, "step_key"),
                    ["type"] = (int)m["type"], ["duration"] = duration, ["minute"] = duration / 60, ["seconds"] = duration % 60, ["video_url"] = S(m, "video_url"),
                    ["res_ios_url"] = url, ["res_android_url"] = url, ["res_iPad_url"] = url, ["res_androidPad_url"] = url, ["res_pc_url"] = url, ["res_mac_url"] = url,
                    ["status"] = 1, ["create_time"] = 0, ["update_time"] = 0
                });
            }
            return list;
        }

        /// <summary>The user's record of a course, made when the course starts.</summary>
        JsonObject Progress(Req r)
        {
            string cid = r.Need("cid", "811");
            if (!records.TryGetValue(r.User.Id + "/" + cid, out JsonObject rec))
            {
                rec = new JsonObject
                {
                    ["record_id"] = (records.Count + 1).ToString(), ["cid"] = cid, ["pid"] = r["pid"],
                    ["status"] = "0", ["show_status"] = "-1", ["step"] = "0", ["actions"] = new JsonArray()
                };
                records[r.User.Id + "/" + cid] = rec;
            }
            return rec;
        }

        /// <summary>Notes an interaction in the course record.</summary>
        JsonNode Action(Req r, string kind)
        {
            r.Need("pid", "812");
            JsonObject rec = Progress(r);
            JsonObject action = new JsonObject { ["kind"] = kind };
            foreach (KeyValuePair<string, string> f in r.Fields)
            {
                action[f.Key] = f.Value;
            }
            rec["actions"].AsArray().Add(action);
            return new JsonObject { ["record_id"] = S(rec, "record_id"), ["count"] = rec["actions"].AsArray().Count };
        }

        /// <summary>A picture-book video's showStatus for the user, from the states POST_videoProcess reported
        /// (0 start, 1 pause, 2 end, 3 playing): "0" once watched to the end, "1" once started, else "".</summary>
        string VideoState(User u, string videoId)
        {
            List<string> states = reports.Where(x => S(x, "kind") == "video" && S(x, "uid") == u.Id && S(x, "videoId") == videoId).Select(x => S(x, "type")).ToList();
            return states.Contains("2") ? "0" : states.Count > 0 ? "1" : string.Empty;
        }

        /// <summary>A file the storage's form upload (Qiniu) keeps under its bucket and key, else null.</summary>
        public byte[] Stored(string bucket, string key)
        {
            lock (gate)
            {
                return uploads.TryGetValue(bucket + "/" + key, out byte[] data) ? data : null;
            }
        }

        JsonNode Report(Req r, string kind)
        {
            JsonObject report = new JsonObject { ["kind"] = kind, ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
            foreach (KeyValuePair<string, string> f in r.Fields)
            {
                report[f.Key] = f.Value;
            }
            reports.Add(report);
            return new JsonObject { ["count"] = reports.Count(x => S(x, "kind") == kind) };
        }
        #endregion

        void MapContent()
        {
            // hotfix
            Api("GET", "/web/v1.0/hotfix/account/{key}", false, r => HotfixInfo(r["key"], r));
            Api("GET", "/web/v1.0/hotfix/user/{key}", true, r => HotfixInfo(r["key"], r));
            Api("GET", "/web/v1.0/hotfix/resource/{key}", true, r =>
            {
                string dir = BundleDir(r["key"]);
                return new JsonArray((dir == null ? new string[0] : SubResources(dir)).Select(n => (JsonNode)HotfixInfo(r["key"] + "/sub/" + n, r)).ToArray());
            });
            Api("GET", "/web/v1.0/courses/version", true, r =>
            {
                // a course's common bundle is data/hotfix/Course_<packageType>, else Course_<productType>; none answers {} (the course goes on without it)
                string key = BundleDir("Course_" + r["packageType"]) != null ? "Course_" + r["packageType"] : "Course_" + r["productType"];
                return BundleDir(key) == null ? new JsonObject() : HotfixInfo(key, r);
            });
            Api("GET", "/web/v1.0/app/version", true, r => Catalogue(DataDir, r)["app"].DeepClone());
            Plain("/hotfix/bundle/{**path}", r => Bundle(r["path"]));

            // home
            Api("GET", "/web/v1.0/home/banner", true, r => new JsonObject { ["list"] = Catalogue(DataDir, r)["banners"].DeepClone() });
            Api("GET", "/web/v1.0/home/index/{type}", true, r => new JsonObject
            {
                ["list"] = new JsonArray(Items(Catalogue(DataDir, r), "packages").Where(p => p["recommend"].AsArray().Any(t => t.ToString() == r["type"])).Select(p => p.DeepClone()).ToArray())
            });
            Api("POST", "/web/v1.0/home/first", true, r =>
            {
                JsonObject result = new JsonObject { ["is_first"] = r.User.IsFirst };
                r.User.IsFirst = "0";
                return result;
            });
            Api("GET", "/web/v1.0/home/popup", true, r => Catalogue(DataDir, r)["popup"].DeepClone());
            Api("GET", "/web/v1.0/home/force", true, r => Catalogue(DataDir, r)["app"].DeepClone());

            // catalogue
            Api("GET", "/web/v1.0/mycourse", true, r =>
            {
                JsonObject cat = Catalogue(DataDir, r);
                return new JsonObject
                {
                    ["list"] = new JsonArray(Items(cat, "packages").Where(p => Owns(r.User, p)).Select(p => (JsonNode)new JsonObject
                    {
                        ["id"] = S(p, "id"), ["package_id"] = S(p, "package_id"), ["package_type"] = S(p, "package_type"), ["package_name"] = S(p, "package_name"),
                        ["class_count"] = Items(cat, "courses").Count(c => S(c, "package_id") == S(p, "package_id")).ToString(),
                        ["class_done"] = ClassDone(cat, r.User, S(p, "package_id")).ToString(), ["small_url"] = S(p, "small_url"),
                        ["is_clock"] = "0", ["tag"] = S(p, "tag"), ["courses_type"] = S(p, "courses_type")
                    }).ToArray())
                };
            });
            Api("GET", "/web/v1.0/commentedcourse/{packageId}", true, r => CourseList(r, r["packageId"]));
            Api("GET", "/web/v1.0/chinesecourse/{packageId}", true, r => CourseList(r, r["packageId"]));
            Api("GET", "/web/v1.0/visitorcourse", true, r => CourseList(r, r["type"]));
            Api("GET", "/web/v1.0/commentedcourse/origine/{classId}/detail", true, r =>
            {
                JsonObject cat = Catalogue(DataDir, r);
                return CourseData(cat, Course(cat, "class_id", r["classId"]), r.User);
            });
            Api("GET", "/web/v1.0/chinesecourse/chinese_shici/{classId}", true, r =>
            {
                JsonObject cat = Catalogue(DataDir, r);
                return CourseData(cat, Course(cat, "class_id", r["classId"]), r.User);
            });
            Api("GET", "/web/v1.0/freecourse/{packageId}", true, r =>
            {
                JsonObject p = Package(Catalogue(DataDir, r), r["packageId"]);
                return new JsonObject
                {
                    ["package_id"] = S(p, "package_id"), ["package_type"] = S(p, "package_type"), ["pic_url"] = S(p, "pic_url"), ["name"] = S(p, "name"),
                    ["is_clock"] = "0", ["labels"] = p["labels"].DeepClone(), ["intro"] = S(p, "intro"), ["table"] = p["table"].DeepClone()
                };
            });
            Api("GET", "/web/v1.0/freecourse/{packageId}/list", true, r =>
            {
                JsonObject cat = Catalogue(DataDir, r);
                JsonObject p = Package(cat, r["packageId"]);
                int page = int.TryParse(r["page"], out int n) ? Math.Max(1, n) : 1;
                return new JsonObject
                {
                    ["page"] = page,
                    ["list"] = new JsonArray(Items(cat, "videos").Where(v => S(v, "package_id") == r["packageId"] && (int)v["page"] == page).Select(v => (JsonNode)new JsonObject
                    {
                        ["id"] = S(v, "id"), ["package_id"] = S(v, "package_id"), ["package_type"] = S(p, "package_type"), ["name"] = S(v, "name"), ["video_url"] = S(v, "video_url"),
                        ["showStatus"] = VideoState(r.User, S(v, "id"))
                    }).ToArray())
                };
            });
            Api("GET", "/web/v1.0/tyk", true, r => Items(Catalogue(DataDir, r), "packages").Any(p => S(p, "type") == "3" && !Owns(r.User, p)) ? 1 : 0);
            Api("POST", "/web/v1.0/trial/purchase", true, r =>
            {
                Package(Catalogue(DataDir, r), r.Need("packageId", "缺少packageId"));
                r.User.Purchases[r.Need("trans", "缺少trans")] = r["packageId"];
                return new JsonObject { ["package_id"] = r["packageId"], ["trans"] = r["trans"], ["price"] = r["price"] };
            });
            Api("GET", "/web/v1.0/trial/hasbuy/{packageId}", true, r => r.User.Purchases.ContainsValue(r["packageId"]) ? 1 : 0);
            Api("POST", "/web/v1.0/user/hours", true, r =>
            {
                JsonObject cat = Catalogue(DataDir, r);
                List<JsonObject> owned = Items(cat, "courses").Where(c => Owns(r.User, Package(cat, S(c, "package_id")))).ToList();
                int done = owned.Count(c => Record(r.User, S(c, "class_id")) is JsonObject rec && S(rec, "status") == "1");
                return new JsonObject { ["class_done"] = done, ["class_left"] = owned.Count - done };
            });

            // course modules and progress
            Api("GET", "/web/v1.0/courses/{pid}/modules", true, r => Modules(r, r["pid"]));
            Api("GET", "/web/v1.0/nextcourse/{pid}", true, r =>
            {
                JsonObject cat = Catalogue(DataDir, r);
                JsonObject course = Course(cat, "product_id", r["pid"]);
                JsonObject next = Items(cat, "courses").SkipWhile(c => c != course).Skip(1).FirstOrDefault(c => S(c, "package_id") == S(course, "package_id"));
                JsonObject result = next == null ? new JsonObject() : CourseData(cat, next, r.User);
                result["btn_type"] = next == null ? "0" : "1";
                return result;
            });
            Api("GET", "/web/v1.0/start/{cid}/{pid}", true, r =>
            {
                JsonObject rec = Record(r.User, r["cid"]);
                List<JsonObject> actions = rec == null ? new List<JsonObject>() : rec["actions"].AsArray().Select(a => a.AsObject()).ToList();
                Func<string, bool> passed = kind => actions.Any(a => S(a, "kind") == kind && S(a, "result") == "1");
                List<int> ranks = actions.Where(a => S(a, "kind") == "match").Select(a => int.TryParse(S(a, "rank"), out int n) ? n : 0).ToList();
                return new JsonObject
                {
                    ["cid"] = r["cid"], ["pid"] = r["pid"], ["status"] = rec == null ? "0" : S(rec, "status"), ["show_status"] = rec == null ? "-1" : S(rec, "show_status"),
                    ["law"] = passed("video") ? "1" : "0", ["hand"] = passed("lab") ? "1" : "0", ["creative"] = ranks.Count == 0 ? "-1" : ranks.Max().ToString()
                };
            });
            Api("POST", "/web/v1.0/course/start", true, r =>
            {
                JsonObject cat = Catalogue(DataDir, r);
                if (!Owns(r.User, Package(cat, S(Course(cat, "product_id", r.Need("pid", "812")), "package_id"))))
                {
                    throw new Fail("403", "未购买该课程");
                }
                JsonObject rec = Progress(r);
                rec["status"] = S(rec, "status") == "1" ? "1" : "2";
                rec["show_status"] = "1";
                return rec.DeepClone();
            });
            Api("POST", "/web/v1.0/course/quit", true, r =>
            {
                JsonObject rec = Progress(r);
                rec["status"] = "1";
                return rec.DeepClone();
            });
            Api("POST", "/web/v1.0/course/record", true, r =>
            {
                r.Need("pid", "812");
                JsonObject rec = Progress(r);
                rec["step"] = r["step"];
                rec["show_status"] = r["step"];
                return rec.DeepClone();
            });
            Api("POST", "/web/v1.0/live/user/action/video", true, r => Action(r, "video"));
            Api("POST", "/web/v1.0/live/user/action/lab", true, r => Action(r, "lab"));
            Api("POST", "/web/v1.0/live/user/action/match", true, r => Action(r, "match"));
            Api("POST", "/web/v1.0/user/parent/ab", true, r => Report(r, "ab"));
            Api("POST", "/web/v1.0/user/parent/video/status", true, r => Report(r, "video"));
            Api("POST", "/web/v1.0/user/parent/projection", true, r => Report(r, "projection"));

            // device reports and time
            Api("POST", "/web/v1.0/log/app", false, r => Report(r, "log"));
            Api("POST", "/web/v1.0/log/network", false, r => Report(r, "network"));
            Api("GET", "/web/v1.0/time/timespan", false, r => DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            Api("GET", "/web/v1.0/time/stemtimespan", false, r => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());

            // H5 pages, images and files
            Plain("/h5/protocol", r => Page("用户协议", "<p>使用本应用即表示你同意本协议。家长陪同孩子使用，我们只为课程服务保存账号、课程记录与设备信息。</p>"));
            Plain("/h5/usercenter/{page}", r => UserCenterPage(r));
            Plain("/img/{name}", r => Results.Bytes(Png(r["name"]), "image/png"));
            Plain("/files/{**path}", r =>
            {
                string file = Path.GetFullPath(Path.Combine(DataDir, "files", r["path"]));
                return file.StartsWith(Path.Combine(DataDir, "files") + Path.DirectorySeparatorChar) && File.Exists(file) ? Results.File(file, "application/octet-stream") : Results.NotFound();
            });
        }

        #region H5 pages
        static IResult Page(string title, string body)
        {
            string html = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body><h1>" + title + "</h1>" + body
                + "<p><a href=\"uniwebview://action?close=1\">关闭</a></p></body></html>";
            return Results.Content(html, "text/html; charset=utf-8");
        }

        IResult UserCenterPage(Req r)
        {
            users.TryGetValue(r["uid"], out User u);
            string who = u == null ? "<p>未登录</p>" : "<p>用户 " + WebUtility.HtmlEncode(u.Nick != string.Empty ? u.Nick : u.WxNick) + " (" + u.Id + ")</p>";
            switch (r["page"])
            {
                case "activation":
                    return Page("课程激活", who + "<p>输入激活码后，课程会出现在“我的课程”里。</p>");
                case "myorder":
                    IEnumerable<string> orders = (u == null ? new Dictionary<string, string>() : u.Purchases)
                        .Select(p => "<li>订单 " + WebUtility.HtmlEncode(p.Key) + ": 课程包 " + WebUtility.HtmlEncode(p.Value) + "</li>");
                    return Page("我的订单", who + "<ul>" + string.Concat(orders) + "</ul>");
                case "list":
                    IEnumerable<string> lessons = records.Where(x => u != null && x.Key.StartsWith(u.Id + "/"))
                        .Select(x => "<li>课程 " + S(x.Value, "cid") + ": " + (S(x.Value, "status") == "1" ? "已完成" : "学习中") + "</li>");
                    return Page("课时记录", who + "<ul>" + string.Concat(lessons) + "</ul>");
                case "setting":
                    return Page("设置", who + "<p><a href=\"uniwebview://action?showuiform=UserBasicInfoPage\">个人资料</a></p>");
                case "suggestion":
                    return Page("意见反馈", who + "<p>我们会认真阅读每一条反馈。</p>");
                case "about":
                    return Page("关于我们", "<p>版本 " + WebUtility.HtmlEncode(r["version"]) + "</p>");
            }
            return Results.NotFound();
        }
        #endregion

        #region PNG
        /// <summary>A 21×21-cell grey PNG whose pattern comes from the name (QR codes, avatars, covers).</summary>
        static byte[] Png(string name)
        {
            const int cells = 21, scale = 4, size = cells * scale;
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(name));
            byte[] raw = new byte[size * (size + 1)];
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    int cx = Math.Min(x / scale, cells - 1 - x / scale), bit = (y / scale * cells + cx) % 256;
                    raw[y * (size + 1) + 1 + x] = (byte)(((hash[bit / 8] >> (bit % 8)) & 1) == 1 ? 0 : 255);
                }
            }
            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                Chunk(png, "IHDR", new byte[] { 0, 0, 0, size, 0, 0, 0, size, 8, 0, 0, 0, 0 });
                using (MemoryStream z = new MemoryStream())
                {
                    using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                    {
                        zs.Write(raw);
                    }
                    Chunk(png, "IDAT", z.ToArray());
                }
                Chunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            s.Write(BigEndian((uint)data.Length));
            s.Write(body);
            s.Write(BigEndian(~crc));
        }

        static byte[] BigEndian(uint v)
        {
            return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }
        #endregion
    }
}
