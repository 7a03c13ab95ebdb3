// Stand-in for Tencent Bugly's Unity agent (BuglyAgent): records the app id and user id it is given.
public static class BuglyAgent
{
    public static string AppId { get; private set; }

    public static string UserId { get; private set; }

    public static void InitWithAppId(string appId)
    {
        AppId = appId;
    }

    public static void SetUserId(string userId)
    {
        UserId = userId;
    }
}
