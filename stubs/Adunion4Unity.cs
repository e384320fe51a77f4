// Stand-in for the ad SDK: no ads are served; it only records that the banner was closed.
public class Adunion4Unity
{
    public static Adunion4Unity Instance = new Adunion4Unity();

    /// <summary>
    /// True once closeBannerAd has been called (stand-in only).
    /// </summary>
    public bool bannerClosed;

    public void closeBannerAd()
    {
        bannerClosed = true;
    }
}
