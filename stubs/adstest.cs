// Stand-in for the ad networks (banner, interstitial, video and their SDKs): no ad is shown; each
// call prints one line naming it.
using System;
using System.Collections;

public class adstest
{
    public static readonly adstest Instance = new adstest();

    static void Say(string call) => Console.WriteLine("ads: " + call);

    public void ShowAdmobBanner() => Say(nameof(ShowAdmobBanner));

    public void HideBannerAd() => Say(nameof(HideBannerAd));

    public void initAdmobInterstitial() => Say(nameof(initAdmobInterstitial));

    public void ShowAdmobInterstitial() => Say(nameof(ShowAdmobInterstitial));

    public void Init_AppLovin_SDK() => Say(nameof(Init_AppLovin_SDK));

    public void Show_Applovin_interstitial() => Say(nameof(Show_Applovin_interstitial));

    public void Initunity_videoAd() => Say(nameof(Initunity_videoAd));

    public IEnumerator Show_unity_videoAd()
    {
        Say(nameof(Show_unity_videoAd));
        yield break;
    }

    public void InitChartBoost() => Say(nameof(InitChartBoost));

    public void ShowChartBoost() => Say(nameof(ShowChartBoost));
}
