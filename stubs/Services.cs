// Stand-in for Unity's ad and analytics services (UnityEngine.Advertisements, UnityEngine.Analytics): no network; an event is one Debug.Log line.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		// No ad is ever shown; only a test sets it.
		public static bool isShowing { get; set; }
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string line = "[Analytics] " + customEventName;
			if (eventData != null)
				foreach (KeyValuePair<string, object> kv in eventData)
					line += " " + kv.Key + "=" + kv.Value;
			Debug.Log(line);
		}
	}
}
