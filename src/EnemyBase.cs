/*
 * Runs one enemy fighter on top of WarriorBase: Start copies the inspector values into the
 * inherited fighting state, subscribes to named notifications, asks for the player's attack power
 * and the initial life bars, then reshapes the weapon, shield and ability flags for the chosen AI.
 * Each frame Update measures range, runs the scripted action and the AI's pattern and movement,
 * and turns its own landed hits into "HitXByEnemy" notifications. It also switches the final
 * boss's AI as its life drops and handles falling below the level. The HitXByPlayer handlers take
 * the player's blows, may start an execution, and set the slice flags that LateUpdate uses to cut
 * the sprite. OnDestroy folds the per-enemy hit counters into the score and asks for the next
 * enemy.
 */
using System.Collections;
using UnityEngine;

public class EnemyBase : WarriorBase
{
    /// <summary>
    /// Copied into the inherited difficulty in Start, where it later sets the handicap limits in
    /// IncrementEnemyHandicap and DecrementEnemyHandicap.
    /// </summary>
    public GameManager.Difficulty _difficulty = GameManager.Difficulty.NORMAL;

    //Attack and Defend
    public float _attackSpeed;
    /// <summary>
    /// These inspector values, with _attackSpeed above, stay as baselines: PersonalChallengeSystem
    /// always recomputes the inherited speeds and waits from them, so repeated handicap changes
    /// scale from the same numbers instead of compounding.
    /// </summary>
    public float _moveSpeed;
    public float _waitTimeForAtk;
    public float _waitTimeForDef;


    //Composition
    public string _attackPattern;
    /// <summary>
    /// Both pattern strings are copied into AttackPattern and DefensePattern in Start; the NOSHIELD
    /// AI then replaces the defense pattern with "0".
    /// </summary>
    public string _defensePattern;
    public bool _includeFakeInRandom;
    /// <summary>
    /// Gates the execution branch in the three HitXByPlayer handlers; the RUN_AND_ATTACK AI forces
    /// it to false whatever the inspector says.
    /// </summary>
    public bool _canRecieveFatality;
    /// <summary>
    /// When true, the PlayerDefended coroutines skip the weapon bounce; the BERSERKER AI forces it
    /// to true.
    /// </summary>
    public bool _weaponNotBounce;
    public GameManager.EnemyAI _enemyIA;
    public int _coinsToDrop;

    private float currentTimeToDestroy;

    /// <summary>
    /// Listeners are registered before any post, so the GetOpponentsAttackPower request further
    /// down is posted only after this component has subscribed to that name.
    /// </summary>
    private void Start()
    {
        //Personal Challenge
        attackSpeed = _attackSpeed;
        moveSpeed = _moveSpeed;
        waitTimeForAttack = _waitTimeForAtk;
        waitTimeForDefend = _waitTimeForDef;
        AttackPattern = _attackPattern;
        DefensePattern = _defensePattern;
        includeFakeInRandom = _includeFakeInRandom;
        canRecieveFatality = _canRecieveFatality;
        weaponNotBounce = _weaponNotBounce;
        enemyIA = _enemyIA;
        coinsToDrop = _coinsToDrop;

        //Personal Stats
        difficulty = _difficulty;

        //Personal Attack
        anim = GetComponent<Animator>();

        //Listeners
        GameManager.Notifications.AddListener(this, "HitUpByPlayer");
        GameManager.Notifications.AddListener(this, "HitMedByPlayer");
        GameManager.Notifications.AddListener(this, "HitDwnByPlayer");
        GameManager.Notifications.AddListener(this, "ResetHurtAnimation");
        GameManager.Notifications.AddListener(this, "DieFatalityUP");
        GameManager.Notifications.AddListener(this, "DieFatalityMED");
        GameManager.Notifications.AddListener(this, "DieFatalityDWN");
        GameManager.Notifications.AddListener(this, "DisableEnemyAction");
        GameManager.Notifications.AddListener(this, "EnableEnemyAction");
        GameManager.Notifications.AddListener(this, "ChangeEnemyAction");
        GameManager.Notifications.AddListener(this, "GetOpponentsAttackPower");
        GameManager.Notifications.AddListener(this, "ShowEnemyStatus");
        GameManager.Notifications.AddListener(this, "PlayerDefendedUp");
        GameManager.Notifications.AddListener(this, "PlayerDefendedMed");
        GameManager.Notifications.AddListener(this, "PlayerDefendedDwn");
        GameManager.Notifications.AddListener(this, "PlayVictoryAnimation");
        GameManager.Notifications.AddListener(this, "IncrementEnemyHandicap");
        GameManager.Notifications.AddListener(this, "DecrementEnemyHandicap");
        GameManager.Notifications.AddListener(this, "PrepareForSliceUP");
        GameManager.Notifications.AddListener(this, "PrepareForSliceMED");
        GameManager.Notifications.AddListener(this, "PrepareForSliceDWN");
        GameManager.Notifications.AddListener(this, "Destroy");

        //Get opponent attack power
        GameManager.Notifications.PostNotification(this, "GetOpponentsAttackPower");

        //Initialize life setup
        Init();

        //Initialize Enemy Life
        GameManager.Notifications.PostNotification(this, "ChangeInEnemyLifeUp");
        // Posted after Init so the three life notifications, one per body zone, go out once the
        // life setup is done.
        GameManager.Notifications.PostNotification(this, "ChangeInEnemyLifeMed");
        GameManager.Notifications.PostNotification(this, "ChangeInEnemyLifeDwn");

        //Personal IA (Enable and Disable stuff based on AI)
        switch (enemyIA)
        {
            // The shield keeps its local x scale and is stretched to a height of 2 here and 1.5
            // for MIDSHIELDED. Most cases repeat the x >= 10 test: an enemy spawned at or right of
            // x = 10 gets the MOVEENEMYTOCENTER scripted act.
            case GameManager.EnemyAI.LONGSHIELDED:
                canAttack = false;
                canDefend = false;
                shield.transform.localScale = new Vector2(shield.transform.localScale.x, 2);
                if (transform.position.x >= 10.0f)
                    scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOCENTER;
                break;
            case GameManager.EnemyAI.MIDSHIELDED:
                canAttack = false;
                canDefend = false;
                shield.transform.localScale = new Vector2(shield.transform.localScale.x, 1.5f);
                if (transform.position.x >= 10.0f)
                    scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOCENTER;
                break;
            case GameManager.EnemyAI.NOSHIELD:
                canAttack = false;
                canDefend = false;
                // Scaling the shield to zero hides it, and DefensePattern "0" replaces the pattern
                // copied from the inspector.
                shield.transform.localScale = new Vector2(0, 0);
                DefensePattern = "0";
                if (transform.position.x >= 10.0f)
                    scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOCENTER;
                break;
            // These fixed speeds and the zero attack wait override the inspector values, but any
            // later handicap change recomputes them from the underscored baselines in
            // PersonalChallengeSystem. weaponNotBounce is not touched there, so the no-bounce
            // setting lasts.
            case GameManager.EnemyAI.BERSERKER:
                canAttack = false;
                canMove = false;
                canDefend = false;
                attackSpeed = 3;
                moveSpeed = 2;
                waitTimeForAttack = 0;
                weaponNotBounce = true;
                weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Weapons/sword")[23];
                if (transform.position.x >= 10.0f)
                    scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOCENTER;
                break;
            // This case has no x >= 10 test, so it never gets the MOVEENEMYTOCENTER scripted act
            // here. It also leaves canDefend and canMove as they were.
            case GameManager.EnemyAI.RUN_AND_ATTACK:
                canAttack = true;
                currentAttackEnded = true;
                canRecieveFatality = false;
                break;
            case GameManager.EnemyAI.WEAPON_THROWER:
                canAttack = true;
                currentAttackEnded = true;
                distanceForValidAttack = 3.9f;
                weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Weapons/sword")[18];
                weapon.transform.eulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
                GetComponent<WeaponPosition>().staticWeapon = true;
                GetComponent<WeaponPosition>().throwableWeapon = true;
                // The enemy is first moved to x = 50, so the test below always passes and this AI
                // always starts with MOVEENEMYTOCENTER.
                transform.position = new Vector2(50.0f, transform.position.y);
                if (transform.position.x >= 10.0f)
                    scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOCENTER;
                break;
            // The weapon is rotated upright and stretched to 1.25 by 2.4, and the valid attack
            // range is 6.5 instead of the 3.9 used by WEAPON_THROWER and NETFIGHTER.
            case GameManager.EnemyAI.LONG_LANCER:
                canAttack = false;
                canDefend = false;
                weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Weapons/sword")[18];
                weapon.transform.eulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
                weapon.transform.localScale = new Vector2(1.25f, 2.4f);
                distanceForValidAttack = 6.5f;
                GetComponent<WeaponPosition>().staticWeapon = true;
                if (transform.position.x >= 10.0f)
                    scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOCENTER;
                break;
            // Uses the same lance setup as LONG_LANCER, and also sets currentAttackEnded. In
            // Update this AI shares RunThroughScreenATKDEF with RUN_AND_ATTACK.
            case GameManager.EnemyAI.LANCERUNNER:
                canAttack = false;
                canDefend = false;
                currentAttackEnded = true;
                weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Weapons/sword")[18];
                weapon.transform.eulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
                weapon.transform.localScale = new Vector2(1.25f, 2.4f);
                distanceForValidAttack = 6.5f;
                GetComponent<WeaponPosition>().staticWeapon = true;
                if (transform.position.x >= 10.0f)
                    scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOCENTER;
                break;
            case GameManager.EnemyAI.NETFIGHTER:
                canAttack = false;
                canDefend = false;
                // Cleared here, and PersonalChallengeSystem skips NETFIGHTER when it turns
                // rememberLastHurt on at handicap 3 and 4, so the flag stays off.
                rememberLastHurt = false;
                distanceForValidAttack = 3.9f;
                weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Weapons/sword")[18];
                shield.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Shields/shield")[5];
                if (transform.position.x >= 10.0f)
                    scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOCENTER;
                break;
            // Every AI without its own case lands here, including MOVE_BACK_AND_FOWARD,
            // PERSECUTOR, EVADER, LIONBEAST and GIANT. All three abilities are turned off.
            default:
                canAttack = false;
                canDefend = false;
                canMove = false;
                if (transform.position.x >= 10.0f)
                    scriptedact = GameManager.ScriptedActEnum.MOVEENEMYTOCENTER;
                break;
        }

    }

    /// <summary>
    /// Order matters within a frame: range and the scripted act are updated before the AI acts, hit
    /// flags are posted before they are cleared, and the boss AI switch takes effect on the next
    /// frame.
    /// </summary>
    private void Update()
    {
        //Check if is inside distance
        isInsideDistance = GameManager.DistanceFromClosestEnemy <= distanceForValidAttack;

        //Dealing with the scripted action
        CheckForScriptedAction();

        // Forced off every frame, so anything that turns canDefend back on for LIONBEAST lasts at
        // most one frame.
        if (enemyIA == GameManager.EnemyAI.LIONBEAST)
            canDefend = false;

        //IA METHODS
        switch (enemyIA)
        {
            // Every branch runs DoPatternActionATKDEF first and then, for the listed AIs, a
            // movement routine. MOVE_BACK_AND_FOWARD and NOSHIELD share the same movement.
            case GameManager.EnemyAI.MOVE_BACK_AND_FOWARD:
            case GameManager.EnemyAI.NOSHIELD:
                 DoPatternActionATKDEF();
                 EnemyMoveForwardBackward();
                break;
            case GameManager.EnemyAI.BERSERKER:
                 DoPatternActionATKDEF();
                 Berserk();
                break;
            case GameManager.EnemyAI.PERSECUTOR:
                 DoPatternActionATKDEF();
                 Persecute();
                break;
            case GameManager.EnemyAI.EVADER:
                 DoPatternActionATKDEF();
                 Evade();
                break;
            case GameManager.EnemyAI.RUN_AND_ATTACK:
            case GameManager.EnemyAI.LANCERUNNER:
                 DoPatternActionATKDEF();
                 RunThroughScreenATKDEF();
                break;
            case GameManager.EnemyAI.LIONBEAST:
                 DoPatternActionATKDEF();
                 LionBeast();
                break;
            // AIs without a movement routine only follow their attack and defense pattern.
            default:
                 DoPatternActionATKDEF();
                break;
        }


        //Look at it
        if (!anim.GetBool("AtkUp") && !anim.GetBool("AtkMed") && !anim.GetBool("AtkDwn") 
            && !anim.GetBool("FakeUp") && !anim.GetBool("FakeMed") && !anim.GetBool("FakeDwn"))
            ShowHurtOrDeathAnimations();

        //Reseting animation
        GameManager.Notifications.PostNotification(this, "ResetHurtAnimation");

        //Check if enemy was hit and then compare if it was a kill
        if (hitUp && !isDeath)
        {
            // Each raised inherited hit flag becomes a notification carrying this enemy's attack
            // power, range, position and whether it is a GIANT. Up to three can go out in one
            // frame, and none are sent once the enemy is dead.
            GameManager.Notifications.PostNotification(new AtkInfo(
                weaponsAttackPower, distanceForValidAttack, transform.position,enemyIA == GameManager.EnemyAI.GIANT ? true : false), "HitUpByEnemy");
        }
        if (hitMed && !isDeath)
        {
            GameManager.Notifications.PostNotification(new AtkInfo(
                weaponsAttackPower, distanceForValidAttack, transform.position, enemyIA == GameManager.EnemyAI.GIANT ? true : false), "HitMedByEnemy");
        }
        if (hitDwn && !isDeath)
        {
            GameManager.Notifications.PostNotification(new AtkInfo(
                weaponsAttackPower, distanceForValidAttack, transform.position, enemyIA == GameManager.EnemyAI.GIANT ? true : false), "HitDwnByEnemy");
        }
        // Runs after all three checks, so each flag is read here before it is cleared.
        ClearHit();

        //Code to make the final boss act differently during its fight
        if (GameManager.Chapter == 15 && GameManager.Scene == 4)
        {
            // Only in chapter 15, scene 4. Any one zone below the threshold counts, and the checks
            // run from mildest to harshest so the lowest threshold reached wins. Example: lifeMed
            // 40 of 100 passes the 75% and 50% tests but not the 25% one, giving PERSECUTOR. Only
            // enemyIA changes; flags set in Start stay as they were.
            if (lifeUp < lifeMaxUp * 0.75f || lifeMed < lifeMaxMed * 0.75f || lifeDwn < lifeMaxDwn * 0.75f)
            {
                enemyIA = GameManager.EnemyAI.MOVE_BACK_AND_FOWARD;
            }
            if (lifeUp < lifeMaxUp * 0.50f || lifeMed < lifeMaxMed * 0.50f || lifeDwn < lifeMaxDwn * 0.50f)
            {
                enemyIA = GameManager.EnemyAI.PERSECUTOR;
            }
            if (lifeUp < lifeMaxUp * 0.25f || lifeMed < lifeMaxMed * 0.25f || lifeDwn < lifeMaxDwn * 0.25f)
            {
                enemyIA = GameManager.EnemyAI.EVADER;
            }
        }

        //Automatically destroy and advance to next enemy when is out of limit
        if (transform.position.y <= -10.0f)
        {
            Destroy(GetInstanceID());
            // Below y = -10 the enemy has fallen out of the level, so it asks for its own removal
            // and for the next enemy. The time scale is put back to 1 because slicing halves it.
            GameManager.Notifications.PostNotification(this, "AdvanceToNextEnemy");
            Time.timeScale = 1;
        }

        //Change info
        if (enemyIA == GameManager.EnemyAI.LIONBEAST)
            return;

        //Just look at it...
        helmet.GetComponent<SpriteRenderer>().enabled = GetComponent<SpriteRenderer>().enabled;
        // The helmet, torso and legs renderers follow the body renderer's visibility each frame.
        // LIONBEAST returns before this, so its parts are not synced.
        torso.GetComponent<SpriteRenderer>().enabled = GetComponent<SpriteRenderer>().enabled;
        legs.GetComponent<SpriteRenderer>().enabled = GetComponent<SpriteRenderer>().enabled;
    }

    ///////////////////////////////Sections to check if is sliced///////////////////////

    //Communication to Sliceable
    public void PrepareForSliceUP()
    {
        // Each of these three handlers passes exactly one zone flag, in up, middle and down order,
        // to the inherited PrepareForSlice.
        this.PrepareForSlice(true, false, false);
    }
    public void PrepareForSliceMED()
    {
        this.PrepareForSlice(false, true, false);
    }
    public void PrepareForSliceDWN()
    {
        this.PrepareForSlice(false, false, true);
    }

    //Horror
    public void LateUpdate()
    {
        //Sheer madness
        if (SlicedUp || SlicedMed || SlicedDwn)
        {
            // Acts only when a slice flag is set: time runs at half speed and the enemy becomes
            // immune. The animator is stopped so it does not replace the static frame chosen
            // below. The skin is the sprite sheet name up to its first underscore, so a sheet
            // named "White_run" gives "White" and loads a frame from the matching sheet.
            Time.timeScale = 0.5f;
            string skinName = GetComponent<ReSkinAnimation>().spriteSheet.name.Substring(0, GetComponent<ReSkinAnimation>().spriteSheet.name.IndexOf('_'));
            anim.enabled = false;
            immunity = true;
            if (skinName.Contains("Black"))
                GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Character Black 1")[6];
            if (skinName.Contains("White"))
                GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Character White 1")[6];
            if (skinName.Contains("Base"))
                GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("spritesheet two")[6];

            // SpriteSlicer2D fills this list by reference, and the code reads the result for this
            // object at index 0. ChildObjects[0] is the piece that stays put and holds the blood;
            // ChildObjects[1] is the piece that is moved.
            var slices = new System.Collections.Generic.List<SpriteSlicer2DSliceInfo>();
            // The blood splat is created before the zone branches so each branch can parent it to
            // the piece that stays put.
            blood = (GameObject)Instantiate(Resources.Load("BloodSplat/BloodSplat"));

            // The crowd cheers only in chapters 2 and 3 or in coliseum mode, and only when sound
            // effects are on.
            if (GameManager.Chapter == 2 || GameManager.Chapter == 3 || GameManager.IsGameModeColiseum)
            {
                if (!GameManager.SFXOFF)
                    AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/Crowd1"), transform.position);
            }
            if (SlicedUp)
            {
                SpriteSlicer2D.SliceSprite(new Vector3(transform.position.x - 1.0f, transform.position.y + 0.5f, transform.position.z),
                     new Vector3(transform.position.x + 1.0f, transform.position.y + 0.5f, transform.position.z), this.gameObject, false, ref slices);
                slices[0].SlicedObject.transform.Find("Torso").transform.parent = transform.parent;
                slices[0].SlicedObject.transform.Find("Legs").transform.parent = transform.parent;
                slices[0].ChildObjects[0].GetComponent<Rigidbody2D>().isKinematic = true;
                slices[0].ChildObjects[0].GetComponent<PolygonCollider2D>().enabled = false;
                slices[0].ChildObjects[1].transform.localPosition = new Vector3(slices[0].ChildObjects[1].transform.localPosition.x, slices[0].ChildObjects[1].transform.localPosition.y, 1);
                // The top piece is pushed to z = 1, thrown up and to the side, and tilted by -60
                // degrees. The force is multiplied by Time.deltaTime, so its size depends on frame
                // time: at 0.01 s it is (2.5, 20).
                slices[0].ChildObjects[1].GetComponent<Rigidbody2D>().AddForce(new Vector2(250 * Time.deltaTime, 2000 * Time.deltaTime));
                slices[0].ChildObjects[1].transform.Rotate(new Vector3(0.0f, 0.0f, -60.0f));
                blood.transform.parent = slices[0].ChildObjects[0].transform;
                // Cleared here so the next LateUpdate does not slice the same zone again.
                SlicedUp = false;
                blood.transform.localPosition = new Vector3(0, 0.5f, 0);
                // The blood points 90 degrees one way or the other depending on the sign of
                // localScale.x, which tracks the way the enemy faces.
                blood.transform.eulerAngles = new Vector3(0, 0, (transform.localScale.x < 0 ? -90 : 90));
                // The execution counter for a zone grows only while the matching level stat is
                // below 5.
                if (GameManager.PlayerScore["LevelExecutionsUP"] < 5)
                    GameManager.PlayerScore["CounterExecutionsUP"]++;
            }
            if (SlicedMed)
            {
                SpriteSlicer2D.SliceSprite(new Vector3(transform.position.x - 1.0f, transform.position.y - 0.25f, transform.position.z),
                     new Vector3(transform.position.x + 1.0f, transform.position.y - 0.25f, transform.position.z), this.gameObject, false, ref slices);
                slices[0].ChildObjects[0].GetComponent<Rigidbody2D>().isKinematic = true;
                slices[0].ChildObjects[0].GetComponent<PolygonCollider2D>().enabled = false;
                // For a middle cut the helmet rides on the flying upper piece at its origin, and
                // Legs move to the enemy's parent. The sideways force is twice that of the upper
                // cut.
                slices[0].SlicedObject.transform.Find("Helmet").transform.parent = slices[0].ChildObjects[1].transform;
                slices[0].ChildObjects[1].transform.Find("Helmet").transform.localPosition = Vector3.zero;
                slices[0].SlicedObject.transform.Find("Legs").transform.parent = transform.parent;

                slices[0].ChildObjects[1].transform.localPosition = new Vector3(slices[0].ChildObjects[1].transform.localPosition.x, slices[0].ChildObjects[1].transform.localPosition.y, 1);
                slices[0].ChildObjects[1].GetComponent<Rigidbody2D>().AddForce(new Vector2(500 * Time.deltaTime, 2000 * Time.deltaTime));
                slices[0].ChildObjects[1].transform.Rotate(new Vector3(0.0f, 0.0f, -60.0f));
                blood.transform.parent = slices[0].ChildObjects[0].transform;
                SlicedMed = false;
                blood.transform.localPosition = new Vector3(0, -0.25f, 0);
                blood.transform.eulerAngles = new Vector3(0, 0, (transform.localScale.x < 0 ? -90 : 90));
                if (GameManager.PlayerScore["LevelExecutionsMED"] < 5)
                    GameManager.PlayerScore["CounterExecutionsMED"]++;
            }
            // A low cut moves the upper piece to z = 1 but applies no force or rotation, so it
            // falls under whatever physics the slicer gives it. The helmet still moves onto that
            // piece.
            if (SlicedDwn)
            {
                SpriteSlicer2D.SliceSprite(new Vector3(transform.position.x - 1.0f, transform.position.y - 0.75f, transform.position.z),
                     new Vector3(transform.position.x + 1.0f, transform.position.y - 0.75f, transform.position.z), this.gameObject, false, ref slices);
                slices[0].ChildObjects[0].GetComponent<Rigidbody2D>().isKinematic = true;
                slices[0].ChildObjects[0].GetComponent<PolygonCollider2D>().enabled = false;
                slices[0].SlicedObject.transform.Find("Helmet").transform.parent = slices[0].ChildObjects[1].transform;
                slices[0].ChildObjects[1].transform.Find("Helmet").transform.localPosition = Vector3.zero;

                slices[0].ChildObjects[1].transform.localPosition = new Vector3(slices[0].ChildObjects[1].transform.localPosition.x, slices[0].ChildObjects[1].transform.localPosition.y, 1);
                blood.transform.parent = slices[0].ChildObjects[0].transform;
                SlicedDwn = false;
                blood.transform.localPosition = new Vector3(0, -0.75f, 0);
                blood.transform.eulerAngles = new Vector3(0, 0, (transform.localScale.x < 0 ? -90 : 90));
                if (GameManager.PlayerScore["LevelExecutionsDWN"] < 5)
                    GameManager.PlayerScore["CounterExecutionsDWN"]++;
            }
            // Sparks and status text are detached so they do not go along with the delayed destroy
            // below if they are attached to this enemy.
            GameManager.sparksFromEnemy.transform.SetParent(null);
            GameManager.statusTextFromEnemy.transform.SetParent(null);
            // The kill message, the end of player immunity and the coin drop happen only while the
            // player is alive.
            if (GameManager.isPlayerAlive)
            {
                GameManager.Notifications.PostNotification(Messages.GetRandomEnemyWasKillMessage(GameManager.Scene,
                    GameManager.Chapter, GameManager.EnemyCurrentIndex), "PlayerMessage");

                GameManager.Notifications.PostNotification(false, "ChangePlayerImmunity");

                DropCoin();
            }
            // The parent is destroyed after 3 seconds and the blood after 2.5, so the pieces stay
            // visible briefly.
            Destroy(transform.parent.gameObject, 3.0f);
            Destroy(blood.gameObject, 2.5f);
        }
    }

    ////////////////////Methods to deal with damage//////////////////////////

    public void HitUpByPlayer(object sender)
    {
        // The sender is read as AtkInfo. A blow from farther away than the attacker's own valid
        // distance is a miss: it shows "Miss", plays a sound when sound effects are on, and
        // changes nothing else.
        if (Vector3.Distance(transform.position, (sender as AtkInfo).attackerPosition) > (sender as AtkInfo).distValidForAttack)
        {
            ShowStatus("Miss");
            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss2"), transform.position);
            return;
        }

        // Stored before the death check, so a dead enemy still records the incoming power even
        // though it takes no further action.
        opponentsAttackPower = (sender as AtkInfo).atkPower;
        if (isDeath)
            return;
        if (GameManager.IsGameModeColiseum)
        {
            // Random.Next excludes its upper bound, hence the + 1. Power 10 becomes Next(7, 11), a
            // value from 7 to 10, about 65 to 100 percent.
            opponentsAttackPower = GameManager.randomNumberGenerator.Next(Mathf.CeilToInt(opponentsAttackPower * 0.65f),
            opponentsAttackPower + 1);
        }
        // An execution needs the zone to be at or below zero before this hit is applied, the zone
        // to be undefended, fatalities allowed, and either a chapter past 1 or coliseum mode. Both
        // sides are then frozen, the player is made immune, and ExecuteFatalityUp is posted.
        // Otherwise HitUp applies an ordinary hit.
        if (lifeUp <= 0 && !isDefUp)
        {
            if (canRecieveFatality &&
                (GameManager.Chapter > 1 || GameManager.IsGameModeColiseum))
            {
                DisableEnemyAction();
                isDeath = true;
                scriptedact = GameManager.ScriptedActEnum.NONE;
                GameManager.Notifications.PostNotification(true, "ChangePlayerImmunity");
                GameManager.Notifications.PostNotification(this, "DisablePlayerAction");
                GameManager.Notifications.PostNotification(this, "ExecuteFatalityUp");
            }
        }
        if (!isDeath)
            HitUp();

        // Sent for every hit that is in range and lands on a living enemy, whether or not it
        // executes, so the upper life display refreshes.
        GameManager.Notifications.PostNotification(this, "ChangeInEnemyLifeUp");
    }

    /// <summary>
    /// Same flow as HitUpByPlayer, using lifeMed, isDefMed, HitMed and ExecuteFatalityMed.
    /// </summary>
    public void HitMedByPlayer(object sender)
    {
        if (Vector3.Distance(transform.position, (sender as AtkInfo).attackerPosition) > (sender as AtkInfo).distValidForAttack)
        {
            ShowStatus("Miss");
            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss2"), transform.position);
            return;
        }

        opponentsAttackPower = (sender as AtkInfo).atkPower;
        if (isDeath)
            return;
        if (GameManager.IsGameModeColiseum)
        {
            opponentsAttackPower = GameManager.randomNumberGenerator.Next(Mathf.CeilToInt(opponentsAttackPower * 0.65f),
            opponentsAttackPower + 1);
        }
        if (lifeMed <= 0 && !isDefMed)
        {
            if (canRecieveFatality && 
                (GameManager.Chapter > 1 || GameManager.IsGameModeColiseum))
            {
                DisableEnemyAction();
                isDeath = true;
                scriptedact = GameManager.ScriptedActEnum.NONE;
                GameManager.Notifications.PostNotification(true, "ChangePlayerImmunity");
                GameManager.Notifications.PostNotification(this, "DisablePlayerAction");
                GameManager.Notifications.PostNotification(this, 
                    "ExecuteFatalityMed");
            }
        }
        if (!isDeath)
            HitMed();

        GameManager.Notifications.PostNotification(this, "ChangeInEnemyLifeMed");
    }

    /// <summary>
    /// Same flow as HitUpByPlayer, using lifeDwn, isDefDwn, HitDwn and ExecuteFatalityDwn.
    /// </summary>
    public void HitDwnByPlayer(object sender)
    {
        if (Vector3.Distance(transform.position, (sender as AtkInfo).attackerPosition) > (sender as AtkInfo).distValidForAttack)
        {
            ShowStatus("Miss");
            if (!GameManager.SFXOFF)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordMiss2"), transform.position);
            return;
        }

        opponentsAttackPower = (sender as AtkInfo).atkPower;
        if (isDeath)
            return;
        if (GameManager.IsGameModeColiseum)
        {
            opponentsAttackPower = GameManager.randomNumberGenerator.Next(Mathf.CeilToInt(opponentsAttackPower * 0.65f),
            opponentsAttackPower + 1);
        }
        if (lifeDwn <= 0 && !isDefDwn)
        {
            if (canRecieveFatality && 
                (GameManager.Chapter > 1 || GameManager.IsGameModeColiseum))
            {
                DisableEnemyAction();
                isDeath = true;
                scriptedact = GameManager.ScriptedActEnum.NONE;
                GameManager.Notifications.PostNotification(true, "ChangePlayerImmunity");
                GameManager.Notifications.PostNotification(this, "DisablePlayerAction");
                GameManager.Notifications.PostNotification(this, "ExecuteFatalityDwn");
            }
        }
        if (!isDeath)
            HitDwn();

        GameManager.Notifications.PostNotification(this, "ChangeInEnemyLifeDwn");
    }

    //Get Weapon
    public void GetOpponentsAttackPower()
    {
        // Reads the weapon power from the object named "Player". Any exception, such as no such
        // object or no PlayerBase on it, is swallowed and the previous value is kept.
        try
        {
            opponentsAttackPower = GameObject.Find("Player").GetComponent<PlayerBase>().weaponsAttackPower;
        }
        catch { }
    }

    //Show Status (GameManager)
    IEnumerator ShowEnemyStatus(object info)
    {
        // Shows the text for one second and then clears it. If calls overlap, the earlier one
        // clears text set by the later one early.
        statusText.GetComponent<TextMesh>().text = info.ToString();
        yield return new WaitForSeconds(1.0f);
        statusText.GetComponent<TextMesh>().text = string.Empty;
    }

    //Player Defended
    IEnumerator PlayerDefendedUp()
    {
        // Only the enemy that GameManager marks as closest reacts to a block.
        if (GameManager.ClosestEnemy != this.gameObject)
            yield break;

        // The bounce runs only when bouncing is on globally, the enemy is not a WEAPON_THROWER and
        // its weapon may bounce. The real attack is cancelled and the fake animation is played at
        // once, and currentAttackEnded stays false for BounceWaitTime. Then the attack timer is
        // zeroed and the shared BounceIsRunning flag is released.
        if (GameManager.BounceWeaponWhenBlocked && enemyIA != GameManager.EnemyAI.WEAPON_THROWER && !weaponNotBounce)
        {
            GameManager.BounceIsRunning = true;
            Fake.ATTACKUP = false;
            anim.SetBool("AtkUp", false);
            anim.Play("fakeup anim"); //has to stand it here
            anim.SetBool("FakeUp", true);
            currentAttackEnded = false; 
            yield return new WaitForSeconds(GameManager.BounceWaitTime);
            anim.SetBool("FakeUp", false);
            currentAttackEnded = true;
            currentTimeForAttack = 0;
            GameManager.BounceIsRunning = false;
        }
        else
         yield return 0;
    }
    /// <summary>
    /// Same bounce as PlayerDefendedUp for the middle zone.
    /// </summary>
    IEnumerator PlayerDefendedMed()
    {
        if (GameManager.ClosestEnemy != this.gameObject)
            yield break;

        if (GameManager.BounceWeaponWhenBlocked && enemyIA != GameManager.EnemyAI.WEAPON_THROWER && !weaponNotBounce)
        {
            GameManager.BounceIsRunning = true;
            Fake.ATTACKMED = false;
            anim.SetBool("AtkMed", false);
            anim.Play("fakemed anim"); //has to stand it here
            anim.SetBool("FakeMed", true);
            currentAttackEnded = false;
            yield return new WaitForSeconds(GameManager.BounceWaitTime);
            anim.SetBool("FakeMed", false);
            currentAttackEnded = true;
            currentTimeForAttack = 0;
            GameManager.BounceIsRunning = false;
        }
        yield return 0;
    }
    /// <summary>
    /// Same bounce as PlayerDefendedUp for the lower zone.
    /// </summary>
    IEnumerator PlayerDefendedDwn()
    {
        if (GameManager.ClosestEnemy != this.gameObject)
            yield break;

        if (GameManager.BounceWeaponWhenBlocked && enemyIA != GameManager.EnemyAI.WEAPON_THROWER && !weaponNotBounce)
        {
            GameManager.BounceIsRunning = true;
            Fake.ATTACKDWN = false;
            anim.SetBool("AtkDwn", false);
            anim.Play("fakedwn anim"); //has to stand it here
            anim.SetBool("FakeDwn", true);
            currentAttackEnded = false;
            yield return new WaitForSeconds(GameManager.BounceWaitTime);
            anim.SetBool("FakeDwn", false);
            currentAttackEnded = true;
            currentTimeForAttack = 0;
            GameManager.BounceIsRunning = false;
        }
        yield return 0;
    }

    //System of handicap
    public void PersonalChallengeSystem()
    {

        // Maps handicap 1 to 4 onto the baselines. Example: _moveSpeed 2 gives 1, 2, 5 and 7. At 3
        // and 4 the defend wait is a fixed 0.45 or 0.5 s rather than scaled, and at 4 the attack
        // wait is zero. Any other handicap leaves the stats alone.
        switch (handicap)
        {
            case 1:
                moveSpeed = _moveSpeed * 0.5f;
                attackSpeed = _attackSpeed * 0.5f;
                waitTimeForDefend = _waitTimeForDef * 1.5f;
                waitTimeForAttack = _waitTimeForAtk * 2.0f;
                rememberLastHurt = false;
                includeFakeInRandom = false;
                break;
            case 2:
                moveSpeed = _moveSpeed * 1;
                attackSpeed = _attackSpeed * 1;
                waitTimeForDefend = _waitTimeForDef * 1;
                waitTimeForAttack = _waitTimeForAtk * 1;
                rememberLastHurt = false;
                includeFakeInRandom = false;
                break;
            case 3:
                moveSpeed = _moveSpeed * 2.5f;
                attackSpeed = _attackSpeed * 1.5f;              
                waitTimeForDefend = 0.5f;
                waitTimeForAttack = _waitTimeForAtk * 0.5f;
                // NETFIGHTER, LIONBEAST and NOSHIELD are never switched to rememberLastHurt; they
                // keep the value they had.
                if(enemyIA != GameManager.EnemyAI.NETFIGHTER && enemyIA != GameManager.EnemyAI.LIONBEAST  && enemyIA != GameManager.EnemyAI.NOSHIELD)
                 rememberLastHurt = true;
                includeFakeInRandom = true;
                break;
            case 4:
                moveSpeed = _moveSpeed * 3.5f;
                attackSpeed = _attackSpeed * 2f;
                waitTimeForDefend = 0.45f;
                waitTimeForAttack = _waitTimeForAtk * 0f;
                if (enemyIA != GameManager.EnemyAI.NETFIGHTER && enemyIA != GameManager.EnemyAI.LIONBEAST  && enemyIA != GameManager.EnemyAI.NOSHIELD)
                    rememberLastHurt = true;
                includeFakeInRandom = true;
                break;
        }
        // Animator speed follows attackSpeed for every handicap, so _attackSpeed 1 plays at double
        // speed at handicap 4.
        anim.speed = attackSpeed;
    }

    public void IncrementEnemyHandicap()
    {
        // Clamped after the step: EASY caps at 2 and NORMAL, HARD and LEVELDIE cap at 4. Example:
        // NORMAL at 4 goes to 5 and back to 4. Stats are then recomputed.
        handicap += 1;
        if (difficulty == GameManager.Difficulty.EASY && handicap > 2)
            handicap = 2;
        if (difficulty == GameManager.Difficulty.NORMAL && handicap > 4)
            handicap = 4;
        if (difficulty == GameManager.Difficulty.HARD && handicap > 4)
            handicap = 4;
        if (difficulty == GameManager.Difficulty.LEVELDIE && handicap > 4)
            handicap = 4;
        PersonalChallengeSystem();
    }

    public void DecrementEnemyHandicap()
    {
        // Floors depend on difficulty: 1 for EASY and NORMAL, 2 for HARD and 3 for LEVELDIE. With
        // the caps, that gives ranges of 1–2, 1–4, 2–4 and 3–4.
        handicap -= 1;
        if (difficulty == GameManager.Difficulty.EASY && handicap < 1)
            handicap = 1;
        if (difficulty == GameManager.Difficulty.NORMAL && handicap < 1)
            handicap = 1;
        if (difficulty == GameManager.Difficulty.HARD && handicap < 2)
            handicap = 2;
        if (difficulty == GameManager.Difficulty.LEVELDIE && handicap < 3)
            handicap = 3;
        PersonalChallengeSystem();
    }

    /////////////////////////DESTROY STUFF
    public void OnDestroy()
    {
        //Counters
        if (!GameManager.IsGameModeColiseum)
        {
            // The per-enemy hit counters are added to the score only outside coliseum mode, but
            // they are zeroed in every mode so the next enemy starts from zero.
            GameManager.PlayerScore["CounterDamageUP"] += GameManager.HitUpCounter;
            GameManager.PlayerScore["CounterDamageMED"] += GameManager.HitMedCounter;
            GameManager.PlayerScore["CounterDamageDWN"] += GameManager.HitDwnCounter;
        }
        GameManager.HitUpCounter = 0;
        GameManager.HitMedCounter = 0;
        GameManager.HitDwnCounter = 0;

        // Undoes the half speed set while slicing, even when the enemy is removed some other way.
        Time.timeScale = 1;
        AchievementManager.CheckForAchievementsAtKillingEnemy();
        GameManager.Notifications.PostNotification(false, "ChangePlayerImmunity");
        // Asks for the next enemy only while the player is alive.
        if(GameManager.isPlayerAlive)
         GameManager.Notifications.PostNotification(this, "AdvanceToNextEnemy");
    }
}
