// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): every call is written to the log.
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Log("Start", appKey, channelId); }

		public static void Event(string eventId, params object[] values) { Log("Event", new object[] { eventId }.Concat(values).ToArray()); }

		/// <summary>
		/// This stub only writes each call to Unity's log; the real SDK reports these calls to
		/// Umeng's analytics service.
		/// </summary>
		internal static void Log(string call, params object[] values)
		{
			Debug.Log("[Umeng] " + call + "(" + string.Join(", ", values.Select(v => v is IDictionary
				? "{" + string.Join(", ", ((IDictionary)v).Keys.Cast<object>().Select(k => k + "=" + ((IDictionary)v)[k])) + "}"
				: "" + v)) + ")");
		}
	}

	public static class GA
	{
		public enum PaySource { Source9 = 9 }

		public static void Pay(double cash, PaySource source, double coin) { Analytics.Log("Pay", cash, source, coin); }
		public static void FinishLevel(string level) { Analytics.Log("FinishLevel", level); }
	}
}
