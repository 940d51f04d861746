/*
 * Drives in-app purchases through the menus and checks what a purchase leaves behind: prices on
 * the panels, the store's message, the purchase inventory, the unlock flags and the worn gear.
 * Each test starts the game, waits 2.1 seconds for the menu, then clicks. A purchase is paid only
 * when PayNextPurchase is called right before its click; otherwise it comes back unpaid.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	// In-app purchases: the main menu's donations and remove ads, and the shop's store-bought gear.
	public class PurchaseTests : GameTest
	{
		[Fact]
		public void TheDonationPanelShowsTheStorePrices()
		{
			Start();
			Run("wait 2.1", "click buttonPanelDonations");
			// Opening the donation panel is enough to have the purchase manager initialised; the
			// prices below depend on it.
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
			// No PayNextPurchase here, so the donation is unpaid: the store's message is printed
			// and the panel stays open.
			Assert.Contains("message \"Product Not Purchased\": Purchase not paid: no payment was made.", Printed("click buttonBuyDonation1"));
			Assert.Null(GameObject.Find("PanelThankYou"));
			Assert.NotNull(GameObject.Find("PanelDonations"));

			Run("click buttonRemoveAds");
			Assert.False(GameManager.IsRemoveAdsUnlocked);
			// The unpaid remove-ads purchase leaves neither the unlock flag nor any purchase in
			// the inventory.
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
			// A donation is consumed as soon as it is paid, so the inventory is empty again even
			// though this purchase succeeded.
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

			// The second Start reloads from the save, so the flag staying true shows the unlock
			// was stored, not only held in memory.
			Start();
			Run("wait 2.1");
			Assert.True(GameManager.IsRemoveAdsUnlocked);
		}

		// A story saved at chapter 2, continued, and the in-game menu's shop button taken: the shop's in-app panel shows
		// the store's prices, and a paid helmet is worn without coins.
		[Fact]
		public void APaidHelmetIsPutOnInTheShop()
		{
			Start();
			SaveStory(2);
			// The shop is reached only through the in-game menu of a continued story; the waits
			// let each scene load before the next click.
			Run("wait 2.1", "click buttonContinue", "wait 0.1", "click ButtonGotoShop", "wait 0.1", "click OpenPanelInAppPurchase");
			Assert.Equal("ARMSANDARMORSHOP", Application.loadedLevelName);
			Assert.Equal("$0.99", Text("HelmetCostLabel"));
			Assert.Equal("$0.49", Text("RepairCostLabel"));
			AndroidInAppPurchaseManager.PayNextPurchase();
			Run("click PurchaseHelmet");
			Assert.Empty(AndroidInAppPurchaseManager.instance.inventory.purchases);
			// Coins end at 0: the paid helmet takes nothing from the coins.
			Assert.Equal(0, GameManager.Coins);
			Assert.Equal(1, GameManager.currentHelmetLevel);
			Assert.Equal(GameManager.HelmetLevel[1], GameManager.currentLifeUp);
			Assert.Equal(GameManager.HelmetLevel[1] + "/" + GameManager.HelmetLevel[1], Text("LifeUpText"));
			SpriteRenderer helmet = GameObject.Find("Player").transform.Find("Helmet").GetComponent<SpriteRenderer>();
			Assert.True(helmet.enabled);
			Assert.NotNull(helmet.sprite);
			// The shop's helmet button and the player's helmet share the very same sprite, so the
			// worn helmet matches the one shown.
			Assert.Same(GameObject.Find("ButtonHelmet").GetComponent<UnityEngine.UI.Image>().sprite, helmet.sprite);
			Assert.Equal(0, Engine.exceptions);
		}
	}
}
