// Stand-in for the ad service: no ad network, an interstitial is only a line on the screen.
public class PanoramaMonetization
{
    public static PanoramaMonetization Instance { get; } = new PanoramaMonetization();

    public void ShowInterstitial()
    {
        System.Console.WriteLine("(interstitial ad)");
    }
}
