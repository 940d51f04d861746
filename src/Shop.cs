/*
 * Runs the shop screen, where the player spends coins on the next tier of helmet, torso, legs or
 * sword and shield, buys coliseum weapons, repairs damaged armor, or starts real-money store
 * purchases. Picking a part calls a selection method, which fills the info labels and sets the buy
 * button's caption to "BUY" or "REPAIR". buttonBuy and buttonRepair then branch on that caption
 * and on the exact infoPart text, so a selection must come before them. Coins, tier levels and
 * current armor values are GameManager statics, and each armor value is also shown as
 * "current/max" text that the repair code parses back. Paid purchases finish later through
 * notifications registered in Start, which call the ProcessPurchase methods by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class Shop : MonoBehaviour
{

    /// <summary>
    /// infoPart is both the on-screen title and the dispatch key: buttonBuy and buttonRepair switch
    /// on its exact string, so captions set by the selection methods must match those case labels
    /// word for word.
    /// </summary>
    public Text infoPart;
    public Text infoCost;
    public Text infoEffect;

    /// <summary>
    /// The child object "Text" of buyButton holds either "BUY" or "REPAIR", and buttonBuy reads
    /// that caption to choose its branch.
    /// </summary>
    public Button buyButton;
    public Button repairButton;

    public Button helmetButton;
    public Button torsoButton;
    public Button legsButton;
    public Button swordButton;
    /// <summary>
    /// The shield preview is a plain Image with no interactable state, so its enabled flag and tint
    /// are copied from swordButton.
    /// </summary>
    public Image shieldButton;

    public GameObject helmet;
    public GameObject torso;
    public GameObject legs;
    public GameObject sword;
    public GameObject shield;
    /// <summary>
    /// These labels show armor as "current/max", for example "18/40". Repair code splits them on
    /// '/' and parses both halves as integers, so any other format makes int.Parse throw.
    /// </summary>
    public Text lifeup;
    public Text lifemed;
    public Text lifedwn;
    /// <summary>
    /// Objects that carry the three armor indicators; buttonExit mirrors and shifts them when the
    /// player leaves.
    /// </summary>
    public GameObject lifeupgo;
    public GameObject lifemedgo;
    public GameObject lifedwngo;

    public GameObject panelInAppPurchase;
    public GameObject panelHowToRepair;

    public Text helmetCostLabel;
    public Text torsoCostLabel;
    public Text legsCostLabel;
    public Text swordShieldCostLabel;
    public Text repairCostLabel;

    static Dictionary<string, int> IAPHelmetCost;

    static Dictionary<string, int> IAPTorsoCost;

    static Dictionary<string, int> IAPLegsCost;

    /// <summary>
    /// Start runs after Awake and loads the shop buttons from the levels Awake and earlier scenes
    /// left in GameManager.
    /// </summary>
    public void Start()
    {
        if (!GameManager.BGMOFF) GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
    
        // The same component is also placed on an object named "LifeTexts"; that instance stops
        // here after the music, so it registers no listeners and leaves the shop buttons alone.
        if (this.name == "LifeTexts") return;

        // Listeners are registered by method name, and the notification center is expected to call
        // the public methods of the same name below, so renaming one of those methods breaks its
        // purchase callback.
        GameManager.Notifications.AddListener(this, "ProcessPurchaseHelmet");
        GameManager.Notifications.AddListener(this, "ProcessPurchaseTorso");
        GameManager.Notifications.AddListener(this, "ProcessPurchaseLegs");
        GameManager.Notifications.AddListener(this, "ProcessPurchaseSwordAndShield");
        GameManager.Notifications.AddListener(this, "ProcessPurchaseRepairAll");

        GameManager.Notifications.AddListener(this, "RefreshColiseumWeapons");

        if (!GameManager.IsGameModeColiseum)
            GameObject.Find("CoinsText").GetComponent<TextMesh>().text = GameManager.Coins.ToString();
        else
            GameObject.Find("CoinsText").GetComponent<TextMesh>().text = GameManager.Coins.ToString();

        // Part previews are only loaded outside coliseum mode; in coliseum mode the buttons keep
        // the sprites set in the scene.
        if (!GameManager.IsGameModeColiseum)
        {
            // The button previews the next tier, so the sprite number is level + 2; level 3 loads
            // "helmet5". From level 7 up the sprite set restarts and is tinted gold: level 9 loads
            // "helmet4" (9 - 7 + 2) with color (218, 165, 32).
            if (GameManager.currentHelmetLevel < 7)
                this.helmetButton.GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Armor/Helmets/helmet" + (GameManager.currentHelmetLevel + 2).ToString())[0];
            else
            {
                this.helmetButton.GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Armor/Helmets/helmet" + (GameManager.currentHelmetLevel - 7 + 2).ToString())[0];
                this.helmetButton.GetComponent<Image>().color = new Color32(218, 165, 32, 255);
            }

            if (GameManager.currentTorsoLevel < 7)
                this.torsoButton.GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Armor/Torsos/torso" + (GameManager.currentTorsoLevel + 2).ToString())[0];
            else
            {
                this.torsoButton.GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Armor/Torsos/torso" + (GameManager.currentTorsoLevel - 7 + 2).ToString())[0];
                this.torsoButton.GetComponent<Image>().color = new Color32(218, 165, 32, 255);
            }

            if (GameManager.currentLegsLevel < 7)
                this.legsButton.GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Armor/Legs/legs" + (GameManager.currentLegsLevel + 2).ToString())[0];
            else
            {
                this.legsButton.GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Armor/Legs/legs" + (GameManager.currentLegsLevel - 7 + 2).ToString())[0];
                this.legsButton.GetComponent<Image>().color = new Color32(218, 165, 32, 255);
            }

            // Sword and shield previews come from one sprite sheet each, indexed level + 1 for the
            // next tier; from level 14 upward the sprites are left unchanged.
            if (GameManager.currentSwordShieldLevel < 14)
            {
                this.shieldButton.GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Shields/playerShields")[GameManager.currentSwordShieldLevel + 1];
                this.swordButton.GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Weapons/playerSwords")[GameManager.currentSwordShieldLevel + 1];
            }

        }


        // A part button is hidden once level + 2 reaches 16, that is at level 14 or above, where
        // no further tier is offered; the shield preview follows the sword.
        helmetButton.GetComponent<Image>().enabled = GameManager.currentHelmetLevel + 2 < 16;
        torsoButton.GetComponent<Image>().enabled = GameManager.currentTorsoLevel + 2 < 16;
        legsButton.GetComponent<Image>().enabled = GameManager.currentLegsLevel + 2 < 16;
        swordButton.GetComponent<Image>().enabled = GameManager.currentSwordShieldLevel + 2 < 16;
        shieldButton.GetComponent<Image>().enabled = swordButton.GetComponent<Image>().enabled;
    }

    /// <summary>
    /// Blinks the buy button's outline three times, 0.3 seconds on and 0.3 off, about 1.8 seconds
    /// in all, and always leaves it off. In coliseum mode it does nothing.
    /// </summary>
    IEnumerator GlowBuyAndRepairButton()
    {
        if (!GameManager.IsGameModeColiseum)
        {
            buyButton.GetComponent<Outline>().enabled = true;
            yield return new WaitForSeconds(0.3f);
            buyButton.GetComponent<Outline>().enabled = false;
            yield return new WaitForSeconds(0.3f);
            buyButton.GetComponent<Outline>().enabled = true;
            yield return new WaitForSeconds(0.3f);
            buyButton.GetComponent<Outline>().enabled = false;
            yield return new WaitForSeconds(0.3f);
            buyButton.GetComponent<Outline>().enabled = true;
            yield return new WaitForSeconds(0.3f);
            buyButton.GetComponent<Outline>().enabled = false;
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Awake runs before Start: the player loads its armor, weapon and shield, the store is
    /// initialized and game data is saved before any shop action can happen.
    /// </summary>
    public void Awake()
    {
        GameObject.Find("Player").GetComponent<PlayerBase>().GetArmor();
        GameObject.Find("Player").GetComponent<PlayerBase>().GetWeapon();
        GameObject.Find("Player").GetComponent<PlayerBase>().GetShield();

        InAppPurchaseManager.init();

        GameDataManager.SaveGameData();

        // In coliseum mode the coliseum weapons already owned are locked and all three armor
        // values are set to the life of the current class, taken from ClassLife.
        if (GameManager.IsGameModeColiseum)
        {
            RefreshColiseumWeapons();
            GameObject.Find("Player").GetComponent<PlayerBase>().lifeUp = GameManager.ClassLife[GameManager.currentClass];
            GameObject.Find("Player").GetComponent<PlayerBase>().lifeMed = GameManager.ClassLife[GameManager.currentClass];
            GameObject.Find("Player").GetComponent<PlayerBase>().lifeDwn = GameManager.ClassLife[GameManager.currentClass];
        }
    }

    /// <summary>
    /// Fills the cost labels with the price strings the store returns for each product id. It reads
    /// the store inventory, so it is only called after OpenPanelInAppPurchase has checked that the
    /// store is initialized.
    /// </summary>
    public void LoadInAppPurchasesCosts()
    {
        helmetCostLabel.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("buy_new_helmet").price;
        torsoCostLabel.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("buy_new_torso").price;
        legsCostLabel.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("buy_new_legs").price;
        swordShieldCostLabel.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("buy_new_sword_and_shield").price;
        repairCostLabel.text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("repair_all_current_armor").price;
    }

    /// <summary>
    /// Shows the next helmet tier, found at index currentHelmetLevel + 1 in HelmetCost and
    /// HelmetLevel. Buying is allowed only if coins cover the cost: with 300 coins and a cost of
    /// 250 the button is enabled, with 200 it is not.
    /// </summary>
    public void buttonHelmet()
    {
        StartCoroutine(GlowBuyAndRepairButton());
        buyButton.transform.Find("Text").GetComponent<Text>().text = "BUY";
        infoPart.text = "New Helmet";
        infoCost.text = "Cost " + GameManager.HelmetCost[GameManager.currentHelmetLevel + 1] + "G";
        infoEffect.text = "Resist " + GameManager.HelmetLevel[GameManager.currentHelmetLevel + 1];

        buyButton.interactable = GameManager.Coins >= GameManager.HelmetCost[GameManager.currentHelmetLevel + 1];
    }

    public void buttonTorso()
    {
        StartCoroutine(GlowBuyAndRepairButton());
        buyButton.transform.Find("Text").GetComponent<Text>().text = "BUY";
        infoPart.text = "New Torso";
        infoCost.text = "Cost " + GameManager.TorsoCost[GameManager.currentTorsoLevel + 1] + "G";
        infoEffect.text = "Resist " + GameManager.TorsoLevel[GameManager.currentTorsoLevel + 1];

        buyButton.interactable = GameManager.Coins >= GameManager.TorsoCost[GameManager.currentTorsoLevel + 1];
    }

    public void buttonLegs()
    {
        StartCoroutine(GlowBuyAndRepairButton());
        buyButton.transform.Find("Text").GetComponent<Text>().text = "BUY";
        infoPart.text = "New Legs";
        infoCost.text = "Cost " + GameManager.LegsCost[GameManager.currentLegsLevel + 1] + "G";
        infoEffect.text = "Resist " + GameManager.LegsLevel[GameManager.currentLegsLevel + 1];

        buyButton.interactable = GameManager.Coins >= GameManager.LegsCost[GameManager.currentLegsLevel + 1];
    }

    /// <summary>
    /// The sword and shield share one level, so one price and one damage value cover both.
    /// </summary>
    public void buttonSwordShield()
    {
        StartCoroutine(GlowBuyAndRepairButton());
        buyButton.transform.Find("Text").GetComponent<Text>().text = "BUY";
        infoPart.text = "Sword And Shield";
        infoCost.text = "Cost " + GameManager.AttackCost[GameManager.currentSwordShieldLevel + 1] + "G";
        infoEffect.text = "Damage +" + GameManager.AttackLevel[GameManager.currentSwordShieldLevel + 1];

        buyButton.interactable = GameManager.Coins >= GameManager.AttackCost[GameManager.currentSwordShieldLevel + 1];
    }

    /// <summary>
    /// The weapon number is the last character of this object's name: "ColiseumWeapon3" gives 3.
    /// Only one digit is read, so the button names must end in a single digit.
    /// </summary>
    public void buttonColiseumWeapon()
    {
        StartCoroutine(GlowBuyAndRepairButton());

        int i = int.Parse(this.name.Substring(this.name.Length - 1, 1));

        buyButton.transform.Find("Text").GetComponent<Text>().text = "BUY";
        infoPart.text = "Coliseum Weapon " + i;
        infoCost.text = "Cost " + GameManager.AttackColiseumCost[i] + "G";
        infoEffect.text = "Damage +" + GameManager.AttackColiseumWeapon[i];

        buyButton.interactable = GameManager.Coins >= GameManager.AttackColiseumCost[i];
    }

    /// <summary>
    /// Completes whatever the selection methods prepared: "BUY" buys the shown tier, "REPAIR"
    /// repairs the shown part, and the coin display is refreshed at the end in every case.
    /// </summary>
    public void buttonBuy()
    {
        switch (buyButton.transform.Find("Text").GetComponent<Text>().text)
        {
            case "BUY":
                if (!GameManager.SFXOFF) AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/EquipArmor"), transform.position);

                switch (infoPart.text)
                {
                    case "New Helmet":

                        // The part button is disabled after buying, so the same tier cannot be
                        // bought again; its preview only moves on to the next tier when Start runs
                        // again.
                        helmetButton.interactable = false;

                        // Equipping copies the preview sprite from the button to the player's part
                        // and shows it, in case it was hidden at zero armor.
                        helmet.GetComponent<SpriteRenderer>().sprite = helmetButton.GetComponent<Image>().sprite;
                        helmet.GetComponent<SpriteRenderer>().enabled = true;
                        // A new part starts at full armor, "max/max" for the new tier: if
                        // HelmetLevel at the next index is 40, the label becomes "40/40".
                        lifeup.text = GameManager.HelmetLevel[GameManager.currentHelmetLevel + 1] + "/" + GameManager.HelmetLevel[GameManager.currentHelmetLevel + 1];
                        lifeup.color = Color.white;

                        // The price is read at currentHelmetLevel + 1 before the level is raised,
                        // so the charge matches the tier shown to the player; swapping these two
                        // lines would charge for the tier after it.
                        GameManager.Coins -= GameManager.HelmetCost[GameManager.currentHelmetLevel + 1];

                        GameManager.currentHelmetLevel += 1;
                        GameManager.currentLifeUp = GameManager.HelmetLevel[GameManager.currentHelmetLevel];

                        // Tiers above 7 get the gold tint, matching the preview shown by Start.
                        if (GameManager.currentHelmetLevel > 7)
                            helmet.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

                        GameManager.Notifications.PostNotification(this, "ChangeHelmetArmor");
                        break;

                    case "New Torso":

                        torsoButton.interactable = false;

                        torso.GetComponent<SpriteRenderer>().sprite = torsoButton.GetComponent<Image>().sprite;
                        torso.GetComponent<SpriteRenderer>().enabled = true;
                        lifemed.text = GameManager.TorsoLevel[GameManager.currentTorsoLevel + 1] + "/" + GameManager.TorsoLevel[GameManager.currentTorsoLevel + 1];
                        lifemed.color = Color.white;

                        GameManager.Coins -= GameManager.TorsoCost[GameManager.currentTorsoLevel + 1];

                        GameManager.currentTorsoLevel += 1;
                        GameManager.currentLifeMed = GameManager.TorsoLevel[GameManager.currentTorsoLevel];

                        if (GameManager.currentTorsoLevel > 7)
                            torso.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

                        GameManager.Notifications.PostNotification(this, "ChangeTorsoArmor");
                        break;

                    case "New Legs":
                        legsButton.interactable = false;

                        legs.GetComponent<SpriteRenderer>().sprite = legsButton.GetComponent<Image>().sprite;
                        legs.GetComponent<SpriteRenderer>().enabled = true;
                        lifedwn.text = GameManager.LegsLevel[GameManager.currentLegsLevel + 1] + "/" + GameManager.LegsLevel[GameManager.currentLegsLevel + 1];
                        lifedwn.color = Color.white;

                        GameManager.Coins -= GameManager.LegsCost[GameManager.currentLegsLevel + 1];
                        GameManager.currentLegsLevel += 1;
                        GameManager.currentLifeDwn = GameManager.LegsLevel[GameManager.currentLegsLevel];

                        if (GameManager.currentLegsLevel > 7)
                            legs.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

                        GameManager.Notifications.PostNotification(this, "ChangeLegsArmor");
                        break;

                    // Buying sword and shield changes only sprites, coins and level; it sets no
                    // armor value and posts no notification.
                    case "Sword And Shield":
                        swordButton.interactable = false;
                        // The shield is an Image, so it is dimmed by hand with the sword button's
                        // disabled color.
                        shieldButton.GetComponent<Image>().color = swordButton.colors.disabledColor;

                        sword.GetComponent<SpriteRenderer>().sprite = swordButton.GetComponent<Image>().sprite;
                        shield.GetComponent<SpriteRenderer>().sprite = shieldButton.GetComponent<Image>().sprite;

                        GameManager.Coins -= GameManager.AttackCost[GameManager.currentSwordShieldLevel + 1];
                        GameManager.currentSwordShieldLevel += 1;
                        break;
                }
                // Coliseum purchase: the number is the last character of infoPart, so "Coliseum
                // Weapon 4" gives 4. Buttons 1 to 4 are all disabled, which stops a weaker weapon
                // from being bought afterward; then the price is charged, the weapon set as
                // current and the player's shield reloaded.
                if (GameManager.IsGameModeColiseum)
                {
                    int index = int.Parse(infoPart.text.Substring(infoPart.text.Length - 1, 1));
                    for (int i = 1; i <= index; i++)
                        GameObject.Find("ColiseumWeapon" + i).GetComponent<Button>().interactable = false;

                    GameManager.Coins -= GameManager.AttackColiseumCost[index];

                    GameManager.currentColiseumWeapon = index;
                    GameObject.Find("Player").GetComponent<PlayerBase>().GetShield();
                }

                // Achievement checks run after every coin purchase, as they do after paid ones.
                AchievementManager.CheckForAchievementsAtShopping();

                // The buy button stays off until another part is selected, which prevents a second
                // purchase with stale info labels.
                buyButton.interactable = false;
                break;

            // This branch depends on the buy button being enabled only when a repair is possible,
            // which buttonFixUp, buttonFixMed and buttonFixDwn and the previous repair decide.
            case "REPAIR":
                if (!GameManager.SFXOFF) AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/SpendCoins"), transform.position);
                switch (infoPart.text)
                {
                    case "Helmet Repair":
                        // A repair adds a fifth of the tier's full armor, capped at the maximum,
                        // and costs a fifth of its price, both by integer division. "10/40" with
                        // HelmetLevel 40 becomes "18/40"; a price of 250 costs 50 coins.
                        var helmetArmor = lifeup.text.Split('/');
                        // At zero armor the part sprite was hidden, so it is shown again before
                        // armor is added.
                        if (int.Parse(helmetArmor[0]) == 0)
                            helmet.GetComponent<SpriteRenderer>().enabled = true;

                        int finalHelmetArmor = int.Parse(helmetArmor[0]) + GameManager.HelmetLevel[GameManager.currentHelmetLevel] / 5;
                        if (finalHelmetArmor > int.Parse(helmetArmor[1])) finalHelmetArmor = int.Parse(helmetArmor[1]);
                        lifeup.text = finalHelmetArmor.ToString() + "/" + helmetArmor[1];
                        lifeup.color = Color.white;
                        GameManager.Coins -= GameManager.HelmetCost[GameManager.currentHelmetLevel] / 5;
                        GameManager.currentLifeUp = finalHelmetArmor;
                        // After the repair the button stays enabled only while armor is still
                        // below its maximum and coins cover one more repair.
                        buyButton.interactable = int.Parse(helmetArmor[1]) > GameManager.currentLifeUp && GameManager.Coins >= GameManager.HelmetCost[GameManager.currentHelmetLevel] / 5;

                        if (GameManager.currentHelmetLevel > 7)
                            helmet.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

                        break;

                    case "Torso Repair":
                        var torsoArmor = lifemed.text.Split('/');
                        if (int.Parse(torsoArmor[0]) == 0)
                            torso.GetComponent<SpriteRenderer>().enabled = true;

                        int finalTorsoArmor = int.Parse(torsoArmor[0]) + GameManager.TorsoLevel[GameManager.currentTorsoLevel] / 5;
                        if (finalTorsoArmor > int.Parse(torsoArmor[1])) finalTorsoArmor = int.Parse(torsoArmor[1]);
                        lifemed.text = finalTorsoArmor.ToString() + "/" + torsoArmor[1];
                        lifemed.color = Color.white;
                        GameManager.Coins -= GameManager.TorsoCost[GameManager.currentTorsoLevel] / 5;
                        GameManager.currentLifeMed = finalTorsoArmor;
                        buyButton.interactable = int.Parse(torsoArmor[1]) > GameManager.currentLifeMed && GameManager.Coins >= GameManager.TorsoCost[GameManager.currentTorsoLevel] / 5;

                        if (GameManager.currentTorsoLevel > 7)
                            torso.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);
                        break;

                    case "Legs Repair":
                        var legsArmor = lifedwn.text.Split('/');
                        if (int.Parse(legsArmor[0]) == 0)
                            legs.GetComponent<SpriteRenderer>().enabled = true;

                        int finalLegsArmor = int.Parse(legsArmor[0]) + GameManager.LegsLevel[GameManager.currentLegsLevel] / 5;
                        if (finalLegsArmor > int.Parse(legsArmor[1])) finalLegsArmor = int.Parse(legsArmor[1]);
                        lifedwn.text = finalLegsArmor.ToString() + "/" + legsArmor[1];
                        lifedwn.color = Color.white;
                        GameManager.Coins -= GameManager.LegsCost[GameManager.currentLegsLevel] / 5;
                        GameManager.currentLifeDwn = finalLegsArmor;
                        buyButton.interactable = int.Parse(legsArmor[1]) > GameManager.currentLifeDwn && GameManager.Coins >= GameManager.LegsCost[GameManager.currentLegsLevel] / 5;

                        if (GameManager.currentLegsLevel > 7)
                            legs.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);
                        break;
                }
                break;
        }

        // The coin display is refreshed after every branch, even when nothing was bought.
        if (!GameManager.IsGameModeColiseum)
            GameObject.Find("CoinsText").GetComponent<TextMesh>().text = GameManager.Coins.ToString();
        else
            GameObject.Find("CoinsText").GetComponent<TextMesh>().text = GameManager.Coins.ToString();
    }

    /// <summary>
    /// Called by the notification center after the store confirms a paid helmet. It does what the
    /// BUY helmet branch does, but takes no coins and equips the sprite the button is showing, so
    /// that preview must still be the next tier.
    /// </summary>
    public void ProcessPurchaseHelmet()
    {
        helmetButton.interactable = false;

        helmet.GetComponent<SpriteRenderer>().sprite = helmetButton.GetComponent<Image>().sprite;
        helmet.GetComponent<SpriteRenderer>().enabled = true;

        lifeup.color = Color.white;
        // The label is written from the tier at currentHelmetLevel + 1 before the level is raised,
        // so both halves show the new tier's full armor.
        lifeup.text = GameManager.HelmetLevel[GameManager.currentHelmetLevel + 1] + "/" + GameManager.HelmetLevel[GameManager.currentHelmetLevel + 1];

        GameManager.currentHelmetLevel += 1;
        GameManager.currentLifeUp = GameManager.HelmetLevel[GameManager.currentHelmetLevel];

        if (GameManager.currentHelmetLevel > 7)
            helmet.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

        GameManager.Notifications.PostNotification(this, "ChangeHelmetArmor");

        AchievementManager.CheckForAchievementsAtShopping();
    }

    public void ProcessPurchaseTorso()
    {
        torsoButton.interactable = false;

        torso.GetComponent<SpriteRenderer>().sprite = torsoButton.GetComponent<Image>().sprite;
        torso.GetComponent<SpriteRenderer>().enabled = true;

        lifemed.color = Color.white;
        lifemed.text = GameManager.TorsoLevel[GameManager.currentTorsoLevel + 1] + "/" + GameManager.TorsoLevel[GameManager.currentTorsoLevel + 1];

        GameManager.currentTorsoLevel += 1;
        GameManager.currentLifeMed = GameManager.TorsoLevel[GameManager.currentTorsoLevel];

        if (GameManager.currentTorsoLevel > 7)
            torso.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

        GameManager.Notifications.PostNotification(this, "ChangeTorsoArmor");

        AchievementManager.CheckForAchievementsAtShopping();
    }

    public void ProcessPurchaseLegs()
    {
        legsButton.interactable = false;

        legs.GetComponent<SpriteRenderer>().sprite = legsButton.GetComponent<Image>().sprite;
        legs.GetComponent<SpriteRenderer>().enabled = true;
        lifedwn.color = Color.white;

        lifedwn.text = GameManager.LegsLevel[GameManager.currentLegsLevel + 1] + "/" + GameManager.LegsLevel[GameManager.currentLegsLevel + 1];

        GameManager.currentLegsLevel += 1;
        GameManager.currentLifeDwn = GameManager.LegsLevel[GameManager.currentLegsLevel];

        if (GameManager.currentLegsLevel > 7)
            legs.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

        GameManager.Notifications.PostNotification(this, "ChangeLegsArmor");

        AchievementManager.CheckForAchievementsAtShopping();
    }

    /// <summary>
    /// The paid sword and shield purchase takes no coins and, like the coin purchase, posts no
    /// notification.
    /// </summary>
    public void ProcessPurchaseSwordAndShield()
    {
        swordButton.interactable = false;
        shieldButton.GetComponent<Image>().color = swordButton.colors.disabledColor;

        sword.GetComponent<SpriteRenderer>().sprite = swordButton.GetComponent<Image>().sprite;
        shield.GetComponent<SpriteRenderer>().sprite = shieldButton.GetComponent<Image>().sprite;

        GameManager.currentSwordShieldLevel += 1;

        AchievementManager.CheckForAchievementsAtShopping();
    }

    /// <summary>
    /// Called after a paid repair of all armor: each label is set to "max/max" from its own
    /// maximum, and hidden sprites are shown again, without taking coins.
    /// </summary>
    public void ProcessPurchaseRepairAll()
    {
        var helmetArmor = lifeup.text.Split('/');
        if (int.Parse(helmetArmor[0]) == 0)
            helmet.GetComponent<SpriteRenderer>().enabled = true;
        int finalHelmetArmor = int.Parse(helmetArmor[1]);
        lifeup.text = finalHelmetArmor.ToString() + "/" + helmetArmor[1];
        lifeup.color = Color.white;
        buyButton.interactable = int.Parse(helmetArmor[1]) > GameManager.currentLifeUp && GameManager.Coins >= (GameManager.HelmetCost[GameManager.currentHelmetLevel] / 5);

        if (GameManager.currentHelmetLevel > 7)
            helmet.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

        var torsoArmor = lifemed.text.Split('/');
        if (int.Parse(torsoArmor[0]) == 0)
            torso.GetComponent<SpriteRenderer>().enabled = true;
        int finalTorsoArmor = int.Parse(torsoArmor[1]);
        lifemed.text = finalTorsoArmor.ToString() + "/" + torsoArmor[1];
        lifemed.color = Color.white;
        buyButton.interactable = int.Parse(torsoArmor[1]) > GameManager.currentLifeMed && GameManager.Coins >= (GameManager.TorsoCost[GameManager.currentTorsoLevel] / 5);

        if (GameManager.currentTorsoLevel > 7)
            torso.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);



        var legsArmor = lifedwn.text.Split('/');
        if (int.Parse(legsArmor[0]) == 0)
            legs.GetComponent<SpriteRenderer>().enabled = true;
        int finalLegsArmor = int.Parse(legsArmor[1]);
        lifedwn.text = finalLegsArmor.ToString() + "/" + legsArmor[1];
        lifedwn.color = Color.white;
        buyButton.interactable = int.Parse(legsArmor[1]) > GameManager.currentLifeDwn && GameManager.Coins >= (GameManager.LegsCost[GameManager.currentLegsLevel] / 5);

        if (GameManager.currentLegsLevel > 7)
            legs.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

        if (!GameManager.SFXOFF) AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/SpendCoins"), transform.position);
    }

    /// <summary>
    /// Coin-based repair started from the repair button. With zero or fewer coins nothing happens,
    /// and if no repair part is selected the how-to-repair panel opens instead.
    /// </summary>
    public void buttonRepair()
    {
        if (GameManager.Coins <= 0) return;

        if (!infoPart.text.Contains("Repair"))
        {
            panelHowToRepair.SetActive(true);
            return;
        }

        switch (infoPart.text)
        {

            case "Helmet Repair":

                // Each part checks its own repair price first, so a player who can't pay gets no
                // change at all.
                if (GameManager.Coins < GameManager.HelmetCost[GameManager.currentHelmetLevel] / 5) return;

                var helmetArmor = lifeup.text.Split('/');

                // The sprite is shown again when armor reads 0, before the full-armor check below.
                if (int.Parse(helmetArmor[0]) == 0)
                    helmet.GetComponent<SpriteRenderer>().enabled = true;

                // Armor that is already full is neither repaired nor charged: "40/40" returns
                // here.
                if (int.Parse(helmetArmor[0]) == int.Parse(helmetArmor[1])) return;

                // Same repair rule as buttonBuy: add a fifth of the tier's full armor, capped at
                // the maximum. With "35/40" and HelmetLevel 40, 35 + 8 = 43 is capped to 40.
                int finalHelmetArmor = int.Parse(helmetArmor[0]) + GameManager.HelmetLevel[GameManager.currentHelmetLevel] / 5;
                if (finalHelmetArmor > int.Parse(helmetArmor[1])) finalHelmetArmor = int.Parse(helmetArmor[1]);
                lifeup.text = finalHelmetArmor.ToString() + "/" + helmetArmor[1];
                lifeup.color = Color.white;
                GameManager.Coins -= GameManager.HelmetCost[GameManager.currentHelmetLevel] / 5;
                GameManager.currentLifeUp = finalHelmetArmor;
                buyButton.interactable = int.Parse(helmetArmor[1]) > GameManager.currentLifeUp && GameManager.Coins >= GameManager.HelmetCost[GameManager.currentHelmetLevel] / 5;

                if (GameManager.currentHelmetLevel > 7)
                    helmet.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

                if (!GameManager.SFXOFF) AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/SpendCoins"), transform.position);
                break;

            case "Torso Repair":

                if (GameManager.Coins < GameManager.TorsoCost[GameManager.currentTorsoLevel] / 5) return;

                var torsoArmor = lifemed.text.Split('/');
                if (int.Parse(torsoArmor[0]) == 0)
                    torso.GetComponent<SpriteRenderer>().enabled = true;

                if (int.Parse(torsoArmor[0]) == int.Parse(torsoArmor[1])) return;

                int finalTorsoArmor = int.Parse(torsoArmor[0]) + GameManager.TorsoLevel[GameManager.currentTorsoLevel] / 5;
                if (finalTorsoArmor > int.Parse(torsoArmor[1])) finalTorsoArmor = int.Parse(torsoArmor[1]);
                lifemed.text = finalTorsoArmor.ToString() + "/" + torsoArmor[1];
                lifemed.color = Color.white;
                GameManager.Coins -= GameManager.TorsoCost[GameManager.currentTorsoLevel] / 5;
                GameManager.currentLifeMed = finalTorsoArmor;
                buyButton.interactable = int.Parse(torsoArmor[1]) > GameManager.currentLifeMed && GameManager.Coins >= GameManager.TorsoCost[GameManager.currentTorsoLevel] / 5;

                if (GameManager.currentTorsoLevel > 7)
                    torso.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

                if (!GameManager.SFXOFF) AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/SpendCoins"), transform.position);
                break;

            case "Legs Repair":

                if (GameManager.Coins < GameManager.LegsCost[GameManager.currentLegsLevel] / 5) return;

                var legsArmor = lifedwn.text.Split('/');
                if (int.Parse(legsArmor[0]) == 0)
                    legs.GetComponent<SpriteRenderer>().enabled = true;

                if (int.Parse(legsArmor[0]) == int.Parse(legsArmor[1])) return;

                int finalLegsArmor = int.Parse(legsArmor[0]) + GameManager.LegsLevel[GameManager.currentLegsLevel] / 5;
                if (finalLegsArmor > int.Parse(legsArmor[1])) finalLegsArmor = int.Parse(legsArmor[1]);
                lifedwn.text = finalLegsArmor.ToString() + "/" + legsArmor[1];
                lifedwn.color = Color.white;
                GameManager.Coins -= GameManager.LegsCost[GameManager.currentLegsLevel] / 5;
                GameManager.currentLifeDwn = finalLegsArmor;
                buyButton.interactable = int.Parse(legsArmor[1]) > GameManager.currentLifeDwn && GameManager.Coins >= GameManager.LegsCost[GameManager.currentLegsLevel] / 5;

                if (GameManager.currentLegsLevel > 7)
                    legs.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);

                if (!GameManager.SFXOFF) AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SFX/SpendCoins"), transform.position);
                break;
        }

        // The coin display is refreshed only when a repair case ran through to the end; the early
        // returns above leave it as it was.
        GameObject.Find("CoinsText").GetComponent<TextMesh>().text = GameManager.Coins.ToString();
    }

    /// <summary>
    /// Leaves the shop: the repair buttons are hidden, the player walks off screen, the armor
    /// indicators are turned around, and data is saved outside coliseum mode.
    /// </summary>
    public void buttonExit()
    {
        // The fix buttons may not be in the scene; GameObject.Find then returns null, and the
        // catch drops the resulting exception so the exit can go on.
        try
        {
            GameObject.Find("ButtonFixUp").GetComponent<Image>().enabled = false;
            GameObject.Find("ButtonFixUp").transform.Find("Text").GetComponent<Text>().enabled = false;
            GameObject.Find("ButtonFixMed").GetComponent<Image>().enabled = false;
            GameObject.Find("ButtonFixMed").transform.Find("Text").GetComponent<Text>().enabled = false;
            GameObject.Find("ButtonFixDwn").GetComponent<Image>().enabled = false;
            GameObject.Find("ButtonFixDwn").transform.Find("Text").GetComponent<Text>().enabled = false;
        }
        catch { }

        GameObject.Find("Player").GetComponent<PlayerBase>().scriptedact = GameManager.ScriptedActEnum.GOLEFTOFFSCREEN;
        // Each indicator is mirrored by negating its x scale and moved 0.5 units left.
        lifeupgo.transform.localScale = new Vector3(-lifeupgo.transform.localScale.x, lifeupgo.transform.localScale.y); // for LifeUp
        lifeupgo.transform.position = new Vector2(lifeupgo.transform.position.x - 0.5f, lifeupgo.transform.position.y); // for LifeUp
        lifemedgo.transform.localScale = new Vector3(-lifemedgo.transform.localScale.x, lifemedgo.transform.localScale.y); // for LifeMed
        lifemedgo.transform.position = new Vector2(lifemedgo.transform.position.x - 0.5f, lifemedgo.transform.position.y); // for LifeMed
        lifedwngo.transform.localScale = new Vector3(-lifedwngo.transform.localScale.x, lifedwngo.transform.localScale.y); // for LifeDwn
        lifedwngo.transform.position = new Vector2(lifedwngo.transform.position.x - 0.5f, lifedwngo.transform.position.y); // for LifeDwn
        // The exit button is disabled so that a second press cannot mirror the indicators back and
        // shift them another 0.5 units.
        GameObject.Find("ButtonExit").GetComponent<Button>().interactable = false;

        if (!GameManager.IsGameModeColiseum)
        {
            GameDataManager.SaveGameData();

            // Only values of zero or above are written to PlayerPrefs; a negative value leaves the
            // last stored one in place.
            if (GameManager.currentLifeUp >= 0)
                PlayerPrefs.SetInt("CurrentLifeUp", GameManager.currentLifeUp);
            if (GameManager.currentLifeMed >= 0)
                PlayerPrefs.SetInt("CurrentLifeMed", GameManager.currentLifeMed);
            if (GameManager.currentLifeDwn >= 0)
                PlayerPrefs.SetInt("CurrentLifeDwn", GameManager.currentLifeDwn);
        }

        // Ad events are cleared as the player leaves the shop.
        SA_Singleton<AndroidAdMobController>.instance.clearEvents();
    }

    /// <summary>
    /// Selects the helmet repair: cost and effect are a fifth of the current tier's price and full
    /// armor, by integer division, so a price of 125 gives 25 and armor 42 gives 8.
    /// </summary>
    public void buttonFixUp()
    {
        StartCoroutine(GlowBuyAndRepairButton());
        buyButton.transform.Find("Text").GetComponent<Text>().text = "REPAIR";
        infoPart.text = "Helmet Repair";
        infoCost.text = "Cost " + GameManager.HelmetCost[GameManager.currentHelmetLevel] / 5 + "G";
        infoEffect.text = "Effect +" + GameManager.HelmetLevel[GameManager.currentHelmetLevel] / 5;

        // The maximum is taken from the label, but the current value from
        // GameManager.currentLifeUp, so the two must agree for the buttons to be right.
        var helmetArmor = lifeup.text.Split('/');
        buyButton.interactable = int.Parse(helmetArmor[1]) > GameManager.currentLifeUp && GameManager.Coins >= GameManager.HelmetCost[GameManager.currentHelmetLevel] / 5;
        repairButton.interactable = int.Parse(helmetArmor[1]) > GameManager.currentLifeUp && GameManager.Coins >= GameManager.HelmetCost[GameManager.currentHelmetLevel] / 5;
    }

    /// <summary>
    /// Same as buttonFixUp for the torso: the label maximum is compared with
    /// GameManager.currentLifeMed, and the torso price and armor are divided by 5.
    /// </summary>
    public void buttonFixMed()
    {
        StartCoroutine(GlowBuyAndRepairButton());
        buyButton.transform.Find("Text").GetComponent<Text>().text = "REPAIR";
        infoPart.text = "Torso Repair";
        infoCost.text = "Cost " + GameManager.TorsoCost[GameManager.currentTorsoLevel] / 5 + "G";
        infoEffect.text = "Effect +" + GameManager.TorsoLevel[GameManager.currentTorsoLevel] / 5;

        var torsoArmor = lifemed.text.Split('/');
        buyButton.interactable = int.Parse(torsoArmor[1]) > GameManager.currentLifeMed && GameManager.Coins >= GameManager.TorsoCost[GameManager.currentTorsoLevel] / 5;
        repairButton.interactable = int.Parse(torsoArmor[1]) > GameManager.currentLifeMed && GameManager.Coins >= GameManager.TorsoCost[GameManager.currentTorsoLevel] / 5;
    }

    /// <summary>
    /// Same as buttonFixUp for the legs: the label maximum is compared with
    /// GameManager.currentLifeDwn, and the legs price and armor are divided by 5.
    /// </summary>
    public void buttonFixDwn()
    {
        StartCoroutine(GlowBuyAndRepairButton());
        buyButton.transform.Find("Text").GetComponent<Text>().text = "REPAIR";
        infoPart.text = "Legs Repair";
        infoCost.text = "Cost " + GameManager.LegsCost[GameManager.currentLegsLevel] / 5 + "G";
        infoEffect.text = "Effect +" + GameManager.LegsLevel[GameManager.currentLegsLevel] / 5;

        var legsArmor = lifedwn.text.Split('/');
        buyButton.interactable = int.Parse(legsArmor[1]) > GameManager.currentLifeDwn && GameManager.Coins >= GameManager.LegsCost[GameManager.currentLegsLevel] / 5;
        repairButton.interactable = int.Parse(legsArmor[1]) > GameManager.currentLifeDwn && GameManager.Coins >= GameManager.LegsCost[GameManager.currentLegsLevel] / 5;
    }

    /// <summary>
    /// Opens the paid store panel only once the store is initialized. In coliseum mode below weapon
    /// 8 it shows the next weapon's price and sprite; otherwise it loads the armor and repair
    /// prices.
    /// </summary>
    public void OpenPanelInAppPurchase()
    {
        if (InAppPurchaseManager.isInited)
        {
            if (GameManager.IsGameModeColiseum && GameManager.currentColiseumWeapon < 8)
            {
                panelInAppPurchase.SetActive(true);
                GameObject.Find("WeaponNextCostLabel").GetComponent<Text>().text = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails("next_coliseum_weapon").price;
                // weaponDictionary maps the next weapon number, currentColiseumWeapon + 1, to its
                // index in the enemy weapon sprite sheet.
                GameObject.Find("WeaponNextImage").GetComponent<Image>().sprite = Resources.LoadAll<Sprite>("Weapons/enemyWeapons")[GameManager.weaponDictionary[GameManager.currentColiseumWeapon + 1]];
            }
            else
            {
                panelInAppPurchase.SetActive(true);
                LoadInAppPurchasesCosts();
            }
        }
        else
        {
            // If the store is not ready the player sees an error and init is retried; the panel
            // stays closed until it is opened again.
            AndroidMessage.Create("ERROR IN CONNECTION", "You can't connect to the online store, check you have internet connection");
            InAppPurchaseManager.init();
        }

    }

    public void ClosePanelInAppPurchase()
    {
        panelInAppPurchase.SetActive(false);
    }

    public void ShowPanelHowToRepair()
    {
        panelHowToRepair.SetActive(true);
    }

    public void ClosePanelHowToRepair()
    {
        panelHowToRepair.SetActive(false);
    }

    /// <summary>
    /// Each Purchase method only starts a store purchase by product id; the result comes later
    /// through the notifications registered in Start.
    /// </summary>
    public void PurchaseHelmet()
    {
        InAppPurchaseManager.purchase("buy_new_helmet");
    }

    public void PurchaseTorso()
    {
        InAppPurchaseManager.purchase("buy_new_torso");
    }

    public void PurchaseLegs()
    {
        InAppPurchaseManager.purchase("buy_new_legs");
    }

    public void PurchaseSwordAndShield()
    {
        InAppPurchaseManager.purchase("buy_new_sword_and_shield");
    }

    public void PurchaseRepairAllArmor()
    {
        InAppPurchaseManager.purchase("repair_all_current_armor");
    }

    /// <summary>
    /// Disables coliseum weapon buttons 1 to currentColiseumWeapon, so owned and weaker weapons
    /// can't be bought; at 0 nothing is disabled. Awake calls it in coliseum mode, and the
    /// notification calls it again after a paid weapon.
    /// </summary>
    public void RefreshColiseumWeapons()
    {
        for (int i = 1; i <= GameManager.currentColiseumWeapon; i++)
        {
            // Buttons must be named "ColiseumWeapon" plus their number and be active in the scene,
            // since GameObject.Find does not find inactive objects.
            GameObject.Find("ColiseumWeapon" + i).GetComponent<Button>().interactable = false;
        }

        AchievementManager.CheckForAchievementsAtShopping();
    }

    /// <summary>
    /// The paid next-weapon purchase; success arrives through the "RefreshColiseumWeapons"
    /// notification registered in Start.
    /// </summary>
    public void PurchaseNextColiseumWeapon()
    {
        InAppPurchaseManager.purchase("next_coliseum_weapon");
    }
}
