// Stand-in for the ConsoliAds ad SDK: shows no ad. Each request is logged and kept, so that a run can read what was asked.
using System.Collections.Generic;
using UnityEngine;

public enum AdNetworkQueueType { Priority }

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public readonly List<string> requests = new List<string>();

    void Ask(string request)
    {
        requests.Add(request);
        Debug.Log("ConsoliAds " + request);
    }

    public void setAdNetworkQueueType(AdNetworkQueueType type) => Ask("setAdNetworkQueueType " + type);
    public void ShowBanner(int index) => Ask("ShowBanner " + index);
    public void ShowInterstitial(int index) => Ask("ShowInterstitial " + index);
    public void LogScreen(string screen) => Ask("LogScreen " + screen);
}
