// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): no network here, so each call prints one
// line; command-center values are the ones the host has set.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public enum GAErrorSeverity
	{
		Debug,
		Warning,
	}

	public static class GameAnalytics
	{
		/// <summary>Remote values, set by the host.</summary>
		public static readonly Dictionary<string, string> CommandCenterValues = new Dictionary<string, string>();

		public static void Initialize() => Console.WriteLine("GameAnalytics.Initialize");

		public static void NewDesignEvent(string eventName) => Console.WriteLine("GameAnalytics.NewDesignEvent " + eventName);

		public static void NewErrorEvent(GAErrorSeverity severity, string message) => Console.WriteLine("GameAnalytics.NewErrorEvent " + severity + " " + message);

		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType) =>
			Console.WriteLine("GameAnalytics.NewBusinessEvent " + string.Join(" ", currency, amount, itemType, itemId, cartType));

		public static void SetFacebookId(string facebookId) => Console.WriteLine("GameAnalytics.SetFacebookId " + facebookId);

		public static string GetCommandCenterValueAsString(string key, string defaultValue) =>
			CommandCenterValues.TryGetValue(key, out var value) ? value : defaultValue;
	}
}
