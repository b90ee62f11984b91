/*
 * Reads two feature flags from GameAnalytics remote values; a missing value defaults to true, and
 * anything other than exactly "true" turns the flag off.
 */
using GameAnalyticsSDK;

public static class RemoteConfig
{
    public static bool HintsBannerEnabled => GameAnalytics.GetCommandCenterValueAsString("HintsBanner", "true") == "true";
    public static bool HintsVideoAdEnabled => GameAnalytics.GetCommandCenterValueAsString("HintsVideoAd", "true") == "true";
}
