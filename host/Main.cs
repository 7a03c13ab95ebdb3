using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using ApplicationManager;
using com.mob.mobpush;
using Core;
using Logic;
using UnityEngine;

/// <summary>
/// Unity's part in the example: builds the scene and runs the player loop,
/// with the console as screen and touch. One command a line on standard input:
///   click PATH | type PATH TEXT | toggle PATH | drag PATH DX DY | key KEYCODE
///   pause true|false | contact A B | web URL (a page's uniwebview:// message) | wait SECONDS | screen | quit
///   lua CODE (runs CODE as a hotfix script runs: in the Main hotfix's LuaEnv, in a course in the common course hotfix's,
///     else in the running module's, the first module bundle loaded, as the next one only preloads)
///   video ID (plays a picture-book video as its list item plays it)
///   course CLASS_ID PRODUCT_ID NAME TYPE (enters a course as the home's course item does)
///   open KEY | close KEY (a main page's hotfix) | pop TYPE TIMES [URL] (the home pop-up) | buy (the home's purchase)
/// The screen is printed after each command, once it has settled. `--screen 2048x1536` sets the device's screen (a pad).
/// </summary>
public static class Host
{
    /// <summary>
    /// The scene: Splish, and the MobPush object that the scene carries.
    /// </summary>
    public static void BuildScene()
    {
        GameObject push = new GameObject("MobPushManager");
        push.AddComponent<MobPush>();
        push.AddComponent<MobPushManager>().Init();
        new GameObject("Splish").AddComponent<Splish>();
    }

    public static void Main(string[] args)
    {
        ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
        bool inputClosed = false;
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Enqueue(line);
            }
            Volatile.Write(ref inputClosed, true);
        }) { IsBackground = true }.Start();

        if (args.Length == 2 && args[0] == "--screen")
        {
            string[] size = args[1].Split('x');
            Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), true);
        }
        BuildScene();
        Player.Frame();
        Print();
        PrintSettled();
        while (true)
        {
            string command;
            if (!commands.TryDequeue(out command))
            {
                if (Volatile.Read(ref inputClosed) && commands.IsEmpty)
                {
                    return;
                }
                Player.Frame();
                Thread.Sleep(15);
                continue;
            }
            if (command.Trim() == "quit")
            {
                return;
            }
            try
            {
                Run(command.Trim());
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e.Message);
            }
            PrintSettled();
        }
    }

    public static void Run(string command)
    {
        string[] parts = command.Split(' ', 2);
        string rest = parts.Length > 1 ? parts[1] : string.Empty;
        string[] words = rest.Split(' ');
        switch (parts[0])
        {
            case "click": Player.Click(rest); break;
            case "type": Player.Type(words[0], rest.Substring(words[0].Length).Trim()); break;
            case "toggle": Player.Toggle(rest); break;
            case "drag": Player.Drag(words[0], Number(words[1]), Number(words[2])); break;
            case "key": Player.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
            case "pause": Player.Pause(bool.Parse(rest)); break;
            case "contact": Player.Contact(words[0], words[1]); break;
            case "web": UniWebView.SendMessageFromPage(rest); break;
            case "course": Singleton<ScenesManager>.getSingleton().EnterCourseByKeys(words[0], words[1], words[2], words[3]); break;
            case "wait": float end = Time.realtimeSinceStartup + Number(rest); Player.RunUntil(() => Time.realtimeSinceStartup >= end, Number(rest) + 1); break;
            case "lua": LuaManager lua = Singleton<LuaManager>.getSingleton();
                XLua.LuaEnv env = new[] { Singleton<ScenesManager>.getSingleton().MainHotFixKey ?? string.Empty, "CourseHotFix" }
                    .Concat(lua.LuaEnvListDic.Keys.Where(k => k.StartsWith("CourseModule_"))).Select(lua.GetLuaEnv).FirstOrDefault(e => e != null);
                if (env == null) { Console.WriteLine("no LuaEnv is loaded"); break; }
                foreach (object o in env.DoString(rest, "lua")) { Console.WriteLine("= " + o); } break;
            case "video": Video(rest); break;
            case "open": Singleton<MainPagesHotfixManager>.getSingleton().ShowHotfixUI(rest); break;
            case "close": Singleton<MainPagesHotfixManager>.getSingleton().CloseHotfixUI(rest); break;
            case "pop": ((HomePopWindow)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.HomePopWindow)).ShowNSwitchMsg(int.Parse(words[0]), int.Parse(words[1]), words.Length > 2 ? words[2] : null); break;
            case "buy": GameObject shop = GameObject.Find("HomeIAPPurchase") ?? new GameObject("HomeIAPPurchase"); HomeIAPPurchase iap = shop.GetComponent<HomeIAPPurchase>() ?? shop.AddComponent<HomeIAPPurchase>();
                iap.Init(); Player.RunUntil(() => false, 0.1f); iap.OnPurchaseClicked("1"); break;
            case "screen": case "": break;
            default: throw new ArgumentException("unknown command " + parts[0]);
        }
    }

    /// <summary>
    /// `video ID`: the picture-book video ID found on the season pages of the user's video packages (CourseDataManager's
    /// video calls), handed to VerticalVideoPlayerPage as a list item hands it.
    /// </summary>
    private static void Video(string id)
    {
        CourseDataManager.GetMyCoursePackageDatas(mine =>
        {
            foreach (CourseDataManager.MyCoursePackageListData.MyCoursePackageData package in new CourseDataManager.MyCoursePackageListData(mine.result)._DataList.FindAll(p => p.courses_type == "1"))
            {
                CourseDataManager.GetVideoCourseInfo(package.package_id, msg =>
                {
                    CourseDataManager.VideoCoursePackageInfo info = new CourseDataManager.VideoCoursePackageInfo(msg.result);
                    for (int page = 1; page <= info.tables.Length; page++)
                    {
                        CourseDataManager.GetVideoCourseListDatas(info.package_id, info.package_type, page, list =>
                        {
                            CourseDataManager.VideoCourseDatas.CourseData video = new CourseDataManager.VideoCourseDatas(list.result)._dataList.Find(v => v.id == id);
                            if (video != null)
                            {
                                ((VerticalVideoPlayerPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.VerticalVideoPlayerPage)).VideoGotoPlay(video);
                            }
                        }, Console.WriteLine);
                    }
                }, Console.WriteLine);
            }
        }, Console.WriteLine);
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Runs frames until the screen has not changed for one and a half seconds (at most five), then prints it.
    /// </summary>
    private static void PrintSettled()
    {
        string screen = Player.Screen();
        float changed = Time.realtimeSinceStartup;
        Player.RunUntil(() =>
        {
            string now = Player.Screen();
            if (now != screen)
            {
                screen = now;
                changed = Time.realtimeSinceStartup;
            }
            return Time.realtimeSinceStartup - changed > 1.5f;
        }, 5);
        Print();
    }

    private static void Print()
    {
        Console.WriteLine("----");
        Console.WriteLine(Player.Screen());
    }
}
