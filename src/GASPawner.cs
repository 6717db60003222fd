/*
 * Only in non-debug builds, and only when no GoogleAnalytics-tagged object exists, it creates the
 * analytics object from the prefab and sets its bundleVersion from CurrentBundleVersion.version.
 */
using UnityEngine;

public class GASPawner : MonoBehaviour
{
    public GameObject googleAnalyticsPrefab;
    // Use this for initialization
    void Start()
    {
        if (!Debug.isDebugBuild)
        {
            GameObject googleAnalyticsObj = GameObject.FindGameObjectWithTag("GoogleAnalytics");
            if (googleAnalyticsObj == null)
            {
                GameObject googleAnalytics = Instantiate(googleAnalyticsPrefab);
                GoogleAnalyticsV4 config = googleAnalytics.GetComponent<GoogleAnalyticsV4>();
                config.bundleVersion = CurrentBundleVersion.version;
            }
        }
    }

}
