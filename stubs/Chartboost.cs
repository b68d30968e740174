// Stand-in for the Chartboost ad SDK, which no registry serves: it shows no ad.
public static class Chartboost
{
    /// <summary>
    /// The stand-in's own: how many interstitials were asked for.
    /// </summary>
    public static int interstitials;

    public static void ShowInterstitial()
    {
        interstitials++;
        UnityEngine.Debug.Log("Chartboost: interstitial " + interstitials + " asked for");
    }
}
