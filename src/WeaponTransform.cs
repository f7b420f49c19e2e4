/*
 * Forwards a Tap on this object to the shop script, passing its GameObject.
 */
using UnityEngine;

public class WeaponTransform : MonoBehaviour
{
	private void Tap()
	{
		ShopControl.shopControlScript.TapShopWeapon(gameObject);
	}
}
