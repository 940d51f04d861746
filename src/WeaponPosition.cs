/*
 * Keeps a child weapon object lined up with the hand in the current body sprite, and reports the
 * hand pose to the game manager. LateUpdate runs once a frame, after animation, and reads the
 * sprite on this object's renderer, doing nothing if it is the same sprite as last time. Otherwise
 * it takes the sprite-name suffix that starts at the first underscore and uses it to set the
 * weapon's local position and, unless the weapon is static, its rotation. It hides the weapon for
 * unknown suffixes, and in forward poses when the weapon is throwable. It then writes an action
 * code for the player or the enemy into GameManager while no bounce is running, and posts a
 * notification named after this object.
 */
using UnityEngine;
using System;

public class WeaponPosition: MonoBehaviour {

    /// <summary>
    /// Each constant is a sprite-name suffix that includes the underscore and is matched against
    /// the current sprite's name from its first underscore to the end; for example, a sprite named
    /// body_28 yields "_28", which is HAND_UP.
    /// </summary>
    private const string HAND_BACK_UP = "_10";
    private const string HAND_BACK_UP_WALK = "_31";
    private const string HAND_UP = "_28";
    private const string HAND_FRONT_UP = "_11";
    private const string HAND_FRONT_BACK = "_30";
    private const string HAND_FRONT_BACK_WALK = "_33";
    private const string HAND_FRONT_BACK2 = "_34";
    private const string HAND_FRONT_MID = "_12";
    private const string HAND_FRONT = "_13";
    private const string HAND_FRONT_DOWN = "_14";
    private const string HAND_DOWN = "_29";
    private const string HAND_BACK_DOWN = "_15";
    private const string HAND_BACK_DOWN_WALK = "_32";
    /// <summary>
    /// The child named Weapon, found once in Start; every later LateUpdate relies on it existing.
    /// </summary>
    private GameObject weapon;
    /// <summary>
    /// previousSprite starts out null, so the first LateUpdate always gets past the
    /// unchanged-sprite check.
    /// </summary>
    private Sprite currentSprite, previousSprite;
    private string spriteSheetName;
    /// <summary>
    /// staticWeapon leaves the weapon's rotation untouched in every pose; throwableWeapon hides the
    /// weapon in the three forward poses instead of moving it there.
    /// </summary>
    public bool staticWeapon, throwableWeapon;

    // Use this for initialization
    void Start() {
        weapon = this.transform.Find("Weapon").gameObject;
    }
		
    // Update is called once per frame
    void LateUpdate(){

        // LateUpdate runs after the Animator has set this frame's sprite, so the weapon follows
        // the pose shown in the same frame.
        currentSprite = this.GetComponent<SpriteRenderer>().sprite;

        // Because unchanged sprites return early, placement, action codes and the notification
        // happen only on frames where the sprite changes.
        if (previousSprite == currentSprite)
        {
            return;
        }
        // The weapon is turned back on at each change so that a pose which hid it does not keep it
        // hidden; the cases below may turn it off again.
        weapon.GetComponent<SpriteRenderer>().enabled = true;

		// Sprite names must contain an underscore, since otherwise IndexOf returns -1 and
		// Substring throws.
		switch (currentSprite.name.Substring(currentSprite.name.IndexOf('_'),currentSprite.name.Length - currentSprite.name.IndexOf('_')))
        {
            case HAND_BACK_UP:
            case HAND_BACK_UP_WALK:
                if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, 108);
                }
                weapon.transform.localPosition = new Vector2(-0.96f, 1.48f);
                break;
            case HAND_UP:
                if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, 45);
                }
                weapon.transform.localPosition = new Vector2(-0.6f, 1.9f);
                break;
            case HAND_FRONT_UP:
                if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, -20);
                }
                // In this pose a throwable weapon keeps its previous position and is hidden
                // instead; the same pattern repeats for HAND_FRONT and HAND_FRONT_DOWN.
                if (!throwableWeapon)
                {
                    weapon.transform.localPosition = new Vector2(1.52f, 0.31f);
                }
                if (throwableWeapon)
                {
                    weapon.GetComponent<SpriteRenderer>().enabled = false;
                }
                break;
            case HAND_FRONT_BACK:
            case HAND_FRONT_BACK_WALK:
            if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, -45);
                }
                weapon.transform.localPosition = new Vector2(0.01f, 0.414f);
                break;
            case HAND_FRONT_BACK2:
                if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, 135);
                }
                weapon.transform.localPosition = new Vector2(-1.74f, 0.192f);
                break;
            case HAND_FRONT_MID:
                if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, -45);
                }
                weapon.transform.localPosition = new Vector2(0.57f, 0.4f);
                break;
            case HAND_FRONT:
                if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, -45);
                }
                if (!throwableWeapon)
                {
                    weapon.transform.localPosition = new Vector2(1.34f, 0.29f);
                }
                if (throwableWeapon)
                {
                    weapon.GetComponent<SpriteRenderer>().enabled = false;
                }
                break;
            case HAND_FRONT_DOWN:
                if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, -55);
                }
                if (!throwableWeapon)
                {
                    weapon.transform.localPosition = new Vector2(1.33f, -0.69f);
                }
                if (throwableWeapon)
                {
                    weapon.GetComponent<SpriteRenderer>().enabled = false;
                }
                break;
            case HAND_DOWN:
                if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, -135);
                }
                weapon.transform.localPosition = new Vector2(0.36f, -1.28f);
                break;
            case HAND_BACK_DOWN:
            case HAND_BACK_DOWN_WALK:
                if (!staticWeapon)
                {
                    weapon.transform.localEulerAngles = new Vector3(0, 0, -201.3f);
                }
                weapon.transform.localPosition = new Vector2(-0.66f, -0.58f);
                break;
            // Any suffix not listed here hides the weapon, which also decides the player's code 7
            // check further down.
            default:
                weapon.GetComponent<SpriteRenderer>().enabled = false;
                break;
        }
        // Action codes change only while GameManager reports no bounce, so during a bounce the
        // last reported values remain, though the notification is still posted.
        if (!GameManager.BounceIsRunning)
        {
            // Only three suffixes map to actions: _10 gives Up, _33 gives Middle and _15 gives
            // Down. Other poses, including _31 and _32, fall through to None.
            if (currentSprite.name.Substring(currentSprite.name.IndexOf('_'), currentSprite.name.Length - currentSprite.name.IndexOf('_')) == HAND_BACK_UP)
            {
                // Any object not named exactly "Player" writes to the enemy's action.
                if (this.name != "Player")
                {
                    GameManager.EnemyCurrentAction = (int)Action.Up;
                }
                else
                {
                    GameManager.PlayerCurrentAction = (int)Action.Up;
                }

            }
            else if (currentSprite.name.Substring(currentSprite.name.IndexOf('_'), currentSprite.name.Length - currentSprite.name.IndexOf('_')) == HAND_FRONT_BACK_WALK)
            {
                if (this.name != "Player")
                {
                    GameManager.EnemyCurrentAction = (int)Action.Middle;
                }
                else
                {
                    GameManager.PlayerCurrentAction = (int)Action.Middle;
                }

            }
            else if (currentSprite.name.Substring(currentSprite.name.IndexOf('_'), currentSprite.name.Length - currentSprite.name.IndexOf('_')) == HAND_BACK_DOWN)
            {
                if (this.name != "Player")
                {
                    GameManager.EnemyCurrentAction = (int)Action.Down;
                }
                else
                {
                    GameManager.PlayerCurrentAction = (int)Action.Down;
                }
            }
            else
            {
                if (this.name != "Player")
                {
                    GameManager.EnemyCurrentAction = (int)Action.None;
                }
                else
                {
                    GameManager.PlayerCurrentAction = (int)Action.None;
                    // For the player, None is replaced by the raw code 7 whenever the switch above
                    // left the weapon visible, so this check depends on the switch running first.
                    if (weapon.GetComponent<SpriteRenderer>().enabled)
                    {
                        GameManager.PlayerCurrentAction = 7;
                    }
                }
            }
        }
        // Sending message with the current direction of the sprite, so that we can know where the players weapon is facing.
        GameManager.Notifications.PostNotification(this.name, "PositionDefenseHelper");
        
        // Stored last so the next frame compares its sprite against this one.
        previousSprite = currentSprite;
    }
}
