/*
 * Keeps a child torso armor sprite lined up with the body's animation. Each LateUpdate reads the
 * sprite on this object's SpriteRenderer, takes the suffix from its first underscore onward, and
 * maps it to a local offset and a frame of the torso sheet that Init loads from Resources.
 * ChangeTorsoArmor reloads that sheet from the torso's current sprite. Once ChangeHasTorsoArmor
 * reports the armor gone, the mapping stops and the torso is only hidden and stripped of physics
 * after it has moved more than 20 units away.
 */
using UnityEngine;
using System;

/* 
 * Torso animation controller
 */
public class TorsoPosition : MonoBehaviour
{
	private GameObject torso;
	private Sprite currentSprite;
	private Sprite previousSprite;
	private string torsoSpriteSheet;
	/// <summary>
	/// Frames loaded from Armor/Torsos/&lt;sheet&gt;; LateUpdate indexes into them by fixed
	/// position, and the highest index it uses is 23, so that case needs at least 24 sprites
	/// loaded.
	/// </summary>
	private Sprite[] torsoSprite;
	private string currentSpriteNumber;

	// Cached sprite names
	private const string IDLE_1 = "_0";
	private const string IDLE_2 = "_1";
	private const string WALKING_1 = "_2";
	private const string WALKING_2 = "_3";
	private const string HURT_1 = "_5"; // Hurt Back
	private const string HURT_2 = "_6"; // Hurt Front
	private const string HURT_3 = "_19"; // Hurt Low Left
	private const string CROUCH_1 = "_4";
	private const string CROUCH_2 = "_22";
	private const string HAND_BACK_UP = "_10";
	private const string HAND_BACK_UP_WALK = "_31";
	private const string HAND_UP = "_28"; // Heavy
	private const string HAND_FRONT_UP = "_11";
	private const string HAND_FRONT_BACK = "_30";
	private const string HAND_FRONT_BACK_WALK = "_33";
	private const string HAND_FRONT_BACK2 = "_34";
	private const string HAND_FRONT_MID = "_12"; // Heavy
	private const string HAND_FRONT = "_13";
	private const string HAND_FRONT_DOWN = "_14";
	private const string HAND_DOWN = "_29"; // Heavy
	private const string HAND_BACK_DOWN = "_15";
	private const string HAND_BACK_DOWN_WALK = "_32";
	private const string DIED = "_16";

	/// <summary>
	/// Starts true; only ChangeHasTorsoArmor changes it, by copying the flag of the warrior whose
	/// name matches.
	/// </summary>
	private bool hasTorsoArmor = true;

	/**
	 * Initialize the new location of the torso
	 */ 
	void Start () {
		// Init runs before the listeners are added, and ChangeTorsoArmor depends on the torso
		// reference that Init sets.
		Init();
		GameManager.Notifications.AddListener (this, "ChangeHasTorsoArmor");
		GameManager.Notifications.AddListener (this, "ChangeTorsoArmor");
	}

    public void Init() {
        // First Child is Torso, find the torso game object
        torso = transform.Find("Torso").gameObject;
        // The sheet name is the torso sprite's name up to its first underscore, e.g. a sprite
        // named Plate_0 gives Plate and loads Armor/Torsos/Plate; with no underscore, IndexOf
        // returns -1 and Substring throws.
        torsoSpriteSheet = torso.GetComponent<SpriteRenderer>().sprite.name.Substring(
            0, torso.GetComponent<SpriteRenderer>().sprite.name.IndexOf('_'));
        torsoSprite = Resources.LoadAll<Sprite>("Armor/Torsos/" + torsoSpriteSheet);
    }

    /**
     * When this list called, the sprite sheet of the torso is refreshed
     */ 
    public void ChangeTorsoArmor()
    {
        // Re-reads the sheet name from whatever sprite the torso shows at call time, so the new
        // armor sprite must already be assigned.
        torsoSpriteSheet = torso.GetComponent<SpriteRenderer>().sprite.name.Substring(
            0, torso.GetComponent<SpriteRenderer>().sprite.name.IndexOf('_'));
        torsoSprite = Resources.LoadAll<Sprite>("Armor/Torsos/" + torsoSpriteSheet);
    }

	// Update is called once per frame
	void LateUpdate () {
		// LateUpdate runs after the frame's Update calls and animation. Without armor it never
		// maps sprites: the detached torso loses its collider and rigidbody and is hidden once it
		// is more than 20 world units from this object.
		if (!hasTorsoArmor) {
			// Check for distance
			if (Vector2.Distance(this.transform.position, torso.transform.position) > 20) {
				Destroy (torso.GetComponent<BoxCollider2D>());
				Destroy (torso.GetComponent<Rigidbody2D>());
				torso.GetComponent<SpriteRenderer>().enabled = false;
			}
			return;
		}
		
		// Get Current Image
		currentSprite = this.GetComponent<SpriteRenderer>().sprite;
		// If previous is not current
		if(previousSprite == currentSprite) {
			// Nothing is redone while the body frame is the same one mapped last time.
			return;
		}
		// Takes the suffix from the first underscore to the end to match the constants above, e.g.
		// Body_22 has IndexOf 4, so Substring(4, 3) gives _22 and selects CROUCH_2.
		currentSpriteNumber = currentSprite.name.Substring(
			currentSprite.name.IndexOf('_'), 
			currentSprite.name.Length - currentSprite.name.IndexOf('_'));
		
		// Each case sets the torso's offset and frame. Some poses share a frame but use different
		// offsets, such as both crouch cases using index 4. A suffix with no case leaves the torso
		// unchanged.
		switch(currentSpriteNumber)
		{
		case IDLE_1:
			torso.transform.localPosition = new Vector2(-0.003f, -0.604f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[0];
			break;
		case IDLE_2:
			torso.transform.localPosition = new Vector2(-0.085f, -0.58f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[1];
			break;
		case WALKING_1:
			torso.transform.localPosition = new Vector2(-0.097f, -0.698f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[2];
			break;
		case WALKING_2:
			torso.transform.localPosition = new Vector2(-0.15f, -0.698f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[3];
			break;
		case HURT_1:
			torso.transform.localPosition = new Vector2(0.14f, -0.88f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[5];
			break;
		case HURT_2:
			torso.transform.localPosition = new Vector2(-0.2f, -0.79f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[6];
			break;
		case HURT_3:
			torso.transform.localPosition = new Vector2(0, -0.795f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[14];
			break;
		case CROUCH_1:
			torso.transform.localPosition = new Vector2(-0f, -1.68f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[4];
			break;
		case CROUCH_2:
			torso.transform.localPosition = new Vector2(-0f, -1.6f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[4];
			break;
		case HAND_BACK_UP:
			torso.transform.localPosition = new Vector2(-0.161f, -0.697f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[7];
			break;
		case HAND_BACK_UP_WALK:
			torso.transform.localPosition = new Vector2(-0.161f, -0.662f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[7];
			break;
		case HAND_UP:
			torso.transform.localPosition = new Vector2(-0.099f, -0.693f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[17];
			break;
		case HAND_FRONT_UP:
			torso.transform.localPosition = new Vector2(0.420f, -0.7f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[8];
			break;
		case HAND_FRONT_BACK:
			torso.transform.localPosition = new Vector2(-0.346f, -0.693f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[19];
			break;
		case HAND_FRONT_BACK_WALK:
			torso.transform.localPosition = new Vector2(-0.394f, -0.693f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[19];
			break;
		case HAND_FRONT_BACK2:
			torso.transform.localPosition = new Vector2(-0.553f, -0.693f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[23];
			break;
		case HAND_FRONT_MID:
			torso.transform.localPosition = new Vector2(-0.062f, -0.693f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[9];
			break;
		case HAND_FRONT:
			torso.transform.localPosition = new Vector2(0.229f, -0.693f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[16];
			break;
		case HAND_FRONT_DOWN:
			torso.transform.localPosition = new Vector2(0.395f, -0.942f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[11];
			break;
		case HAND_DOWN:
			torso.transform.localPosition = new Vector2(0.194f, -1.330f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[18];
			break;
		case HAND_BACK_DOWN:
			torso.transform.localPosition = new Vector2(0.042f, -0.936f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[12];
			break;
		case HAND_BACK_DOWN_WALK:
			torso.transform.localPosition = new Vector2(0.097f, -0.900f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[20];
			break;
		case DIED:
			torso.transform.localPosition = new Vector2(-1.55f, -1.77f);
			torso.GetComponent<SpriteRenderer>().sprite = torsoSprite[13];
			break;
		}	
		// Recorded even when no case matched, so an unmatched frame is not parsed again until the
		// body sprite changes.
		previousSprite = currentSprite;
	}

	/// <summary>
	/// The sender must be a WarriorBase; otherwise the as cast yields null and reading name throws.
	/// </summary>
	public void ChangeHasTorsoArmor(object sender) {
		if (this.name == (sender as WarriorBase).name) {
			hasTorsoArmor = (sender as WarriorBase).hasTorsoArmor;
		}
	}
}
