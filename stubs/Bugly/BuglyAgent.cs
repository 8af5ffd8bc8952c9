// Stand-in for the Bugly crash-reporting service's agent: no reports leave this program.
public static class BuglyAgent
{
    public static void EnableExceptionHandler() => UnityEngine.Debug.Log("BuglyAgent: crash reporting is not available here");
}
