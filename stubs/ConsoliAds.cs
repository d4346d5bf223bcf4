// Stand-in for the ConsoliAds ad service. It shows no ad; it keeps (and logs) what it was asked to
// show, so a run can read it.
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public List<string> Asked = new List<string>();

    public void HideBanner() { Ask("hide banner"); }
    public void ShowBanner(int index) { Ask("banner " + index); }
    public void ShowInterstitial(int index) { Ask("interstitial " + index); }

    void Ask(string ad)
    {
        Asked.Add(ad);
        Debug.Log("Ad asked: " + ad);
    }
}
