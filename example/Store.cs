// Store data the host registers with the stand-ins: the billing catalogue (SKU, title, price) and the
// Google Play Games achievement list.
using UnityEngine;

namespace Example
{
	public static class Store
	{
		public static void Register()
		{
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.BUY_HELMET, "New helmet", "$0.99");
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.BUY_TORSO, "New torso", "$0.99");
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.BUY_LEGS, "New legs", "$0.99");
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.BUY_SWORD_AND_SHIELD, "New sword and shield", "$0.99");
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.REPAIR_ARMOR, "Repair all armour", "$0.49");
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.BUY_REMOVE_ADS, "Remove ads", "$1.99");
			// The coliseum shop test expects this price, "$0.99", in WeaponNextCostLabel.
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.BUY_NEXT_COLISEUM_WEAPON, "Next coliseum weapon", "$0.99");
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.BUY_DONATION_1, "Donation", "$0.99");
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.BUY_DONATION_2, "Big donation", "$2.99");
			AndroidInAppPurchaseManager.RegisterProduct(InAppPurchaseManager.BUY_DONATION_3, "Huge donation", "$4.99");
			// Only public fields whose names start with "ACHIEVEMENT_" and hold a string are
			// registered. GetValue(null) reads them as static fields. The name drops its first 12
			// characters and turns underscores into spaces, so
			// ACHIEVEMENT_BEATING_THE_GAME_IN_NORMAL_MODE becomes "BEATING THE GAME IN NORMAL
			// MODE".
			foreach (System.Reflection.FieldInfo f in typeof(AchievementManager).GetFields())
				if (f.Name.StartsWith("ACHIEVEMENT_") && f.FieldType == typeof(string))
					GooglePlayManager.RegisterAchievement((string)f.GetValue(null), f.Name.Substring(12).Replace('_', ' '));
		}
	}
}
