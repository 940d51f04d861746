using UnityEngine;
using Xunit;

namespace Tests
{
	// Issue 11: in-app purchases from the main menu (the store-bought gear needs the shop scene).
	public class PurchaseTests : GameTest
	{
		[Fact]
		public void TheDonationPanelShowsTheStorePrices()
		{
			Start();
			Run("wait 2.1", "click buttonPanelDonations");
			Assert.True(InAppPurchaseManager.isInited);
			Assert.NotNull(GameObject.Find("PanelDonations"));
			Assert.Equal(new[] { "$0.99", "$2.99", "$4.99" }, new[] { Text("Donation1CostLabel"), Text("Donation2CostLabel"), Text("Donation3CostLabel") });
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void AnUnpaidPurchaseShowsTheStoreMessageAndGrantsNothing()
		{
			Start();
			Run("wait 2.1", "click buttonPanelDonations");
			Assert.Contains("message \"Product Not Purchased\": Purchase not paid: no payment was made.", Printed("click buttonBuyDonation1"));
			Assert.Null(GameObject.Find("PanelThankYou"));
			Assert.NotNull(GameObject.Find("PanelDonations"));

			Run("click buttonRemoveAds");
			Assert.False(GameManager.IsRemoveAdsUnlocked);
			Assert.Empty(AndroidInAppPurchaseManager.instance.inventory.purchases);
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void APaidDonationIsConsumedAndThanked()
		{
			Start();
			Run("wait 2.1", "click buttonPanelDonations");
			AndroidInAppPurchaseManager.PayNextPurchase();
			Run("click buttonBuyDonation2");
			Assert.Empty(AndroidInAppPurchaseManager.instance.inventory.purchases);
			Assert.NotNull(GameObject.Find("PanelThankYou"));
			Assert.Null(GameObject.Find("PanelDonations"));

			Run("click buttonClosePanelThankYou");
			Assert.Null(GameObject.Find("PanelThankYou"));
			Assert.NotNull(GameObject.Find("PanelDonations"));
			Assert.Equal(0, Engine.exceptions);
		}

		[Fact]
		public void PaidRemoveAdsIsKeptInTheSave()
		{
			Start();
			Run("wait 2.1");
			AndroidInAppPurchaseManager.PayNextPurchase();
			Run("click buttonRemoveAds");
			Assert.True(GameManager.IsRemoveAdsUnlocked);

			Start();
			Run("wait 2.1");
			Assert.True(GameManager.IsRemoveAdsUnlocked);
		}
	}
}
