/*
 * Publishes itself as getInstance when it wakes, then forwards an event name and one number, under
 * the key "value", to Unity Analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AdsManager : MonoBehaviour {

    public static AdsManager getInstance;

    void Awake()
    {
        getInstance = this;
    }

    public void LogCustomEvent(string eventName, float value)
    {
        Analytics.CustomEvent(eventName, new Dictionary<string, object> { { "value", value } });
    }
}
