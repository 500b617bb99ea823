// Stand-in for AdsManager, the game's front for its ad networks (banner, native ads, interstitials,
// AppLovin). Ad services are not rebuilt here: each request is only logged.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    static void Log(string request) => Console.WriteLine("Ads: " + request);

    public void ShowBannerAtTop() => Log("ShowBannerAtTop");
    public void Nativealargedestroy() => Log("Nativealargedestroy");
    public void nativeaddLarge() => Log("nativeaddLarge");
    public void LevelComplete() => Log("LevelComplete");
    public void LevelFail() => Log("LevelFail");
    public void LevelPause() => Log("LevelPause");
    public void ShowAppLovin() => Log("ShowAppLovin");
    public void ShowInterstitial() => Log("ShowInterstitial");
}
