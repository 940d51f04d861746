/*
 * Keeps a helmet child sprite lined up with the body sprite each frame. Init finds the child named
 * Helmet and takes the text before the first underscore in its sprite name. It then loads every
 * sprite under Resources Armor/Helmets/ with that name into helmetSprite, and ChangeHelmetArmor
 * repeats this after the helmet sprite has been swapped. LateUpdate runs after Update and
 * animation have chosen the body frame; it maps the frame's underscore suffix to a helmet offset
 * and an index into helmetSprite. When ChangeHasHelmetArmor reports the armor gone, the helmet is
 * instead left loose and is disabled once it is more than 20 units away.
 */
using UnityEngine;

public class HelmetPosition : MonoBehaviour {

    private GameObject helmet;
    private Sprite currentSprite;
    private Sprite previousSprite;
    private string helmetSpriteSheet;
    /// <summary>
    /// Indexed directly by the LateUpdate cases, up to index 23, so the loaded sheet needs at least
    /// 24 sprites or those cases throw IndexOutOfRangeException.
    /// </summary>
    private Sprite[] helmetSprite;
    private string currentSpriteNumber;
    private bool hasHelmetArmor = true;

    void Start() {
        Init();

        GameManager.Notifications.AddListener(this, "ChangeHasHelmetArmor");
        GameManager.Notifications.AddListener(this, "ChangeHelmetArmor");
    }

    public void Init() {
        helmet = transform.Find("Helmet").gameObject;
        // For a sprite named Iron_3 the sheet name is Iron; a name with no underscore makes
        // IndexOf return -1 and Substring throw.
        helmetSpriteSheet = helmet.GetComponent<SpriteRenderer>().sprite.name.Substring(0, helmet.GetComponent<SpriteRenderer>().sprite.name.IndexOf('_'));
        helmetSprite = Resources.LoadAll<Sprite>("Armor/Helmets/"+helmetSpriteSheet);
    }

    /// <summary>
    /// Reads the helmet's current sprite rather than any argument, so the new helmet sprite must
    /// already be assigned before this notification arrives.
    /// </summary>
    public void ChangeHelmetArmor() {
        helmetSpriteSheet = helmet.GetComponent<SpriteRenderer>().sprite.name.Substring(0, helmet.GetComponent<SpriteRenderer>().sprite.name.IndexOf('_'));
        helmetSprite = Resources.LoadAll<Sprite>("Armor/Helmets/"+helmetSpriteSheet);
    }

    /// <summary>
    /// Suffixes of body-frame names, underscore included, that LateUpdate switches on; several
    /// frames share one helmet pose and sprite, such as the two CROUCH entries.
    /// </summary>
    private const string IDLE_1 = "_0";
    private const string IDLE_2 = "_1";
    private const string WALKING_1 = "_2";
    private const string WALKING_2 = "_3";
    private const string HURT_1 = "_5";
    private const string HURT_2 = "_6";
    private const string HURT_3 = "_19";
    private const string CROUCH_1 = "_4";
    private const string CROUCH_2 = "_22";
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
    private const string DIED = "_16";

    void LateUpdate() {

        // If not equip armor and too far from the player, it is destroyed
        if (!hasHelmetArmor) {
            // Removing the physics components and hiding the renderer stops the loose helmet from
            // colliding or drawing; the distance check repeats every frame while unarmored, and
            // the return below skips all sprite matching.
            if (Vector2.Distance(transform.position, helmet.transform.position) > 20f) {
                Destroy(helmet.GetComponent<BoxCollider2D>());
                Destroy(helmet.GetComponent<Rigidbody2D>());
                helmet.GetComponent<SpriteRenderer>().enabled = false;
            }
            return;
        }

        // Changes positions and sprites only when body sprite changes
        currentSprite = GetComponent<SpriteRenderer>().sprite;
        // Comparing against the last handled body sprite avoids redoing the switch on every frame
        // while one animation frame is held.
        if (previousSprite == currentSprite) { return; }

        // Takes everything from the first underscore to the end: a body sprite named Knight_22
        // gives _22, which matches CROUCH_2. A name without an underscore makes IndexOf return -1
        // and Substring throw.
        currentSpriteNumber = currentSprite.name.Substring(currentSprite.name.IndexOf('_'), currentSprite.name.Length - currentSprite.name.IndexOf('_'));

        // A suffix with no case leaves the helmet's position and sprite as they were, but
        // previousSprite is still updated below, so that frame is not rechecked.
        switch (currentSpriteNumber) {
            case IDLE_1:
                helmet.transform.localPosition = new Vector2(0.1f, 0.099f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[0];
                break;
            case IDLE_2:
                helmet.transform.localPosition = new Vector2(0.1f, 0.22f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[0];
                break;
            case WALKING_1:
                helmet.transform.localPosition = new Vector2(0.1f, 0.103f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[0];
                break;
            case WALKING_2:
                helmet.transform.localPosition = new Vector2(0.002f, 0.103f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[0];
                break;
            case HURT_1:
                helmet.transform.localPosition = new Vector2(0.65f, -0.181f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[5];
                break;
            case HURT_2:
                helmet.transform.localPosition = new Vector2(-0.2f, 0.107f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[6];
                break;
            case HURT_3:
                helmet.transform.localPosition = new Vector2(-0.55f, 0.1f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[13];
                break;
            case CROUCH_1:
                helmet.transform.localPosition = new Vector2(0.05f, -0.78f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[4];
                break;
            case CROUCH_2:
                helmet.transform.localPosition = new Vector2(0.05f, -0.78f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[4];
                break;
            case HAND_BACK_UP:
                helmet.transform.localPosition = new Vector2(0.136f, 0.1f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[7];
                break;
            case HAND_BACK_UP_WALK:
                helmet.transform.localPosition = new Vector2(0.136f, 0.1f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[7];
                break;
            case HAND_UP:
                helmet.transform.localPosition = new Vector2(0.25f, 0.105f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[17];
                break;
            case HAND_FRONT_UP:
                helmet.transform.localPosition = new Vector2(0.212f, 0.6f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[15];
                break;
            case HAND_FRONT_BACK:
                helmet.transform.localPosition = new Vector2(0.1f, 0.105f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[14];
                break;
            case HAND_FRONT_BACK_WALK:
                helmet.transform.localPosition = new Vector2(0.1f, 0.105f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[14];
                break;
            case HAND_FRONT_BACK2:
                helmet.transform.localPosition = new Vector2(0.095f, 0.1f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[23];
                break;
            case HAND_FRONT_MID:
                helmet.transform.localPosition = new Vector2(0.152f, 0.052f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[9];
                break;
            case HAND_FRONT:
                helmet.transform.localPosition = new Vector2(0.212f, 0.6f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[15];
                break;
            case HAND_FRONT_DOWN:
                helmet.transform.localPosition = new Vector2(0.544f, -0.044f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[18];
                break;
            case HAND_DOWN:
                helmet.transform.localPosition = new Vector2(0.595f, -0.029f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[18];
                break;
            case HAND_BACK_DOWN:
                helmet.transform.localPosition = new Vector2(0.599f, -0.041f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[18];
                break;
            case HAND_BACK_DOWN_WALK:
                helmet.transform.localPosition = new Vector2(0.595f, 0f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[18];
                break;
            case DIED:
                helmet.transform.localPosition = new Vector2(-2.454f, -1.67f);
                helmet.GetComponent<SpriteRenderer>().sprite = helmetSprite[16];
                break;
        }

        // Only reached on the armored path, so while hasHelmetArmor is false previousSprite keeps
        // its last value.
        previousSprite = currentSprite;
    }

    public void ChangeHasHelmetArmor(object sender) {

        // The name check limits the update to the warrior whose name matches this object's; a
        // sender that is not a WarriorBase makes the cast null and the name access throw.
        if (name == (sender as WarriorBase).name) {
            hasHelmetArmor = (sender as WarriorBase).hasHelmetArmor;
        }
    }
}
