// Stand-in for the OneSignal push SDK: no device or server here. Init makes a player id; the prompt
// answers not accepted unless the host or a test says the user accepts.
using System;

public static class OneSignal
{
	static string playerId;

	/// <summary>Whether the user accepts the push prompt, set by the host or a test.</summary>
	public static bool UserAccepts { get; set; }

	public static UnityBuilder StartInit(string appId)
	{
		Console.WriteLine("OneSignal.StartInit " + appId);
		return new UnityBuilder();
	}

	public static void IdsAvailable(Action<string, string> callback)
	{
		Console.WriteLine("OneSignal.IdsAvailable " + playerId);
		callback(playerId, null);
	}

	public static void PromptForPushNotificationsWithUserResponse(Action<bool> callback)
	{
		Console.WriteLine("OneSignal.PromptForPushNotificationsWithUserResponse " + (UserAccepts ? "accepted" : "not accepted"));
		callback(UserAccepts);
	}

	public class UnityBuilder
	{
		public void EndInit()
		{
			playerId = Guid.NewGuid().ToString();
			Console.WriteLine("OneSignal.EndInit player " + playerId);
		}
	}
}
