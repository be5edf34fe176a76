// Stand-ins for the ad, billing, leaderboard and Facebook services that PluginManager and
// FacebookActivity call. Each prints one line when it acts; the billing service answers unpaid.
using System;

public enum AdSize { Banner, IABBanner, SmartBanner }

public class AdBanner
{
	public readonly AdSize size;
	public bool shown;

	public AdBanner(string adUnitId, AdSize size)
	{
		this.size = size;
	}

	public void Show()
	{
		shown = true;
		Console.WriteLine("ads: " + size + " shown");
	}

	public void Hide()
	{
		shown = false;
		Console.WriteLine("ads: " + size + " hidden");
	}
}

// An interstitial opens and closes at once.
public static class AdInterstitial
{
	public static event Action Closed;

	public static void Show(string location)
	{
		Console.WriteLine("ads: interstitial at " + location + " shown and closed");
		Closed?.Invoke();
	}
}

public static class Billing
{
	public static bool IsPurchased(string productId)
	{
		return false;
	}
}

public static class Leaderboard
{
	public static void ReportScore(string leaderboardId, long score)
	{
		Console.WriteLine("leaderboard: " + score + " submitted to " + leaderboardId);
	}
}

public static class Facebook
{
	public static void Init(Action onReady)
	{
		Console.WriteLine("facebook: initialised");
		onReady();
	}

	public static void Feed(string text)
	{
		Console.WriteLine("facebook: posted \"" + text + "\"");
	}
}
