/*
 * Runs the scripted intro cutscene. In the "INTROSTORYMODE" scene each actor is configured by its
 * GameObject name and subscribes to named notifications whose handlers here mostly just change
 * scriptedact, which CheckForScriptedAction turns into movement each frame. The Player gets
 * keyboard control mapped onto the Fake attack flags and the virtual joystick, and crossing x
 * positions starts kneel coroutines, a camera pan and the NPC2 fight. Hits travel both ways as
 * AtkInfo notifications that the receiver drops if out of reach. After PlayerIsCarriedOver the
 * Player and NPCs walk right until the Player passes x = 11, which loads the versus scene.
 */
using UnityEngine;
using System.Collections;

public class CinematicNPC : CinematicBase
{
    /// <summary>
    /// One-shot latch so KneelWithSon starts only once, the first frame the Player is at x &gt;=
    /// -11.
    /// </summary>
    private bool kneelWithSon    = false;
    /// <summary>
    /// One-shot latch for KneelWithWife at x &gt;= -8; once true it also unlocks the camera pan and
    /// the fight further right.
    /// </summary>
    private bool kneelWithWife   = false;
    /// <summary>
    /// Makes the HUD reposition, the NPCFightsPlayer post and the LeftMargin change happen once, on
    /// the first frame after the camera pan completes.
    /// </summary>
    private bool HUDReposition   = false;
    /// <summary>
    /// Set only at the end of the PlayerIsCarriedOver coroutine; while true, Update walks the
    /// Player and the NPC actors to the right.
    /// </summary>
    private bool isPlayerCarriedOver = false;

    // Use this for initialization
	void Start () 
    {
        // attack for everyone defaults to the same. Override later if necessary.
        attackSpeed = 1.0f;
        
        // Animator access in this script.
        anim = GetComponent<Animator>();

        // defense setups for player and enemies
        Init();

        // Default kept by any actor not matched by name below, or by every actor outside the intro
        // scene.
        moveSpeed = 1f;

        // which levels these cinematic effects will play
        if (Application.loadedLevelName == "INTROSTORYMODE")
        {
            // Role is decided purely by GameObject name, so renaming an object in the scene leaves
            // it unconfigured and deaf to every notification.
            if (this.name == "Wife")
            {
                attackSpeed = 1f;
                Init();
                moveSpeed = 1f;

                // Wife and Child start already walking in; the others wait with NONE until a
                // notification gives them a scripted act.
                scriptedact = ScriptedActEnum.ENTERFROMLEFT;
                
                GameManager.Notifications.AddListener(this, "MoveBackSlowly");
                GameManager.Notifications.AddListener(this, "WifeStop");
                GameManager.Notifications.AddListener(this, "DieFatalityUP");
                GameManager.Notifications.AddListener(this, "WifeDies");

            }
            else if (this.name == "Child")
            {
                attackSpeed = 1.5f;
                Init();
                moveSpeed = 0.7f;
                
                scriptedact = ScriptedActEnum.ENTERFROMLEFT;

                GameManager.Notifications.AddListener(this, "MoveBackSlowly");
                GameManager.Notifications.AddListener(this, "ChildStop");
                GameManager.Notifications.AddListener(this, "HitDwnByEnemy");
                GameManager.Notifications.AddListener(this, "ChildDies");
            }
            else if (this.name == "Player")
            {
                attackSpeed = 1.5f;
                animSpeed = 1f;
                moveSpeed = 3f;
                Init();

                // The Player stands still until PlayerAppears enables control and sets
                // PLAYERENTERS.
                scriptedact = ScriptedActEnum.NONE;

                // The Player takes up and mid hits from the enemy; down hits are heard by the
                // Child instead, whose handler kills it.
                GameManager.Notifications.AddListener(this, "PlayerAppears");
                GameManager.Notifications.AddListener(this, "PlayerGetsKnockedDown");
                GameManager.Notifications.AddListener(this, "PlayerIsCarriedOver");
                GameManager.Notifications.AddListener(this, "HitUpByEnemy");
                GameManager.Notifications.AddListener(this, "HitMedByEnemy");
            }
            else if (this.name == "NPC1")
            {
                attackSpeed = 1.5f;
                Init();
                moveSpeed = 1.2f;

                scriptedact = ScriptedActEnum.NONE;

                GameManager.Notifications.AddListener(this, "NPCEnters");
                GameManager.Notifications.AddListener(this, "WalkToWife");
                GameManager.Notifications.AddListener(this, "NPC1KillsWife");
                GameManager.Notifications.AddListener(this, "PlayerIsCarriedOver");

            }
            else if (this.name == "NPC2")
            {
                attackSpeed = 1.5f;
                Init();
                moveSpeed = 1.2f;
                // Only NPC2, the actor that actually fights the Player, sets rememberLastHurt.
                rememberLastHurt = true;

                scriptedact = ScriptedActEnum.NONE;

                GameManager.Notifications.AddListener(this, "NPCEnters");
                GameManager.Notifications.AddListener(this, "NPCFightsPlayer");
                GameManager.Notifications.AddListener(this, "NPCKnocksDownPlayer");
                GameManager.Notifications.AddListener(this, "PlayerIsCarriedOver");
                GameManager.Notifications.AddListener(this, "HitUpByPlayer");
                GameManager.Notifications.AddListener(this, "HitMedByPlayer");
                GameManager.Notifications.AddListener(this, "HitDwnByPlayer");
            }
            else  if(this.name == "NPC3")
            {
                // Set before Init so NPC3 is initialised with the WEAPON_THROWER AI.
                enemyIA = GameManager.EnemyAI.WEAPON_THROWER;
                attackSpeed = 1.5f;
                Init();
                moveSpeed = 1.2f;

                scriptedact = ScriptedActEnum.NONE;

                GameManager.Notifications.AddListener(this, "NPCEnters");
                GameManager.Notifications.AddListener(this, "PlayerIsCarriedOver");
                GameManager.Notifications.AddListener(this, "ThrowSpear");
            }
            
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Runs for every actor every frame, before any Player input or enemy logic.
        CheckForScriptedAction();

        // Input is read only after PlayerAppears has set isPlayerControllable.
        if (this.name == "Player" && isPlayerControllable == true)
        {
            CheckInputATKDEF();

            // Arrow keys trigger up, mid and down attacks through the Fake flags; clearing
            // currentAttackEnded blocks new attacks until it is set true again.
            if (canAttack && currentAttackEnded == true)
            {
                if(Input.GetKeyDown(KeyCode.UpArrow))
                {
                    Fake.ATTACKUP = true;
                    currentAttackEnded = false;
                    
                }

                if(Input.GetKeyDown(KeyCode.RightArrow))
                {
                    Fake.ATTACKMED = true;
                    currentAttackEnded = false;
                }

                if(Input.GetKeyDown(KeyCode.DownArrow))
                {
                    Fake.ATTACKDWN = true;
                    currentAttackEnded = false;
                }
            }

            // Keys are checked in priority order and the first held one sets both axes, so a
            // released key never leaves the joystick held; the else branch zeroes both axes.
            if(Input.GetKey(KeyCode.D) && canMove)
            {
                VirtualJoystickRegion.VJRnormals = new Vector2(1f, 0);
            }
            else if(Input.GetKey(KeyCode.A) && canMove)
            {
                VirtualJoystickRegion.VJRnormals = new Vector2(-1f, 0);
            }
            else if(Input.GetKey(KeyCode.W) && canDefend)
            {
                VirtualJoystickRegion.VJRnormals = new Vector2(0, 1f);
            }
            else if(Input.GetKey(KeyCode.S) && canDefend)
            {
                VirtualJoystickRegion.VJRnormals = new Vector2(0, -1f);
            }
            else
            {
                VirtualJoystickRegion.VJRnormals = new Vector2(0, 0);
            }

            // Both thresholds use >=, so at x = -9.5 only the son kneel fires, and at x = -7.9 the
            // wife kneel fires too while the son latch is already set.
            if (transform.position.x >= (-11f))
            {
                if (kneelWithSon == false)
                {
                    StartCoroutine(KneelWithSon());
                    kneelWithSon = true;
                }
            }

            if (transform.position.x >= (-8f))
            {
                if (kneelWithWife == false)
                {
                    StartCoroutine(KneelWithWife());
                    kneelWithWife = true;
                }
            }

            // Past x = -5 the camera pans right at 6 units per second until its x reaches 1;
            // starting from x = -2 that takes about 0.5 seconds.
            if (kneelWithWife == true)
            {
                if(transform.position.x >= (-5f))
                {
                    // Looks the camera up by the object name "Main Camera" every frame; the scene
                    // must contain an object with that exact name.
                    if (GameObject.Find("Main Camera").transform.position.x < 1f)
                    {
                        GameObject.Find("Main Camera").transform.position += Vector3.right * 6f * Time.deltaTime;
                    }
                    else
                    {
                        // Runs once the pan is done: NPCFightsPlayer activates NPC2 as an enemy
                        // and the left margin moves to -3.
                        if (HUDReposition == false)
                        {
                            GameManager.Notifications.PostNotification(this, "RepositionHUD");
                            HUDReposition = true;

                            GameManager.Notifications.PostNotification(this, "NPCFightsPlayer");

                            GameManager.LeftMargin = -3f;
                        }
                        
                        // From here the Player fights: each hit flag is broadcast with attack
                        // power, reach and position, and NPC2's HitByPlayer handlers discard hits
                        // out of reach.
                        ShowHurtOrDeathAnimations();
                        ResetHurtAnimation();
                        
                        if (hitUp == true)
                        {
                            GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, distanceForValidAttack, transform.position), "HitUpByPlayer");
                        }
                        
                        if (hitMed == true)
                        {
                            GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, distanceForValidAttack, transform.position), "HitMedByPlayer");
                        }
                        
                        if (hitDwn == true)
                        {
                            GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, distanceForValidAttack, transform.position), "HitDwnByPlayer");
                        }
                        
                        ClearHit();
                        
                    }
                }
            }


        }

        // NPC2 acts as an enemy only between NPCFightsPlayer, which activates it, and
        // PlayerIsCarriedOver, which deactivates it.
        if (this.name == "NPC2" && isEnemyActivated == true)
        {
            DoPatternActionATKDEF();

            Persecute();

            ShowHurtOrDeathAnimations();
            
            ResetHurtAnimation();
            
            if (hitUp == true)
            {
                // The last AtkInfo argument is true only for GIANT AI; NPCFightsPlayer sets NPC2
                // to PERSECUTOR, so it is false here.
                GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, distanceForValidAttack, transform.position, (enemyIA == GameManager.EnemyAI.GIANT)? true : false), "HitUpByEnemy");
            }
            
            if (hitMed == true)
            {
                GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, distanceForValidAttack, transform.position, (enemyIA == GameManager.EnemyAI.GIANT)? true : false), "HitMedByEnemy");
            }
            
            if (hitDwn == true)
            {
                GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, distanceForValidAttack, transform.position, (enemyIA == GameManager.EnemyAI.GIANT)? true : false), "HitDwnByEnemy");
            }
            
            ClearHit();
        }

        // Walk-off phase: actors whose names start with "NPC" and the Player move right at 1 unit
        // per second, while Wife and Child stay. A Player starting at x = 5 passes 11 after about
        // 6 seconds, which loads the versus scene.
        if (isPlayerCarriedOver == true)
        {
            if (this.name.StartsWith("NPC") || this.name == "Player")
            {
                anim.SetFloat("Speed", 0.6f);
                transform.position += Vector3.right * 1f * Time.deltaTime;    
            }

            if (this.name == "Player")
            {
                if (transform.position.x > 11f)
                {
                    Application.LoadLevel("PLAYERVSENEMYATKDEF");
                }
            }
        }
	}

    /// <summary>
    /// Freezes the Player on a fixed sprite for 3 seconds. Setting canMove to false makes Update's
    /// D and A branches fall through, so the joystick reads zero unless W or S defends.
    /// </summary>
    private IEnumerator KneelWithSon()
    {
        GameManager.Notifications.PostNotification("My son!!", "PlayerMessage");
        
        canMove = false;
        // The Animator is disabled before the sprite is set, so it no longer drives the renderer
        // while the fixed frame is shown.
        GetComponent<Animator>().enabled = false;
        GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Skins/Character Base 1")[22];

        yield return new WaitForSeconds(3f);
        
        GetComponent<Animator>().enabled = true;

        canMove = true;
    }

    /// <summary>
    /// Same freeze as KneelWithSon, then a second message, the FakeUp animator bool, and NPC1 moved
    /// 7 units right; a scene object named "NPC1" is required.
    /// </summary>
    private IEnumerator KneelWithWife()
    {
        GameManager.Notifications.PostNotification("What have you done?!", "PlayerMessage");
        canMove = false;
        GetComponent<Animator>().enabled = false;
        GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Skins/Character Base 1")[22];

        yield return new WaitForSeconds(3f);

        GetComponent<Animator>().enabled = true;

        canMove = true;

        GameManager.Notifications.PostNotification("How dare you!!", "PlayerMessage");

        anim.SetBool("FakeUp", true);

        GameObject.Find("NPC1").transform.position += Vector3.right * 7f;
    }

    /// <summary>
    /// Every actor that subscribed runs this: it deactivates the enemy and idles, after 2 seconds
    /// flips facing, then after 2 more seconds (4 in total) sets the flag that starts the walk-off
    /// in Update.
    /// </summary>
    private IEnumerator PlayerIsCarriedOver()
    {
        isEnemyActivated = false;

        anim.SetFloat("Speed", 0f);

        yield return new WaitForSeconds(2f);

        if (this.name == "Player")
        {
            GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Skins/Character Base 1")[16];
        }

        // Negating the x scale mirrors the actor, so a scale x of 1 becomes -1 and the actor faces
        // the other way.
        transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);

        if (this.name == "NPC2")
        {
            anim.SetBool("FakeDwn", true);
            // NPC2 also hides its weapon sprite and disables WeaponPosition, so the weapon stays
            // hidden during the walk-off.
            transform.Find("Weapon").GetComponent<SpriteRenderer>().enabled = false;
            transform.GetComponent<WeaponPosition>().enabled = false;
        }

        yield return new WaitForSeconds(2f);

        isPlayerCarriedOver = true;
    }

    /// <summary>
    /// The Child stopping is what posts NPCEnters, sending NPC1, NPC2 and NPC3 toward the centre.
    /// </summary>
    private void ChildStop()
    {
        scriptedact = ScriptedActEnum.NONE;
        anim.SetFloat("Speed", 0f);

        GameManager.Notifications.PostNotification(this, "NPCEnters");
    }

    private void ChildDies()
    {
        scriptedact = ScriptedActEnum.NONE;
        anim.SetFloat("Speed", 0f);
    }

    private void WifeStop()
    {
        scriptedact = ScriptedActEnum.NONE;
        anim.SetFloat("Speed", 0f);
    }

    private void NPCEnters()
    {
        scriptedact = ScriptedActEnum.MOVEENEMYTOCENTER;
    }

    private void WalkToWife()
    {
        scriptedact = ScriptedActEnum.MOVEENEMYTOWIFE;
    }

    private void MoveBackSlowly()
    {
        scriptedact = ScriptedActEnum.MOVEBACKSLOWLY;
    }

    private void NPC1KillsWife()
    {
        // PrepareForFatality runs first; the fatality state is then played directly, bypassing
        // animator transitions.
        PrepareForFatality();
        anim.Play("fatalityup anim");
    }

    private void ThrowSpear()
    {
        // Slows the game to a fifth of normal speed for the throw; the Child's HitDwnByEnemy sets
        // it back to 1.
        Time.timeScale = 0.2f;
        canAttack = true;
        anim.SetBool("AtkDwn", true);
    }

    /// <summary>
    /// The Child's handler for a down hit, with no reach check: it restores normal time, dies, and
    /// posts ChildDies, which it also hears itself, stopping its scripted motion.
    /// </summary>
    public void HitDwnByEnemy(System.Object sender)
    {
        Time.timeScale = 1.0f;
        DieFatalityMED();
        GameManager.Notifications.PostNotification(this, "ChildDies");
        GameManager.Notifications.PostNotification(this, "CameraUnfollowObject");
    }

    /// <summary>
    /// Enables control and attacks, which Update checks before reading any keys.
    /// </summary>
    public void PlayerAppears()
    {
        isPlayerControllable = true;
        canMove = true;
        canAttack = true;
        scriptedact = ScriptedActEnum.PLAYERENTERS;
    }

    /// <summary>
    /// Posted once by the Player from Update after the camera pan; it turns NPC2 into a persecuting
    /// enemy.
    /// </summary>
    public void NPCFightsPlayer()
    {
        isEnemyActivated = true;
        enemyIA = GameManager.EnemyAI.PERSECUTOR;

    }

    /// <summary>
    /// A hit counts only if this actor is within the attacker's reach: with the attacker at (0,0)
    /// and a reach of 2, a target at (2.5,0) is ignored while one at exactly (2,0) is hit.
    /// </summary>
    public void HitUpByEnemy(System.Object sender)
    {
        // if target is too far, don't hit him
        if ( Vector3.Distance( transform.position,((AtkInfo)sender).attackerPosition ) > ((AtkInfo)sender).distValidForAttack) 
        {
                return;
        }

        opponentsAttackPower = ((AtkInfo)sender).atkPower;
        HitUp();
        
        // The Player's up and mid life displays are updated through notifications rather than
        // directly.
        GameManager.Notifications.PostNotification(this, "UpdatePlayerLifeUp");
    }

    public void HitMedByEnemy(System.Object sender)
    {
        if (Vector3.Distance(transform.position, ((AtkInfo)sender).attackerPosition) 
                > ((AtkInfo)sender).distValidForAttack) 
        {
                return;
        }

        opponentsAttackPower = ((AtkInfo)sender).atkPower;
        HitMed();
        
        GameManager.Notifications.PostNotification(this, "UpdatePlayerLifeMed");
    }

    /// <summary>
    /// NPC2's handler for the Player's up attack. The zero-life test runs before HitUp, so it sees
    /// life as it stood before this hit; when it passes, a fatality is requested and isDeath is
    /// set, but HitUp still runs.
    /// </summary>
    public void HitUpByPlayer(System.Object sender)
    {
        if (Vector3.Distance(transform.position, ((AtkInfo)sender).attackerPosition) 
                > ((AtkInfo)sender).distValidForAttack) 
        {
                return;
        }

        opponentsAttackPower = ((AtkInfo)sender).atkPower;

        if (lifeUp == 0 && isInsideDistance == true && isDefUp == false && canRecieveFatality == true)
        {
            GameManager.Notifications.PostNotification(this, "ExecuteFatalityUp");
            isDeath = true;
        }
        HitUp();

        GameManager.Notifications.PostNotification(this, "ChangeInEnemyLifeUp");
    }

    public void HitMedByPlayer(System.Object sender)
    {
        if (Vector3.Distance(transform.position, ((AtkInfo)sender).attackerPosition) 
                > ((AtkInfo)sender).distValidForAttack) 
        {
                return;
        }

        opponentsAttackPower = ((AtkInfo)sender).atkPower;

        // Same rule for mid: no life left, inside distance, not defending mid, and fatality
        // allowed.
        if (lifeMed == 0 && isInsideDistance == true && isDefMed == false && canRecieveFatality == true)
        {
            GameManager.Notifications.PostNotification(this, "ExecuteFatalityMed");
            isDeath = true;
        }
        HitMed();

        GameManager.Notifications.PostNotification(this, "ChangeInEnemyLifeMed");
    }

    public void HitDwnByPlayer(System.Object sender)
    {
        if (Vector3.Distance(transform.position, ((AtkInfo)sender).attackerPosition) 
                > ((AtkInfo)sender).distValidForAttack) 
        {
                return;
        }

        opponentsAttackPower = ((AtkInfo)sender).atkPower;

        // Same rule for down: no life left, inside distance, not defending down, and fatality
        // allowed.
        if (lifeDwn == 0 && isInsideDistance == true && isDefDwn == false && canRecieveFatality == true)
        {
            GameManager.Notifications.PostNotification(this, "ExecuteFatalityDwn");
            isDeath = true;
        }
        HitDwn();
        GameManager.Notifications.PostNotification(this, "ChangeInEnemyLifeDwn");
    }
}
