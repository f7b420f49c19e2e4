/*
 * Runs the startUp demo against the store service's test answers. It checks what the demo logs,
 * which message box the GUI shows, and the service calls it makes. Demo resets the run, adds
 * startUp and runs four frames, which is enough for sign-in, pricing and the page to come back. To
 * check the failure paths, answers are also pushed straight to the receivers with SendMessage.
 */
using GetJar.Android.SDK.Unity;
using UnityEngine;
using Xunit;

public class StoreTests {
	static GameObject Demo() {
		Run.New();
		GameObject go = new GameObject("StartUpGameObject");
		go.AddComponent<startUp>();
		Engine.Run(4);
		return go;
	}

	// Pricing B's base price 43 goes to the nearest price point, 45, within 0..86.
	[Fact]
	public void SignInPricesThePageAndAfterAnUnpaidCloseOffersTheConsumable() {
		Demo();
		Assert.Contains("GETJAR: GetRecommendedPricesReceiver() lookup test [base:43 recommended:45]", Debug.log);
		Assert.Contains(Debug.log, l => l.StartsWith("GETJAR: ShowPageReceiver() received: ") && l.Contains("\"CLOSE\"")
			&& l.Contains("\"unityTestLicensableProductId\"") && l.Contains("\"amount\":45"));
		Assert.Contains(Debug.log, l => l.StartsWith("GETJAR: UnityInteropCallbackLoggingReceiver() received: ")
			&& l.Contains("\"unityTestConsumableProductId\"") && l.Contains("\"amount\":10"));
		// After an unpaid close, a single success box is drawn.
		Assert.Equal(new[] { "Everything appears to be working correctly." }, GUI.boxes);
		Application.Quit();
		// Quitting disposes each service, in this order.
		Assert.Equal(new[] { "GetJar.UserAuth.Dispose", "GetJar.GetJarPage.Dispose", "GetJar.Localization.Dispose", "GetJar.Licensing.Dispose" }, Services.calls);
	}

	[Fact]
	public void APaidPageAsksForTheLicenceWhichIsRefused() {
		// Set before Demo, so the page shown during its four frames is answered as paid.
		GetJarPage.AnswerNextPagePaid();
		Demo();
		Assert.Contains(Debug.log, l => l.StartsWith("GETJAR: ShowPageReceiver() type:PURCHASE_SUCCEEDED amount:45 productId:unityTestLicensableProductId productName:unityTestLicensableProductName transactionId:"));
		Assert.Contains(Debug.log, l => l.StartsWith("GETJAR: UnityInteropCallbackLoggingReceiver() received: ")
			&& l.Contains("\"productId\":\"unityTestLicensableProductId\",\"licensed\":false"));
		// After a paid page, the consumable is never offered.
		Assert.DoesNotContain(Debug.log, l => l.Contains("unityTestConsumableProductId"));
	}

	// The answers a failing service would give: no user, unreadable prices, an unknown page response.
	[Fact]
	public void FailedOrUnreadableAnswersAreLoggedAndShowTheErrorBox() {
		GameObject go = Demo();
		// Unreadable answers go to the receivers by name; each is logged without stopping the run,
		// and the next frame's GUI shows the failure box.
		go.SendMessage("ShowPageReceiver", "{}");
		Assert.Contains("Error: GETJAR: ShowPageReceiver() Unrecognized Response type!", Debug.log);
		go.SendMessage("GetRecommendedPricesReceiver", "no prices");
		Assert.Equal("GETJAR: GetRecommendedPricesReceiver() DONE", Debug.log[Debug.log.Count - 1]);
		Engine.Frame();
		Assert.Equal(new[] { "Failed to connect, Please try again later." }, GUI.boxes);

		// A fresh Demo, so this failure is seen on its own.
		go = Demo();
		go.SendMessage("EnsureUserReceiver", "");
		Engine.Frame();
		Assert.Equal(new[] { "Failed to connect, Please try again later." }, GUI.boxes);
	}
}
