// Stand-in for the Kochava tracker SDK: no network here, so each event sent prints one line.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Kochava
{
	public class Event
	{
		readonly string name;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Event(string eventName) => name = eventName;

		public void SetCustomValue(string key, string value) => values[key] = value;

		public void SetCustomValue(string key, double value) => values[key] = value;

		public override string ToString() => name + " " + JsonSerializer.Serialize(values);
	}

	public static class Tracker
	{
		public static void SendEvent(Event kochavaEvent) => Console.WriteLine("Kochava.SendEvent " + kochavaEvent);

		public static void SendEvent(string eventName, string eventData) => Console.WriteLine("Kochava.SendEvent " + eventName + " " + eventData);
	}
}
