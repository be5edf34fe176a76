/*
 * One lazily created instance reads from billing whether ads are on and, from its constructor
 * onward, sets the time scale back to 1 whenever an interstitial closes. The three banners are
 * static fields, so they exist without the instance. Scores go to the one leaderboard.
 */
using UnityEngine;

public class PluginManager
{
	private static PluginManager	instance;
	public static AdBanner			bannerView				= new AdBanner(CONSTANTS.ADS_UNIT_ID, AdSize.Banner);
	public static AdBanner			bannerViewIABBanner		= new AdBanner(CONSTANTS.ADS_UNIT_ID, AdSize.IABBanner);
	public static AdBanner			bannerViewSmart			= new AdBanner(CONSTANTS.ADS_UNIT_ID, AdSize.SmartBanner);
	public bool						isADS;

	public static PluginManager Instance
	{
		get
		{
			if(instance == null)
				instance = new PluginManager();
			return instance;
		}
	}

	private PluginManager()
	{
		// Removing the ads is a purchase
		isADS = !Billing.IsPurchased(CONSTANTS.REMOVE_ADS_PRODUCT);
		AdInterstitial.Closed += HandleInterstitialClosed;
	}

	public void ShowIntersentials(string location)
	{
		AdInterstitial.Show(location);
	}

	// ADSBonus froze the game for the interstitial
	private void HandleInterstitialClosed()
	{
		Time.timeScale = 1;
	}

	public void SubmitScore(int score)
	{
		Leaderboard.ReportScore(CONSTANTS.LEADERBOARD_ID, score);
	}
}
