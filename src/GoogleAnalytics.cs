/*
 * Forwards screen and event logs to the GoogleAnalyticsV4 component on the same GameObject; Init
 * fetches it and starts the session, so it must run first.
 */
using UnityEngine;

public class GoogleAnalytics : BaseThirdParty {


    private GoogleAnalyticsV4 analytics;

    public override void Init()
    {
        analytics = GetComponent<GoogleAnalyticsV4>();
        analytics.StartSession();
    }

    public void LogScreen(string screen)
    {
        analytics.LogScreen(screen);
    }

    public void LogEvent(string evtCategory,string eventAction,string eventLabel,long value )
    {
        analytics.LogEvent(evtCategory,eventAction,eventLabel,value);
    }

}
