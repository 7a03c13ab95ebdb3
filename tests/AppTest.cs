using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Core;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One app run: a fresh data folder, fresh singletons, the backend stand-in in-process on a free
/// loopback port, and the scene that host/ builds, driven through Player.
/// </summary>
public abstract class AppTest : IDisposable
{
    protected Server.App server;

    protected AppTest()
    {
        // Port 0 lets the system pick a free loopback port; server.Url then carries the real one,
        // so every URL built from it must be taken after this line.
        server = Server.App.Start("http://127.0.0.1:0", CopyOfServerData());
        // Points the app's requests at this test's server; tests that replace the server must set
        // this again.
        StringConstant.HTTPRequestHead = server.Url;
        // Each test gets a new, empty data folder, so nothing saved by an earlier test is seen.
        Reset(Directory.CreateTempSubdirectory("program-test").FullName);
    }

    /// <summary>An empty scene and fresh singletons on the data folder: the app restarted when it is the one it had.</summary>
    protected static void Reset(string dataFolder)
    {
        Player.Reset(dataFolder);
        // Only types whose direct base is Singleton<T> are cleared; a class deriving further down
        // keeps its instance across tests.
        foreach (Type type in typeof(Host).Assembly.GetTypes().Where(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>)))
        {
            // Nulling the static field makes the next getSingleton() build a new instance;
            // renaming that field makes this line throw.
            type.BaseType.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }

    /// <summary>A fresh copy of the server's shipped data folder (the server keeps its state there).</summary>
    private static string CopyOfServerData()
    {
        string from = Path.Combine(AppContext.BaseDirectory, "data"), to = Directory.CreateTempSubdirectory("server-data").FullName;
        // state.json is left out, so the server starts without the state an earlier run saved.
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories).Where(f => Path.GetFileName(f) != "state.json"))
        {
            // File.Copy creates no folders, so each file's folder is made first.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(to, Path.GetRelativePath(from, file))));
            File.Copy(file, Path.Combine(to, Path.GetRelativePath(from, file)));
        }
        return to;
    }

    /// <summary>What an earlier run saved for its logged-in user.</summary>
    protected void StoreUser(Server.User user, string token)
    {
        // The same calls an earlier run's login makes, so the app finds a logged-in user on start.
        ApplicationManager.UserDataManager.SaveVersion();
        ApplicationManager.UserDataManager.SaveUserAccout(user.Id);
        ApplicationManager.UserDataManager.SaveUserToken(token);
        ApplicationManager.UserDataManager.SaveUserMobile(user.Mobile);
        ApplicationManager.UserDataManager.SaveUserUnionid(user.UnionId);
    }

    /// <summary>Starts the app as the host does.</summary>
    protected void Start()
    {
        Host.BuildScene();
    }

    /// <summary>Starts the app as a stored, logged-in user and waits for the home page; returns the user.</summary>
    protected Server.User StartAtHome(string mobile = "13800000001")
    {
        Server.User user = server.AddUser(mobile, "union_" + mobile);
        user.WxImgurl = server.Url + "/img/wx_" + mobile + ".png";
        StoreUser(user, user.Token);
        Start();
        // The leading space matches a name at its start, so a longer name that only ends in
        // HomePage does not count.
        Await(" HomePage");
        return user;
    }

    /// <summary>A server on a free loopback port: its n-th request (from 1) is answered by answer(n, stream).</summary>
    protected static TcpListener Serve(Func<int, Stream, Task> answer)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int count = 0;
        Task.Run(async () =>
        {
            while (true)
            {
                // Loops for as long as the listener accepts; once it is stopped the accept throws
                // and the task ends.
                TcpClient client = await listener.AcceptTcpClientAsync();
                // n counts connections, so "the n-th request" holds only while each connection
                // carries one request.
                int n = Interlocked.Increment(ref count);
                _ = Task.Run(async () =>
                {
                    using (client)
                    {
                        StreamReader reader = new StreamReader(client.GetStream());
                        // Reads header lines up to the blank line; a request body is never read,
                        // and a closed connection (null line) also ends the loop.
                        while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
                        {
                        }
                        await answer(n, client.GetStream());
                    }
                });
            }
        });
        return listener;
    }

    /// <summary>Runs the player loop until the screen shows the text.</summary>
    protected bool Shows(string text, float seconds = 20)
    {
        return Player.RunUntil(() => Player.Screen().Contains(text), seconds);
    }

    /// <summary>How many times the server logged the request line.</summary>
    protected int Requests(string line)
    {
        // Exact match on the whole line, unlike Requested, which matches any line containing the
        // text.
        return server.RequestLog().Count(l => l == line);
    }

    /// <summary>Runs the player loop until the server logs a request line that contains the text.</summary>
    protected bool Requested(string line)
    {
        return Player.RunUntil(() => server.RequestLog().Any(l => l.Contains(line)), 10);
    }

    protected void Await(string text)
    {
        Assert.True(Shows(text), "not shown: " + text + "\n" + Player.Screen());
    }

    public void Dispose()
    {
        // Empties the scene before the server stops, so nothing of this test keeps running against
        // it.
        Player.Reset(Path.GetTempPath());
        server.Dispose();
    }
}
