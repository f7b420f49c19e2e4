// Stand-ins for the ad and analytics plug-ins (Flurry, PlayHaven, Tapjoy, AdMob): each call is logged and recorded; no service is reached.
using System.Collections.Generic;
using UnityEngine;

public static class Services {
	/// <summary>
	/// Each recorded call in the order it was made, as the same text the log line shows after its
	/// "[service] " prefix.
	/// </summary>
	public static readonly List<string> calls = new List<string>();
	internal static void Record(string call) {
		calls.Add(call);
		Debug.Log("[service] " + call);
	}
}

public static class FlurryAndroid {
	public static void onStartSession(string apiKey, bool sendSessionReportOnClose, bool sendSessionReportOnPause) {
		Services.Record("Flurry.onStartSession " + apiKey);
	}
}

public class PlayHavenManager {
	public static readonly PlayHavenManager instance = new PlayHavenManager();
	public void ContentRequest(string placement) { Services.Record("PlayHaven.ContentRequest " + placement); }
}

public static class TapjoyAndroid {
	public static void init(string appId, string secretKey, bool debug) { Services.Record("Tapjoy.init " + appId); }
	public static void showOffers() { Services.Record("Tapjoy.showOffers"); }
	public static void getTapPoints() { Services.Record("Tapjoy.getTapPoints"); }
}

public static class AdMobAndroid {
	public static void init(string publisherId) { Services.Record("AdMob.init " + publisherId); }
	public static void hideBanner(bool hide) { Services.Record("AdMob.hideBanner " + hide); }
}
