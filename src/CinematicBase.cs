/*
 * Drives one fighter or cutscene actor in a side-on sword fight: the player through the virtual
 * joystick, and enemies through comma-separated attack and defense patterns or movement routines
 * picked by their AI type. Each frame a caller runs the input or pattern step, a movement routine
 * and CheckForScriptedAction, while the Animator's Atk, Fake, Hurt and Death bools carry state
 * between this class and the animation clips. Hits come in through HitUp, HitMed and HitDwn, which
 * check clashes, blocks and the remembered last hurt before lowering the matching life zone.
 * Cutscene steps are chained by posting named notifications through GameManager.Notifications, and
 * Init must run before the pattern and input methods.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CinematicBase : MonoBehaviour
{
    /// <summary>
    /// Scripted movement states read by CheckForScriptedAction each frame; most of them set
    /// themselves back to NONE once their target position is reached, and Init and
    /// ResetScriptedAction also force NONE.
    /// </summary>
    public enum ScriptedActEnum
    {
        NONE,
        MOVETOLEFTMARGIN,
        MOVEENEMYTOCENTER,
        MOVEENEMYTOWIFE,
        MOVEENEMYAWAYPLAYER,
        MOVEBACKSLOWLY,
        GORIGHTOFFSCREEN,
        GOLEFTOFFSCREEN,
        ENTERFROMLEFT,
        PLAYERENTERS
    }

    // CHARACTER STUFF //
    protected float animSpeed;
    /// <summary>
    /// World units per second for joystick and scripted walking; at 60 frames per second a
    /// moveSpeed of 1.5 moves 0.025 units a frame.
    /// </summary>
    protected float moveSpeed;
    /// <summary>
    /// Copied into both the Animator's AttackSpeed parameter and Animator.speed by Init, so it
    /// scales every clip of this character, not only attacks.
    /// </summary>
    protected float attackSpeed;
    protected bool crouch = false;

    protected Animator anim;

    // ATTACKS //
    protected bool hitUp, hitMed, hitDwn;

    // DEFENSES //
    protected bool isDefUp, isDefMed, isDefDwn;

    // OTHER //
    protected bool animWalkingInIdle;
    /// <summary>
    /// When true, random pattern slots roll 1 to 6 so fakes can come up; otherwise they roll only
    /// the three real attacks 1 to 3.
    /// </summary>
    protected bool includeFakeInRandom;
    protected bool useDefenseHelper;

    /// <summary>
    /// When set, a hit in the same lane as the last one that hurt this character is turned into a
    /// block instead of damage.
    /// </summary>
    protected bool rememberLastHurt;
    /// <summary>
    /// Lane of the last hit that hurt this non-player character: 1 up, 2 middle, 3 down; compared
    /// by the Hit methods when rememberLastHurt is on.
    /// </summary>
    protected int lastHurtHit;
    public float distanceForValidAttack;

    protected bool isHurt1, isHurt2;

    protected bool isInsideDistance;

    protected bool immunity;
    /// <summary>
    /// While true, ShowHurtOrDeathAnimations keeps Death1 off so a fatality sequence can play
    /// instead of the plain death clip.
    /// </summary>
    protected bool canRecieveFatality;

    public int weaponsAttackPower;
    public int shieldsDefensePower;
    /// <summary>
    /// Subtracted from a life zone only when that zone is already at 0, which is how a zone goes
    /// negative and lets Damage kill the player.
    /// </summary>
    protected int opponentsAttackPower;

    protected int opponentsDistForValidAttack;

    public int lifeMaxUp;
    public int lifeMaxMed;
    public int lifeMaxDwn;

    /// <summary>
    /// Per-lane life; each unblocked hit lowers the zone by one and clamps it at 0, and only the
    /// extra opponentsAttackPower step can push it below 0.
    /// </summary>
    public int lifeUp;
    public int lifeMed, lifeDwn;

    protected int defense;

    /// <summary>
    /// Gate flags read by the input, pattern and movement methods; Enable, Disable and Change
    /// methods set them together.
    /// </summary>
    protected bool canAttack, canDefend, canMove = true;
    protected bool isDeath;

    protected int randomAction;
    /// <summary>
    /// True while no pattern attack is in progress; DoPatternActionATKDEF arms the next slot only
    /// when it is true, and the notHitting methods or a fake set it back.
    /// </summary>
    protected bool currentAttackEnded = true;

    /// <summary>
    /// Seconds accumulated since the last attack reset; compared against waitTimeForAttack before
    /// the next pattern slot can fire.
    /// </summary>
    protected float currentTimeForAttack;
    protected float currentTimeForDefend;

    public float waitTimeForAttack;
    public float waitTimeForDefend;

    /// <summary>
    /// Comma-separated slot codes as listed in Init, with -1 for a random pick; for example "1,0,4"
    /// attacks high, waits, then fakes high and wraps around.
    /// </summary>
    public string AttackPattern;
    public string DefensePattern;

    protected string[] AttackPatternArray;
    protected string[] DefensePatternArray;

    /// <summary>
    /// Next slot to read in the split pattern arrays; both indexes wrap to 0 after the last slot.
    /// </summary>
    protected int currentAtkPatternIdx = 0;
    protected int currentDefPatternIdx = 0;

    protected bool weaponNotBounce;
    protected bool backAndFoward;
    public int handicap = 2;

    private Vector2 lifeTextScale;
    protected Text lifeUpText, lifeMedText, lifeDwnText;

    // OBJECTS //
    protected GameObject statusText;

    protected GameObject shield;
    protected GameObject weapon;
    protected GameObject helmet, torso, legs;

    protected GameObject blood;
    protected GameObject sparks;
    protected GameObject defenseHelper;

    /// <summary>
    /// Current cutscene movement; CheckForScriptedAction moves the character while it is not NONE.
    /// </summary>
    public ScriptedActEnum scriptedact = ScriptedActEnum.NONE;

    /// <summary>
    /// Chooses which pattern and movement branches apply to this character; it is not assigned in
    /// this class.
    /// </summary>
    protected GameManager.EnemyAI enemyIA;

    [HideInInspector]
    public int coinsToDrop;

    [HideInInspector]
    public bool hasHelmetArmor = true;
    [HideInInspector]
    public bool hasTorsoArmor = true;
    [HideInInspector]
    public bool hasLegsArmor = true;

    protected GameManager.Difficulty difficulty;

    protected bool isPlayerControllable = false;

    protected bool isEnemyActivated = false;

    /// <summary>
    /// Splits the two pattern strings, fetches equipment for the three named NPCs, applies
    /// attackSpeed and leaves the character idle with all actions disabled until something enables
    /// it. Expects anim to be assigned already; if a pattern string is null or empty its array
    /// stays null and DoPatternActionATKDEF cannot index it.
    /// </summary>
    public void Init()
    {
        // ATTACK FOLLOWS FORMAT
        // ATTACK USES JOYSTICK UP, DOWN
        // 0    -->   NOTHING
        // 1    -->   ATTACK UP
        // 2    -->   ATTACK MED
        // 3    -->   ATTACK DWN

        // JUST TO USE WITH FAKES
        // 4    -->   FAKE ATTACK UP
        // 5    -->   FAKE ATTACK MED
        // 6    -->   FAKE ATTACK DWN

        if (AttackPattern != null && AttackPattern.Length > 0)
            AttackPatternArray = AttackPattern.Split(',');

        // DEFENSE FOLLOWS FORMAT
        // DEFENSE USES JOYSTICK UP, DOWN
        // 0    -->   NOTHING
        // 1    -->   DEFENSE UP
        // 2    -->   DEFENSE MED
        // 3    -->   DEFENSE DWN

        // JUST TO USE WITH FAKES
        // 4    -->   FAKE DEFENSE UP
        // 5    -->   FAKE DEFENSE MED
        // 6    -->   FAKE DEFENSE DWN

        if (DefensePattern != null && DefensePattern.Length > 0)
            DefensePatternArray = DefensePattern.Split(',');

        if (name == "NPC1" || name == "NPC2" || name == "NPC3")
        {
            // The NPCs need shield, weapon and armour references because the pattern, hit and drop
            // methods move or detach those children.
            GetShield();
            GetWeapon();
            GetArmor();
        }

        // Setting both keeps the AttackSpeed parameter and the overall playback speed equal;
        // DieFatalityMED and DieFatalityDWN later override anim.speed.
        anim.SetFloat("AttackSpeed", attackSpeed);
        anim.speed = attackSpeed;
        
        scriptedact = ScriptedActEnum.NONE;
        // Every character starts frozen; a later Enable or Change call or a finished
        // MOVEENEMYTOCENTER or MOVEENEMYTOWIFE step unlocks it.
        canAttack = canDefend = canMove = false;
        currentAttackEnded = true;
    }

    /// <summary>
    /// Caches the Shield child, which must exist under this transform; for the player it also swaps
    /// its sprite to the entry of the shields sheet indexed by GameManager.currentSwordShieldLevel.
    /// </summary>
    public void GetShield()
    {
        shield = transform.Find("Shield").gameObject;

        if (name == "Player")
            shield.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("shields")[GameManager.currentSwordShieldLevel];
    }

    /// <summary>
    /// Same as GetShield for the Weapon child, using the swords sheet and the same level index, so
    /// both sheets need at least that many sprites.
    /// </summary>
    public void GetWeapon()
    {
        weapon = transform.Find("Weapon").gameObject;

        if (name == "Player")
            weapon.GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("swords")[GameManager.currentSwordShieldLevel];
    }

    /// <summary>
    /// Caches the three armour children used by DropHelmet, DropTorso and DropLegs; each must exist
    /// or Find returns null and .gameObject throws.
    /// </summary>
    public void GetArmor()
    {
        helmet = transform.Find("Helmet").gameObject;
        torso = transform.Find("Torso").gameObject;
        legs = transform.Find("Legs").gameObject;
    }

    /// <summary>
    /// Turns the joystick into defense lanes and sideways walking. The vertical split gives exactly
    /// one lane for any y: above 0.25 up, below -0.25 down, otherwise middle, so y = 0.1 defends
    /// middle and y = 0.6 defends up.
    /// </summary>
    public void GetJoystickInput()
    {
        Fake.DEFENSEUP = VirtualJoystickRegion.VJRnormals.y > 0.25;
        Fake.DEFENSEMED = VirtualJoystickRegion.VJRnormals.y >= -0.25 && VirtualJoystickRegion.VJRnormals.y <= 0.25;
        Fake.DEFENSEDWN = VirtualJoystickRegion.VJRnormals.y < -0.25;

        // Horizontal input inside the 0.15 dead zone stops the walk animation unless a scripted
        // walk has asked for it to keep playing.
        if (Mathf.Abs(VirtualJoystickRegion.VJRnormals.x) > 0.15f)
            anim.SetFloat("Speed", animSpeed);
        else
        {
            if (!animWalkingInIdle)
                anim.SetFloat("Speed", 0.0f);
        }

        // Recomputed every frame so the player stops 2.9 units short of NPC2 wherever it stands;
        // needs an object named NPC2 in the scene.
        GameManager.RightMargin = GameObject.Find("NPC2").transform.position.x - 2.9f;

        // Both directions check their margin before stepping, so the player can reach a margin but
        // the step that crosses it is the last one allowed.
        if (VirtualJoystickRegion.VJRnormals.x > 0.15f)
            if (transform.position.x < GameManager.RightMargin && canMove)
                transform.position += transform.right * Time.deltaTime * moveSpeed;

        if (VirtualJoystickRegion.VJRnormals.x < -0.15f)
            if (transform.position.x > GameManager.LeftMargin && canMove)
                transform.position += -transform.right * Time.deltaTime * moveSpeed;
    }

    /// <summary>
    /// Player frame step: reads the joystick, then mirrors the shared Fake attack flags into the
    /// Animator and moves the shield to the chosen defense lane.
    /// </summary>
    public void CheckInputATKDEF()
    {
        GetJoystickInput();

        if (canAttack)
        {
            anim.SetBool("AtkUp", Fake.ATTACKUP);
            anim.SetBool("AtkMed", Fake.ATTACKMED);
            anim.SetBool("AtkDwn", Fake.ATTACKDWN);
        }

        if (canDefend)
        {
            // Shield offsets are local to the character: (1,1) high, (1,0) middle, (1,-0.7) low,
            // and (0,0) pulls it back when no lane is set.
            isDefUp = Fake.DEFENSEUP;

            if (isDefUp)
                shield.transform.localPosition = new Vector2(1, 1);

            isDefMed = Fake.DEFENSEMED;

            if (isDefMed)
                shield.transform.localPosition = new Vector2(1, 0);

            isDefDwn = Fake.DEFENSEDWN;

            if (isDefDwn)
                shield.transform.localPosition = new Vector2(1, -0.7f);

            if (!isDefUp && !isDefMed && !isDefDwn)
                shield.transform.localPosition = new Vector2(0, 0);
        }            
    }

    /// <summary>
    /// Enemy frame step that fires the next attack and defense pattern slots once their wait times
    /// pass. Attacks wait for currentAttackEnded; defenses fire every waitTimeForDefend seconds, so
    /// the two patterns run at separate rates.
    /// </summary>
    public void DoPatternActionATKDEF()
    {
        currentTimeForAttack += Time.deltaTime;

        // Random.Range with integers excludes the upper bound, so this rolls 1 to 6 or 1 to 3.
        randomAction = includeFakeInRandom ? Random.Range(1, 7) : Random.Range(1, 4);

        // A fake never reaches the notHitting callbacks that end a real attack, so after a full
        // wait with a Fake bool still set the attack is marked ended here; this is skipped while a
        // bounce is running.
        if (currentTimeForAttack >= waitTimeForAttack && canAttack && !currentAttackEnded && !GameManager.BounceIsRunning)
        {
            // IF FAKE WAS MADE, DOES NOT EXECUTE REAL ATTACK. SETS CURRENT ATTACK ENDED TO TRUE
            if (anim.GetBool("FakeUp") || anim.GetBool("FakeMed") || anim.GetBool("FakeDwn"))
            {
                currentAttackEnded = true;
            }
        }

        if (currentTimeForAttack >= waitTimeForAttack && canAttack && currentAttackEnded)
        {
            // Marked in progress until notHittingUp, notHittingMed, notHittingDwn, the fake check
            // above or a "0" slot ends it.
            currentAttackEnded = false;

            // ADD -1 TO THE PATTERN TO ACTIVATE RANDOM MODE
            if (AttackPatternArray[currentAtkPatternIdx] == "-1")
            {
                // Run-and-attack enemies arm the Fake bools instead of the real attack bools;
                // RunThroughScreenATKDEF later turns them into real attacks when the enemy gets
                // close.
                anim.SetBool((enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK) ? "AtkUp" : "FakeUp", (randomAction == 1));
                anim.SetBool((enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK) ? "AtkMed" : "FakeMed", (randomAction == 2));
                anim.SetBool((enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK) ? "AtkDwn" : "FakeDwn", (randomAction == 3));

                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK)
                    anim.SetBool("FakeUp", (randomAction == 4));

                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK)
                    anim.SetBool("FakeMed", (randomAction == 5));

                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK)
                    anim.SetBool("FakeDwn", (randomAction == 6));

                // A fake restarts the timer, so it holds the pattern for one more
                // waitTimeForAttack before the check above can end it; for example with a 2 second
                // wait a fake keeps the next slot back for 2 seconds.
                if (randomAction >= 4 && randomAction <= 6)
                    currentTimeForAttack = 0;
            }
            // OR FOLLOW THE PATTERN
            else
            {
                anim.SetBool((enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK) ? "AtkUp" : "FakeUp", (AttackPatternArray[currentAtkPatternIdx] == "1"));
                anim.SetBool((enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK) ? "AtkMed" : "FakeMed", (AttackPatternArray[currentAtkPatternIdx] == "2"));
                anim.SetBool((enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK) ? "AtkDwn" : "FakeDwn", (AttackPatternArray[currentAtkPatternIdx] == "3"));

                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK)
                    anim.SetBool("FakeUp", (AttackPatternArray[currentAtkPatternIdx] == "4"));

                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK)
                    anim.SetBool("FakeMed", (AttackPatternArray[currentAtkPatternIdx] == "5"));

                if (enemyIA != GameManager.EnemyAI.RUN_AND_ATTACK)
                    anim.SetBool("FakeDwn", (AttackPatternArray[currentAtkPatternIdx] == "6"));

                // Every slot other than -1 must be an integer string here, or int.Parse throws.
                if (int.Parse(AttackPatternArray[currentAtkPatternIdx]) >= 4 && int.Parse(AttackPatternArray[currentAtkPatternIdx]) <= 6)
                    currentTimeForAttack = 0;
            }

            // IF ATTACK WAIT, SETS CURRENT ATTACK ENDED TO TRUE
            if (AttackPatternArray[currentAtkPatternIdx] == "0")
                currentAttackEnded = true;

            currentAtkPatternIdx++;
            if (currentAtkPatternIdx == AttackPatternArray.Length)
                currentAtkPatternIdx = 0;
        }

        // The defense timer is separate from the attack timer and restarts whenever a defense slot
        // fires.
        currentTimeForDefend += Time.deltaTime;

        // Rerolled 1 to 3 since defense has no fake lanes.
        randomAction = Random.Range(1, 4);

        if (currentTimeForDefend >= waitTimeForDefend && canDefend)
        {
            currentTimeForDefend = 0;

            // ADD -1 TO THE PATTERN TO ACTIVATE RANDOM MODE
            if (DefensePatternArray[currentDefPatternIdx] == "-1")
            {
                isDefUp = (randomAction == 1);
                isDefMed = (randomAction == 2);
                isDefDwn = (randomAction == 3);
            }
            // OR FOLLOW THE PATTERN
            else
            {
                isDefUp = (DefensePatternArray[currentDefPatternIdx] == "1");
                isDefMed = (DefensePatternArray[currentDefPatternIdx] == "2");
                isDefDwn = (DefensePatternArray[currentDefPatternIdx] == "3");
            }

            // A net fighter treats an up slot as a net throw: the shield object is launched up and
            // back with physics, and its defense flags then follow its own hit flags.
            if (enemyIA == GameManager.EnemyAI.NETFIGHTER)
            {
                if(isDefUp)
                {
                    // While the net is still airborne the method returns early, so the slot index
                    // is not advanced and the same slot is tried again after the next wait.
                    if (transform.Find("Shield").GetComponent<fishingNet>().netIsInTheAir)
                        return;

                    shield.transform.localPosition = new Vector2(1, 1);
                    Vector3 velocity = shield.GetComponent<Rigidbody2D>().velocity;
                    // Vertical velocity is cleared before the push so each throw gets the same
                    // upward impulse of 500; the sideways force is a random integer from -80 down
                    // to -179.
                    velocity.y = 0;
                    shield.GetComponent<Rigidbody2D>().velocity = velocity;
                    shield.GetComponent<Rigidbody2D>().isKinematic = false;
                    shield.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-80, -180), 500.0f));
                    GameManager.Notifications.PostNotification(this, "ThrowingFishingNet");
                    isDefUp = hitUp;
                    isDefMed = hitMed;
                    isDefDwn = hitDwn;
                }
            }
            else if(enemyIA != GameManager.EnemyAI.LONGSHIELDED)
            {
                if (isDefUp)
                    shield.transform.localPosition = new Vector2(1, 1);
                if (isDefMed)
                    shield.transform.localPosition = new Vector2(1, 0);
                if (isDefDwn)
                    shield.transform.localPosition = new Vector2(1, -0.7f);
            }
            else
            {
                // A long-shielded enemy holds the shield at middle height and counts as guarding
                // all three lanes whenever any defense is chosen.
                if (isDefUp || isDefMed || isDefDwn)
                {
                    shield.transform.localPosition = new Vector2(1, 0);
                    isDefUp = isDefMed = isDefDwn = true;
                }
            }

            // A mid-shielded enemy always guards the middle lane, in addition to whatever the slot
            // chose.
            if (enemyIA == GameManager.EnemyAI.MIDSHIELDED)
                isDefMed = true;

            // Lowers the shield when no lane is guarded; skipped for the net fighter because its
            // shield may be in flight.
            if (!isDefUp && !isDefMed && !isDefDwn && enemyIA != GameManager.EnemyAI.NETFIGHTER)
                shield.transform.localPosition = new Vector2(0, 0);

            currentDefPatternIdx++;
            if (currentDefPatternIdx == DefensePatternArray.Length)
                currentDefPatternIdx = 0;
        }
    }

    /// <summary>
    /// Gives the Clone child a sprite from the parent's sprite sheet. The sheet name is the parent
    /// sprite's name up to its first underscore, so "Knight_12" loads "Knight"; a name without an
    /// underscore makes Substring throw, and spriteNumber must be inside the loaded array.
    /// </summary>
    public void SetCloneSprite(int spriteNumber)
    {
        if (!transform.parent.GetComponent<SpriteRenderer>())
            return;

        Sprite[] characterSkin = Resources.LoadAll<Sprite>(transform.parent.GetComponent<SpriteRenderer>().sprite.name.Substring(0, transform.parent.GetComponent<SpriteRenderer>().sprite.name.IndexOf('_')));
        transform.Find("Clone").gameObject.GetComponent<SpriteRenderer>().sprite = characterSkin[spriteNumber];
    }

    /// <summary>
    /// Pushes the hurt and death flags into the Animator; a hurt restarts the attack timer so the
    /// enemy waits a full waitTimeForAttack before its next attack, except the lion beast, which
    /// keeps its rhythm.
    /// </summary>
    public void ShowHurtOrDeathAnimations()
    {
        anim.SetBool("Hurt1", isHurt1);
        anim.SetBool("Hurt2", isHurt2);
        anim.SetBool("Death1", isDeath && !canRecieveFatality);

        if (isHurt1 || isHurt2)
            if (enemyIA != GameManager.EnemyAI.LIONBEAST)
                currentTimeForAttack = 0;
    }

    /// <summary>
    /// Clears both hurt flags; the next ShowHurtOrDeathAnimations call then turns the hurt clips
    /// off.
    /// </summary>
    public void ResetHurtAnimation()
    {
        isHurt1 = isHurt2 = false;
    }

    /// <summary>
    /// Patrol for enemies: walks forward until x reaches 3, then walks toward the player until x
    /// drops to 0, but never closer than 2.9 units to the right of the player.
    /// </summary>
    public void EnemyMoveForwardBackward()
    {
        if (!canMove)
            return;

        anim.SetFloat("Speed", 0.35f);

        // transform.right stays the character's local right axis whatever the sprite's scale, so
        // the positive step drives x toward 3 and the negative step drives it toward 0.
        if (backAndFoward)
            transform.position += transform.right * 1.5f * Time.deltaTime;
        if (!backAndFoward)
            if (transform.position.x > GameObject.Find("Player").transform.position.x + 2.9f)
                transform.position += transform.right * -1.5f * Time.deltaTime;

        if (transform.position.x >= 3)
            backAndFoward = false;

        if (transform.position.x <= 0)
            backAndFoward = true;
    }

    /// <summary>
    /// Same patrol as EnemyMoveForwardBackward with a 0.5 turn point, except the enemy may only
    /// attack while approaching the player.
    /// </summary>
    public void Berserk()
    {
        if (!canMove)
            return;

        anim.SetFloat("Speed", 0.5f);

        if (backAndFoward)
            transform.position += transform.right * 1.5f * Time.deltaTime;
        if (!backAndFoward)
            if (transform.position.x > GameObject.Find("Player").transform.position.x + 2.9f)
                transform.position += transform.right * -1.5f * Time.deltaTime;

        canAttack = !backAndFoward;

        if (transform.position.x >= 3)
            backAndFoward = false;

        if (transform.position.x <= 0.5f)
            backAndFoward = true;
    }

    /// <summary>
    /// Walks toward the player at 1.5 units per second and stops once it is within 2.9 units to the
    /// player's right.
    /// </summary>
    public void Persecute()
    {
        if (!canMove)
            return;

        anim.SetFloat("Speed", 1.0f);
        if (transform.position.x >= GameObject.Find("Player").transform.position.x + 2.9f)
            transform.position += transform.right * -1.5f * Time.deltaTime;
    }

    /// <summary>
    /// Backs off to x = 3 at 6 units per second while the player's current action is 7; otherwise
    /// approaches to 3.5 units from the player and steps back at 3 units per second whenever it is
    /// nearer than that.
    /// </summary>
    public void Evade()
    {
        if (!canMove)
            return;

        anim.SetFloat("Speed", 1.0f);

        backAndFoward = (GameManager.PlayerCurrentAction == 7);

        if (backAndFoward)
        {
            if (transform.position.x <= 3.0f)
                transform.position += transform.right * 6 * Time.deltaTime;
        }

        if (!backAndFoward)
            if (transform.position.x > GameObject.Find("Player").transform.position.x + 3.5f)
                transform.position += transform.right * -3.0f * Time.deltaTime;

        if (transform.position.x <= GameObject.Find("Player").transform.position.x + 3.5f)
            if (transform.position.x <= 3.0f)
                transform.position += transform.right * 3.0f * Time.deltaTime;
    }

    /// <summary>
    /// Charges the player until 0.5 units away, retreats toward x = 4 after a low hit and resumes
    /// the charge after a high or middle hit; the walk animation keeps playing even when standing.
    /// </summary>
    public void LionBeast()
    {
        if (!canMove)
            return;

        animWalkingInIdle = true;
        anim.SetFloat("Speed", 1.0f);

        if (hitUp || hitMed)
            backAndFoward = false;

        if (hitDwn)
            backAndFoward = true;

        if (backAndFoward)
        {
            if (transform.position.x <= 4.0f)
                transform.position += transform.right * 6 * Time.deltaTime;
        }

        if (!backAndFoward)
            if (transform.position.x > GameObject.Find("Player").transform.position.x + 0.5f)
                transform.position += transform.right * -3.0f * Time.deltaTime;
    }

    /// <summary>
    /// Runs left across the screen at 6 units per second regardless of canMove, firing armed fake
    /// attacks as real ones once within 6 units of the player, then asks to be destroyed.
    /// </summary>
    public void RunThroughScreenATKDEF()
    {
        anim.SetFloat("Speed", 1.0f);
        transform.position += -transform.right * Time.deltaTime * 6.0f;

        if (Vector3.Distance(transform.position, GameObject.Find("Player").transform.position) <= 6.0f && canAttack)
        {
            anim.SetBool("AtkUp", anim.GetBool("FakeUp"));
            anim.SetBool("FakeUp", false);
            anim.SetBool("AtkMed", anim.GetBool("FakeMed"));
            anim.SetBool("FakeMed", false);
            anim.SetBool("AtkDwn", anim.GetBool("FakeDwn"));
            anim.SetBool("FakeDwn", false);
            // Rewrites the pattern slot that armed this attack (the index has already moved past
            // it) to "0" so the attack is not rearmed on later laps; this changes
            // AttackPatternArray for the rest of the fight.
            AttackPatternArray[(currentAtkPatternIdx + AttackPatternArray.Length - 1) % AttackPatternArray.Length] = "0";
        }

        // Posted every frame once the enemy is more than 3 units past the left margin, until the
        // listener removes it.
        if (transform.position.x < GameManager.LeftMargin - 3)
            GameManager.Notifications.PostNotification(GetInstanceID(), "Destroy");
    }

    /// <summary>
    /// Clears this character's own hit flags, which the Hit methods read as a clash when they are
    /// still set.
    /// </summary>
    public void ClearHit()
    {
        hitUp = hitMed = hitDwn = false;
    }

    /// <summary>
    /// Copies the defense lanes from the Animator's DefUp, DefMed and DefDwn bools into the fields
    /// read by the Hit methods.
    /// </summary>
    public void ClearDefense()
    {
        isDefUp = isDefMed = isDefDwn = false;

        isDefUp = anim.GetBool("DefUp");
        isDefMed = anim.GetBool("DefMed");
        isDefDwn = anim.GetBool("DefDwn");
    }

    /// <summary>
    /// Spawns sparks at the guarded lane's height as a child so they follow the character, and
    /// removes them after 3 seconds. With several lanes guarded, as for the long-shielded enemy,
    /// the last matching line wins and the sparks sit at the low position.
    /// </summary>
    public void AttackBlocked()
    {
        sparks = Instantiate(Resources.Load<GameObject>("Sparks/Sparks"));
        sparks.transform.parent = transform;

        if (isDefUp)
            sparks.transform.localPosition = new Vector2(1, 1);
        if (isDefMed)
            sparks.transform.localPosition = new Vector2(1, 0);
        if (isDefDwn)
            sparks.transform.localPosition = new Vector2(1, -0.7f);

        Destroy(sparks.gameObject, 3);
    }

    /// <summary>
    /// Resolves a high attack against this character. If it is hitting high itself the blades clash
    /// with sparks and no damage; otherwise a high guard blocks, and an unblocked hit hurts unless
    /// rememberLastHurt turns a repeat into a block.
    /// </summary>
    protected void HitUp()
    {
        if (name == "Player")
            anim.SetBool("FakeUp", false);

        if (hitUp)
        {
            sparks = Instantiate(Resources.Load<GameObject>("Sparks/Sparks"));
            sparks.transform.parent = transform;
            sparks.transform.localPosition = new Vector2(2, 1);
            Destroy(sparks.gameObject, 3);
        }
        else
        {
            if (isDefUp)
                AttackBlocked();
            else
            {
                // At 0 life the zone is pushed below zero so Damage can react; with an
                // opponentsAttackPower of 3 lifeUp becomes -3 during the Damage call, then the
                // hurt branch below lowers it once more and clamps it back to 0.
                if (lifeUp == 0)
                {
                    lifeUp -= opponentsAttackPower;
                    Damage();
                }

                // A remembered lane raises the shield there, shows the block and restarts the
                // defense timer so the pattern does not move the shield straight away.
                if (rememberLastHurt && lastHurtHit == 1)
                {
                    shield.transform.localPosition = new Vector2(1, 1);
                    AttackBlocked();
                    currentTimeForDefend = 0;
                }
                else
                {
                    isHurt1 = true;

                    InstantiateBlood();
                    blood.transform.localPosition = new Vector3(0, 1, 0);

                    // Only non-player characters record the lane, since the remembered block
                    // applies to enemies.
                    if (name != "Player")
                        lastHurtHit = 1;

                    lifeUp--;
                    if (lifeUp < 0)
                        lifeUp = 0;
                }
            }
        }
    }

    /// <summary>
    /// Middle-lane version of HitUp; for the lion beast all damage goes to lifeUp instead of
    /// lifeMed, so lifeUp is the zone that decides when Damage fires.
    /// </summary>
    protected void HitMed()
    {
        if (name == "Player")
            anim.SetBool("FakeUp", false);

        if (hitMed)
        {
            sparks = Instantiate(Resources.Load<GameObject>("Sparks/Sparks"));
            sparks.transform.parent = transform;
            sparks.transform.localPosition = new Vector2(2, 0);
            Destroy(sparks.gameObject, 3);
        }
        else
        {
            if (isDefMed)
                AttackBlocked();
            else
            {
                if (lifeMed == 0 && enemyIA != GameManager.EnemyAI.LIONBEAST)
                {
                    lifeMed -= opponentsAttackPower;
                    Damage();
                }

                if (lifeUp == 0 && enemyIA == GameManager.EnemyAI.LIONBEAST)
                {
                    lifeUp -= opponentsAttackPower;
                    Damage();
                }

                if (rememberLastHurt && lastHurtHit == 2)
                {
                    shield.transform.localPosition = new Vector2(1, 0);
                    AttackBlocked();
                    currentTimeForDefend = 0;
                }
                else
                {
                    isHurt2 = true;

                    InstantiateBlood();
                    blood.transform.localPosition = new Vector3(0, 0, 0);

                    if (name != "Player")
                        lastHurtHit = 2;

                    // The lion beast loses opponentsAttackPower from lifeUp on every unblocked
                    // middle hit rather than one point, and this path does not clamp lifeUp.
                    if (enemyIA == GameManager.EnemyAI.LIONBEAST)
                        lifeUp -= opponentsAttackPower;

                    if (enemyIA != GameManager.EnemyAI.LIONBEAST)
                        lifeMed--;
                    if (lifeMed < 0)
                        lifeMed = 0;
                }
            }
        }
    }

    /// <summary>
    /// Low-lane version of HitMed, with the same lion beast redirection of damage to lifeUp and the
    /// hurt1 clip instead of hurt2.
    /// </summary>
    protected void HitDwn()
    {
        if (name == "Player")
            anim.SetBool("FakeUp", false);

        if (hitDwn)
        {
            sparks = Instantiate(Resources.Load<GameObject>("Sparks/Sparks"));
            sparks.transform.parent = transform;
            sparks.transform.localPosition = new Vector2(2, -0.7f);
            Destroy(sparks.gameObject, 3);
        }
        else
        {
            if (isDefDwn)
                AttackBlocked();
            else
            {
                if (lifeDwn == 0 && enemyIA != GameManager.EnemyAI.LIONBEAST)
                {
                    lifeDwn -= opponentsAttackPower;
                    Damage();
                }

                if (lifeUp == 0 && enemyIA == GameManager.EnemyAI.LIONBEAST)
                {
                    lifeUp -= opponentsAttackPower;
                    Damage();
                }

                if (rememberLastHurt && lastHurtHit == 3)
                {
                    shield.transform.localPosition = new Vector2(1, -0.7f);
                    AttackBlocked();
                    currentTimeForDefend = 0;
                }
                else
                {
                    isHurt1 = true;

                    InstantiateBlood();
                    blood.transform.localPosition = new Vector3(0, -1, 0);

                    if (name != "Player")
                        lastHurtHit = 3;

                    if (enemyIA == GameManager.EnemyAI.LIONBEAST)
                        lifeUp -= opponentsAttackPower;

                    if (enemyIA != GameManager.EnemyAI.LIONBEAST)
                        lifeDwn--;

                    if (lifeDwn < 0)
                        lifeDwn = 0;
                }
            }
        }
    }

    /// <summary>
    /// Spawns a blood splat as a child, rotated 90 degrees one way or the other according to the
    /// sign of localScale.x so it sprays away from the facing, and removes it after 3 seconds. The
    /// Hit methods then set its local height per lane.
    /// </summary>
    private void InstantiateBlood()
    {
        blood = (GameObject)Instantiate(Resources.Load("BloodSplat/BloodSplatHits"));
        blood.transform.parent = transform;
        blood.transform.eulerAngles = new Vector3(0.0f, 0.0f, (transform.localScale.x < 0 ? -90 : 90));

        Destroy(blood.gameObject, 3);
    }

    /// <summary>
    /// Acts only once any life zone is negative and only for the player: freezes all input, stops
    /// the Animator, shows a fixed frame of the character sheet and posts PlayerIsCarriedOver.
    /// Other characters are not changed here, and the isDeath guard stops a second run.
    /// </summary>
    public void Damage()
    {
        if (isDeath)
            return;

        if (lifeUp < 0 || lifeMed < 0 || lifeDwn < 0)
        {
            if (name == "Player")
            {
                isDeath = true;
                canAttack = canDefend = canMove = false;
                isDefUp = isDefMed = isDefDwn = false;

                GetComponent<Animator>().enabled = false;

                GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Skins/Character Base 1")[22];

                GameManager.Notifications.PostNotification(this, "PlayerIsCarriedOver");
            }
        }
    }

    /// <summary>
    /// Throws a copy of the weapon instead of swinging it: clears the attack bools, clones the
    /// weapon as a child offset by lane, adds a Spear that gets the lane and attack power, and asks
    /// the camera to follow it.
    /// </summary>
    public void ThrowWeapon(bool throwup, bool throwmed, bool throwdwn)
    {
        anim.SetBool("AtkUp", false);
        anim.SetBool("AtkMed", false);
        anim.SetBool("AtkDwn", false);

        GameObject throwable = Instantiate(weapon);
        throwable.name = "throwable";
        throwable.transform.parent = transform;

        // The copy is tagged Enemy whoever throws it.
        throwable.tag = "Enemy";

        if (throwup)
            throwable.transform.localPosition = new Vector3(weapon.transform.localPosition.x + 1, weapon.transform.localPosition.y - 0.5f);
        if (throwmed)
            throwable.transform.localPosition = new Vector3(weapon.transform.localPosition.x + 1, weapon.transform.localPosition.y);
        if (throwdwn)
            throwable.transform.localPosition = new Vector3(weapon.transform.localPosition.x + 1, weapon.transform.localPosition.y + 0.5f);

        throwable.transform.localScale = new Vector3(1, 1, 1);

        throwable.AddComponent<Spear>();
        throwable.GetComponent<Spear>().throwup = throwup;
        throwable.GetComponent<Spear>().throwmed = throwmed;
        throwable.GetComponent<Spear>().throwdwn = throwdwn;
        throwable.GetComponent<Spear>().weaponsAttackPower = weaponsAttackPower;

        GameManager.Notifications.PostNotification(throwable, "CameraFollowObject");
    }

    /// <summary>
    /// Marks a live high strike, or for a weapon thrower throws in the high lane instead.
    /// </summary>
    public void isHittingUp()
    {
        if (enemyIA != GameManager.EnemyAI.WEAPON_THROWER)
            hitUp = true;
        else
            ThrowWeapon(true, false, false);
    }

    /// <summary>
    /// Ends a high strike: clears the hit flag, the shared Fake flag and the Animator bool, and
    /// frees the pattern to arm its next slot unless a bounce is running, in which case the timer
    /// and ended flag are left as they are.
    /// </summary>
    public void notHittingUp()
    {
        hitUp = Fake.ATTACKUP = false;

        anim.SetBool("AtkUp", false);

        if (!GameManager.BounceIsRunning)
        {
            currentTimeForAttack = 0;
            currentAttackEnded = true;
        }
    }

    public void isHittingMed()
    {
        if (enemyIA != GameManager.EnemyAI.WEAPON_THROWER)
            hitMed = true;
        else
            ThrowWeapon(false, true, false);
    }

    public void notHittingMed()
    {
        hitMed = Fake.ATTACKMED = false;

        anim.SetBool("AtkMed", false);

        if (!GameManager.BounceIsRunning)
        {
            currentTimeForAttack = 0;
            currentAttackEnded = true;
        }
    }

    public void isHittingDwn()
    {
        if (enemyIA != GameManager.EnemyAI.WEAPON_THROWER)
            hitDwn = true;
        else
            ThrowWeapon(false, false, true);
    }

    public void notHittingDwn()
    {
        hitDwn = Fake.ATTACKDWN = false;

        anim.SetBool("AtkDwn", false);

        if (!GameManager.BounceIsRunning)
        {
            currentTimeForAttack = 0;
            currentAttackEnded = true;
        }
    }

    /// <summary>
    /// The enemy and player variants set the same three flags; the separate names only serve
    /// different callers.
    /// </summary>
    public void DisableEnemyAction()
    {
        canAttack = canDefend = canMove = false;
    }

    public void DisablePlayerAction()
    {
        canAttack = canDefend = canMove = false;
    }

    public void EnableEnemyAction()
    {
        canAttack = canDefend = canMove = true;
    }

    public void EnablePlayerAction()
    {
        canAttack = canDefend = canMove = true;
    }

    /// <summary>
    /// Copies the three action gates from the given ActionInfo at once.
    /// </summary>
    public void ChangePlayerAction(ActionInfo actionInfo)
    {
        canAttack = actionInfo.canAttack;
        canDefend = actionInfo.canDefend;
        canMove = actionInfo.canMove;
    }

    public void ChangeEnemyAction(ActionInfo actionInfo)
    {
        canAttack = actionInfo.canAttack;
        canDefend = actionInfo.canDefend;
        canMove = actionInfo.canMove;
    }

    /// <summary>
    /// Places this character 2.5 units to the right of the Wife object at its current height and
    /// tells the Wife to stop.
    /// </summary>
    public void PrepareForFatality()
    {
        transform.position = new Vector2(GameObject.Find("Wife").transform.position.x + 2.5f, transform.position.y);

        GameManager.Notifications.PostNotification(this, "WifeStop");
    }

    /// <summary>
    /// Each fatality lane posts its own die message followed by a screen shake request.
    /// </summary>
    public void FatalityUP()
    {
        GameManager.Notifications.PostNotification(this, "DieFatalityUP");
        GameManager.Notifications.PostNotification(this, "DoShake");
    }

    public void FatalityMED()
    {
        GameManager.Notifications.PostNotification(this, "DieFatalityMED");
        GameManager.Notifications.PostNotification(this, "DoShake");
    }

    public void FatalityDWN()
    {
        GameManager.Notifications.PostNotification(this, "DieFatalityDWN");
        GameManager.Notifications.PostNotification(this, "DoShake");
    }

    /// <summary>
    /// After a fatality, fighters shake the screen and jump 2 units along their right axis; the
    /// Wife and Child instead freeze on a fixed grey frame and trigger the next cutscene step,
    /// ThrowSpear or PlayerAppears.
    /// </summary>
    public void AfterFatality()
    {
        if (name != "Wife" && name != "Child")
        {
            GameManager.Notifications.PostNotification(this, "DoShake");
            anim.SetFloat("Speed", 0.0f);
            transform.position += transform.right * 2;
        }
        else
        {
            anim.SetFloat("Speed", 0.0f);
            GetComponent<Animator>().enabled = false;

            if (name == "Wife")
                GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Skins/Character Woman 1")[16];

            if (name == "Child")
                GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Skins/Character Base 1")[16];

            GetComponent<SpriteRenderer>().color = Color.gray;

            if (name == "Wife")
                GameManager.Notifications.PostNotification(this, "ThrowSpear");
            if (name == "Child")
                GameManager.Notifications.PostNotification(this, "PlayerAppears");
        }
    }

    public void DieFatalityUP()
    {
        anim.Play("diefatalityup anim");
    }

    public void DieFatalityMED()
    {
        // The middle and low death clips play at 1.25 times speed, overriding the speed Init set
        // from attackSpeed.
        anim.speed = 1.25f;

        anim.Play("diefatalitymed anim");
    }

    public void DieFatalityDWN()
    {
        anim.speed = 1.25f;

        anim.Play("diefatalitydwn anim");
    }

    /// <summary>
    /// Detaches armour physically by giving it a Rigidbody2D and a 500 push, left for the player
    /// and right for everyone else, tilted 45 degrees; does nothing if GetArmor never found a
    /// helmet.
    /// </summary>
    public void DropHelmet()
    {
        if (!helmet)
            return;

        helmet.AddComponent<Rigidbody2D>();
        helmet.GetComponent<Rigidbody2D>().AddForce(name == "Player" ? -Vector2.right * 500 : Vector2.right * 500);
        helmet.transform.eulerAngles = new Vector3(0, 0, 45);
    }

    public void DropTorso()
    {
        if (!torso)
            return;

        torso.AddComponent<Rigidbody2D>();
        torso.GetComponent<Rigidbody2D>().AddForce(name == "Player" ? -Vector2.right * 500 : Vector2.right * 500);
        torso.transform.eulerAngles = new Vector3(0, 0, 45);
    }

    public void DropLegs()
    {
        if (!legs)
            return;

        legs.AddComponent<Rigidbody2D>();
        legs.GetComponent<Rigidbody2D>().AddForce(name == "Player" ? -Vector2.right * 500 : Vector2.right * 500);
        legs.transform.eulerAngles = new Vector3(0, 0, 45);
    }

    /// <summary>
    /// Per-frame cutscene movement for the current scriptedact; each case moves a fixed step and,
    /// where it has an end condition, switches back to NONE and posts the notification that starts
    /// the next step.
    /// </summary>
    public void CheckForScriptedAction()
    {
        switch (scriptedact)
        {
            case ScriptedActEnum.MOVETOLEFTMARGIN:
                // Steps toward LeftMargin from either side; this case never switches back to NONE
                // by itself.
                animWalkingInIdle = true;

                anim.SetFloat("Speed", 1);

                if (transform.position.x > GameManager.LeftMargin)
                    transform.position += -transform.right * Time.deltaTime * moveSpeed;

                if (transform.position.x < GameManager.LeftMargin)
                    transform.position += transform.right * Time.deltaTime * moveSpeed;

                break;

            case ScriptedActEnum.GORIGHTOFFSCREEN:
                animWalkingInIdle = true;

                anim.SetFloat("Speed", 1);
                // Input stays locked for the whole exit; at x = 15 the scene-complete UI is
                // requested once and the three life values are saved to GameManager.
                canMove = canAttack = canDefend = false;
                if (transform.position.x < 15.0f)
                    transform.position += transform.right * Time.deltaTime * moveSpeed;
                else
                {
                    GameManager.Notifications.PostNotification(this, "ShowSceneCompletedUI");
                    scriptedact = ScriptedActEnum.NONE;

                    GameManager.currentLifeUp = lifeUp;
                    GameManager.currentLifeMed = lifeMed;
                    GameManager.currentLifeDwn = lifeDwn;
                }

                break;

            case ScriptedActEnum.GOLEFTOFFSCREEN:
                animWalkingInIdle = true;

                anim.SetFloat("Speed", 1);
                canMove = canAttack = canDefend = false;

                // Flips the sprite to face left once; the walk below still uses transform.right,
                // which the scale does not change.
                if (transform.localScale.x == 1)
                    transform.localScale = new Vector3(-1, 1, 1);

                if (transform.position.x > -13.0f)
                    transform.position -= transform.right * Time.deltaTime * moveSpeed;
                else
                    if (GameManager.ScenesCompletedCounter == 4)
                        Application.LoadLevel(2);
                    else
                        Application.LoadLevel(0);

                break;

            case ScriptedActEnum.MOVEENEMYTOCENTER:

                anim.SetFloat("Speed", 1);

                transform.position += -transform.right * Time.deltaTime * 3;

                // Each NPC stops at its own x, 2, 3.5 or 5, and regains all actions; NPC3 also
                // starts the walk to the Wife.
                if (name == "NPC1")
                    if (transform.position.x < 2.0f)
                    {
                        scriptedact = ScriptedActEnum.NONE;
                        anim.SetFloat("Speed", 0.0f);

                        canAttack = canDefend = canMove = true;
                    }

                if (name == "NPC2")
                    if (transform.position.x < 3.5f)
                    {
                        scriptedact = ScriptedActEnum.NONE;
                        anim.SetFloat("Speed", 0.0f);

                        canAttack = canDefend = canMove = true;
                    }

                if (name == "NPC3")
                    if (transform.position.x < 5f)
                    {
                        scriptedact = ScriptedActEnum.NONE;
                        anim.SetFloat("Speed", 0.0f);

                        canAttack = canDefend = canMove = true;

                        GameManager.Notifications.PostNotification(this, "WalkToWife");
                    }

                break;

            case ScriptedActEnum.MOVEENEMYTOWIFE:
                anim.SetFloat("Speed", 1);

                // Stops 2.5 units to the Wife's right, the same spot PrepareForFatality uses.
                if (transform.position.x > GameObject.Find("Wife").transform.position.x + 2.5f)
                    transform.position += transform.right * -2 * Time.deltaTime;
                else
                {
                    scriptedact = ScriptedActEnum.NONE;
                    anim.SetFloat("Speed", 0.0f);

                    canAttack = canDefend = canMove = true;

                    GameManager.Notifications.PostNotification(this, "MoveBackSlowly");
                }

                break;

            case ScriptedActEnum.MOVEENEMYAWAYPLAYER:
                anim.SetFloat("Speed", 1);

                // Steps away until x passes 3 and stays in this state with the walk animation
                // running.
                if (transform.position.x <= 3.0f)
                    transform.position += transform.right * 3 * Time.deltaTime;

                break;

            case ScriptedActEnum.MOVEBACKSLOWLY:

                anim.SetFloat("Speed", 0.4f);

                if (name == "Wife")
                    GetComponent<Animator>().enabled = true;

                transform.position += transform.right * -0.5f * Time.deltaTime;

                // Uses the local position, so the 5 unit threshold is relative to the Wife's
                // parent.
                if (name == "Wife")
                    if (transform.localPosition.x <= 5.0f)
                    {
                        GameManager.Notifications.PostNotification(this, "NPC1KillsWife");
                        scriptedact = ScriptedActEnum.NONE;
                    }

                break;

            case ScriptedActEnum.ENTERFROMLEFT:
                anim.SetFloat("Speed", 1);

                transform.position += transform.right * Time.deltaTime * moveSpeed;

                // Once one unit past the left margin it stops and freezes on a fixed frame of the
                // woman sheet.
                if (transform.position.x >= GameManager.LeftMargin + 1.0f)
                {
                    anim.SetFloat("Speed", 0.0f);
                    scriptedact = ScriptedActEnum.NONE;

                    GetComponent<Animator>().enabled = false;
                    GetComponent<SpriteRenderer>().sprite = Resources.LoadAll<Sprite>("Skins/Character Woman 1")[34];

                    GameManager.Notifications.PostNotification(this, "ChildStop");
                }

                break;

            case ScriptedActEnum.PLAYERENTERS:

                animWalkingInIdle = true;

                anim.SetFloat("Speed", 1);

                transform.position += transform.right * Time.deltaTime * moveSpeed;

                // The player's entrance ends at x = -15, which also becomes the new left margin
                // for joystick movement.
                if (transform.position.x >= -15)
                {
                    anim.SetFloat("Speed", 0.0f);
                    scriptedact = ScriptedActEnum.NONE;

                    GameManager.Notifications.PostNotification(this, "ShowHUD");

                    GameManager.LeftMargin = -15;

                    animWalkingInIdle = false;
                }

                break;
        }
    }

    /// <summary>
    /// Cancels any scripted walk and stops the walk animation.
    /// </summary>
    public void ResetScriptedAction()
    {
        anim.SetFloat("Speed", 0.0f);
        animWalkingInIdle = false;
        scriptedact = ScriptedActEnum.NONE;
    }

    /// <summary>
    /// Locks input, plays the victory clip and after 3 seconds sends the player off screen to the
    /// right; other characters stay in place after the clip.
    /// </summary>
    private IEnumerator PlayVictoryAnimation()
    {
        canMove = canAttack = canDefend = false;

        anim.Play("victory anim");

        yield return new WaitForSeconds(3);

        if (name == "Player")
            scriptedact = ScriptedActEnum.GORIGHTOFFSCREEN;
    }

    /// <summary>
    /// Same end step as the coroutine, for a caller that reports the end of the victory clip
    /// instead of waiting 3 seconds.
    /// </summary>
    public void VictoryAnimationEnded()
    {
        if (name == "Player")
            scriptedact = ScriptedActEnum.GORIGHTOFFSCREEN;
    }
}
