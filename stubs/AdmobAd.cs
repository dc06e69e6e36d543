// Stand-in for the AdMob plugin: not an ad service. It shows no ad and keeps what it was asked.
using System.Collections.Generic;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();
    public static readonly List<string> asked = new List<string>();

    public static AdmobAd Instance() { return instance; }
    public void Init(string adUnitId) { asked.Add("Init " + adUnitId); }
    public void LoadInterstitialAd() { asked.Add("LoadInterstitialAd"); }
}
