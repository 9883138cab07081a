// Stand-in for the Google Analytics plug-in's GoogleAnalyticsV4 component: no network, each hit
// is written with Debug.Log.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void StartSession()
    {
        Debug.Log("[Analytics] session start");
    }

    public void LogScreen(string title)
    {
        Debug.Log("[Analytics] screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log(string.Format("[Analytics] event {0} / {1} / {2} / {3}", eventCategory, eventAction, eventLabel, value));
    }
}
