using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Logs the game's events to Facebook's analytics.
/// </summary>
public class FBAnalytics : SingletonTemplate<FBAnalytics> {
	public void OnClickRateUs(string answer) {
		FB.LogAppEvent("RateUs", null, new Dictionary<string, object>() { { "answer", answer } });
	}
}
