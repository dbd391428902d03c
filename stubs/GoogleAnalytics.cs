// Stand-in for the analytics service: prints each screen it is asked to log.
using UnityEngine;

public class GoogleAnalytics
{
    public static GoogleAnalytics Instance = new GoogleAnalytics();

    public void LogScreen(string title)
    {
        MonoBehaviour.print("LogScreen " + title);
    }
}
