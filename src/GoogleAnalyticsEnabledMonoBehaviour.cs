/*
 * Base class for behaviours that log to Google Analytics. It finds the GoogleAnalytics-tagged
 * object lazily, and both logging methods quietly do nothing when that object is absent.
 */
using UnityEngine;

public class GoogleAnalyticsEnabledMonoBehaviour : MonoBehaviour
{

    private GoogleAnalyticsV4 cache;

    private GoogleAnalyticsV4 GetGA()
    {
        // A null cache triggers a new lookup on every call, so an analytics object created later
        // is still picked up.
        if (this.cache == null)
        {
            GameObject gameObj = GameObject.FindGameObjectWithTag("GoogleAnalytics");
            if (gameObj != null)
            {
                this.cache = gameObj.GetComponent<GoogleAnalyticsV4>();
            }
        }
        return this.cache;
    }


    protected void GALogEvent(
    string category,
    string action,
    string label,
    long value)
    {
        // In debug builds GASPawner creates no analytics object, so this returns early there.
        GoogleAnalyticsV4 ga = this.GetGA();
        if (ga == null)
        {
            return;
        }
        ga.LogEvent(
            category,
            action,
            label,
            value);
    }

    protected void GALogScreen(string title)
    {
        GoogleAnalyticsV4 ga = this.GetGA();
        if (ga == null)
        {
            return;
        }
        ga.LogScreen(title);
    }

}
