using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
        server = Server.App.Start("http://127.0.0.1:0");
        StringConstant.HTTPRequestHead = server.Url;
        Player.Reset(Directory.CreateTempSubdirectory("program-test").FullName);
        foreach (Type type in typeof(Host).Assembly.GetTypes().Where(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>)))
        {
            type.BaseType.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }

    /// <summary>What an earlier run saved for its logged-in user.</summary>
    protected void StoreUser(Server.User user, string token)
    {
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
        StoreUser(user, user.Token);
        Start();
        Await(" HomePage");
        return user;
    }

    /// <summary>Runs the player loop until the screen shows the text.</summary>
    protected bool Shows(string text, float seconds = 20)
    {
        return Player.RunUntil(() => Player.Screen().Contains(text), seconds);
    }

    protected void Await(string text)
    {
        Assert.True(Shows(text), "not shown: " + text + "\n" + Player.Screen());
    }

    public void Dispose()
    {
        Player.Reset(Path.GetTempPath());
        server.Dispose();
    }
}
