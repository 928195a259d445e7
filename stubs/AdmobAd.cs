// Stand-in of the AdMob ad plug-in: one instance that counts the interstitial ads asked for and shows none.
public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();
	public int interstitialsAsked;

	public static AdmobAd Instance() => instance;
	public void LoadInterstitialAd() => interstitialsAsked++;
}
