// Stand-in for the phone store's in-app billing that sells the coin packs: it answers the shop on a later frame, unpaid unless a test says otherwise.
using UnityEngine;

public static class Billing {
	static bool nextPaid;

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static void AnswerNextPaid() { nextPaid = true; }

	/// <summary>Asks the store for a coin pack; its price column holds its coins.</summary>
	public static void Buy(Item pack) {
		bool paid = nextPaid;
		nextPaid = false;
		Services.Record("Billing.Buy " + pack.getFlag());
		Engine.Later(() => {
			ShopControl shop = ShopControl.shopControlScript;
			if (!shop) return;
			if (paid) {
				shop.suceess(pack.getMoney());
				ShopControl.setFlush(1);
			} else {
				shop.failed();
				ShopControl.setFlush(0);
			}
		});
	}
}
