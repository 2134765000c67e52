// Stand-in for the Facebook SDK, an analytics service: prints each app event with its parameters.
using System;
using System.Collections.Generic;

namespace Facebook.Unity {
	public static class FB {
		public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) {
			Console.WriteLine("FB event " + logEvent + " " + string.Join(" ", parameters));
		}
	}
}
