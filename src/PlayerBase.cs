using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class PlayerBase : WarriorBase 
{

	public bool _useDefenseHelper;
	// To check if the player is Controllable, we need it for the Tutotial Level
	public bool isControllable = true;
  
	// Use this for initialization
	public void Start () 
	{
		animSpeed = 1f;
		moveSpeed = 3f;
		attackSpeed = 2f;
		// Set before the listeners are registered so players can hit each other again after a
		// multiplayer load.
		GameManager.isPlayerAlive = true; //Needed to enabled players to hit each other after a load in multiplayer mode
		anim = GetComponent<Animator>();
		// The inspector value is copied into the base field before Init runs. Only when it is set
		// does the player listen for PositionDefenseHelper.
		useDefenseHelper = _useDefenseHelper;
		if(useDefenseHelper)
		{
			GameManager.Notifications.AddListener(this, "PositionDefenseHelper");
		}
		Init();
		// Infinity means no enemy distance was found, so 3.0 is used as the spacing instead.
		if(GameManager.DistanceFromClosestEnemy != Mathf.Infinity)
				GameManager.distBetweenPlayerAndEnemy = GameManager.DistanceFromClosestEnemy; //Based on the player's skills, take the longest distance between player and opponent
					else 
						GameManager.distBetweenPlayerAndEnemy = 3.0f;
		//Listener for taking hits
		GameManager.Notifications.AddListener(this, "HitUpByEnemy");
		GameManager.Notifications.AddListener(this, "HitMedByEnemy");
		GameManager.Notifications.AddListener(this, "HitDwnByEnemy");
		GameManager.Notifications.AddListener(this, "ResetHurtAnimation");
			//To trigger the hurt when the action is schedule, the attck still need to be executed and the player
			//displayed doing the attack. We could have waited for the end of the atk, but for a realtime combat
			//encounter, it wasn't realistic enough.
		
		/////////////////////
		//Listeners for hitting
		//THESE FUNCTIONS ARE CALLED IN THE DEATH ANIMATION
		GameManager.Notifications.AddListener(this, "ExecuteFatalityUp"); 
		GameManager.Notifications.AddListener(this, "ExecuteFatalityMed"); 
		GameManager.Notifications.AddListener(this, "ExecuteFatalityDwn"); 
		//Function for scrolling the background- CALLED IN THE DEATH ANIMATION
		GameManager.Notifications.AddListener(this, "ScrollBG");
		//Functions for enabling the use of the PlyerInput
		GameManager.Notifications.AddListener(this, "EnablePlayerAction");
		GameManager.Notifications.AddListener(this, "DisablePlayerAction");
		GameManager.Notifications.AddListener(this, "ChangePlayerAction");
		GameManager.Notifications.AddListener(this, "ResetScriptedAction");
		GameManager.Notifications.AddListener(this, "GetOpponentsAttackPower");//To Know what weapon the opponent is using and know how the player defends itself

		//Get Hit Here
		GameManager.Notifications.AddListener(this, "ShowPlayerStatus"); //Miss, Parry, etc...
		
		//Get response when defense doesn't block atk
		GameManager.Notifications.AddListener(this, "EnemyDefendedUp"); //If the enemy blocked the atk, show player doing Fake atk, to simulate the blockage
		GameManager.Notifications.AddListener(this, "EnemyDefendedMed");
		GameManager.Notifications.AddListener(this, "EnemyDefendedDwn");
		////////////////////
		GameManager.Notifications.AddListener(this, "PlayVictoryAnimation");//When Player wins, he/she celebrates
		GameManager.Notifications.AddListener(this, "VictoryAnimationEnded");//After the celebration, go back to the lobby
		
		GameManager.Notifications.AddListener(this, "ChangeEnableCaptureInput");//To disabled player attacks/defenses 
		GameManager.Notifications.AddListener(this, "ChangePlayerImmunity");//During the ClassSelection, player can't be hit by the enemy
		
		// The scene name picks the entrance action. Only MULTIPLAYER starts with attack and
		// defence already enabled and the current attack marked as ended.
		if(Application.loadedLevelName == "ARMSANDARMORSHOP" || Application.loadedLevelName == "COLISEUMSHOP")
		{
			scriptedact = GameManager.ScriptedActEnum.ENTERFROMLEFT;
		}
		else if(Application.loadedLevelName == "ENDINGSTORYMODE")
		{
			scriptedact = GameManager.ScriptedActEnum.ENTERFROMLEFTANDKNEEL;
		}
		else if (Application.loadedLevelName == "MULTIPLAYER")
		{
			scriptedact = GameManager.ScriptedActEnum.NONE;
			canDefend = canAttack = true;
			currentAttackEnded = true;
		}
		else
		{
			scriptedact = GameManager.ScriptedActEnum.MOVETOLEFTMARGIN;
		}

	}
	
	// Update is called once per frame
	private void Update () 
	{
		CheckForScriptedAction();
		//Check for input 
		//You can disable the input so player cant give attacks
		//When executing a scriped action or during the selection screeen
		if(GameManager.captureInputIsEnabled && isControllable)
		{
			CheckInputATKDEF(); //Check for input to perform attacks and defenses
		}

		//If no attack or fake animation is playing, check for any other types of animation to play
		if(!anim.GetBool("AtkUp") && !anim.GetBool("AtkMed") && !anim.GetBool("AtkDwn") &&
		!anim.GetBool("FakeUp") && !anim.GetBool("FakeMed") && !anim.GetBool("FakeDwn"))
		{
			ShowHurtOrDeathAnimations(); //Check which animation to display depending on player's status
		}
		// Posted every frame, after ShowHurtOrDeathAnimations has had its chance to read the hurt
		// state.
		GameManager.Notifications.PostNotification(this, "ResetHurtAnimation"); //After showing the hurt anim, reset it
		
		//After sending the enemy hurt, we need to communicate that the hurt was on player's location, so it can determine
		//if the distance is wide enough to execute a valid punch
		if(hitUp) GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, distanceForValidAttack, transform.position, name), "HitUpByPlayer");
		if(hitMed) GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, distanceForValidAttack, transform.position, name), "HitMedByPlayer");
		if(hitDwn) GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, distanceForValidAttack, transform.position, name), "HitDwnByPlayer");
		
		// Must follow the three posts; without it the same cached hit would reach the enemy again
		// on every frame.
		ClearHit(); //clear cached hit, so it doesnt affect the enemy each frame
		// A dead player who has fallen to y <= -10 outside multiplayer gets the in-game menu; the
		// enabled check keeps this from repeating every frame.
		if(transform.position.y <= -10 && isDeath && Application.loadedLevelName != "MULTIPLAYER" && GameObject.Find("CanvasInGameMenu").GetComponent<Canvas>().enabled==false)
		{
			GameObject.Find("CanvasInGameMenu").GetComponent<Canvas>().enabled = true;
			GameManager.Notifications.PostNotification(this, "GetCantGiveUpMessage");
		}
		CheckForMultiplayerPunishment();
	}
	
	//Cues when player is hit by enemy
	public void HitUpByEnemy(object sender)
	{
		// Range is measured from this player's current position to where the attacker stood when
		// the hit was sent. Beyond distValidForAttack it is a miss and no damage notification goes
		// out.
		if( Vector3.Distance(transform.position, (sender as AtkInfo).attackerPosition) > 
		   (sender as AtkInfo).distValidForAttack)
		{
			ShowStatus("Miss");
			if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss2"), transform.position);
		}
		else
		{
			opponentsAttackPower = (sender as AtkInfo).atkPower;
			// A sliding hit overrides whatever scripted action is under way.
			if((sender as AtkInfo).slidesBack) scriptedact = GameManager.ScriptedActEnum.SLIDEBACK; 
			HitUp();
			GameManager.Notifications.PostNotification(this, "UpdatePlayerLifeUp");
		}
	}
	
	//Cues when player is hit by enemy
	public void HitMedByEnemy(object sender)
	{
		if( Vector3.Distance(transform.position, (sender as AtkInfo).attackerPosition) > 
		   (sender as AtkInfo).distValidForAttack)
		{
			ShowStatus("Miss");
			if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss2"), transform.position);
		}
		else
		{
			opponentsAttackPower = (sender as AtkInfo).atkPower;
			if((sender as AtkInfo).slidesBack) scriptedact = GameManager.ScriptedActEnum.SLIDEBACK; 
			HitMed();
			GameManager.Notifications.PostNotification(this, "UpdatePlayerLifeMed");	
		}
	}
	
	//Cues when player is hit by enemy
	public void	HitDwnByEnemy(object sender)
	{
		if( Vector3.Distance(transform.position, (sender as AtkInfo).attackerPosition) > 
		   (sender as AtkInfo).distValidForAttack)
		{
			ShowStatus("Miss");
			if(!GameManager.SFXOFF)
			AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss2"), transform.position);
		}
		else
		{	
			opponentsAttackPower = (sender as AtkInfo).atkPower;
			if((sender as AtkInfo).slidesBack) scriptedact = GameManager.ScriptedActEnum.SLIDEBACK;
			HitDwn();
			GameManager.Notifications.PostNotification(this, "UpdatePlayerLifeDwn");
		}
	}
	//Trigger execution animation
	//Delegates this task to the GameManager
	public void ExecuteFatalityUp()
	{
		if(GameManager.gamemode == GameManager.GameModeEnum.STORY)
		{
			// Campaign picks the finisher from the level's execution count: 1 and 3 play the first
			// clip, 2 the second, and 4 or 5 start a challenge instead of playing a clip. Any
			// other value plays the first clip.
			switch((int)GameManager.PlayerScore["LevelExecutionsUP"])
			{
			case 1:
				PrepareForFatality();
				anim.Play("fatalityup anim");
				break;
			case 2:
				PrepareForFatality();
				anim.Play("fatalityup2 anim");
				break;
			case 3:
				PrepareForFatality();
				anim.Play("fatalityup anim");
				break;
			case 4: 
			case 5: 	//Fatality Challenged
				// In the challenge cases PrepareForFatality is not called; the player is made
				// immune and walks to the left margin so they can still defend themselves.
				GameManager.FatalityUpReady = true;
				immunity = true; //Set immunity to defend itself during challenge
				scriptedact = GameManager.ScriptedActEnum.MOVETOLEFTMARGINFATATLITY; //The player should be able to defend him/herself //IMPORTANT
				break;
			default:
				PrepareForFatality();
				anim.Play("fatalityup anim");
				break;
			}
		}
		else
		{
			PrepareForFatality();
			// Outside campaign the clip follows currentClass: up to 5 the first, 6 to 10 the
			// second, 11 to 15 the first again. Above 15 no clip plays, although
			// PrepareForFatality has already run.
			if(GameManager.currentClass <= 5)
			anim.Play("fatalityup anim");
			else if(GameManager.currentClass <= 10)
			anim.Play("fatalityup2 anim");
			else if(GameManager.currentClass <= 15)
			anim.Play("fatalityup anim");
		}
	}
	
	public void ExecuteFatalityMed()
	{
		if(GameManager.gamemode == GameManager.GameModeEnum.STORY)
		{
			switch((int)GameManager.PlayerScore["LevelExecutionsMED"])
			{
			case 1:
				PrepareForFatality();
				anim.Play("fatalitymed anim");
				break;
			case 2:
				PrepareForFatality();
				anim.Play("fatalitymed2 anim");
				break;
			case 3:
				PrepareForFatality();
				anim.Play("fatalitymed anim");
				break;
			case 4: 
			case 5: 	//Fatality Challenged
				GameManager.FatalityMedReady = true;
				immunity = true; //Set immunity to defend itself during challenge
				scriptedact = GameManager.ScriptedActEnum.MOVETOLEFTMARGINFATATLITY; //The player should be able to defend him/herself //IMPORTANT
				break;
			default:
				PrepareForFatality();
				anim.Play("fatalitymed anim");
				break;
			}
		}
		else
		{
			PrepareForFatality();
			if(GameManager.currentClass <= 5)
			anim.Play("fatalitymed anim");
			else if(GameManager.currentClass <= 10)
			anim.Play("fatalitymed2 anim");
			else if(GameManager.currentClass <= 15)
			anim.Play("fatalitymed anim");
		}
	}
	
	public void ExecuteFatalityDwn()
	{
		if(GameManager.gamemode == GameManager.GameModeEnum.STORY)
		{
			switch((int)GameManager.PlayerScore["LevelExecutionsDWN"])
			{
			case 1:
				PrepareForFatality();
				anim.Play("fatalitydwn anim");
				break;
			case 2:
				PrepareForFatality();
				anim.Play("fatalitydwn2 anim");
				break;
			case 3:
				PrepareForFatality();
				anim.Play("fatalitydwn anim");
				break;
			case 4: 
			case 5: 	//Fatality Challenged
				GameManager.FatalityDwnReady = true;
				immunity = true; //Set immunity to defend itself during challenge
				scriptedact = GameManager.ScriptedActEnum.MOVETOLEFTMARGINFATATLITY; //The player should be able to defend him/herself //IMPORTANT
				break;
			default:
				PrepareForFatality();
				anim.Play("fatalitydwn anim");
				break;
			}
		}
		else
		{
			PrepareForFatality();
			if(GameManager.currentClass <= 5)
			anim.Play("fatalitydwn anim");
			else if(GameManager.currentClass <= 10)
			anim.Play("fatalitydwn2 anim");
			else if(GameManager.currentClass <= 15)
			anim.Play("fatalitydwn anim");
		}
	}
	
	//Trigger event 
	public void ScrollBG()
	{
		scriptedact = GameManager.ScriptedActEnum.MOVETOLEFTMARGIN; //scroll to left margin for execution
	}
	
	public void GetOpponentsAttackPower()
	{
		// Find runs twice; if there is no "Enemy" object, the opponent's power stays as it was.
		if(GameObject.Find("Enemy") != null)
		{
			opponentsAttackPower = GameObject.Find("Enemy").GetComponent<EnemyBase>().weaponsAttackPower;
		}
	}
	
	/// <summary>
	/// The status text shows for one second and then clears. A second status arriving within that
	/// second can be wiped early by the first one's clear.
	/// </summary>
	IEnumerator ShowPlayerStatus(object info)
	{
		statusText.GetComponent<TextMesh>().text = info.ToString();
		yield return new WaitForSeconds(1f);
		statusText.GetComponent<TextMesh>().text = string.Empty;
	}
	
	IEnumerator EnemyDefendedUp()
	{
		if(GameManager.BounceWeaponWhenBlocked)
		{
			// Clearing AtkUp before playing the fake shows the blocked swing bouncing back.
			// Attacks stay locked for BounceWaitTime and then open again. When bouncing is off,
			// nothing changes.
			Fake.ATTACKUP = false;
			anim.SetBool("AtkUp", Fake.ATTACKUP);
			anim.Play("fakeup anim");
			anim.SetBool("FakeUp", true);
			canAttack = false;
			yield return new WaitForSeconds(GameManager.BounceWaitTime);
			anim.SetBool("FakeUp", false);
			canAttack = true;
			currentAttackEnded = true;
		}
		yield return 0;
	}
	
	IEnumerator EnemyDefendedMed()
	{
		if(GameManager.BounceWeaponWhenBlocked)
		{
			Fake.ATTACKMED = false;
			anim.SetBool("AtkMed", Fake.ATTACKMED);
			anim.Play("fakemed anim");
			anim.SetBool("FakeMed", true);
			canAttack = false;
			yield return new WaitForSeconds(GameManager.BounceWaitTime);
			anim.SetBool("FakeMed", false);
			canAttack = true;
			currentAttackEnded = true;
		}
		yield return 0;
	}
	
	IEnumerator EnemyDefendedDwn()
	{
		if(GameManager.BounceWeaponWhenBlocked)
		{
			Fake.ATTACKDWN = false;
			anim.SetBool("AtkDwn", Fake.ATTACKDWN);
			anim.Play("fakedwn anim");
			anim.SetBool("FakeDwn", true);
			canAttack = false;
			yield return new WaitForSeconds(GameManager.BounceWaitTime);
			anim.SetBool("FakeDwn", false);
			canAttack = true;
			currentAttackEnded = true;
		}
		yield return 0;
	}
	
	void ChangeEnableCaptureInput(object enable)
	{
		// The sender must pass a boxed bool, or the cast throws.
		GameManager.captureInputIsEnabled = (bool)enable;
	}
	
	void ChangePlayerImmunity(object enable)
	{
		immunity = (bool)enable;
	}
	
	void CheckForMultiplayerPunishment()
	{ // if the player is too far and dont attack he will take some amount of damage
		if(Application.loadedLevelName == "MULTIPLAYER")
		{
			float dist = 0;
			// Only objects named "Player1" or "Player2" take part; any other name leaves
			// StayBackCounter as it was.
			if(name == "Player1" && GameObject.Find("Player2") != null)
			{
				dist = Vector3.Distance(transform.position, GameObject.Find("Player2").transform.position);
				if( dist > distanceForValidAttack)
				{
					// Time accumulates only while the opponent stays out of range; one frame
					// within range drops it back to zero. With a limit of 5, five seconds straight
					// out of range triggers the punishment.
					StayBackCounter += Time.deltaTime;
				}
				else 
					StayBackCounter = 0;
			}
			if(name == "Player2" && GameObject.Find("Player1") != null)
			{
				dist = Vector3.Distance(transform.position, GameObject.Find("Player1").transform.position);
				if( dist > distanceForValidAttack)
				{
					StayBackCounter += Time.deltaTime;
				}
				else 
					StayBackCounter = 0;
			}
			if(StayBackCounter >= GameManager.MaxStayBackCounter)
			{
				// Sent each frame once StayBackCounter reaches the limit; the counter is not reset
				// here, so the RPC repeats until this player closes to within
				// distanceForValidAttack.
				GetComponent<PhotonView>().RPC("ActivatePlayerPunishment", PhotonTargets.Others);
			}
		}
	}
}
