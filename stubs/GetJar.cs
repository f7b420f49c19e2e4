// Stand-in for the GetJar SDK's Unity bridge (sign-in, recommended prices, purchase page, licences; and Unity's AndroidJavaClass): answers come as JSON, by object and method name, on a later frame.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace GetJar.Android.SDK.Unity {

	public static class GetJarManager {
		static int contexts;

		public static GetJarContext CreateContext(string applicationToken, string encryptionKey) {
			return new GetJarContext("context-" + ++contexts);
		}

		// The answer goes to the listener object's method on the next frame, as the SDK's calls come back on the main thread.
		internal static void Answer(Func<bool> live, string listener, string callback, JsonData answer) {
			string json = answer.ToJson();
			Engine.Later(() => {
				if (!live() || listener == null) return;
				GameObject go = GameObject.Find(listener);
				if (go == null) Debug.LogWarning("GetJar: no object named " + listener + " for " + callback);
				else go.SendMessage(callback, json);
			});
		}

		internal static JsonData Array() {
			JsonData a = new JsonData();
			a.SetJsonType(JsonType.Array);
			return a;
		}
	}

	public sealed class GetJarContext {
		readonly string id;
		internal GetJarContext(string id) { this.id = id; }
		public string GetGetJarContextId() { return id; }
	}

	/// <summary>A price in the app's units, and how far below and above it (as fractions of it) a recommended price may go.</summary>
	public sealed class Pricing {
		internal readonly int basePrice;
		internal readonly float maxDown, maxUp;
		public Pricing(int basePrice, float maxDown, float maxUp) { this.basePrice = basePrice; this.maxDown = maxDown; this.maxUp = maxUp; }
		public int GetBasePrice() { return basePrice; }

		// The rule: the base price rounded to the nearest price point (a multiple of 5), kept within the allowed range.
		internal long Recommended() {
			long r = (basePrice + 2) / 5 * 5;
			long low = (long)Math.Ceiling(basePrice * (1 - maxDown)), high = (long)Math.Floor(basePrice * (1 + maxUp));
			return Math.Max(low, Math.Min(high, r));
		}
		internal bool Is(JsonData p) {
			return (int)p["base"] == basePrice && Math.Abs((double)p["maxDown"] - maxDown) < 1e-6 && Math.Abs((double)p["maxUp"] - maxUp) < 1e-6;
		}
	}

	public sealed class RecommendedPrices {
		readonly JsonData prices;
		public RecommendedPrices(string json) { prices = JsonMapper.ToObject(json)["prices"]; }
		public long? GetRecommendedPrice(Pricing pricing) {
			for (int i = 0; i < prices.Count; i++)
				if (pricing.Is(prices[i])) return (int)prices[i]["recommended"];
			return null;
		}
	}

	public sealed class UserAuth : IDisposable {
		bool disposed;
		public UserAuth(GetJarContext context) { }
		public void EnsureUserAsync(string message, string listener, string callback) {
			JsonData user = new JsonData();
			user["id"] = SystemInfo.deviceUniqueIdentifier;
			JsonData answer = new JsonData();
			answer["user"] = user;
			GetJarManager.Answer(() => !disposed, listener, callback, answer);
		}
		public void Dispose() { disposed = true; Services.Record("GetJar.UserAuth.Dispose"); }
	}

	public sealed class Localization : IDisposable {
		bool disposed;
		public Localization(GetJarContext context) { }
		public void GetRecommendedPricesAsync(List<Pricing> pricings, string listener, string callback) {
			JsonData prices = GetJarManager.Array();
			foreach (Pricing p in pricings) {
				JsonData e = new JsonData();
				e["base"] = p.basePrice;
				e["maxDown"] = (double)p.maxDown;
				e["maxUp"] = (double)p.maxUp;
				e["recommended"] = (int)p.Recommended();
				prices.Add(e);
			}
			JsonData answer = new JsonData();
			answer["prices"] = prices;
			GetJarManager.Answer(() => !disposed, listener, callback, answer);
		}
		public void Dispose() { disposed = true; Services.Record("GetJar.Localization.Dispose"); }
	}

	/// <summary>The purchase page: the user closes it unpaid, unless a test has called <see cref="AnswerNextPagePaid"/>.</summary>
	public sealed class GetJarPage : IDisposable {
		static bool nextPaid;
		static int transactions;
		bool disposed;
		string productId, productName;
		long price;

		public GetJarPage(GetJarContext context) { }

		/// <summary>For tests only: the next page shown answers that the purchase succeeded.</summary>
		public static void AnswerNextPagePaid() { nextPaid = true; }

		public void SetGoogleInAppBillingKey(string key) { }
		public void SetLicensableProduct(string id, string name, string description, long price, LicenseScope scope) {
			productId = id; productName = name; this.price = price;
		}
		public void SetConsumableProduct(string id, string name, string description, long price) {
			productId = id; productName = name; this.price = price;
		}
		public void ShowPageAsync(string listener, string callback) {
			JsonData answer = new JsonData();
			answer["responseType"] = nextPaid ? Response.Response.PurchaseSucceeded : Response.Response.Close;
			answer["productId"] = productId;
			answer["amount"] = price;
			if (nextPaid) {
				answer["productName"] = productName;
				answer["transactionId"] = "transaction-" + ++transactions;
			}
			nextPaid = false;
			GetJarManager.Answer(() => !disposed, listener, callback, answer);
		}
		public void Dispose() { disposed = true; Services.Record("GetJar.GetJarPage.Dispose"); }
	}

	/// <summary>The licence server refuses every product asked about.</summary>
	public sealed class Licensing : IDisposable {
		bool disposed;
		public Licensing(GetJarContext context) { }
		public void GetUnmanagedProductLicensesAsync(string[] productIds, string listener, string callback) {
			JsonData licenses = GetJarManager.Array();
			foreach (string id in productIds) {
				JsonData l = new JsonData();
				l["productId"] = id;
				l["licensed"] = false;
				licenses.Add(l);
			}
			JsonData answer = new JsonData();
			answer["licenses"] = licenses;
			GetJarManager.Answer(() => !disposed, listener, callback, answer);
		}
		public void Dispose() { disposed = true; Services.Record("GetJar.Licensing.Dispose"); }
	}
}

namespace GetJar.Android.SDK.Unity.Response {

	public class Response {
		internal const string Close = "CLOSE", PurchaseSucceeded = "PURCHASE_SUCCEEDED";
		public string responseType;

		/// <summary>The response a JSON answer holds, or null for text that is not one.</summary>
		public static Response GetInstance(string json) {
			JsonData d;
			try { d = JsonMapper.ToObject(json); } catch (Exception) { return null; }
			if (!d.IsObject || !d.ContainsKey("responseType")) return null;
			string type = (string)d["responseType"];
			if (type == Close) return new CloseResponse { responseType = type };
			if (type != PurchaseSucceeded) return null;
			return new PurchaseSucceededResponse {
				responseType = type, amount = (long)d["amount"], productId = (string)d["productId"],
				productName = (string)d["productName"], transactionId = (string)d["transactionId"]
			};
		}
	}

	public class CloseResponse : Response { }

	public class PurchaseSucceededResponse : Response {
		public long amount;
		public string productId, productName, transactionId;
	}
}

namespace UnityEngine {

	/// <summary>A Java class of the Android player. No Java runs here: a call is logged and answers the type's default.</summary>
	public sealed class AndroidJavaClass : IDisposable {
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public T CallStatic<T>(string method, params object[] args) {
			Debug.Log("AndroidJavaClass " + className + "." + method + ": no Java VM");
			return default(T);
		}
		public void Dispose() { }
	}
}
