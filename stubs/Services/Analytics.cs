// Stand-in for the analytics and cross-promotion services (plain stand-ins; no network): events are logged.
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// LogEvent only writes the event to the log and sends nothing to Google Analytics.
/// </summary>
public class GoogleAnalyticsV4
{
    public static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("Analytics: " + category + " | " + action + " | " + label + " | " + value);
    }
}

namespace PromotSystem
{
    public class PromotSystemManagers
    {
        static PromotSystemManagers instance;

        public bool enablePromot = true;

        static PromotSystemManagers()
        {
            Host.Resetting += () => instance = null;
        }

        public static PromotSystemManagers Instance()
        {
            return instance ?? (instance = new PromotSystemManagers());
        }
    }

    public class UiAnimation : MonoBehaviour
    {
        public int loop;

        public void PlayOnce(UnityAction onEnd, bool restart)
        {
            if (onEnd != null)
                onEnd();
        }
    }
}
