using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The coliseum shop: weapons 1 to 8, each button with its own Shop (which reads the weapon from its name),
		// and the in-app panel's offer of the next weapon.
		static void ColiseumShop()
		{
			Shop shop = ShopScene(false);
			GameObject canvas = shop.infoPart.transform.parent.gameObject;
			for (int i = 1; i <= 8; i++)
				CopyShop(shop, Button("ColiseumWeapon" + i, canvas, "WEAPON " + i));
			Label("WeaponNextCostLabel", shop.panelInAppPurchase);
			Make("WeaponNextImage", shop.panelInAppPurchase).AddComponent<Image>();
		}
	}
}
