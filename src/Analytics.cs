/*
 * Sends each game event to GameAnalytics design events, Kochava tracker events and Unity Analytics
 * custom events, so callers log it once through these static helpers. Warnings and debug messages
 * go to GameAnalytics as error events of the matching severity, and purchases become business
 * events. GetAnalyticsName builds names for scene objects from their place in the hierarchy.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;
using GoogleMobileAds.Api;
using Kochava;
using UnityEngine;
using UnityEngine.Analytics;
using JsonFx.Json;

public static class Analytics
{
	public static void SendEvent(string eventName, params object[] args)
	{
		GameAnalytics.NewDesignEvent(eventName);

		var kochavaEvent = new Kochava.Event(eventName);
		// Extra args are read as alternating key/value pairs, each turned into a string. For
		// example, ("Room", 3) becomes the custom value Room = "3".
		for (int i = 0; i < args.Length; i += 2)
			kochavaEvent.SetCustomValue(args[i].ToString(), args[i+1].ToString());
		Tracker.SendEvent(kochavaEvent);

		AnalyticsEvent.Custom(eventName);
	}

	public static void SendEventValue(string eventName, float value, params object[] args)
	{
		GameAnalytics.NewDesignEvent(eventName);

		var kochavaEvent = new Kochava.Event(eventName);
		kochavaEvent.SetCustomValue("Value", value);
		for (int i = 0; i < args.Length; i += 2)
			kochavaEvent.SetCustomValue(args[i].ToString(), args[i+1].ToString());
		Tracker.SendEvent(kochavaEvent);

		// Unity Analytics gets only the Value entry here. The extra args reach only the Kochava
		// event.
		AnalyticsEvent.Custom(eventName, new Dictionary<string, object>() {{"Value", value}});
	}

	public static void Warning(string eventName, string message)
	{
		GameAnalytics.NewErrorEvent(GAErrorSeverity.Warning, eventName + " - " + message);

		Dictionary<string, object> data = new Dictionary<string, object>();
		data["message"] = message;
		Tracker.SendEvent(eventName, JsonWriter.Serialize(data));
	}

	public static string GetAnalyticsName(GameObject gameObject)
	{
		var name = gameObject.name;
		// Walks up the parents, joining each name on with a dash, and stops below an object named
		// Rooms or at the root. For example, Door under Hall under Rooms yields Hall-Door.
		for (var parent = gameObject.transform.parent; parent != null && parent.gameObject.name != "Rooms"; parent = parent.parent)
			name = parent.gameObject.name + "-" + name;
		return name;
	}

	public static void Debug(string message)
	{
		GameAnalytics.NewErrorEvent(GAErrorSeverity.Debug, message);
	}

    public static void Purchase(int price, string name, string where)
    {
        GameAnalytics.NewBusinessEvent("USD", price, "inapp", name, where);
    }
}
