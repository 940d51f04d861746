/// <summary>
/// Warrior base.
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class WarriorBase : MonoBehaviour
{
    public float animSpeed;
    public float moveSpeed;
    public float attackSpeed;
    protected bool crouch;
    protected Animator anim;
    // Player attributes
    public bool pressedUp, pressedMed, pressedDwn;
    protected bool hitUp, hitMed, hitDwn;
    public bool isDefUp, isDefMed, isDefDwn;
    protected bool animWalkingInIdle = false;
    protected bool includeFakeInRandom = false;
    protected bool useDefenseHelper;
    protected bool rememberLastHurt;
    protected int lastHurtHit;
    protected bool defendLowerLife;
    public float distanceForValidAttack;
    public bool isHurt1, isHurt2;
    protected bool isInsideDistance;
    protected bool immunity;
    protected bool canRecieveFatality;
    public int weaponsAttackPower;
    public int shieldsDefensePower;
    public int opponentsAttackPower;
    protected int opponentsDistForValidAttack;
    public int lifeMaxUp, lifeMaxMed, lifeMaxDwn;
    public int lifeUp, lifeMed, lifeDwn;
    protected int defense = 0;
    protected bool canAttack, canDefend;
    public bool isDeath;
    protected int randomAction;
    // Attack&Defense AI attributes
    public float currentTimeForAttack = 0, currentTimeForDefend = 0;
    public float waitTimeForAttack, waitTimeForDefend;
    protected string AttackPattern;
    protected string DefensePattern;
    protected string[] AttackPatternArray;
    protected string[] DefensePatternArray;
    protected int currentAtkPatternIdx = 0, currentDefPatternIdx = 0;
    //
    protected bool weaponNotBounce;
    protected bool backAndFoward;
    //
    protected Text lifeUpText, lifeMedText, lifeDwnText;
    protected GameObject statusText;
    protected GameObject shield, weapon, helmet, torso, legs, blood, sparks;
    protected GameObject defenseHelper;
    public GameManager.ScriptedActEnum scriptedact;
    //
    protected GameManager.EnemyAI enemyIA;
    //
    [HideInInspector]
    public int coinsToDrop;
    protected GameManager.Difficulty difficulty;
	// flags to FATALITIES
	public bool SlicedUp, SlicedMed, SlicedDwn,
				diedFatalityUp, diedFatalityMed, diedFatalityDwn;
    [HideInInspector]
	public bool hasHelmetArmor = true,
				hasTorsoArmor = true,
				hasLegsArmor = true;
    protected bool canMove = true;
    public int enemyRank = 0;
    public float StayBackCounter = 0f;
	// true the is the attack animation is ended
	public bool currentAttackEnded = true;
    public int handicap = 2;

	public void Init()
	{
        hitUp = hitMed = hitDwn = false;
        isDefUp = isDefMed = isDefDwn = false;
		// true when the actor is hurt
		isHurt1 = isHurt2 = false;
		
		// get life max for each zone
		lifeUp = lifeMaxUp;
		lifeMed = lifeMaxMed;
		lifeDwn = lifeMaxDwn;

		// convert the string to a array of string with the split ',' character
		if(AttackPattern != null && AttackPattern.Length > 0)
			AttackPatternArray = AttackPattern.Split(',');
		if(DefensePattern != null && DefensePattern.Length > 0)
			DefensePatternArray = DefensePattern.Split(',');

        // The player's stats come from GameManager and PlayerPrefs, not from the inspector, and
        // this overrides the lifeMax copies made above. In story mode, life is read from the
        // values saved when the last scene was left.
        if (name.Contains("Player"))
        {
            if (!GameManager.IsGameModeColiseum)
            {
                weaponsAttackPower = GameManager.AttackLevel[GameManager.currentSwordShieldLevel];
                lifeMaxUp = GameManager.HelmetLevel[GameManager.currentHelmetLevel];
                lifeMaxMed = GameManager.TorsoLevel[GameManager.currentTorsoLevel];
                lifeMaxDwn = GameManager.LegsLevel[GameManager.currentLegsLevel];
                lifeUp = PlayerPrefs.GetInt("CurrentLifeUp");
                lifeMed = PlayerPrefs.GetInt("CurrentLifeMed");
                lifeDwn = PlayerPrefs.GetInt("CurrentLifeDwn");
            }
            else
            {
                weaponsAttackPower = GameManager.AttackColiseumWeapon[GameManager.currentColiseumWeapon];
                lifeMaxUp = GameManager.ClassLife[GameManager.currentClass];
                lifeMaxMed = GameManager.ClassLife[GameManager.currentClass];
                lifeMaxDwn = GameManager.ClassLife[GameManager.currentClass];
                // This check is always true inside the coliseum branch, so coliseum fights always
                // start at full life.
                if (GameManager.IsGameModeColiseum)
                {
                    lifeUp = lifeMaxUp;
                    lifeMed = lifeMaxMed;
                    lifeDwn = lifeMaxDwn;
                }
            }
        }

		// LIONBEAST fighters have no shield, weapon, armour or helper children, so these lookups
		// are skipped for them.
		if (enemyIA != GameManager.EnemyAI.LIONBEAST)
        {
			GetShield();
			GetWeapon();
			GetArmor();
			GetDefenseHelper();
		}
        
		GetLifeMeters();

		// convert the script-property to the animation-property
		anim.SetFloat("AttackSpeed", attackSpeed);
		anim.speed = attackSpeed;
        // reset the scriptedActions
        scriptedact = GameManager.ScriptedActEnum.NONE;
        // the opponent has zero attack power... the fight becomes boring
        if (opponentsAttackPower == 0)
            opponentsAttackPower = 1;
        if (shieldsDefensePower == 0)
            shieldsDefensePower = 1;

	}




	// GET THE SHIELD GAMEOBJECT AND THE SPRITE
	public GameObject GetShield()
	{
        // get the shield gameobject! always need to do this
        this.shield = this.transform.Find("Shield").gameObject;
		if (!GameManager.IsGameModeColiseum)
        { // get the player's shield image 
			if (this.name.Contains("Player"))
				this.shield.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Shields/playerShields")[GameManager.currentSwordShieldLevel];
		}
        // the player is fighting on the colesium -> set the enemie's shields
        else if (this.name.Contains("Player"))
            this.shield.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Shields/enemyShields")[GameManager.currentColiseumWeapon];
	
        return this.shield;
	}
    // GET THE WEAPON GAMEOBJECT AND THE SPRITE
    public void GetWeapon()
    {
        // get the weapon gameobject
        this.weapon = this.transform.Find("Weapon").gameObject;
        if (!GameManager.IsGameModeColiseum)
        // get the player's weapon image 
        {
            if (this.name.Contains("Player"))
                this.weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Weapons/playerSwords")[GameManager.currentSwordShieldLevel];
        }
        // the player is fighting on the colesium -> set the enemie's weapon
        else if (this.name.Contains("Player"))
            this.weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Weapons/enemyWeapons")[GameManager.weaponDictionary[GameManager.currentColiseumWeapon]];
    }
    // GET THE BODY ARMORS GAMEOBJECTS AND THEIR SPRITES
    public void GetArmor()
    {
        // By default the max armor level is 8
        // if it reaches level 8 the player start to get the spception, at this state we use another sprite list
        // but this new loaded sprite will have a gold color
        this.helmet = this.transform.Find("Helmet").gameObject;
        this.torso = this.transform.Find("Torso").gameObject;
        this.legs = this.transform.Find("Legs").gameObject;

        if (this.name.Contains("Player"))
        {
            // Levels 0 to 7 use sprite level+1. Level 8 and above reuse the sprites starting at 2
            // with a gold tint. Example: level 9 loads helmet3.
            if (GameManager.currentHelmetLevel < 8)
                this.helmet.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Helmets/helmet" + (GameManager.currentHelmetLevel + 1))[0];
            else
            {
                this.helmet.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Helmets/helmet" + ((GameManager.currentHelmetLevel - 8) + 2))[0];
                this.helmet.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);
            }

            if (GameManager.currentTorsoLevel < 8)
                this.torso.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Torsos/torso" + (GameManager.currentTorsoLevel + 1))[0];
            else
            {
                this.torso.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Torsos/torso" + ((GameManager.currentTorsoLevel - 8) + 2))[0];
                this.torso.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);
            }
                        
            if (GameManager.currentLegsLevel < 8)
                this.legs.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Legs/legs" + (GameManager.currentLegsLevel + 1))[0];
            else
            {
                this.legs.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Legs/legs" + ((GameManager.currentLegsLevel - 8) + 2))[0];
               this.legs.GetComponent<SpriteRenderer>().color = new Color32(218, 165, 32, 255);
            }        
            /// coliseum: get the player's armor -> the armor level will depend of the chosen class
            if (GameManager.IsGameModeColiseum)
            {
                this.helmet.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Helmets/helmet" + (GameManager.currentClass % 5 + 1))[0];
                this.torso.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Torsos/torso" + (GameManager.currentClass % 5 + 1))[0];
                this.legs.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Armor/Legs/legs" + (GameManager.currentClass % 5 + 1))[0];

                Color c = Color.white;
                if (GameManager.currentClass >= 5)
                {
                    c = new Color32(218, 165, 32, 255);
                }
                if (GameManager.currentClass >= 10)
                {
                    c = new Color32(50, 50, 50, 255);
                }

                this.helmet.GetComponent<SpriteRenderer>().color =
                this.torso.GetComponent<SpriteRenderer>().color =
                this.legs.GetComponent<SpriteRenderer>().color = c;
            }
        }
        

        // disable the gameobjects if they are empty
        if (lifeUp == 0)
            this.helmet.GetComponent<SpriteRenderer>().enabled = false;
        if (lifeMed == 0)
            this.torso.GetComponent<SpriteRenderer>().enabled = false;
        if (lifeDwn == 0)
            this.legs.GetComponent<SpriteRenderer>().enabled = false;
    }
	// get the defense helper gameobject 
	public void GetDefenseHelper()
	{
		// get the defense helper gameobject only when it is used
		if(useDefenseHelper) 
			this.defenseHelper = this.transform.Find("DefenseHelper").gameObject;
	}
	// get the gameobject that represents the Life meters
	public void GetLifeMeters()
	{
	   // get the gameobjects of the meters inside the GameCanvas (lifemeters must be a child of the GameCanvas)
        this.lifeUpText = this.transform.Find("LifeTexts").transform.Find("LifeUpText").GetComponent<Text>();
        this.lifeUpText.text = lifeUp + "/" + lifeMaxUp;
		this.lifeMedText = this.transform.Find("LifeTexts").transform.Find("LifeMedText").GetComponent<Text>();
        this.lifeMedText.text = lifeMed + "/" + lifeMaxMed;
        this.lifeDwnText = this.transform.Find("LifeTexts").transform.Find("LifeDwnText").GetComponent<Text>();
        this.lifeDwnText.text = lifeDwn + "/" + lifeMaxDwn;
		// draw the lifemeters text as empty... as the character is dead
        if (lifeUp == 0)
            this.lifeUpText.color = Color.red;
        if (lifeMed == 0)
            this.lifeMedText.color = Color.red;
        if (lifeDwn == 0)
            this.lifeDwnText.color = Color.red;
	}
	// DEFINE the controls in the each os - keyboards, handheld, and the controller input
	public void GetJoystickInput()
	{
        // The vertical axis is split at ±0.55 into three bands, so exactly one defence zone is
        // always active and mid is the default at rest.
        Fake.DEFENSEUP = CrossPlatformInputManager.GetAxis("Vertical") > 0.55f ? true : false;
		Fake.DEFENSEMED = CrossPlatformInputManager.GetAxis("Vertical") >= -0.55f && CrossPlatformInputManager.GetAxis("Vertical") <= 0.55f ? true : false;
        Fake.DEFENSEDWN = CrossPlatformInputManager.GetAxis("Vertical") < -0.55f ? true : false;

        if (Mathf.Abs(CrossPlatformInputManager.GetAxis("Horizontal")) < 0.15f && !animWalkingInIdle)
            anim.SetFloat("Speed", 0);

        if (GameManager.DistanceFromClosestEnemy != Mathf.Infinity)
        {
            GameManager.distBetweenPlayerAndEnemy = GameManager.DistanceFromClosestEnemy;
            if(GameObject.Find("Enemy") != null)
                GameManager.RightMargin = GameObject.Find("Enemy").transform.position.x - 2.9f;
        }
        else
            GameManager.RightMargin = 0f;
        if (Application.loadedLevelName != "MULTIPLAYER")
        {
            // check the touch movement and scroll the background if it is in the center and the enemy was positioned
            if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
            {
                if (transform.position.x < GameManager.RightMargin && canMove)
                {
                    transform.position += transform.right * Time.deltaTime * moveSpeed;
                    anim.SetFloat("Speed", animSpeed);
                }
            } 
            if(CrossPlatformInputManager.GetAxis("Horizontal") < 0)
            {
                if (transform.position.x > GameManager.LeftMargin && canMove)
                {
                    transform.position += -transform.right * Time.deltaTime * moveSpeed;
                    anim.SetFloat("Speed", animSpeed);
                }
            }
        }
        // the player is on the left side
        else if (this.name.Contains("Player1"))
        {
            // the first player spawns
            if (GameObject.Find("Player2") == null)
                return;

            // In online play, Player1 stops 1.35 left of the centre line unless the opponent was
            // punished. In that case it may advance to 2.8 short of Player2.
            GameManager.RightMargin = -1.35f;
            // the opponent got punished!
            if (GameManager.MultiplayerOpponentPunished)
                GameManager.RightMargin = GameObject.Find("Player2").transform.position.x - 2.8f;

            if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
            {
                if (this.transform.position.x < GameManager.RightMargin)
                {
                    this.transform.position += this.transform.right * Time.deltaTime * moveSpeed;
                    this.anim.SetFloat("Speed", animSpeed);
                }
            }
            if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
            {
                if (this.transform.position.x > -7)
                {
                    this.transform.position += -this.transform.right * Time.deltaTime * moveSpeed;
                    this.anim.SetFloat("Speed", animSpeed);
                }
            }
        }
        // the player is on the right side
        else
        {
            GameManager.LeftMarginPlayer2 = 1.35f;
            // the opponent got punished!
            if (GameManager.MultiplayerOpponentPunished)
                GameManager.LeftMarginPlayer2 = GameObject.Find("Player1").transform.position.x + 2.8f;

            if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
            {
                if (this.transform.position.x < 7)
                {
                    this.transform.position += this.transform.right * Time.deltaTime * moveSpeed;
                    this.anim.SetFloat("Speed", animSpeed);
                }
            }
            if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
            {
                if (this.transform.position.x > GameManager.LeftMarginPlayer2)
                {
                    this.transform.position += -this.transform.right * Time.deltaTime * moveSpeed;
                    this.anim.SetFloat("Speed", animSpeed);
                }
            }
        }
	}

	// CHECK ALL INPUTS TO ATK AND DEF (touch - keyboards - controller)
	public void CheckInputATKDEF()
	{
		// call all methods to enable touch screen control
		GetJoystickInput();
        // atk start to charge...
        if(currentTimeForAttack > 0)
            currentTimeForAttack -= Time.deltaTime;

		// if can attack
        if (canAttack && currentAttackEnded && currentTimeForAttack <= 0)
        {
			// ON TOUCH BUTTONS
            pressedUp = CrossPlatformInputManager.GetButtonDown("AtkUp");
            pressedMed = CrossPlatformInputManager.GetButtonDown("AtkMed");
            pressedDwn = CrossPlatformInputManager.GetButtonDown("AtkDwn");

            // currentAttackEnded is cleared at once, so a press cannot be queued again until an
            // animation event calls notHitting*.
            if (pressedUp || pressedMed || pressedDwn)
                currentAttackEnded = false;

            // Networked fighters drive their animation through the RPC on every client, including
            // this one, so setting the animator here as well would double the trigger.
            if (GetComponent<PhotonView>() != null)
            {
                if (pressedUp)
                    GetComponent<PhotonView>().RPC("SetAttackInRemote", PhotonTargets.All, "AtkUp");
                if (pressedMed)
                    GetComponent<PhotonView>().RPC("SetAttackInRemote", PhotonTargets.All, "AtkMed");
                if (pressedDwn)
                    GetComponent<PhotonView>().RPC("SetAttackInRemote", PhotonTargets.All, "AtkDwn");
            }
            else
            {
                this.anim.SetBool("AtkUp", pressedUp);
                this.anim.SetBool("AtkMed", pressedMed);
                this.anim.SetBool("AtkDwn", pressedDwn);
            }
            pressedUp = pressedMed = pressedDwn = false;
        }
		// if can defend
		if(canDefend)
		{
            // get the defense inputs
            this.isDefUp = Fake.DEFENSEUP;
            this.isDefMed = Fake.DEFENSEMED;
            this.isDefDwn = Fake.DEFENSEDWN;

            if (this.isDefUp)
            {
                // position the shield in position to defend att the body
                this.shield.transform.localPosition = new Vector2(1, 1);
            }
            if (this.isDefMed)
            {
                // position the shield in position to defend att the body
                this.shield.transform.localPosition = new Vector2(1, 0);
            }
            if (this.isDefDwn)
            {
                // position the shield in position to defend att the body
                this.shield.transform.localPosition = new Vector2(1, -0.7f);
            }
            if (isDefUp == false && isDefMed == false && isDefDwn == false)
            {
                this.shield.transform.localPosition = new Vector2(0, 0);
            }

		}
	}
	public void DoPatternActionATKDEF()
	{
		// Attack!!
        currentTimeForAttack += Time.deltaTime;

		// if it doesn't have any activity on the defined time, do a random action
		this.randomAction = includeFakeInRandom ? Random.Range(1,7) : Random.Range(1,4);
		// iterate on a array of actions if the time reaches the defined time
        if(enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER
		   // end the attack-semi-circular
           && currentTimeForAttack >= waitTimeForAttack && canAttack && !currentAttackEnded && !GameManager.BounceIsRunning)
        {
            if(this.anim.GetBool("FakeUp") || this.anim.GetBool("FakeMed") || this.anim.GetBool("FakeDwn"))
            {
                currentAttackEnded = true;
            }
        }
        // A "-1" entry draws a random action, and any other entry must be a number, because it
        // goes through int.Parse on the feint check.
        if (currentTimeForAttack >= waitTimeForAttack && canAttack && currentAttackEnded)
		{
            currentAttackEnded = false;
			this.currentTimeForAttack = 0f;
            // AI - the pattern is not predefined
            if (this.AttackPatternArray[this.currentAtkPatternIdx] == "-1")
            {
                // For RUN_AND_ATTACK and LANCERUNNER, an attack is first armed as a Fake flag.
                // RunThroughScreenATKDEF turns it into the real attack once the fighter is within
                // range.
                this.anim.SetBool(enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER ? "AtkUp" : "FakeUp", this.randomAction == 1 ? true : false);
                this.anim.SetBool(enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER ? "AtkMed" : "FakeMed", this.randomAction == 2 ? true : false);
                this.anim.SetBool(enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER ? "AtkDwn" : "FakeDwn", this.randomAction == 3 ? true : false);
                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER)
                    this.anim.SetBool("FakeUp", this.randomAction == 4 ? true : false);
                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER)
                    this.anim.SetBool("FakeMed", this.randomAction == 5 ? true : false);
                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER)
                    this.anim.SetBool("FakeDwn", this.randomAction == 6 ? true : false);
                // A feint resets the timer straight away, so the next action follows a full wait
                // without waiting for an attack-end event.
                if (this.randomAction >= 4 && this.randomAction <= 6)
                    currentTimeForAttack = 0;
            }
            // the AI has predefined pattern
            else
            {
                // make the selected attack animation become true
                this.anim.SetBool(enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER ? "AtkUp" : "FakeUp", this.AttackPatternArray[this.currentAtkPatternIdx] == "1" ? true : false);
                this.anim.SetBool(enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER ? "AtkMed" : "FakeMed", this.AttackPatternArray[this.currentAtkPatternIdx] == "2" ? true : false);
                this.anim.SetBool(enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER ? "AtkDwn" : "FakeDwn", this.AttackPatternArray[this.currentAtkPatternIdx] == "3" ? true : false);
                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER)
                    this.anim.SetBool("FakeUp", this.AttackPatternArray[this.currentAtkPatternIdx] == "4" ? true : false);
                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER)
                    this.anim.SetBool("FakeMed", this.AttackPatternArray[this.currentAtkPatternIdx] == "5" ? true : false);
                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK && enemyIA != GameManager.EnemyAI.LANCERUNNER)
                    this.anim.SetBool("FakeDwn", this.AttackPatternArray[this.currentAtkPatternIdx] == "6" ? true : false);
                if (int.Parse(this.AttackPatternArray[this.currentAtkPatternIdx]) >= 4 && int.Parse(this.AttackPatternArray[this.currentAtkPatternIdx]) <= 6)
                    currentTimeForAttack = 0;
            }

            // A "0" entry ends the turn at once, so the pattern advances without waiting for an
            // animation.
            if (this.AttackPatternArray[this.currentAtkPatternIdx] == "0")
            {
                currentAttackEnded = true;
            }
            
            // the index is only changed when the pattern is different of random mode
            this.currentAtkPatternIdx++;
            // Reset the count of the attackPattern
            if (this.currentAtkPatternIdx == this.AttackPatternArray.Length)
                this.currentAtkPatternIdx = 0;
		}

		// Defend!!
        currentTimeForDefend += Time.deltaTime;
        this.randomAction = Random.Range(1, 4);

		if(currentTimeForDefend >= waitTimeForDefend && canDefend)
        {
            // after changed the action reset the timer
			this.currentTimeForDefend = 0.0f;

            // AI - the pattern is not predefined
            if (this.DefensePatternArray[this.currentDefPatternIdx] == "-1")
            {
                this.isDefUp = this.randomAction == 1;
                this.isDefMed = this.randomAction == 2;
                this.isDefDwn = this.randomAction == 3;
            }
            // the AI has predefined pattern
            else
            {
                // set the state of the defense based on the selected pattern
                this.isDefUp = this.DefensePatternArray[this.currentDefPatternIdx] == "1" ? true : false;
                this.isDefMed = this.DefensePatternArray[this.currentDefPatternIdx] == "2" ? true : false;
                this.isDefDwn = this.DefensePatternArray[this.currentDefPatternIdx] == "3" ? true : false;
            }

            // throw the fishing net
            if (enemyIA == GameManager.EnemyAI.NETFIGHTER)
            {
                if (this.isDefUp)
                {
                    if(this.transform.Find("Shield").GetComponent<fishingNet>().netIsInTheAir)
                        return;

                    this.shield.transform.localPosition = new Vector2(1, 1);

                    // get the Y velocity and reset it before propelling the shield
                    Vector3 shieldSpeedValue = this.shield.GetComponent<Rigidbody2D>().velocity;
                    shieldSpeedValue.y = 0;
                    this.shield.GetComponent<Rigidbody2D>().velocity = shieldSpeedValue;
                    this.shield.GetComponent<Rigidbody2D>().isKinematic = false;
                    this.shield.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-80, -180), 500));

                    GameManager.Notifications.PostNotification(this, "ThrowingFishingNet");
                    // After a throw, the defence flags copy the attack flags, so the fighter stays
                    // open unless it is also attacking.
                    this.isDefUp = this.hitUp;
                    this.isDefMed = this.hitMed;
                    this.isDefDwn = this.hitDwn;
                }
            }
            else if (enemyIA != GameManager.EnemyAI.LONGSHIELDED)
			{
				if(isDefUp)
				{
                    this.shield.transform.localPosition = new Vector2(1, 1);
                }
                if(isDefMed)
				{
                    this.shield.transform.localPosition = new Vector2(1, 0);
                }
                if(isDefDwn)
				{
                    this.shield.transform.localPosition = new Vector2(1, -0.7f);
                }
            }
            // long shielded(special)
            else if (isDefUp || isDefMed || isDefDwn)
			{
				// position the shield inside the parent
                this.shield.transform.localPosition = new Vector2(1, 0);
                // place the collider
                this.isDefUp = this.isDefMed = this.isDefDwn = true;
			}

			// the enemy is Mid Shielded in special
			if(enemyIA == GameManager.EnemyAI.MIDSHIELDED)
			{
				this.isDefMed = true;
			}
			// the enemy is Hero Shielded in special
			if(enemyIA == GameManager.EnemyAI.NOSHIELD)
			{
				this.isDefUp = this.isDefMed = this.isDefDwn = false;
			}

			// if there isn't movement, remove the shield from sight
            if (isDefUp == false && isDefMed == false && isDefDwn == false && enemyIA != GameManager.EnemyAI.NETFIGHTER)
            {
                this.shield.transform.localPosition = new Vector2(0, 0);
            }

			// iterate with the index the list of actions
			this.currentDefPatternIdx++;
			// Reset the count of the DefPattern
			if(this.currentDefPatternIdx == this.DefensePatternArray.Length)
				this.currentDefPatternIdx = 0;
		}
	}
	public void PositionDefenseHelper(object sender)
	{
        // The helper ignores notifications whose sender string contains this fighter's own name,
        // so it only reacts to the opponent.
        if (this.defenseHelper == null || sender.ToString().Contains(this.name)) return;

		this.defenseHelper.GetComponent<SpriteRenderer>().enabled = true;
		// The action codes 1/4, 2/5 and 3/6 mark the same zone for an attack and its feint, so the
		// helper also points at feints.
		if(GameManager.EnemyCurrentAction == (int)Action.Up || GameManager.EnemyCurrentAction == 4)
		{
            this.defenseHelper.transform.localPosition = new Vector2(0, 1);// Up
		}
		else if(GameManager.EnemyCurrentAction == (int)Action.Middle || GameManager.EnemyCurrentAction == 5)
		{
			this.defenseHelper.transform.localPosition = new Vector2(0, 0);// Med
		}
		else if(GameManager.EnemyCurrentAction == (int)Action.Down || GameManager.EnemyCurrentAction == 6)
		{
			this.defenseHelper.transform.localPosition = new Vector2(0, -1);// Dwn
		}
        else
        {
            this.defenseHelper.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	// When an Animation event test this method will pass the current sprite of the animation to the clone
	public void SetCloneSprite(int spriteNumber)
	{
		if(!this.transform.parent.GetComponent<SpriteRenderer>())
        	return;
        
		Sprite[] sprs;
		// The sprite name is expected to contain '_'. If it does not, IndexOf returns -1 and
		// Substring throws.
		string pathSpriteName = this.transform.parent.GetComponent<SpriteRenderer>().sprite.name.Substring(0,this.transform.parent.GetComponent<SpriteRenderer>().sprite.name.IndexOf('_'));
        sprs = Resources.LoadAll<Sprite>(pathSpriteName);
		// set the clone sprites
		this.transform.Find("Clone").gameObject.GetComponent<SpriteRenderer>().sprite = sprs[spriteNumber];
    }

	// Set the calls of the combat animation based on the situation of the combat
	public void ShowHurtOrDeathAnimations()
	{
        currentAttackEnded = true;
		// animations of the enemy
        if(enemyIA != GameManager.EnemyAI.NOSHIELD)
			this.anim.SetBool("Hurt1", isHurt1);
		if (enemyIA != GameManager.EnemyAI.NOSHIELD)
			this.anim.SetBool("Hurt2", isHurt2);
		// animations of the player
        if (this.name.Contains("Player"))
        {
			this.anim.SetBool("Hurt1", isHurt1);
			this.anim.SetBool("Hurt2", isHurt2);
            this.anim.SetBool("Death2", this.isDeath);
        }
		// only do the final death animation when the enemy has not fatality flags
        else
            this.anim.SetBool("Death1", this.isDeath && (!canRecieveFatality || GameManager.Chapter == 1) && !GameManager.IsGameModeColiseum);
		
        // reset the timer to make the enemy ready to defend again
        if (isHurt1 || isHurt2)
        {
            if (enemyIA != GameManager.EnemyAI.LIONBEAST)
                currentTimeForAttack = 0;
        }
	}
    // reset the hurt animation
    public void ResetHurtAnimation()
    {
        this.isHurt1 = this.isHurt2 = false;
        this.anim.SetBool("Hurt1", this.isHurt1);
        this.anim.SetBool("Hurt2", this.isHurt2);
    }

	// movement to all sides
	public void EnemyMoveForwardBackward()
	{
		if (!this.canMove || this.isDeath) return;

		this.anim.SetFloat("Speed", 0.35f);
		if(backAndFoward)
			transform.position += transform.right * 1.5f * Time.deltaTime;// MOVE RIGHT
		if(!backAndFoward)
		{
			if(transform.position.x > GameObject.Find("Player").transform.position.x + 2.9f)
				transform.position += transform.right * -1.5f * Time.deltaTime;	// MOVE LEFT
		}
		// The patrol turns around between x 0 and 3, and stops advancing 2.9 units in front of the
		// player.
		if(transform.position.x >= 3.0f)
			backAndFoward = false;
		if(transform.position.x <= 0f)
			backAndFoward = true;
	}
	public void Berserk()
	{
		if (!canMove) return;

		this.anim.SetFloat("Speed", 0.5f);
		if(backAndFoward)
			transform.position += transform.right * 1.5f * Time.deltaTime;// MOVE RIGHT
		if(!backAndFoward)
		{
			if(transform.position.x > GameObject.Find("Player").transform.position.x + 2.9f)
				transform.position += transform.right * -1.5f * Time.deltaTime;	// MOVE LEFT
		}
		// Berserk attacks only while moving toward the player.
		canAttack = !backAndFoward ? true : false;
		if(transform.position.x >= 3.0f)
			backAndFoward = false;
		if(transform.position.x <= 0.5f)
			backAndFoward = true;
	}
    public void Persecute()
    {
		if (!this.canMove) return;

		this.anim.SetFloat("Speed", 1f);// ENTERING THE EVENT

        // MOVE LEFT
        if (transform.position.x >= GameObject.Find("Player").transform.position.x + 2.9f)
            transform.position += transform.right * -1.5f * Time.deltaTime;
    }
	public void Evade()
	{
		if (!canMove) return;

        this.anim.SetFloat("Speed", 1f);
        // PlAYER IS GOING BACK, RUN FOWARD
        backAndFoward = GameManager.PlayerCurrentAction == 7 ? true : false;
        // FACING THE AWAY PLAYER
        if(backAndFoward)
		if(transform.position.x <= 3.0f)
			transform.position += transform.right * 6f * Time.deltaTime;// MOVE RIGHT
        // FACING THE THE PLAYER
        if (!backAndFoward)
        {
            if(transform.position.x > GameObject.Find("Player").transform.position.x + 3.5f)
                transform.position += transform.right * -3f * Time.deltaTime;	// MOVE LEFT
        }
        // REALLY NEAR OF THE AWAY PLAYER, RUN FAST + FOWARD
        if(transform.position.x <= GameObject.Find("Player").transform.position.x + 3.5f)
            if(transform.position.x <= 3.0f)
                transform.position += transform.right * 3f * Time.deltaTime;// MOVE RIGHT
    }
	public void LionBeast()
	{
		if (!canMove) return;

		animWalkingInIdle = true;
		this.anim.SetFloat("Speed", 1f);// ENTERING THE EVENT
		if(this.hitUp || this.hitMed)
			backAndFoward = false;
		if(this.hitDwn)
			backAndFoward = true;
		// GO BACK
		if(backAndFoward)
		if(transform.position.x <= 4.0f)
			transform.position += transform.right * 6f * Time.deltaTime;// MOVE RIGHT
		// GET CLOSE TO THE PLAYER
		if(!backAndFoward)
		{
            if (transform.position.x > GameObject.Find("Player").transform.position.x + 1.2f)
                 transform.position += transform.right * -3f * Time.deltaTime;	// MOVE LEFT
		}
	}
	public void RunThroughScreenATKDEF()
	{
		this.anim.SetFloat("Speed", 1f);
		// The run speed grows with progress. Example: Chapter 2, Scene 3 gives 4 + 0.2 + 0.6 = 4.8
		// units per second.
		this.transform.position += -this.transform.right * Time.deltaTime * (4f + GameManager.Chapter * 0.1f + GameManager.Scene * 0.2f);
		// if the character is in the middle of the screen, attack
        float distToStartAttack = enemyIA == GameManager.EnemyAI.RUN_AND_ATTACK ? 6 : 10;
		if(Vector3.Distance(this.transform.position, GameObject.Find("Player").transform.position) <= distToStartAttack && this.canAttack)
		{
			this.currentAttackEnded = false;
			this.canAttack = false;
            // make the pranched attack animation true
            this.anim.SetBool("AtkUp", this.anim.GetBool("FakeUp"));
            this.anim.SetBool("FakeUp", false);
            this.anim.SetBool("AtkMed", this.anim.GetBool("FakeMed"));
            this.anim.SetBool("FakeMed", false);
            this.anim.SetBool("AtkDwn", this.anim.GetBool("FakeDwn"));
            this.anim.SetBool("FakeDwn", false);
            // Setting the pattern entry that armed the attack (the index has already moved past
            // it) to "0" stops the armed attack from being rearmed on the next pass.
            this.AttackPatternArray[(this.currentAtkPatternIdx + this.AttackPatternArray.Length - 1) % this.AttackPatternArray.Length] = "0";
		}
        // remove the Enemy from the stack, the Kamikaze already attacked
        if (transform.position.x < GameManager.LeftMargin - 3)
        {
            GameManager.Notifications.PostNotification(GetInstanceID(), "Destroy");
        }
	}
	// HIT / DAMAGE
	public void ClearHit()
	{
        hitUp = hitMed = hitDwn = false;
	}
    public void ClearDefense()
    {
        isDefUp = isDefMed = isDefDwn = false;
        // The defence flags follow the animator's Def booleans, not the input.
        isDefUp = anim.GetBool("DefUp");
        isDefMed = anim.GetBool("DefMed");
        isDefDwn = anim.GetBool("DefDwn");
    }
	// check the life of the character
    public void Damage()
    {
        // The early return means a second negative-life call does not repeat the death effects,
        // sounds or rank changes.
        if (isDeath)
            return;
        // enemy message
        if (name != "Player" && lifeUp > 0 && lifeMed > 0 && lifeDwn > 0)
        {// randomly post messages
            System.Random rand = new System.Random();
            if (rand.Next(10) >= 7)
            {
                GameManager.Notifications.PostNotification(
                    Messages.GetRandomEnemyWasHitMessage(GameManager.Scene, GameManager.Chapter, GameManager.EnemyCurrentIndex), "EnemyMessage");
            }
        }
        // if life down go to 0 die!
        if (lifeUp < 0 || lifeMed < 0 || lifeDwn < 0)
        {
            isDeath = true;
            anim.SetBool("AtkUp", false);
            anim.SetBool("AtkMed", false);
            anim.SetBool("AtkDwn", false);
            canAttack = canDefend = canMove = false;
            isDefUp = isDefMed = isDefDwn = false;
            // The slow motion is 0.6 for an enemy death and is lowered to 0.35 right after for the
            // player. PlayVictoryAnimation sets timeScale back to 1.
            Time.timeScale = 0.6f;

            if (name.Contains("Player"))
            {
                Time.timeScale = 0.35f;
                // Deactivate the Shield
                if (this.shield != null)
                    this.shield.SetActive(false);
				// Don't hit the collider of the career
				if (GetComponent<Collider2D>())
					GetComponent<Collider2D>().enabled = false;
				// get the Rigidbody and activate the gravity to this character
				if (GetComponent<Rigidbody2D>())
					GetComponent<Rigidbody2D>().isKinematic = false;
                // reset the shield
                ClearDefense();
                // indefnite combat stay (the endless game-mode)
                GameManager.isPlayerAlive = false;
                // update the counter
                GameManager.killedBySameEnemy++;
                GameManager.Notifications.PostNotification(this, "StopScrollBG");

                // Colesium: if the player is used by another client for fight another real player
                // only the player wins get the points and popup points
                if (!GameManager.IsGameModeColiseum)
                {
                    GameManager.Notifications.PostNotification(
                        Messages.GetRandomPlayerWasKillMessage(GameManager.Scene, GameManager.Chapter, GameManager.EnemyCurrentIndex), "EnemyMessage");
                }
                else if (Application.loadedLevelName == "MULTIPLAYER")
                {
                    // the player is controlled by network -> send a unrealiable rpc command to increment the counter
                    // and send it back triggering the combat win by own methods
                    if (GetComponent<PlayerBase>().isControllable)
                    {
                        // The wager is a random 25% to 50% of the loser's coins, rounded up.
                        // Example: 100 coins at a factor of 0.3 gives 30. The same value is
                        // applied locally as a loss and sent to the other clients as their win, so
                        // both sides settle on one number.
                        int winPoints = Mathf.CeilToInt(UnityEngine.Random.Range(0.25f, 0.5f) * GameManager.Coins);
                        GetComponent<PlayerBaseNetwork>().CombatLose(winPoints);
                        GetComponent<PhotonView>().RPC("CombatWin", PhotonTargets.Others, winPoints, " VICTORY!");
                    }
                }
                // single player: set the rank points based on the difference between ranks
                else
                {
                    // get the points between
                    GameManager.RankDifference = GameManager.PlayerRank - GameObject.Find("Enemy").GetComponent<EnemyBase>().enemyRank;
                    // the difference is negative means that the player has less points than the enemy
                    if (GameManager.RankDifference < 0)
                    {
                        GameObject.Find("ACTION").GetComponent<GUIText>().text =
                            "<color=#FF0000FF>Rank DOWN by " + GameManager.RankDifference + "</color>";
                        GameManager.PlayerRank -= GameManager.RankDifference;
                    }
                }
                // game sound - enable or disable sound
                if (!GameManager.SFXOFF)
                    AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/Died"), transform.position);
            }
            else if (name != "Player" && GameManager.Chapter == 1)
            {
                // game sound - enable or disable sound
                if (!GameManager.SFXOFF)
                    AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordCritical"), transform.position);
                if (!GameManager.SFXOFF)
                    AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/hurtEnemy4"), transform.position);

                // disable all events from colliders
                DropShield();
                immunity = true;
                //
                GameManager.killedBySameEnemy = 0;
                GameManager.Notifications.PostNotification(this, "DisablePlayerAction");
                GameManager.Notifications.PostNotification(this, "DisableEnemyAction");
                GameManager.Notifications.PostNotification(
                    Messages.GetEnemyWasDefeatedMessage(GameManager.Scene, GameManager.Chapter, GameManager.EnemyCurrentIndex), "EnemyMessage");
            }
            else if (name != "Player" && GameManager.Chapter > 1)
            {
                DropCoin();
                immunity = true;
                GameManager.Notifications.PostNotification(
                    Messages.GetRandomEnemyWasKillMessage(GameManager.Scene, GameManager.Chapter, GameManager.EnemyCurrentIndex), "PlayerMessage");
            }
        }
    }
    // but the attack is blocked
    public void AttackBlocked()
    {
        defense++;
        ShowStatus("Block");
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);
        // shake the shield -> vibrating effect
        if (name.Contains("Player"))
            GameManager.Notifications.PostNotification(this, "ShakeShieldPlayer");
        if (!name.Contains("Player"))
            GameManager.Notifications.PostNotification(this, "ShakeShieldEnemy");
        // sparks
        GameObject sparksObj = name.Contains("Player") ? GameManager.sparksFromPlayer : GameManager.sparksFromEnemy;
        // One shared sparks object per side is moved onto whichever fighter blocked.
        sparksObj.transform.parent = this.transform;
        if (isDefUp)
            sparksObj.transform.localPosition = new Vector2(1, 1);
        if (isDefMed)
            sparksObj.transform.localPosition = new Vector2(1, 0);
        if (isDefDwn)
            sparksObj.transform.localPosition = new Vector2(1, -0.7f);
        // 
        sparksObj.GetComponent<ParticleSystem>().Emit(5);
    }
    // scale life meters while it is recieving damage and change the scale slowly back to normal
    public void ChangeLifeMetersScaleColor(Text lifeText, int life, int lifeMax, bool isHurt)
    {
        if(lifeUp > 0)
            lifeUpText.color = this.name.Contains("Player") ? Color.white : Color.black;
        if(lifeMed > 0)
            lifeMedText.color = this.name.Contains("Player") ? Color.white : Color.black;
        if(lifeDwn > 0)
            lifeDwnText.color = this.name.Contains("Player") ? Color.white : Color.black;
        // lifemeter of the lion like description
        if (enemyIA == GameManager.EnemyAI.LIONBEAST)
        {
            // make any life translate that any life is zero but (one life value is different of zero)
            if (lifeUp <= 0 || lifeMed <= 0 || lifeDwn <= 0)
            {
                lifeUp = 0;
                lifeMed = 0;
                lifeDwn = 0;
            }
            if (lifeUp >= 0)
                lifeUpText.text = lifeUp + "/" + lifeMaxUp;
            // draw the lifemeters text as empty... as the character is dead
            if (lifeUp <= 0)
            {
                lifeUpText.color = Color.red;
                lifeUpText.GetComponent<Outline>().effectColor = new Color(0, 0, 0, 0);
            }
        }
        // only one type of lifemeter is active
        else
        {
            // All meters are hidden at size 0, and only the hurt zone is shown again, at size 1.
            lifeUpText.fontSize = lifeDwnText.fontSize = lifeMedText.fontSize = 0;
            if (isHurt)
            {
                lifeText.fontSize = 1;
            }
            if (life >= 0)
                lifeText.text = life + "/" + lifeMax;

			// draw the lifemeters text as empty... as the character is dead
			if(life <= 0)
			{
			  lifeText.color = Color.red;
			  lifeText.GetComponent<Outline>().effectColor = new Color(0,0,0,0);
			}
        }

    }

    // recieve all hits (defense or attack)
    public void HitUp()
    {
        if (immunity) return;

        if (hitUp)
        {
            sparks = Instantiate(Resources.Load<GameObject>("Sparks/Sparks"));
            sparks.transform.parent = this.transform;
            sparks.transform.localPosition = new Vector2(2, 1);
            Destroy(sparks.gameObject, 3f);
            // post a notification back
            if (name.Contains("Player"))
                GameManager.Notifications.PostNotification(name, "PlayerDefendedUp");
            if (name == "Enemy")
                GameManager.Notifications.PostNotification(this, "EnemyDefendedUp");
            // game sound - enable or disable sound
            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);
        }
        // if it contain the defense in the right position, deflect the attack automatically
        else if (isDefUp)
        {
            AttackBlocked();
            // post a notification back
            if (name.Contains("Player"))
                GameManager.Notifications.PostNotification(name, "PlayerDefendedUp");
            if (name == "Enemy")
                GameManager.Notifications.PostNotification(this, "EnemyDefendedUp");
        }
        // if not, recieve the damage
        else
        {
            if (!name.Contains("Player") && !GameManager.IsGameModeColiseum)
            {
                // This changes opponentsAttackPower itself, not a local copy, so the level bonus
                // is added again on every unblocked hit this character takes.
                opponentsAttackPower += (int)GameManager.PlayerScore["LevelDamageUP"];
            }
            // If you don't have any armor inside of the zone you will be hurt
            if (lifeUp == 0)
            {
                lifeUp -= opponentsAttackPower;
                Damage();
            }

            // remember your last defense before you hit by forcing the at the point you had got hit
            // but don't use this while your defending! It will go back the way you are defending
            if (rememberLastHurt && lastHurtHit == 1)
            {
                shield.transform.localPosition = new Vector2(1, 1);
                AttackBlocked();
                currentTimeForDefend = 0;
                return;
            }

            // HurtUp Animation turned on for 1 seconds
            isHurt1 = true;
            InstantiateBlood();
            blood.transform.localPosition = new Vector3(0, 1);

			// if the attack power is higher than the life, show only the remaining life
            int attackPower = opponentsAttackPower > lifeUp ? lifeUp : opponentsAttackPower;
            // Only non-players remember their last hurt zone, so rememberLastHurt has no effect
            // for the player.
            if (name != "Player")
                lastHurtHit = 1;
            // subtract the life val
            lifeUp -= opponentsAttackPower;
            // Lifeup can't go to negative value
            if (lifeUp < 0)
                lifeUp = 0;
            // make the Lifemeter value bounce
            ChangeLifeMetersScaleColor(lifeUpText, lifeUp, lifeMaxUp, isHurt1);
            // life down -> disable the bodyArmor gameobject
            if (lifeUp == 0 && hasHelmetArmor)
            {
                DropHelmet();
                hasHelmetArmor = false;
                GameManager.Notifications.PostNotification(this, "ChangeHasHelmetArmor");
            }
            // Status
            ShowStatus("-" + attackPower.ToString());
            // you are dealing with an enemy: make the enemy do a fainting defense (if this merthod accours more than 1x before the update starts)
            if (name != "Player")
            {
                if (attackPower > 0)
                    GameManager.HitUpCounter += attackPower;
                GameManager.Notifications.PostNotification(this, "IncrementEnemyHandicap");
            }
            // make enemy lose its handicap if the player hits it (it can only recieve one zero at a time)
            else
            {
                GameManager.Notifications.PostNotification(this, "DecrementEnemyHandicap");
            }
        }
    }
    public void HitMed()
    {
        if (immunity) return;

        if (hitMed)
        {
            sparks = Instantiate(Resources.Load<GameObject>("Sparks/Sparks"));
            sparks.transform.parent = this.transform;
            sparks.transform.localPosition = new Vector2(2, 0);
            Destroy(sparks.gameObject, 3f);
            // post a notification back
            if (name.Contains("Player"))
                GameManager.Notifications.PostNotification(name, "PlayerDefendedMed");
            if (name == "Enemy")
                GameManager.Notifications.PostNotification(this, "EnemyDefendedMed");
            // game sound - enable or disable sound
            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);
        }
        // if it contain the defense in the right position, deflect the attack automatically
        else if (isDefMed)
        {
            AttackBlocked();
            // post a notification back
            if (name.Contains("Player"))
                GameManager.Notifications.PostNotification(this, "PlayerDefendedMed");
            if (name == "Enemy")
                GameManager.Notifications.PostNotification(this, "EnemyDefendedMed");
        }
        // if not, recieve the damage
        else
        {
            if (!name.Contains("Player") && !GameManager.IsGameModeColiseum)
            {
                opponentsAttackPower += (int)GameManager.PlayerScore["LevelDamageMED"];
            }
            // If you don't have any armor inside of the zone you will be hurt
            if (lifeMed == 0 && enemyIA != GameManager.EnemyAI.LIONBEAST)
            {
                lifeMed -= opponentsAttackPower;
                Damage();
            }
            // if you are between a unique shield desc the upzone damage
            if (lifeUp == 0 && enemyIA == GameManager.EnemyAI.LIONBEAST)
            {
                lifeUp -= opponentsAttackPower;
                Damage();
            }

            // remember your last defense before you hit by forcing the at the point you had got hit
            // but don't use this while your defending! It will go back the way you are defending
            if (rememberLastHurt && lastHurtHit == 2)
            {
                shield.transform.localPosition = new Vector2(1, 0);
                AttackBlocked();
                currentTimeForDefend = 0;
                return;
            }

            // HurtMed Animation turned on for 1 seconds
            isHurt2 = true;
            InstantiateBlood();
            blood.transform.localPosition = new Vector3(0, 0);

			// if the attack power is higher than the life, show only the remaining life
            int attackPower = opponentsAttackPower > lifeMed ? lifeMed : opponentsAttackPower;
			if(!name.Contains("Player"))
                lastHurtHit = 2;
            // on Lion beast description, the hit directs to the UP zone, if this is MED
            if (enemyIA == GameManager.EnemyAI.LIONBEAST)
            {
                lifeUp -= opponentsAttackPower;
            }
            if (enemyIA != GameManager.EnemyAI.LIONBEAST)
            {
                lifeMed -= opponentsAttackPower;
            }
            // Lifeup can't go to negative value
            if (lifeMed < 0)
                lifeMed = 0;
            // make the Lifemeter value bounce
            ChangeLifeMetersScaleColor(lifeMedText, lifeMed, lifeMaxMed, isHurt2);
            // life down -> disable the bodyArmor gameobject
            if (lifeMed == 0 && hasTorsoArmor)
            {
                DropTorso();
                hasTorsoArmor = false;
                GameManager.Notifications.PostNotification(this, "ChangeHasTorsoArmor");
            }
            // Status
            ShowStatus("-" + attackPower.ToString());
            // you are dealing with an enemy: make the enemy do a fainting defense (if this merthod accours more than 1x before the update starts)
            if (!name.Contains("Player"))
            {
				if (attackPower > 0)
                	GameManager.HitMedCounter += attackPower;
                GameManager.Notifications.PostNotification(this, "IncrementEnemyHandicap");
            }
            // make enemy lose its handicap if the player hits it (it can only recieve one zero at a time)
            else
            {
                GameManager.Notifications.PostNotification(this, "DecrementEnemyHandicap");
            }
        }
    }
    public void HitDwn()
    {
        if (immunity) return;

        if (hitDwn)
        {
            sparks = Instantiate(Resources.Load<GameObject>("Sparks/Sparks"));
            sparks.transform.parent = this.transform;
            sparks.transform.localPosition = new Vector2(2, -0.7f);
            Destroy(sparks.gameObject, 3f);
            // post a notification back
            if (name.Contains("Player"))
                GameManager.Notifications.PostNotification(name, "PlayerDefendedDwn");
            if (name == "Enemy")
                GameManager.Notifications.PostNotification(this, "EnemyDefendedDwn");
            // game sound - enable or disable sound
            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordHitsShield2"), transform.position);
        }
        // if it contain the defense in the right position, deflect the attack automatically
        else if (isDefDwn)
        {
            AttackBlocked();
            // post a notification back
            if (name.Contains("Player"))
                GameManager.Notifications.PostNotification(this, "PlayerDefendedDwn");
            if (name == "Enemy")
                GameManager.Notifications.PostNotification(this, "EnemyDefendedDwn");
        }
        // if not, recieve the damage
        else
        {
            if (!name.Contains("Player") &&!GameManager.IsGameModeColiseum)
            {
                opponentsAttackPower += (int)GameManager.PlayerScore["LevelDamageDWN"];
            }
            // If you don't have any armor inside of the zone you will be hurt
            if (lifeDwn == 0 && enemyIA != GameManager.EnemyAI.LIONBEAST)
            {
                lifeDwn -= opponentsAttackPower;
                Damage();
            }
            // if you are between a unique shield desc the upzone damage
            if (lifeUp == 0 && enemyIA == GameManager.EnemyAI.LIONBEAST)
            {
                lifeUp -= opponentsAttackPower;
                Damage();
            }

            // remember your last defense before you hit by forcing the at the point you had got hit
            // but don't use this while your defending! It will go back the way you are defending
            if (rememberLastHurt && lastHurtHit == 3)
            {
                shield.transform.localPosition = new Vector2(1, -0.7f);
                AttackBlocked();
                currentTimeForDefend = 0;
                return;
            }

            // HurtDwn Animation turned on for 1 seconds
            isHurt1 = true;
            InstantiateBlood();
            blood.transform.localPosition = new Vector3(0, -1);

			// if the attack power is higher than the life, show only the remaining life
            int attackPower = opponentsAttackPower > lifeDwn ? lifeDwn : opponentsAttackPower;
			if(!name.Contains("Player"))
                lastHurtHit = 3;
            // on Lion beast description, the hit directs to the UP zone, if this is Dwn
            if (enemyIA == GameManager.EnemyAI.LIONBEAST)
            {
                lifeUp -= opponentsAttackPower;
            }
            if (enemyIA != GameManager.EnemyAI.LIONBEAST)
            {
                lifeDwn -= opponentsAttackPower;
            }
            // Lifeup can't go to negative value
            if (lifeDwn < 0)
                lifeDwn = 0;
            // make the Lifemeter value bounce
            ChangeLifeMetersScaleColor(lifeDwnText, lifeDwn, lifeMaxDwn, isHurt1);
            // life down -> disable the bodyArmor gameobject
            if (lifeDwn == 0 && hasLegsArmor)
            {
                DropLegs();
                hasLegsArmor = false;
                GameManager.Notifications.PostNotification(this, "ChangeHasLegsArmor");
            }
            // Status
            ShowStatus("-" + attackPower.ToString());
            // you are dealing with an enemy: make the enemy do a fainting defense (if this merthod accours more than 1x before the update starts)
            if (!name.Contains("Player"))
            {
				if (attackPower > 0)
                	GameManager.HitDwnCounter += attackPower;
                GameManager.Notifications.PostNotification(this, "IncrementEnemyHandicap");
            }
            // make enemy lose its handicap if the player hits it (it can only recieve one zero at a time)
            else
            {
                GameManager.Notifications.PostNotification(this, "DecrementEnemyHandicap");
            }
        }
    }
    // Instantiate a new Blood Gameobject, but this always take a few seconds to instantiate
    public GameObject InstantiateBlood()
    {
        // play soundeffect
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordDamage"), transform.position);
        // voice - the sound of the hurt is repped by others methods in attack animation
        if (enemyIA != GameManager.EnemyAI.LIONBEAST && name.Contains("Player") && GameManager.voiceOnHurt)
        {
            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/hurtPlayer" +
                    GameManager.randomNumberGenerator.Next(1, 3)), transform.position);
        }
        else if (GameManager.voiceOnHurt && !GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/hurtEnemy" +
                GameManager.randomNumberGenerator.Next(1, 5)), transform.position);

        // INSTANTIATE THE ATTACK
        blood = (GameObject)Instantiate(Resources.Load("BloodSplat/BloodSplatHits"));
        blood.transform.parent = this.transform;
        blood.transform.eulerAngles = new Vector3(0, 0, transform.localScale.x < 0 ? -90 : 90);
		// start destruction countdown
		Destroy(blood.gameObject, 3);
		
		return blood;
    }
	// Instantiate a new throwing weapons
    public void ThrowWeapon(bool throwup, bool throwmed, bool throwdwn, float speed)
	{
		// The copy is tagged "Enemy" so that it damages the player.
		GameObject oWeapon = Instantiate(weapon);
		oWeapon.name = "throwable";
		oWeapon.transform.parent = transform;

		// tag enemy will deal damage on the player
		oWeapon.tag = "Enemy";

		if(throwup)
		{
	  		oWeapon.transform.localPosition = new Vector3(weapon.transform.localPosition.x + 1, weapon.transform.localPosition.y - 0.5f);
		}
		if(throwmed)
		{
	  		oWeapon.transform.localPosition = new Vector3(weapon.transform.localPosition.x + 1, weapon.transform.localPosition.y );
		}
		if(throwdwn)
		{
	  		oWeapon.transform.localPosition = new Vector3(weapon.transform.localPosition.x + 1, weapon.transform.localPosition.y + 0.5f);
		}
		oWeapon.transform.localScale = new Vector3(1f, 1f, 1f);

		// include the spear script
		oWeapon.AddComponent<Spear>();
		oWeapon.GetComponent<Spear>().speed = speed;
		oWeapon.GetComponent<Spear>().throwup = throwup;
		oWeapon.GetComponent<Spear>().throwmed = throwmed;
		oWeapon.GetComponent<Spear>().throwdwn = throwdwn;
		oWeapon.GetComponent<Spear>().weaponsAttackPower = this.weaponsAttackPower;
	}
    /// The Player place holder throws a spear
    public void PlayerThrowWeapon(bool throwup, bool throwmed, bool throwdwn, float speed)
    {
        GetComponent<WeaponPosition>().staticWeapon = true;
        GetComponent<WeaponPosition>().throwableWeapon = true;

		/// changes to the weapon gameobject
		weapon.transform.eulerAngles = new Vector3(0, 0, -90);
		/// INSTANTIATE THE ATTACK
		GameObject oWeapon = Instantiate(weapon);
		oWeapon.transform.parent = transform;
		// name the new gameobject
		oWeapon.name = "throwable";
		oWeapon.tag = "Player";
		oWeapon.transform.position = Vector3.zero;
		if(throwup)
		{
	  		oWeapon.transform.localPosition = new Vector3(0, 1, 0);
		}
		if(throwmed)
		{
	  		oWeapon.transform.localPosition = new Vector3(0, 0, 0);
		}
		if(throwdwn)
		{
	  		oWeapon.transform.localPosition = new Vector3(0, -1, 0);
		}
		// animation configuration
        oWeapon.transform.localScale = new Vector3(1f, -1f, 1f);
		// script configuration
		oWeapon.AddComponent<PlayerSpear>();
		oWeapon.GetComponent<PlayerSpear>().speed = speed;
		oWeapon.GetComponent<PlayerSpear>().throwup = throwup;
		oWeapon.GetComponent<PlayerSpear>().throwmed = throwmed;
		oWeapon.GetComponent<PlayerSpear>().throwdwn = throwdwn;
        // After a throw the player returns to normal melee AI, so the next attack is a sword hit
        // again.
        enemyIA = GameManager.EnemyAI.ATKDEF;

		/// before return the gameobject back in the next frame
		weapon.transform.eulerAngles = new Vector3(0, 0, 0);
		/// GET THE WEAPON
        GetWeapon();

        GetComponent<WeaponPosition>().staticWeapon = false;
        GetComponent<WeaponPosition>().throwableWeapon = false;
    }

	// combat positions
	public void isHittingUp()
	{
		if(enemyIA != GameManager.EnemyAI.WEAPON_THROWER)
			this.hitUp = true;
		else
		{
	  		if(gameObject.name == "Player")
			{
          		PlayerThrowWeapon(true, false, false, GameManager.throwingSpeedBase + GameManager.Chapter + GameManager.Scene * 0.2f);
			}
			if(gameObject.name != "Player")
			{
          		ThrowWeapon(true, false, false, GameManager.throwingSpeedBase);
			}
		}
	}
	public void notHittingUp()
	{
		this.hitUp = Fake.ATTACKUP = false;
        // turn off attack up animation
        this.anim.SetBool("AtkUp", false);
        // set the timer for next attack
        if (!GameManager.BounceIsRunning)
        {
            if (!this.name.Contains("Player"))
                currentTimeForAttack = 0;
            this.currentAttackEnded = true;
        }
	}
	public void isHittingMed()
	{
		if(enemyIA != GameManager.EnemyAI.WEAPON_THROWER)
			this.hitMed = true;
		else
		{
	  		if(gameObject.name == "Player")
			{
          		PlayerThrowWeapon(false, true, false, GameManager.throwingSpeedBase + GameManager.Chapter + GameManager.Scene * 0.2f);
			}
			if(gameObject.name != "Player")
			{
          		ThrowWeapon(false, true, false, GameManager.throwingSpeedBase);
			}
		}
	}
	public void notHittingMed()
	{
		this.hitMed = Fake.ATTACKMED = false;
        // turn off attack up animation
        this.anim.SetBool("AtkMed", false);
        // set the timer for next attack
        if (!GameManager.BounceIsRunning)
        {
            if (!this.name.Contains("Player"))
                currentTimeForAttack = 0;
            this.currentAttackEnded = true;
        }
	}
	public void isHittingDwn()
	{
		if(enemyIA != GameManager.EnemyAI.WEAPON_THROWER)
			this.hitDwn = true;
		else
		{
	  		if(gameObject.name == "Player")
			{
          		PlayerThrowWeapon(false, false, true, GameManager.throwingSpeedBase + GameManager.Chapter + GameManager.Scene * 0.2f);
			}
			if(gameObject.name != "Player")
			{
          		ThrowWeapon(false, false, true, GameManager.throwingSpeedBase);
			}
		}
	}
	public void notHittingDwn()
	{
		this.hitDwn = Fake.ATTACKDWN = false;
        // turn off attack up animation
        this.anim.SetBool("AtkDwn", false);
        // set the timer for next attack
        if (!GameManager.BounceIsRunning)
        {
            if (!this.name.Contains("Player"))
                currentTimeForAttack = 0;
            this.currentAttackEnded = true;
        }
    }

	// scripted actions
	public void DisableEnemyAction()
	{
		this.canAttack = this.canDefend = this.canMove = false;
		this.anim.SetBool("AtkUp", false);
		this.anim.SetBool("AtkMed", false);
		this.anim.SetBool("AtkDwn", false);
	}
	public void DisablePlayerAction()
	{
		this.canAttack = this.canMove = false;
	}
	public void EnableEnemyAction()
	{
		this.canAttack = this.canDefend = this.canMove = true;
	}
	public void EnablePlayerAction()
	{
		this.canAttack = this.canDefend = this.canMove = true;
	}
	public void ChangePlayerAction(ActionInfo actionInfo)
	{
        this.canAttack = actionInfo.canAttack;
        this.canDefend = actionInfo.canDefend;
        this.canMove = actionInfo.canMove;
	}
    public void ChangeEnemyAction(ActionInfo actionInfo)
    {
        this.canAttack = actionInfo.canAttack;
        this.canDefend = actionInfo.canDefend;
        this.canMove = actionInfo.canMove;
    }

	// FATALITIES && SLICE
	// prepare the enemy, redMeter, camera, txt, messages
	public void PrepareForFatality()
	{
		immunity = true;
		// disable any combat actions to the enemy
		notHittingUp(); notHittingMed(); notHittingDwn();
		// disable the background scroll
		GameManager.Notifications.PostNotification(this, "CameraZoomIn");
		GameManager.Notifications.PostNotification(this, "DisableEnemyAction");
		canAttack = canMove = false;
		// take back the enemy position to the fatality enter position
		transform.position = new Vector2(GameObject.Find("Enemy").transform.position.x - 2.5f, transform.position.y);
	}
	// slice up
	public void FatalityUP()
	{
		// game sound - enable or disable sound
		if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordCritical"), transform.position);
		if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/hurtEnemy4"), transform.position);
		
		GameManager.Notifications.PostNotification(this, "DieFatalityUP");
		GameManager.Notifications.PostNotification(this, "DoShake");
    }
	// slice med
	public void FatalityMED()
	{
		// game sound - enable or disable sound
		if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordCritical"), transform.position);
		if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/hurtEnemy4"), transform.position);
		
		GameManager.Notifications.PostNotification(this, "DieFatalityMED");
		GameManager.Notifications.PostNotification(this, "DoShake");
	}
	// slice dwn
	public void FatalityDWN()
	{
		// game sound - enable or disable sound
		if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordCritical"), transform.position);
		if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/hurtEnemy4"), transform.position);
		
		GameManager.Notifications.PostNotification(this, "DieFatalityDWN");
		GameManager.Notifications.PostNotification(this, "DoShake");
	}
    // back to the game
	public void AfterFatality()
	{
        immunity = false;
        if (name == "Player")
        {
            // return it to normal
            immunity = false;
            // game sound - enable or disable sound
            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss3"), transform.position);
            // call the crowd in the fight
            if (GameManager.Chapter == 2 || GameManager.Chapter == 3 || GameManager.IsGameModeColiseum)
            {
                // game sound - enable or disable sound
                if (!GameManager.SFXOFF)
                    AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/Crowd1"), transform.position);
            }
            // unfreeze time and camera
            GameManager.Notifications.PostNotification(this, "DoShake");
            // disable the action of run
            anim.SetFloat("Speed", 0f);
            // step back a little
            transform.position -= transform.right * 2f;
            // show the background
            GameManager.Notifications.PostNotification(this, "CameraZoomOut");
            // reset the repetition count
            GameManager.killedBySameEnemy = 0;
            GameManager.Notifications.PostNotification(
                Messages.GetRandomEnemyWasKillMessage(GameManager.Scene, GameManager.Chapter, GameManager.EnemyCurrentIndex), "PlayerMessage");
        }
        else
        {
            // regular version
            if (!GameManager.IsGameModeColiseum)
            {
                // add +1 to the counter
                if (diedFatalityUp)
                    GameManager.PlayerScore["CounterExecutionsUP"] += 1;
                if (diedFatalityMed)
                    GameManager.PlayerScore["CounterExecutionsMED"] += 1;
                if (diedFatalityDwn)
                    GameManager.PlayerScore["CounterExecutionsDWN"] += 1;
            }
            else
            {   // colesium
                if (diedFatalityUp)
                    GameManager.ColiseumKillsUP += 1;
                if (diedFatalityMed)
                    GameManager.ColiseumKillsMED += 1;
                if (diedFatalityDwn)
                    GameManager.ColiseumKillsDWN += 1;
                // Colesium - before the fatality accours, report the results to a static counter
                // this result will be used later in the colesium and multiplayer modes
                GameManager.ColiseumHitCounterUP = GameManager.HitUpCounter;
                GameManager.ColiseumHitCounterMED = GameManager.HitMedCounter;
                GameManager.ColiseumHitCounterDWN = GameManager.HitDwnCounter;

				GameManager.DamagePoints += GameManager.HitUpCounter + GameManager.HitMedCounter + GameManager.HitDwnCounter;
				GameManager.KillsPoints++;
            }
            // drop the random coins if the player is still alive
            if (GameManager.isPlayerAlive)
                DropCoin();
            // stop the scroll (again?)
            anim.SetFloat("Speed", 0f);
            // turn off the character
            GameManager.Notifications.PostNotification(GetInstanceID(), "Destroy");
          	GameManager.Notifications.PostNotification(this, "EnablePlayerAction");
		 }
	}

	// DROP COIN && ENEMY STATUS
    // instantiate new bronze coins
    public void DropCoin()
    {
        // No coins are spawned once the player has died, so a double knockout pays nothing.
        if (!GameManager.isPlayerAlive)
            return;

        GameObject oCoin;
        int coinCount = 0;
        // COINS
        if (coinsToDrop >= 1000)
        {
            // Coins are paid out greedily from the largest value down, and each stage subtracts
            // what it paid so the next stage only sees the remainder. Example: 1450 gives 1 gold
            // (1000), 1 silver (400), 2 bronze (40) and 10 copper, leaving coinsToDrop at 0. A
            // second call therefore drops nothing unless coinsToDrop is set again.
            coinCount = coinsToDrop / 1000;
            for (int i = 0; i < coinCount; i++)
            {
                oCoin = Instantiate(Resources.Load<GameObject>("Coins/CoinGold"));
                oCoin.name = "GoldCoin";
            }
            // subtract the coinCount * 1000... to avoid adding another coin in the next number (200 subtract 100)
            coinsToDrop -= 1000 * coinCount;
        }
        if (coinsToDrop >= 400)
        {
            coinCount = coinsToDrop / 400;
            for (int i = 0; i < coinCount; i++)
            {
                oCoin = Instantiate(Resources.Load<GameObject>("Coins/CoinSilver"));
                oCoin.name = "SilverCoin";
            }
            coinsToDrop -= 400 * coinCount;
        }
        if (coinsToDrop >= 20)
        {
            coinCount = coinsToDrop / 20;
            for (int i = 0; i < coinCount; i++)
            {
                oCoin = Instantiate(Resources.Load<GameObject>("Coins/CoinBronze"));
                oCoin.name = "BronzeCoin";
            }
            coinsToDrop -= 20 * coinCount;
        }
        if (coinsToDrop >= 1)
        {
            // Dividing by 1 pays out every remaining unit as a copper coin, so after this stage
            // coinsToDrop is always 0 for any non-negative start value.
            coinCount = coinsToDrop / 1;
            for (int i = 0; i < coinCount; i++)
            {
                oCoin = Instantiate(Resources.Load<GameObject>("Coins/CoinCopper"));
                oCoin.name = "CopperCoin";
            }
            coinsToDrop -= 1 * coinCount;
        }
    }
    // Show the status of the position or damage in differents color
    public void ShowStatus(string info)
	{
		/// dont trigger this method repeatedly
		if(isDeath)
			return;
		
        // get the gameobject child inside of the statusText
        GameObject tInfo = name.Contains("Player") ? GameManager.statusTextFromPlayer.transform.Find("TextInfo").gameObject : 
                                                    GameManager.statusTextFromEnemy.transform.Find("TextInfo").gameObject;
        // get the the statusText gameobject
        GameObject statusText = name.Contains("Player") ? GameManager.statusTextFromPlayer : GameManager.statusTextFromEnemy;
        // positionate the player independent of where it comes
        statusText.transform.SetParent(this.transform);
        statusText.transform.localPosition = new Vector2(0, 2.5f);
        // change the text based on the time and animation events
        tInfo.GetComponent<Text>().text = info;
        // tell the listeners that a status is showing
        if (name.Contains("Player"))
            GameManager.Notifications.PostNotification(this, "ShowingPlayerStatus");
        if (!name.Contains("Player"))
            GameManager.Notifications.PostNotification(this, "ShowingEnemyStatus");
    }

	// TO ANIMATIONS
	/// die by the slice
	// up
	public void DieFatalityUP()
	{
        immunity = true;
        isDeath = true;
	  	// enable vertical slice
        if (!GameManager.IsGameModeColiseum)
        {
            // Slicing happens only at execution levels 3 or 5, or in the coliseum above class 10.
            if ((int)GameManager.PlayerScore["LevelExecutionsUP"] == 3 || (int)GameManager.PlayerScore["LevelExecutionsUP"] == 5)
            {
                PrepareForSlice(true, false, false);
            }
        }
        else if (GameManager.currentClass > 10)
            PrepareForSlice(true, false, false);

        // game sound - enable or disable sound
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordDamage"), transform.position);

        DropShield();
        diedFatalityUp = true;
		anim.speed = 1.25f;
		anim.Play("diefatalityup anim");
	}
	// med
	public void DieFatalityMED()
	{
        immunity = true;
        isDeath = true;
        // enable horizontal slice
        if (!GameManager.IsGameModeColiseum)
        {
            if ((int)GameManager.PlayerScore["LevelExecutionsMED"] == 3 || (int)GameManager.PlayerScore["LevelExecutionsMED"] == 5)
            {
                PrepareForSlice(false, true, false);
            }
        }
        else if (GameManager.currentClass > 10)
            PrepareForSlice(false, true, false);
        // game sound - enable or disable sound
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordDamage"), transform.position);

        DropShield();
        diedFatalityMed = true;
		anim.speed = 1.25f;
		anim.Play("diefatalitymed anim");
	 }
	// dwn
	public void DieFatalityDWN()
	{
        immunity = true;
        isDeath = true;
        if (!GameManager.IsGameModeColiseum)
        {
            if ((int)GameManager.PlayerScore["LevelExecutionsDWN"] == 3 || (int)GameManager.PlayerScore["LevelExecutionsDWN"] == 5)
            {
                PrepareForSlice(false, false, true);
            }
        }
        else if (GameManager.currentClass > 10)
            PrepareForSlice(false, false, true);

        // game sound - enable or disable sound
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordDamage"), transform.position);

        DropShield();
        diedFatalityDwn = true;
        anim.speed = 1.25f;
        anim.Play("diefatalitydwn anim");
    }
	// Prepare for slice
	public void PrepareForSlice(bool sliceUp, bool sliceMed, bool sliceDwn)
	{
        // The animator reskin is turned off and physics on, so the sliced body falls freely.
        GetComponent<BoxCollider2D>().GetComponent<ReSkinAnimation>().enabled = false;
	  	// enable slice dwngerous collider (of the enemy), and activate the physics engine
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<BoxCollider2D>().enabled = true;

        this.SlicedUp = sliceUp;
        this.SlicedMed = sliceMed;
        this.SlicedDwn = sliceDwn;
		
        this.diedFatalityUp = sliceUp;
        this.diedFatalityMed = sliceMed;
        this.diedFatalityDwn = sliceDwn;
    }
    // parts of the Dead animation
    // drop the shield: different effects
    public void DropShield()
    {
		if (shield == null)
			return;
		
        ClearDefense();
        // the fishing net is no collider
        if (enemyIA == GameManager.EnemyAI.NETFIGHTER)
            shield.GetComponent<SpriteRenderer>().enabled = false;
        else if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/MenuOption"), transform.position);
        // Components are added only if they are missing, so a second drop does not add duplicates.
        if (!shield.GetComponent<Rigidbody2D>())
            shield.AddComponent<Rigidbody2D>();
        if (!shield.GetComponent<PolygonCollider2D>())
            shield.AddComponent<PolygonCollider2D>();
        shield.transform.eulerAngles = new Vector3(0, 0, -90);
    }
    // let the player get naked! HAHAHAHAHAHA
    public void DropHelmet()
    {
        if (!helmet)
            return;
        // game sound - enable or disable sound
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss3"), transform.position);
        helmet.AddComponent<Rigidbody2D>();
        // The armour is thrown away from the side the fighter faces.
        helmet.GetComponent<Rigidbody2D>().AddForce(transform.localScale.x > 0 ? -Vector2.right * 500 : Vector2.right * 500);
        helmet.transform.eulerAngles = new Vector3(0, 0, 45);
    }
    public void DropTorso()
    {
        if (!torso)
            return;
        // game sound - enable or disable sound
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss3"), transform.position);
        torso.AddComponent<Rigidbody2D>();
        torso.GetComponent<Rigidbody2D>().AddForce(transform.localScale.x > 0 ? -Vector2.right * 500 : Vector2.right * 500);
        torso.transform.eulerAngles = new Vector3(0, 0, 45);
    }
    public void DropLegs()
    {
        if (!legs)
            return;
        // game sound - enable or disable sound
        if (!GameManager.SFXOFF)
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss3"), transform.position);
        legs.AddComponent<Rigidbody2D>();
        legs.GetComponent<Rigidbody2D>().AddForce(transform.localScale.x > 0 ? -Vector2.right * 500 : Vector2.right * 500);
        legs.transform.eulerAngles = new Vector3(0, 0, 45);
    }
    // check if the character has something programmed if yes, use it
    public void CheckForScriptedAction()
    {
        switch (this.scriptedact)
        {
            // TO THE MENU
            // move to the left margin and get the weapon
            case GameManager.ScriptedActEnum.MOVETOLEFTMARGIN:
                // add the weapon and the shield
                GetWeapon();
				EnablePlayerAction();
                animWalkingInIdle = true;
				anim.SetFloat("Speed", 1f);
				// GO TO THE LEFT //
                if (transform.position.x > GameManager.LeftMargin)
                    transform.position += -transform.right * Time.deltaTime * moveSpeed;
                // These two moves snap the fighter back toward the margin from either side, so it
                // settles there and may jitter.
                if(transform.position.x < GameManager.LeftMargin)
                    transform.position += transform.right * Time.deltaTime * moveSpeed;
                break;
            // move to the left margin 
            case GameManager.ScriptedActEnum.MOVETOLEFTMARGINFATATLITY:
                GameManager.Notifications.PostNotification(this, "DisableEnemyAction");
                animWalkingInIdle = true;
                anim.SetFloat("Speed", 1);
                // GO TO THE LEFT //
                if (transform.position.x > GameManager.LeftMargin - 1)
                    transform.position += -transform.right * Time.deltaTime * (moveSpeed * 2);
                // when arriving on the left margin -> stop the animation... remove the item and start the scroll
                else
                {
                    // Stop the player execution
                    this.animWalkingInIdle = true;
                    this.anim.SetFloat("Speed", 0f);
                    // enable the weapon again
                    enemyIA = GameManager.EnemyAI.WEAPON_THROWER;
                    // change the weapon
                    this.weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Weapons/sword")[18];
                    // reset the script...
                    this.scriptedact = GameManager.ScriptedActEnum.NONE;
                    // disable the attacks to a period
                    this.canAttack = false;
                    // set that the attack animation has not ended
                    this.currentAttackEnded = false;
                    // performa the patrol attack... show the patrol up the nose
                    this.anim.SetBool("AtkUp", GameManager.FatalityUpReady);
                    this.anim.SetBool("AtkMed", GameManager.FatalityMedReady);
                    this.anim.SetBool("AtkDwn", GameManager.FatalityDwnReady);
                    // disable the attacks to a period
                    this.canAttack = false;
                    // reinitialize the immunity before recieving attacks
                    this.immunity = false;
                }
                break;
            // enemy defeted move back the screen to the right
            case GameManager.ScriptedActEnum.GORIGHTOFFSCREEN:
                this.animWalkingInIdle = true;
                this.anim.SetFloat("Speed", 1f);
                this.canMove = this.canAttack = this.canDefend = false;
                // GO TO THE RIGHT //
                if (transform.position.x < 15f)
                    transform.position += transform.right * Time.deltaTime * moveSpeed;
                // when arriving in the end -> show the game scene completed
                else
                {
                    GameManager.Notifications.PostNotification(this, "ShowSceneCompletedUI");
                    this.scriptedact = GameManager.ScriptedActEnum.NONE;
                    // save player lifes into a static variable
                    if (!GameManager.IsGameModeColiseum)
                    {
                        GameManager.currentLifeUp = this.lifeUp;
                        GameManager.currentLifeMed = this.lifeMed;
                        GameManager.currentLifeDwn = this.lifeDwn;
                        // save it to the memory too
                        PlayerPrefs.SetInt("CurrentLifeUp", GameObject.Find("Player").GetComponent<PlayerBase>().lifeUp);
                        PlayerPrefs.SetInt("CurrentLifeMed", GameObject.Find("Player").GetComponent<PlayerBase>().lifeMed);
                        PlayerPrefs.SetInt("CurrentLifeDwn", GameObject.Find("Player").GetComponent<PlayerBase>().lifeDwn);
                    }
                }
                break;
            case GameManager.ScriptedActEnum.GOLEFTOFFSCREEN:
                this.animWalkingInIdle = true;
                this.anim.SetFloat("Speed",
                    Application.loadedLevelName != "ENDINGSTORYMODE" ? 1f : 0.3f);
                this.canMove = this.canAttack = this.canDefend = false;
                // The sprite is flipped once, so the fighter faces left before walking off.
                if (transform.localScale.x == 1)
                    transform.localScale = new Vector3(-1, 1, 1);
                // GO TO THE LEFT //
                if (transform.position.x > -13f)
                    transform.position -= transform.right * Time.deltaTime *
                        (Application.loadedLevelName != "ENDINGSTORYMODE" ? moveSpeed : moveSpeed / 3);
                // KILLER DRAGON POINTING: DIRECTLY TO THE MAIN MENU
                else if (Application.loadedLevelName == "ENDINGSTORYMODE")
                    Application.LoadLevel("COVERANDMAINMENU");
                // then go to the wood fight after defeat the first enemy
                else if(!GameManager.IsGameModeColiseum)
                    Application.LoadLevel("PLAYERVSENEMYATKDEF");
                else
                    Application.LoadLevel("COLISEUM");
                break;
            /// GENERIC
            // move the enemy to the center of the screen
            case GameManager.ScriptedActEnum.MOVEENEMYTOCENTER:
				// runner don't need turning on
				this.anim.SetFloat("Speed", enemyIA != GameManager.EnemyAI.WEAPON_THROWER ? 1f : 0f);
                transform.position += -transform.right * Time.deltaTime * 3;
                
                if (GameManager.IsGameModeColiseum)
                    ShowStatus("Rank " + enemyRank.ToString());
                // if I reach the middle of the screen, enable player and ai stuff
                if (transform.position.x < 2)
                {
                    // Stop the enemy and close the scriptedAction
                    this.scriptedact = GameManager.ScriptedActEnum.NONE;

                    if (enemyIA == GameManager.EnemyAI.WEAPON_THROWER)// if he is throwing weapon
                    {
                        enemyIA = GameManager.EnemyAI.MOVE_BACK_AND_FOWARD;
                        GetComponent<WeaponPosition>().throwableWeapon = false;
                        // A former thrower attacks at half the rate in melee, because both its
                        // speed and its wait time are doubled.
                        attackSpeed *= 2;
                        waitTimeForAttack *= 2;
                    }

                    // posicionate the animation back to idle
                    this.anim.SetFloat("Speed", 0);

					GameManager.Notifications.PostNotification(this, "StopScrollBG");
                
                    GameManager.Notifications.PostNotification(
                        Messages.GetEnemyWelcome(GameManager.Scene, GameManager.Chapter, GameManager.EnemyCurrentIndex), "WelcomeEnemyMessage");
                    
                    // if the character have no more welcome messages: enable next action
					if(!string.IsNullOrEmpty(Messages.GetEnemyWelcome(GameManager.Scene, GameManager.Chapter, GameManager.EnemyCurrentIndex)) && GameManager.killedBySameEnemy == 0)
                    {
                        this.canAttack = this.canDefend = this.canMove = this.currentAttackEnded = false;
                    }
                    else
                    {
                        this.canAttack = this.canDefend = this.canMove = this.currentAttackEnded = true;
                    }
                }
                break;
			 // go in direction to player
			 case GameManager.ScriptedActEnum.MOVEENEMYTOPLAYER:
				anim.SetFloat("Speed", 1);
                if(transform.position.x > GameObject.Find("Player").transform.position.x + 3.5f)
                    transform.position += transform.right * -3f * Time.deltaTime;	// MOVE LEFT
				break;
			 // go away direction to player
			 case GameManager.ScriptedActEnum.MOVEENEMYAWAYPLAYER:
				anim.SetFloat("Speed", 1);
				if(transform.position.x <= 3.0f)
					transform.position += transform.right * 3f * Time.deltaTime;// MOVE RIGHT
				break;
			 // walk back, and take bit of the space to the player, stay defending
			 case GameManager.ScriptedActEnum.SLIDEBACK:
				// for the player, walk back till take bit of the space to the player, stay defending, wait for attack
				if(gameObject.name == "Player")
				{
                  // The player slides back to x -4 and the enemy to x 4.
                  if(transform.position.x >= -4)
                  {
                     transform.position += transform.right * -8 * Time.deltaTime;
                     canMove = false;
                  }
                  else
				  {
				  	/// close the scriptedaction
				  	scriptedact = GameManager.ScriptedActEnum.NONE;
				  	canMove = true;
				  }
				}// for the enemy, walk back till it loses the target, stay defending
				else 
				{
				  if(transform.position.x <= 4)// it comes from the left
                     transform.position += transform.right * 8 * Time.deltaTime;
                  else
				  {
				  	/// close the scriptedaction
				  	scriptedact = GameManager.ScriptedActEnum.NONE;
				  }
				}
				break;

			 // entering from the left
			 case GameManager.ScriptedActEnum.ENTERFROMLEFT:
				this.animWalkingInIdle = true;
                canMove = canAttack = canDefend = false;
				anim.SetFloat("Speed", 1);

				if(transform.position.x < GameManager.LeftMargin + 1)
					transform.position += transform.right * Time.deltaTime * moveSpeed;
				
				// if I reach the middle of the screen, enable player and ai stuff
				if(transform.position.x >= GameManager.LeftMargin + 1)
				{
					anim.SetFloat("Speed", 0);
					scriptedact = GameManager.ScriptedActEnum.NONE;
				}
				break;

            // the zerozero enters in the screen from the left
            case GameManager.ScriptedActEnum.ENTERFROMLEFTANDKNEEL:
                this.animWalkingInIdle = true;
                canMove = canAttack = canDefend = false;
                this.anim.SetFloat("Speed", 0.6f);

                transform.position += transform.right * Time.deltaTime * (moveSpeed / 2);

                // knee
                if (transform.position.x >= GameManager.LeftMargin + 3.5f)
                {
                    this.GetComponent<Animator>().enabled = false;
                    this.GetComponent<SpriteRenderer>().sprite =
                        Resources.LoadAll<Sprite>("Skins/Character Base 1")[22];
                    scriptedact = GameManager.ScriptedActEnum.NONE;
                }
                break;
			}
    }
    // reset the current scripted action
    public void ResetScriptedAction()
    {
        this.anim.SetFloat("Speed", 0f);
        animWalkingInIdle = false;
        scriptedact = GameManager.ScriptedActEnum.NONE;
    }

	// Play a dance-celebration when the character wins
	private IEnumerator PlayVictoryAnimation()
	{
		// the game can't be slow!
		Time.timeScale = 1;
        //repair the player armor to make it ready for the next battle
        if ((GameManager.Scene == 4 && name.Contains("Player")) || (GameManager.IsGameModeColiseum && name.Contains("Player")))
        {

            // Armour is restored only after Scene 4 or in the coliseum, and only if a zone is
            // empty: each piece loses the body it was thrown with, so it follows the fighter again.
            // Lives are then refilled.
            if (lifeUp == 0 || lifeMed == 0 || lifeDwn == 0)
            {
                hasHelmetArmor = hasTorsoArmor = hasLegsArmor = true;
                GetArmor();
                // game sound - enable or disable sound
                if (!GameManager.SFXOFF)
                    AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/EquipArmor"), transform.position);
                GameManager.Notifications.PostNotification(this, "ChangeHasHelmetArmor");
                helmet.GetComponent<SpriteRenderer>().enabled = true;
                helmet.transform.eulerAngles = Vector3.zero;
                Destroy(helmet.GetComponent<Rigidbody2D>());
                GameManager.Notifications.PostNotification(this, "ChangeHasTorsoArmor");
                torso.GetComponent<SpriteRenderer>().enabled = true;
                torso.transform.eulerAngles = Vector3.zero;
                Destroy(torso.GetComponent<Rigidbody2D>());
                GameManager.Notifications.PostNotification(this, "ChangeHasLegsArmor");
                legs.GetComponent<SpriteRenderer>().enabled = true;
                legs.transform.eulerAngles = Vector3.zero;
                Destroy(legs.GetComponent<Rigidbody2D>());
            }
            this.lifeUp = this.lifeMaxUp;
            this.lifeMed = this.lifeMaxMed;
            this.lifeDwn = this.lifeMaxDwn;
            ChangeLifeMetersScaleColor(this.lifeUpText, this.lifeUp, this.lifeMaxUp, false);
            ChangeLifeMetersScaleColor(this.lifeMedText, this.lifeMed, this.lifeMaxMed, false);
            ChangeLifeMetersScaleColor(this.lifeDwnText, this.lifeDwn, this.lifeMaxDwn, false);
        }

        canMove = canAttack = canDefend = false;

		this.anim.Play("victory anim");
		// After 3 seconds the player walks off. VictoryAnimationEnded can start the same walk
		// earlier.
		yield return new WaitForSeconds(3);

        if(name.Contains("Player"))
            scriptedact = GameManager.ScriptedActEnum.GORIGHTOFFSCREEN;
	}
    // start the script to go outside the screen to the right
    public void VictoryAnimationEnded()
    {
        if(name.Contains("Player"))
            scriptedact = GameManager.ScriptedActEnum.GORIGHTOFFSCREEN;
    }

    // BASIC CHARACTER STUFF
    //NOTIFICATIONS
    public void Destroy(int instanceID)
    {
        GameManager.Notifications.RemoveListener(this, "HitUpByPlayer");
        GameManager.Notifications.RemoveListener(this, "HitMedByPlayer");
        GameManager.Notifications.RemoveListener(this, "HitDwnByPlayer");
        GameManager.Notifications.RemoveListener(this, "ResetHurtAnimation");
        GameManager.Notifications.RemoveListener(this, "DieFatalityUP");
        GameManager.Notifications.RemoveListener(this, "DieFatalityMED");
        GameManager.Notifications.RemoveListener(this, "DieFatalityDWN");
        GameManager.Notifications.RemoveListener(this, "DisableEnemyAction");
        GameManager.Notifications.RemoveListener(this, "GetOpponentsAttackPower");
        GameManager.Notifications.RemoveListener(this, "ShowEnemyStatus");
        GameManager.Notifications.RemoveListener(this, "PlayerDefendedUp");
        GameManager.Notifications.RemoveListener(this, "PlayerDefendedMed");
        GameManager.Notifications.RemoveListener(this, "PlayerDefendedDwn");
        GameManager.Notifications.RemoveListener(this, "PlayVictoryAnimation");
        GameManager.Notifications.RemoveListener(this, "IncrementEnemyHandicap");
        GameManager.Notifications.RemoveListener(this, "DecrementEnemyHandicap");
        // remove GameObjects from the memory
        GameManager.sparksFromEnemy.transform.SetParent(null);
        GameManager.statusTextFromEnemy.transform.SetParent(null);
        Destroy(this.transform.parent.gameObject);
    }
}
