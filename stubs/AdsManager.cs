// Stand-in for the game's ad service (banner, native and interstitial ads): no ad is ever shown
// here; each call prints one line.
public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void nativeadd() => Show("nativeadd");
    public void nativeadddestroy() => Show("nativeadddestroy");
    public void ShowBannerAtTop() => Show("ShowBannerAtTop");
    public void HideBanner() => Show("HideBanner");
    public void ShowInterstitial() => Show("ShowInterstitial");

    static void Show(string call) => System.Console.WriteLine("AdsManager." + call);
}
