/*
 * Keeps one fighter in a two-player Photon room in sync, and handles its hits, blocked attacks and
 * match result. Awake and Start name the object Player1 or Player2 from ownership and
 * master-client status, mirror the master's remote fighter, and fill the name, level and rank
 * labels. The owner's OnPhotonSerializeView writes rank, gear ids, transform, combat flags, life
 * and input axes; the remote copy reads them back in the same order into fields that Update
 * applies each frame. After the first packet, Update equips gear and armor once and keeps the
 * torso frame matched to the body sprite. Notification handlers resolve hits and bounces, and the
 * RPCs settle wins and losses.
 */
using UnityEngine;
using UnityEngine.UI;
using Parse;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Works next to the PlayerBase on the same object. It sets PlayerBase.isControllable from
/// ownership, copies the remote fighter's life and defense into it, and passes resolved hits to its
/// HitUp, HitMed and HitDwn methods.
/// </summary>
public class PlayerBaseNetwork : Photon.MonoBehaviour
{
	//ANIMATION STATE NAMES
	//IDLE
	private const string IDLE_1 = "_0";
	private const string IDLE_2 = "_1";
	//Walking
	private const string WALKING_1 = "_2";
	private const string WALKING_2 = "_3";
	//Hurt
	private const string HURT_1 = "_5";
	private const string HURT_2 = "_6";
	private const string HURT_3 = "_19";
	//CROUCH DEFENSE
	private const string CROUCH_1 = "_4";
	/// <summary>
	/// These suffixes are matched against the body sprite name in UpdateArmor. The number after the
	/// underscore is not always the torso index the switch picks: HURT_3 uses torso sprite 14, and
	/// both crouch suffixes use sprite 4.
	/// </summary>
	private const string CROUCH_2 = "_22";
	//HAND UP DEFENSE
	private const string HAND_BACK_UP = "_10";
	private const string HAND_BACK_UP_WALK = "_31";
	private const string HAND_UP = "_28";
	//HAND FRONT DEFENSE
	private const string HAND_FRONT_UP = "_11";
	private const string HAND_FRONT_BACK = "_30";
	private const string HAND_FRONT_BACK_WALK = "_33";
	private const string HAND_FRONT_BACK2 = "_34";
	private const string HAND_FRONT_MID = "_12";
	private const string HAND_FRONT = "_13";
	private const string HAND_FRONT_DOWN = "_14";
	//HAND DOWN DEFENSE
	private const string HAND_DOWN = "_29";
	private const string HAND_BACK_DOWN = "_15";
	private const string HAND_BACK_DOWN_WALK = "_32";
	//DIED
	private const string DIED = "_16";

	private PlayerBase controllerScript;
	private Animator anim;

    //USED TO BETTER CONTROL LAGS AND UNSYNCHRONIZED MOVEMENTS AMONG CLIENTS
    private Vector3 correctPlayerPos = Vector3.zero;
    /// <summary>
    /// Together with correctPlayerPos, this is the last transform received from the owner. Update
    /// copies both straight onto the remote copy every frame, so it snaps rather than interpolates,
    /// and it sits at the origin until the first packet arrives.
    /// </summary>
    private Quaternion correctPlayerRot = Quaternion.identity;

	/// <summary>
	/// These are the owner's raw input axes from the stream. Update turns vertical into the remote
	/// copy's defense zone.
	/// </summary>
	private float vertical;
	private float horizontal;
	private GameObject shield;
    private bool namesAlreadySet = false;
    private bool initAlreadySet = false;
    private bool initAlreadyGet = false;
    /// <summary>
    /// Set by the first received packet. Until then Update equips no gear, so nothing is loaded
    /// with the default class and weapon ids of 0.
    /// </summary>
    private bool initAlreadyReceive = false;

	//ATTACK CONTROLLER
	private bool atkUp;
	private bool atkMed;
	private bool atkDwn;

	//BOUNCE CONTROLLER
	private bool isDefUp;
	private bool isDefMed;
	private bool isDefDwn;

    //GAMEOBJECTS WEAPON AND SHIELD
    private bool initWeapon = false;
    /// <summary>
    /// One-shot guards together with initWeapon and initArmor. Once they are set, GetShield,
    /// GetWeapon and GetArmor return at once, so gear reflects the first ids received and later id
    /// changes are not applied.
    /// </summary>
    private bool initShield = false;

	//MULTIPLAYER ARMOR CONTROL
	private bool initArmor = false;
	/// <summary>
	/// Received from the remote owner. currentClass picks the armor sprite set, the tint and the
	/// life; currentColiseumWeapon picks the shield, the weapon sprite and the attack power.
	/// </summary>
	private int currentClass = 0;
	private int currentColiseumWeapon = 0;
	//Hurt no Torso
	private bool hasTorsoArmor = true;

	//MULTIPLAYER LIFE CONTROL
	private bool isDeath = false;
	private GameObject torso;
	private Text textLifeUp;
	private Text textLifeMed;
	private Text textLifeDwn;

	/// <summary>
	/// The remote owner's record as last received. Update shows it in the rank label that matches
	/// this object's side.
	/// </summary>
	private int wins = 0;
	private int loses = 0;
	private int consecutiveWins = 0;
	/// <summary>
	/// Built in Start from the local GameManager record, whichever fighter this object is.
	/// </summary>
	private string Rank;

	// GOLD BY COMBAT WIN OR LOSE
	private Text textWinOrLose;
	private Text textGoldMessage;

//Torso Position according with player sprite
	private Sprite currentSprite;
	/// <summary>
	/// UpdateArmor compares the body sprite with the one it last handled, so the torso is
	/// repositioned only when the body frame changes.
	/// </summary>
	private Sprite previousSprite;
	/// <summary>
	/// The torso sheet name, set by InitTorso. InitTorso loads all of that sheet's sprites into
	/// torsoSprite, which the UpdateArmor switch indexes.
	/// </summary>
	private string torsoSpriteSheet;
	private Sprite[] torsoSprite;
	/// <summary>
	/// Holds the body sprite's suffix from its first underscore to the end, for example "_2".
	/// </summary>
	private string currentSpriteNumber;

	/// <summary>
	/// Runs after Awake, so the Player1 or Player2 name tested below is already set. It caches the
	/// shared result labels, subscribes to the six notifications, and fills the name, level and
	/// rank labels for this object's side.
	/// </summary>
	void Start()
	{		
		anim = GetComponent<Animator> ();
		// The missing animator is only logged. Later calls to anim would then fail.
		if (anim == null) {
			Debug.LogError ("No animator component on Player");
		}

		// These labels are found scene-wide by name, so both fighters write win, lose and gold
		// messages into the same two texts.
		textWinOrLose = GameObject.Find ("TextWinOrLose").GetComponent<Text>();
		textGoldMessage = GameObject.Find ("TextGoldMessage").GetComponent<Text>();

		// Listeners are registered by method name, and each string matches a handler below. Every
		// fighter receives every notification, so each handler filters on the sender's name.
		GameManager.Notifications.AddListener(this, "HitUpByPlayer");
        GameManager.Notifications.AddListener(this, "HitMedByPlayer");
        GameManager.Notifications.AddListener(this, "HitDwnByPlayer");
		GameManager.Notifications.AddListener(this, "PlayerDefendedUp");
		GameManager.Notifications.AddListener(this, "PlayerDefendedMed");
		GameManager.Notifications.AddListener(this, "PlayerDefendedDwn");

		// Both branches show the local GameManager class and record, even on the remote fighter's
		// object. For the remote copy, Update later overwrites level and rank with the received
		// values.
		if(this.name == "Player1")
		{					
			Rank = "L: " + GameManager.MultiplayerLosses + " W: " + GameManager.MultiplayerWins + " CW: " + GameManager.MultiplayerConsecutiveWins;
			GameObject.Find("P1Name").GetComponent<Text>().text = PhotonNetwork.playerList[0].name;
			GameObject.Find("P1Level").GetComponent<Text>().text = "Level " + (GameManager.currentClass+1);
			GameObject.Find("P1Rank").GetComponent<Text>().text = Rank;
		}else{
			Rank = "L: " + GameManager.MultiplayerLosses + " W: " + GameManager.MultiplayerWins + " CW: " + GameManager.MultiplayerConsecutiveWins;
			GameObject.Find("P2Name").GetComponent<Text>().text = PhotonNetwork.playerList[1].name;
			GameObject.Find("P2Level").GetComponent<Text>().text = "Level " + (GameManager.currentClass+1);
			GameObject.Find("P2Rank").GetComponent<Text>().text = Rank;
		}

		if(PhotonNetwork.isMasterClient && !this.photonView.isMine)
		{
			//the opponent is the room's second player
			GameObject.Find("P2Name").GetComponent<Text>().text = PhotonNetwork.playerList[1].name;
		}

		//IF ONLY ONE PLAYER TO COMBAT WAIT FOR OPPONENT
		if(PhotonNetwork.room.playerCount <= 1)
			textWinOrLose.text = "Wait for Opponent";

	}

	/// <summary>
	/// Runs before Start. It fixes input control from ownership and sets the object name that
	/// Start, Update and the notification handlers compare against.
	/// </summary>
	void Awake()
	{
		controllerScript = GetComponent<PlayerBase>();
		//LOCATION OF TEXT THAT SHOWS LIFE - MULTIPLAYER COMBAT ITEM
		textLifeUp = transform.Find("LifeTexts").transform.Find("LifeUpText").GetComponent<Text>();
		textLifeMed = transform.Find("LifeTexts").transform.Find("LifeMedText").GetComponent<Text>();
		textLifeDwn = transform.Find("LifeTexts").transform.Find("LifeDwnText").GetComponent<Text>();

        shield = controllerScript.GetShield();

		// Only the owner gets input control and the TorsoPosition component. On the remote copy,
		// UpdateArmor drives the torso instead.
		if(photonView.isMine)
		{
			// MODIFY CONTROL TO ALLOW FOR SCENE ACTIONS
			controllerScript.isControllable = true;
			GetComponent<TorsoPosition>().enabled = true;
		}else{
			//MODIFY CONTROL TO AVOID FOR SCENE ACTIONS
			controllerScript.isControllable = false;
		}

        // The view id is appended to make the name unique, but the lines below may replace the
        // whole name with Player1 or Player2.
        gameObject.name += photonView.viewID;

		// On the master, the remote fighter is mirrored on x and renamed Player2. The LifeTexts
		// child gets its own -1 scale, so the two flips cancel and its text reads normally,
		// left-aligned on that side.
		if(!photonView.isMine && PhotonNetwork.isMasterClient)
		{
			this.transform.localScale = new Vector3(-1f, 1f, 1f);
			this.name = "Player2";
			//Flip LifeText
			this.transform.Find("LifeTexts").transform.localScale = new Vector3(-1f, 1f, 1f);
			textLifeUp.alignment = TextAnchor.UpperLeft;
			textLifeMed.alignment = TextAnchor.UpperLeft;
			textLifeDwn.alignment = TextAnchor.UpperLeft;
		}

		if(PhotonNetwork.isMasterClient && photonView.isMine)
			GameObject.Find("P1Name").GetComponent<Text>().text = PhotonNetwork.playerList[0].name;

		// Any object still at x scale 1 becomes Player1. Trace: on the master, its own fighter
		// becomes Player1 and the remote one stays Player2; on any other client nothing is
		// flipped, so both objects end up named Player1.
		if(this.transform.localScale.x == 1f)
			this.name = "Player1";

	}

	/// <summary>
	/// Photon calls this for the observed view: the owner writes and remote copies read. Reads must
	/// follow the exact order and types of the writes (five ints, Vector3, Quaternion, nine bools,
	/// three ints, three floats). Adding or moving a value on one side only breaks every later
	/// cast.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// Any serialize call means syncing has begun, so the waiting message set in Start is
		// cleared.
		if(textWinOrLose.text == "Wait for Opponent")
			textWinOrLose.text = string.Empty;

		if (stream.isWriting) 
		{
			//RANK
			stream.SendNext(GameManager.MultiplayerWins);
			stream.SendNext(GameManager.MultiplayerLosses);
			stream.SendNext(GameManager.MultiplayerConsecutiveWins);

			//ARMOR DATA
			stream.SendNext(GameManager.currentColiseumWeapon);
			stream.SendNext(GameManager.currentClass);

			//CONTROLLER SYNC OVER INTERNET
			stream.SendNext(this.transform.position);
			stream.SendNext(this.transform.rotation);

			//ANIMATION CONTROLLER
			stream.SendNext(anim.GetBool("AtkUp"));
			stream.SendNext(anim.GetBool("AtkMed"));
			stream.SendNext(anim.GetBool("AtkDwn"));
			stream.SendNext(controllerScript.isDefUp);
			stream.SendNext(controllerScript.isDefMed);
			stream.SendNext(controllerScript.isDefDwn);
			stream.SendNext(anim.GetBool("Hurt1"));
			stream.SendNext(anim.GetBool("Hurt2"));
			stream.SendNext(controllerScript.isDeath);

			//PLAYER LIFE CONTROLLER
			stream.SendNext(controllerScript.lifeUp);
			stream.SendNext(controllerScript.lifeMed);
			stream.SendNext(controllerScript.lifeDwn);

			//ABLE TO MOVE CONTROLLER
			stream.SendNext(anim.GetFloat ("Speed"));
			// Raw axes are sent, and the receiver's Update derives the defense zone from vertical.
			stream.SendNext(CrossPlatformInputManager.GetAxis("Horizontal"));  
			stream.SendNext(CrossPlatformInputManager.GetAxis("Vertical"));  
		} 
		else 
		{
			//RANK
			wins = (int)stream.ReceiveNext();
			loses = (int)stream.ReceiveNext();
			consecutiveWins = (int)stream.ReceiveNext();

			//ARMOR DATA
			currentColiseumWeapon = (int)stream.ReceiveNext();
			currentClass = (int)stream.ReceiveNext();

			//CONTROLLER SYNC OVER INTERNET
			correctPlayerPos = (Vector3)stream.ReceiveNext();
			correctPlayerRot = (Quaternion)stream.ReceiveNext();

			//ANIMATION CONTROLLER
			atkUp = (bool)stream.ReceiveNext();
			atkMed = (bool)stream.ReceiveNext();
			atkDwn = (bool)stream.ReceiveNext();
			isDefUp = (bool)stream.ReceiveNext();
			isDefMed = (bool)stream.ReceiveNext();
			isDefDwn = (bool)stream.ReceiveNext();
			// The hurt flags go straight into the animator. The attack flags and the death flag
			// are only stored in fields.
			anim.SetBool("Hurt1", (bool)stream.ReceiveNext());
			anim.SetBool("Hurt2", (bool)stream.ReceiveNext());
			isDeath = (bool)stream.ReceiveNext();

			//PLAYER LIFE CONTROLLER
			controllerScript.lifeUp = (int)stream.ReceiveNext();
			controllerScript.lifeMed = (int)stream.ReceiveNext();
			controllerScript.lifeDwn = (int)stream.ReceiveNext();

			//ABLE TO MOVE CONTROLLER
			anim.SetFloat ("Speed", (float)stream.ReceiveNext());
			horizontal = (float)stream.ReceiveNext();  
			vertical = (float)stream.ReceiveNext();  

			initAlreadyReceive = true;
		}
	}

	void Update()
	{
		// Only the remote copy works here; the owned fighter is moved by its own PlayerBase.
		if(!photonView.isMine)
		{
			//SYNC POSITION FOR OTHER PLAYER
			transform.position = correctPlayerPos;
			transform.rotation = correctPlayerRot;

			//SYNC DEFENSE FOR OTHER PLAYER
			controllerScript.ClearDefense();
			controllerScript.isDefUp = (vertical > 0.55);
			controllerScript.isDefMed = (vertical >= -0.55 && vertical <= 0.55);
			controllerScript.isDefDwn = (vertical < -0.55);

			if(controllerScript.isDefUp)
				shield.transform.localPosition = new Vector2(1f, 1f);

			if(controllerScript.isDefMed)
				shield.transform.localPosition = new Vector2(1f, 0f);

			if(controllerScript.isDefDwn)
				shield.transform.localPosition = new Vector2(1f, -0.7f);

			//GEAR, ARMOR AND LIFE WAIT FOR THE OPPONENT'S FIRST DATA
			if(initAlreadyReceive)
			{
				// GetArmor must run before UpdateArmor, because GetArmor's InitTorso sets the
				// torso and torsoSprite fields that UpdateArmor uses. GetArmor also resets life to
				// the class maximum once, and the next packet writes the owner's real values back.
				GetShield(); // Get recorded Shield
				GetWeapon(); // Get recorded Weapon
				GetArmor(); // Receive Armor Sprite Data
				UpdateArmor(); // Sync Armor SPrite according to movements
				SyncLife(); // Receive Sync for Life
			}

			// The x scale tells which side this copy is on: 1 fills the P1 labels and -1 the P2
			// labels, with the received class and record.
			if(this.transform.localScale.x == 1f)
			{
				GameObject.Find("P1Level").GetComponent<Text>().text = "Level " + (currentClass+1);
				GameObject.Find("P1Rank").GetComponent<Text>().text = "L: " + loses + " W: " + wins + " CC: " + consecutiveWins;
			}

			if(this.transform.localScale.x == -1f)
			{
				GameObject.Find("P2Level").GetComponent<Text>().text = "Level " + (currentClass+1);
				GameObject.Find("P2Rank").GetComponent<Text>().text = "L: " + loses + " W: " + wins + " CC: " + consecutiveWins;
			}
		}
	}

	/// <summary>
	/// This RPC plays an attack on this copy by setting the named animator bool and giving
	/// PlayerBase an attack timer of 1.5.
	/// </summary>
	[PunRPC]
	private void SetAttackInRemote (string attackName)
	{
		controllerScript.currentTimeForAttack = 1.5f;
		anim.SetBool (attackName, true);
	}

	/// <summary>
	/// This RPC runs on the winner. It adds a win, extends the streak and adds gold, then appends
	/// the message to the current result text, saves, and starts the delayed return.
	/// </summary>
	[PunRPC]
	public void CombatWin(int gold, string message)
	{
		GameManager.MultiplayerWins = GameManager.MultiplayerWins + 1;
		GameManager.MultiplayerConsecutiveWins = GameManager.MultiplayerConsecutiveWins + 1;
		GameManager.Coins = GameManager.Coins + gold;
		textGoldMessage.text = "You won " + gold + "G";

		GameObject.Find("CoinImage").GetComponent<Image>().enabled = true;
		textWinOrLose.text += message;

		GameDataManager.SaveMultiplayerData();

		if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint (Resources.Load<AudioClip> ("SFX/Crowd1"), transform.position);

		StartCoroutine(WaitForReturnLobby());
	}	

	/// <summary>
	/// The loser's counterpart to CombatWin, called directly rather than as an RPC. It resets the
	/// streak, subtracts the gold, replaces the result text, and clears the flag that
	/// ActivatePlayerPunishment sets.
	/// </summary>
	public void CombatLose(int gold)
	{
		GameManager.MultiplayerLosses = GameManager.MultiplayerLosses + 1;
		GameManager.MultiplayerConsecutiveWins = 0;
		GameManager.Coins = GameManager.Coins - gold;
		textGoldMessage.text = "You lost " + gold + "G";
		GameObject.Find("CoinImage").GetComponent<Image>().enabled = true;

		textWinOrLose.text = "YOU FAILED!";
		GameDataManager.SaveMultiplayerData();

		if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint (Resources.Load<AudioClip> ("SFX/Crowd1"), transform.position);

		//reset option opponent was punished
		GameManager.MultiplayerOpponentPunished = false;

		StartCoroutine(WaitForReturnLobby());
	}

	public IEnumerator WaitForReturnLobby()
	{
		// The four-second pause lets the result text and crowd sound play before the room is left.
		yield return new WaitForSeconds(4f);
		// leave room controller to avoid player exit event from server
		GameManager.LeavingRoomFromSurrender = false;

		PhotonNetwork.LeaveRoom();
      	PhotonNetwork.Disconnect();
		
		// Yields one frame at a time until Photon reports the client disconnected.
		while(PhotonNetwork.connected)
			yield return null;
	}

	//SYNC LIFE WITH NETWORKING
	[PunRPC]
	public void SyncLife()
	{		
		// A zone turns red at 0 or below and white above. The text reads current/max, for example
		// a life of 3 with a max of 10 shows "3/10".
		textLifeUp.color = (controllerScript.lifeUp > 0)? Color.white: Color.red;
		textLifeMed.color = (controllerScript.lifeMed > 0)? Color.white: Color.red;
		textLifeDwn.color = (controllerScript.lifeDwn > 0)? Color.white: Color.red;

		textLifeUp.text = controllerScript.lifeUp + "/" + controllerScript.lifeMaxUp;
		textLifeMed.text = controllerScript.lifeMed + "/" + controllerScript.lifeMaxMed;
		textLifeDwn.text = controllerScript.lifeDwn + "/" + controllerScript.lifeMaxDwn;
	}

	[PunRPC]
	public void ActivatePlayerPunishment()
	{ 
		// Sets a global flag that CombatLose resets to false.
		GameManager.MultiplayerOpponentPunished = true;
	}

//SHIELD INIT DATA
	public void GetShield()
	{		
		if(initShield)
			return;

		GameObject wShield = transform.Find("Shield").gameObject;
		// The coliseum weapon id indexes straight into the sprites of the enemyShields sheet, in
		// the order Resources.LoadAll returns them.
		wShield.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll <Sprite>("Shields/enemyShields")[currentColiseumWeapon];

		initShield = true;
	}

//WEAPON INIT DATA
	public void GetWeapon()
	{
		if(initWeapon)
			return;

		GameObject weapon = transform.Find("Weapon").gameObject;
		// The sprite index goes through weaponDictionary, while attack power is looked up with the
		// raw weapon id.
		weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll <Sprite> ("Weapons/enemyWeapons")[GameManager.weaponDictionary[currentColiseumWeapon]];
		controllerScript.weaponsAttackPower = GameManager.AttackColiseumWeapon[currentColiseumWeapon];

		initWeapon = true;
	}

//GET ARMOR TO EXIBITION
	public void GetArmor()
	{
		if(initArmor)
			return;

		//SET HELMET
		GameObject Helmet= transform.Find("Helmet").gameObject;

		SpriteRenderer sprHelmet = Helmet.GetComponent<SpriteRenderer> ();

		string strHelmetPath = "Armor/Helmets/helmet";

		// The value (currentClass % 5) + 1 picks one of five sets: class 7 gives set 3. Helmet,
		// torso and legs all use the same formula, and each takes the first sprite of its sheet.
		sprHelmet.sprite = Resources.LoadAll <Sprite> (strHelmetPath + ((currentClass%5)+1).ToString())[0];
		//END SET HELMET

		//SET TORSO
		GameObject Torso= transform.Find("Torso").gameObject;

		SpriteRenderer sprTorso = Torso.GetComponent<SpriteRenderer> ();

		string strTorsoPath = "Armor/Torsos/torso";

		sprTorso.sprite = Resources.LoadAll <Sprite> (strTorsoPath + ((currentClass%5)+1).ToString())[0];
		//END SET TORSO

		//SET LEGS
		GameObject Legs= transform.Find("Legs").gameObject;

		SpriteRenderer sprLegs = Legs.GetComponent<SpriteRenderer> ();

		string strLegsPath = "Armor/Legs/legs";

		sprLegs.sprite = Resources.LoadAll <Sprite> (strLegsPath + ((currentClass%5)+1).ToString())[0];
		//END SET LEGS

		//SET ARMOR COLOR
		Color c = Color.white;

		// The tint sets classes 0–4 apart from 5–9 and 10 and up. The second check runs last, so
		// for class 12 the 10-and-up color wins.
		if(currentClass >= 5)
			c = new Color32(218, 165, 32, 255);

		if(currentClass >= 10)
			c = new Color32(50, 50, 50, 255);

		sprHelmet.color = c;
		sprLegs.color = c;
		sprTorso.color = c;

		//ADD ARMOR LIFE
		controllerScript.lifeMaxUp = GameManager.ClassLife[currentClass];
		// All three zones get the same class maximum and start full.
		controllerScript.lifeUp = controllerScript.lifeMaxUp;
		controllerScript.lifeMaxMed = GameManager.ClassLife[currentClass];
		controllerScript.lifeMed = controllerScript.lifeMaxMed;
		controllerScript.lifeMaxDwn = GameManager.ClassLife[currentClass];
		controllerScript.lifeDwn = controllerScript.lifeMaxDwn;

		//ADD LIFE TEXT
		//LOCATION OF TEXT THAT SHOWS LIFE - MULTIPLAYER COMBAT ITEM
		textLifeUp = transform.Find("LifeTexts").transform.Find("LifeUpText").GetComponent<Text>();
		textLifeUp.text = controllerScript.lifeMaxUp + "/" + controllerScript.lifeMaxUp;

		textLifeMed = transform.Find("LifeTexts").transform.Find("LifeMedText").GetComponent<Text>();
		textLifeMed.text = controllerScript.lifeMaxMed + "/" + controllerScript.lifeMaxMed;

		textLifeDwn = transform.Find("LifeTexts").transform.Find("LifeDwnText").GetComponent<Text>();
		textLifeDwn.text = controllerScript.lifeMaxDwn + "/" + controllerScript.lifeMaxDwn;

		//UPDATE HELMET POSITION
		controllerScript.GetComponent<HelmetPosition>().Init();

		//UPDATE TORSO POSITION
		InitTorso();

		//UPDATE LEGS POSITION
		controllerScript.GetComponent<LegsPosition>().Init();

		initArmor = true;
	}

	public void HitUpByPlayer(object sender)
	{
		// The sender is cast to AtkInfo. A notification whose objName equals this object's name is
		// ignored, so each hit applies only to the other fighter.
		if ((sender as AtkInfo).objName == this.name)
			return;

        // It is a miss only when the distance to attackerPosition exceeds distValidForAttack. With
        // a valid distance of 2, a distance of 2.5 misses and exactly 2 hits.
        if (Vector3.Distance(this.transform.position, (sender as AtkInfo).attackerPosition) > (sender as AtkInfo).distValidForAttack)
        {
            controllerScript.ShowStatus("Miss");

            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss2"), transform.position);
        }
        else
        {
            // The attacker's power is stored on PlayerBase before HitUp so the damage step can use
            // it, and ClearHit runs right after.
            controllerScript.opponentsAttackPower = (sender as AtkInfo).atkPower;

            controllerScript.HitUp();
            controllerScript.ClearHit();
        }
	}

    public void HitMedByPlayer(object sender)  
    {
		// Same flow as HitUpByPlayer, applied to the middle zone.
		if ((sender as AtkInfo).objName == this.name)
			return;

        if (Vector3.Distance(this.transform.position, (sender as AtkInfo).attackerPosition) > (sender as AtkInfo).distValidForAttack)
        {
            controllerScript.ShowStatus("Miss");

            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss2"), transform.position);
        }
        else
        {
            controllerScript.opponentsAttackPower = (sender as AtkInfo).atkPower;

            controllerScript.HitMed();
            controllerScript.ClearHit();
        }
    }

    public void HitDwnByPlayer(object sender)
    {
		// Same flow as HitUpByPlayer, applied to the lower zone.
		if ((sender as AtkInfo).objName == this.name)
			return;

        if (Vector3.Distance(this.transform.position, (sender as AtkInfo).attackerPosition) > (sender as AtkInfo).distValidForAttack)
        {
            controllerScript.ShowStatus("Miss");

            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss2"), transform.position);
        }
        else
        {
            controllerScript.opponentsAttackPower = (sender as AtkInfo).atkPower;

            controllerScript.HitDwn();
            controllerScript.ClearHit();
        }
    }

	// IF OPPONENT DEFENDS ATTACK THEN ANIMATE
	IEnumerator PlayerDefendedUp(object sender)
	{
		// Runs only when sender.ToString() does not contain this name, which makes it a substring
		// test rather than an equality test. The blocked fighter then plays a fake attack.
		if(!sender.ToString().Contains(this.name))
		{
			GameManager.BounceIsRunning = true;

			// The Fake flag and the animator's AtkUp are both cleared, so the original attack does
			// not carry on.
			Fake.ATTACKUP = false;

			anim.SetBool("AtkUp", false);

			anim.Play("fakeup anim");
			anim.SetBool ("FakeUp", true);
			// For the whole BounceWaitTime wait, BounceIsRunning stays true and currentAttackEnded
			// stays false. Afterwards currentTimeForAttack is zeroed.
			controllerScript.currentAttackEnded = false;

			yield return new WaitForSeconds(GameManager.BounceWaitTime);

			anim.SetBool ("FakeUp", false);
			controllerScript.currentAttackEnded = true;
			controllerScript.currentTimeForAttack = 0;
			GameManager.BounceIsRunning = false;
		}else
			yield return 0;
	}

	// IF OPPONENT DEFENDS ATTACK THEN ANIMATE
	IEnumerator PlayerDefendedMed(object sender)
	{
		// Same bounce sequence as PlayerDefendedUp, for the middle attack.
		if(!sender.ToString().Contains(this.name))
		{
			GameManager.BounceIsRunning = true;

			Fake.ATTACKMED = false;

			anim.SetBool("AtkMed", false);

			anim.Play("fakemed anim");
			anim.SetBool ("FakeMed", true);
			controllerScript.currentAttackEnded = false;

			yield return new WaitForSeconds(GameManager.BounceWaitTime);

			anim.SetBool ("FakeMed", false);
			controllerScript.currentAttackEnded = true;
			controllerScript.currentTimeForAttack = 0;
			GameManager.BounceIsRunning = false;
		}else
			yield return 0;
	}

	// IF OPPONENT DEFENDS ATTACK THEN ANIMATE
	IEnumerator PlayerDefendedDwn(object sender)
	{
		// Same bounce sequence as PlayerDefendedUp, for the lower attack.
		if(!sender.ToString().Contains(this.name))
		{
			GameManager.BounceIsRunning = true;

			Fake.ATTACKDWN = false;

			anim.SetBool("AtkDwn", false);

			anim.Play("fakedwn anim");
			anim.SetBool ("FakeDwn", true);
			controllerScript.currentAttackEnded = false;

			yield return new WaitForSeconds(GameManager.BounceWaitTime);

			anim.SetBool ("FakeDwn", false);
			controllerScript.currentAttackEnded = true;
			controllerScript.currentTimeForAttack = 0;
			GameManager.BounceIsRunning = false;
		}else
			yield return 0;
	}
//ADJUST POSITION OF ARMOR UPDATED OVER INTERNET
	//INIT TORSO
	public void InitTorso()
	{
		torso = transform.Find("Torso").gameObject;
		// The sheet name is the torso sprite's name up to its first underscore, so a sprite named
		// like torso3_0 gives torso3. The name must contain an underscore, or Substring gets a
		// length of -1.
		torsoSpriteSheet = torso.GetComponent<SpriteRenderer>().sprite.name.Substring (0, torso.GetComponent<SpriteRenderer>().sprite.name.IndexOf('_'));
		torsoSprite = Resources.LoadAll<Sprite>("Armor/Torsos/" + torsoSpriteSheet);
	}

	private void UpdateArmor()
	{	
		// This reads the body's own SpriteRenderer, not the torso's.
		currentSprite = this.GetComponent<SpriteRenderer>().sprite;

		if(previousSprite == currentSprite)
			return;

		// Takes the suffix from the first underscore to the end: a body sprite named like body_12
		// gives "_12", which matches HAND_FRONT_MID.
		currentSpriteNumber = currentSprite.name.Substring (currentSprite.name.IndexOf('_'), currentSprite.name.Length - currentSprite.name.IndexOf('_'));

		// A suffix not listed leaves the torso unchanged, yet previousSprite still advances below,
		// so the switch does not run again until the body frame changes.
		switch(currentSpriteNumber)
		{
			case IDLE_1:
				// Each case sets a fixed local offset and a fixed index into torsoSprite. The
				// sheet must hold at least 24 sprites, since the highest index used is 23.
				torso.transform.localPosition = new Vector2 (-0.003f, -0.604f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[0];
				break;
			case IDLE_2: 
				torso.transform.localPosition = new Vector2 (-0.085f, -0.580f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[1];
				break;
			case WALKING_1: 
				torso.transform.localPosition = new Vector2 (-0.097f, -0.698f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[2];
				break;
			case WALKING_2: 
				torso.transform.localPosition = new Vector2 (-0.150f, -0.698f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[3];
				break;
			case HURT_1: 
				torso.transform.localPosition = new Vector2 (0.140f, -0.880f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[5];
				break;
			case HURT_2: 
				torso.transform.localPosition = new Vector2 (-0.200f, -0.79f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[6];
				break;
			case HURT_3: 
				torso.transform.localPosition = new Vector2 (0.000f, -0.795f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[14];
				break;
			case CROUCH_1: 
				torso.transform.localPosition = new Vector2 (0f, -1.680f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[4];
				break;
			case CROUCH_2: 
				torso.transform.localPosition = new Vector2 (0f, -1.600f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[4];
				break;
			case HAND_BACK_UP: 
				torso.transform.localPosition = new Vector2 (-0.161f, -0.697f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[7];
				break;
			case HAND_BACK_UP_WALK: 
				torso.transform.localPosition = new Vector2 (-0.161f, -0.662f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[7];
				break;
			case HAND_UP: 
				torso.transform.localPosition = new Vector2 (-0.099f, -0.693f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[17];
				break;
			case HAND_FRONT_UP: 
				torso.transform.localPosition = new Vector2 (0.42f, -0.700f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[8];
				break;
			case HAND_FRONT_BACK: 
				torso.transform.localPosition = new Vector2 (-0.346f, -0.693f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[19];
				break;
			case HAND_FRONT_BACK_WALK: 
				torso.transform.localPosition = new Vector2 (-0.394f, -0.693f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[19];
				break;
			case HAND_FRONT_BACK2: 
				torso.transform.localPosition = new Vector2 (-0.553f, -0.693f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[23];
				break;
			case HAND_FRONT_MID: 
				torso.transform.localPosition = new Vector2 (-0.062f, -0.693f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[9];
				break;
			case HAND_FRONT: 
				torso.transform.localPosition = new Vector2 (0.229f, -0.693f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[16];
				break;
			case HAND_FRONT_DOWN: 
				torso.transform.localPosition = new Vector2 (0.395f, -0.942f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[11];
				break;
			case HAND_DOWN: 
				torso.transform.localPosition = new Vector2 (0.194f, -1.330f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[18];
				break;
			case HAND_BACK_DOWN: 
				torso.transform.localPosition = new Vector2 (0.042f, -0.936f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[12];
				break;
			case HAND_BACK_DOWN_WALK: 
				// The y offset comes to -0.9.
				torso.transform.localPosition = new Vector2 (0.097f, -0.866f + -0.034f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[20];
				break;
			case DIED: 
				torso.transform.localPosition = new Vector2 (-1.550f, -1.770f);
				torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[13];
				break;
		}

		previousSprite = currentSprite;
	}

}
