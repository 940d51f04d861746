using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		// The arms and armour shop between story stages: the part buttons, the player walking in from the left.
		static void ArmsAndArmorShop()
		{
			ShopScene(true);
		}

		// What both shops share: the "Shop" the buttons call (made first, so that a click reaches it), its texts,
		// buttons and panels, the coins, and the player whose pieces and life labels it changes. The armour's part,
		// fix and repair buttons are shown in the story shop only (the coliseum shop reads the part buttons too).
		static Shop ShopScene(bool armourShown)
		{
			Shop shop = Make("Shop").AddComponent<Shop>();
			Camera().AddComponent<AudioSource>();
			Make("CoinsText").AddComponent<TextMesh>();
			GameObject canvas = Make("Canvas");
			shop.infoPart = Label("InfoPart", canvas).GetComponent<Text>();
			shop.infoCost = Label("InfoCost", canvas).GetComponent<Text>();
			shop.infoEffect = Label("InfoEffect", canvas).GetComponent<Text>();
			shop.buyButton = ShopButton("ButtonBuy", canvas, "BUY");
			shop.buyButton.gameObject.AddComponent<Outline>();
			Button("ButtonExit", canvas, "EXIT");

			GameObject armour = Make("ArmourButtons", canvas, armourShown);
			shop.helmetButton = ShopButton("ButtonHelmet", armour, "");
			shop.torsoButton = ShopButton("ButtonTorso", armour, "");
			shop.legsButton = ShopButton("ButtonLegs", armour, "");
			shop.swordButton = ShopButton("ButtonSwordShield", armour, "");
			shop.shieldButton = Make("ImageShield", armour).AddComponent<Image>();
			foreach (string zone in new[] { "Up", "Med", "Dwn" })
				Button("ButtonFix" + zone, armour, "FIX");
			shop.repairButton = ShopButton("ButtonRepair", armour, "REPAIR");

			shop.panelInAppPurchase = Make("PanelInAppPurchase", canvas, false);
			shop.helmetCostLabel = Label("HelmetCostLabel", shop.panelInAppPurchase).GetComponent<Text>();
			shop.torsoCostLabel = Label("TorsoCostLabel", shop.panelInAppPurchase).GetComponent<Text>();
			shop.legsCostLabel = Label("LegsCostLabel", shop.panelInAppPurchase).GetComponent<Text>();
			shop.swordShieldCostLabel = Label("SwordShieldCostLabel", shop.panelInAppPurchase).GetComponent<Text>();
			shop.repairCostLabel = Label("RepairCostLabel", shop.panelInAppPurchase).GetComponent<Text>();
			shop.panelHowToRepair = Make("PanelHowToRepair", canvas, false);

			GameObject player = Fighters.Player();
			player.transform.position = new Vector3(GameManager.LeftMargin - 6, Fighters.Ground, 0);
			shop.helmet = player.transform.Find("Helmet").gameObject;
			shop.torso = player.transform.Find("Torso").gameObject;
			shop.legs = player.transform.Find("Legs").gameObject;
			shop.sword = player.transform.Find("Weapon").gameObject;
			shop.shield = player.transform.Find("Shield").gameObject;
			Transform texts = player.transform.Find("LifeTexts");
			shop.lifeupgo = texts.Find("LifeUpText").gameObject;
			shop.lifemedgo = texts.Find("LifeMedText").gameObject;
			shop.lifedwngo = texts.Find("LifeDwnText").gameObject;
			shop.lifeup = shop.lifeupgo.GetComponent<Text>();
			shop.lifemed = shop.lifemedgo.GetComponent<Text>();
			shop.lifedwn = shop.lifedwngo.GetComponent<Text>();
			return shop;
		}

		static Button ShopButton(string name, GameObject parent, string text)
		{
			return Button(name, parent, text).GetComponent<Button>();
		}

		// Another Shop on a button of its own, with the same references (the coliseum's weapon buttons).
		static Shop CopyShop(Shop shop, GameObject go)
		{
			Shop copy = go.AddComponent<Shop>();
			foreach (FieldInfo f in typeof(Shop).GetFields())
				f.SetValue(copy, f.GetValue(shop));
			return copy;
		}
	}
}
