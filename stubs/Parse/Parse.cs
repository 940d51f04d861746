// Stand-in for the Parse SDK's push notifications (Parse and its server are not on this machine): the device's
// installation keeps its channel list here; subscribing and unsubscribing change it at once and return a completed
// Task. No push arrives here (nothing sends one), so a ParsePushNotificationReceived handler is not kept.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParsePushNotificationEventArgs : EventArgs
	{
		public string StringPayload { get; }
	}

	public static class ParsePush
	{
		public static event EventHandler<ParsePushNotificationEventArgs> ParsePushNotificationReceived { add { } remove { } }

		public static Task SubscribeAsync(string channel)
		{
			if (!ParseInstallation.CurrentInstallation.Channels.Contains(channel))
			{
				ParseInstallation.CurrentInstallation.Channels.Add(channel);
				Console.WriteLine("[Parse] subscribed to channel " + channel);
			}
			return Task.CompletedTask;
		}

		public static Task UnsubscribeAsync(string channel)
		{
			return UnsubscribeAsync(new string[] { channel });
		}

		public static Task UnsubscribeAsync(IEnumerable<string> channels)
		{
			foreach (string channel in new List<string>(channels))
				if (ParseInstallation.CurrentInstallation.Channels.Remove(channel))
					Console.WriteLine("[Parse] unsubscribed from channel " + channel);
			return Task.CompletedTask;
		}
	}

	public class ParseInstallation
	{
		public static ParseInstallation CurrentInstallation { get; } = new ParseInstallation();

		public IList<string> Channels { get; } = new List<string>();
	}
}
