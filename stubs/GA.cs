// Stand-in for the analytics service's client (GA, GA_Error): each event prints one line and goes
// nowhere else.
using UnityEngine;

public static class GA {

	public static class API {

		public static class Business {
			public static void NewEvent(string eventName, string currency, int price) {
				Debug.Log("analytics: business " + eventName + " " + currency + " " + price);
			}
		}

		public static class Design {
			public static void NewEvent(string eventName) {
				Debug.Log("analytics: design " + eventName);
			}
		}

		public static class Error {
			public static void NewEvent(GA_Error.SeverityType severity, string message) {
				Debug.Log("analytics: error " + severity + " " + message);
			}
		}
	}
}

public class GA_Error {

	public enum SeverityType {
		critical, error, warning, info, debug
	}
}
