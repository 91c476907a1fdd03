// Stand-in for the GameAnalytics service: design events are recorded and logged, nothing is sent.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class GA {
	// Host-side, not the service's API: the design events, in order.
	public static List<KeyValuePair<string, float?>> Events = new List<KeyValuePair<string, float?>>();

	public static class API {
		public static class Design {
			public static void NewEvent (string eventName) {
				NewEvent(eventName, null);
			}

			public static void NewEvent (string eventName, float? eventValue) {
				Events.Add(new KeyValuePair<string, float?>(eventName, eventValue));
				Debug.Log("GA design event: " + eventName + (eventValue.HasValue ? " = " + eventValue.Value.ToString(CultureInfo.InvariantCulture) : ""));
			}
		}
	}
}
