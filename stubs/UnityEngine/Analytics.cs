// Stand-in for Unity Analytics (UnityEngine.Analytics): no network here, so each event prints one line.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Analytics
{
	public static class AnalyticsEvent
	{
		public static void Custom(string customEventName, IDictionary<string, object> eventData = null) =>
			Console.WriteLine("AnalyticsEvent.Custom " + customEventName + (eventData == null ? "" : " " + JsonSerializer.Serialize(eventData)));
	}
}
