// Stand-in for the Umeng analytics plug-in: each call is printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		/// <summary>
		/// Prints instead of sending anything to the Umeng service, and ignores the app key.
		/// </summary>
		public static void StartWithAppKeyAndChannelId (string appKey, string channelId)
		{
			Engine.Print ("Umeng start " + channelId);
		}

		public static void Event (string eventId, Dictionary<string, string> attributes, int value)
		{
			Engine.Print ("Umeng event " + eventId + " " + string.Join (",", attributes.Select (a => a.Key + "=" + a.Value)) + " " + value);
		}
	}

	public class GA
	{
		public enum PaySource { Paypal }

		public static void StartLevel (string level)
		{
			Engine.Print ("Umeng level " + level);
		}

		public static void Buy (string item, int amount, double price)
		{
			Engine.Print ("Umeng buy " + item + " " + amount + " " + price);
		}

		public static void Pay (double cash, PaySource source, string item, int amount, double price)
		{
			Engine.Print ("Umeng pay " + item + " " + cash + " " + source);
		}
	}
}
