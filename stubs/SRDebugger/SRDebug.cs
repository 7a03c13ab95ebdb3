// Stand-in for SRDebugger's entry point (SRDebug): there is no in-game console; Init only says so.
public static class SRDebug
{
    public static void Init()
    {
        UnityEngine.Debug.Log("SRDebugger: Init (no in-game console in this build)");
    }
}
