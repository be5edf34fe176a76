/// <summary>
/// Fixed identifiers for the ad unit, leaderboard, remove-ads product and an interstitial location.
/// </summary>
public static class CONSTANTS
{
	public const string CHARTBOOST_INTERSENTIAL		= "Game";
	public const string ADS_UNIT_ID					= "keepy-uppy-banner";
	public const string LEADERBOARD_ID				= "keepy-uppy-points";
	public const string REMOVE_ADS_PRODUCT			= "keepy-uppy-remove-ads";
}
