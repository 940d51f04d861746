/*
 * Keeps a "Legs" armor child matched to whichever animation frame this object's own SpriteRenderer
 * is showing. Init (called from Start) takes the legs sprite's name up to its first '_' as a sheet
 * name and loads every sprite under Armor/Legs/ with that name. Each LateUpdate reads the body
 * frame's suffix and, for each known suffix, moves the legs to a fixed local offset and gives them
 * one sprite from that array by index. Notifications can reload the sheet or clear hasLegsArmor,
 * which stops the matching and later hides the legs.
 */
using UnityEngine;

public class LegsPosition : MonoBehaviour {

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


	/// <summary>
	/// Child found in Init; every other method uses it, so Init must run first.
	/// </summary>
	GameObject legs;
	
	Sprite currentSprite;
	Sprite previousSprite;

	string legsSpriteSheet;
	Sprite[] legsSprite;

	/// <summary>
	/// Suffix of the body frame's name from its first '_' to the end, such as "_12".
	/// </summary>
	string currentSpriteNumber;

	/// <summary>
	/// Starts true, so legs follow the body until ChangeHasLegsArmor receives false.
	/// </summary>
	private bool hasLegsArmor = true;
	
	void Start() {
		
		Init();
		
		// Registered after Init so legs and legsSprite are set before either handler can run.
		GameManager.Notifications.AddListener(this, "ChangeHasLegsArmor");
		GameManager.Notifications.AddListener(this, "ChangeLegsArmor");
		
	}
	
	public void Init() {
		
		legs = transform.Find("Legs").gameObject;
		// For a sprite named "Iron_3", IndexOf gives 4 and Substring(0, 4) gives "Iron". A name
		// with no '_' makes IndexOf return -1 and Substring throw.
		legsSpriteSheet = legs.GetComponent<SpriteRenderer>().sprite.name.Substring (0, legs.GetComponent<SpriteRenderer>().sprite.name.IndexOf('_'));
		legsSprite = Resources.LoadAll<Sprite> ("Armor/Legs/" + legsSpriteSheet);
		
	}
	
	public void ChangeLegsArmor() {
		
		// Reads the sprite currently on the legs renderer, so the new sheet's sprite must already
		// be on it when this runs.
		legsSpriteSheet = legs.GetComponent<SpriteRenderer>().sprite.name.Substring (0, legs.GetComponent<SpriteRenderer>().sprite.name.IndexOf('_'));
		legsSprite = Resources.LoadAll<Sprite> ("Armor/Legs/" + legsSpriteSheet);
		
	}
	
	void LateUpdate() {

		// Without armor the frame matching is skipped entirely. Once the legs are over 20 world
		// units from this object, their collider and rigidbody are destroyed and their renderer
		// hidden.
		if(!hasLegsArmor) {
			
			if(Vector2.Distance(transform.position, legs.transform.position) > 20) {
				
				Destroy (legs.GetComponent<BoxCollider2D>());
				Destroy (legs.GetComponent<Rigidbody2D>());
				legs.GetComponent<SpriteRenderer>().enabled = false;
				
			}
			
			return;
			
		}
		
		currentSprite = GetComponent<SpriteRenderer>().sprite;
		
		// Unchanged frame: skip the parse and switch, so the legs are only touched when the body
		// frame changes.
		if (previousSprite == currentSprite) {
			return;
		} 

		// For "Warrior_12", IndexOf gives 7 and the length is 10, so Substring(7, 3) gives "_12".
		// Because the cut starts at the first '_', a name with several underscores yields a longer
		// suffix that matches no case.
		currentSpriteNumber = currentSprite.name.Substring (currentSprite.name.IndexOf('_'), currentSprite.name.Length - currentSprite.name.IndexOf('_'));

		// A suffix with no case leaves the legs' position and sprite as they were. previousSprite
		// is still updated below, so that frame is not checked again.
		switch (currentSpriteNumber) {
		case IDLE_1:
			legs.transform.localPosition = new Vector2(0.051f, -1.604f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[0];
			break;
		case IDLE_2:
			legs.transform.localPosition = new Vector2(0.018f, -1.585f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[1];
			break;
		case WALKING_1:
			legs.transform.localPosition = new Vector2(0f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[2];
			break;
		case WALKING_2:
			legs.transform.localPosition = new Vector2(0f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[3];
			break;
		case HURT_1:
			legs.transform.localPosition = new Vector2(0.105f, -1.676f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[5];
			break;
		case HURT_2:
			legs.transform.localPosition = new Vector2(0.05f, -1.69f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[6];
			break;
		case HURT_3:
			legs.transform.localPosition = new Vector2(0.251f, -1.7f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[14];
			break;
		case CROUCH_1:
			legs.transform.localPosition = new Vector2(0.15f, -1.681f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[4];
			break;
		case CROUCH_2:
			legs.transform.localPosition = new Vector2(0.15f, -1.681f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[4];
			break;
		case HAND_BACK_UP:
			legs.transform.localPosition = new Vector2(0.04f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[7];
			break;
		case HAND_BACK_UP_WALK:
			legs.transform.localPosition = new Vector2(0.18f, -1.562f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[21];
			break;

		case HAND_UP:
			legs.transform.localPosition = new Vector2(0.1f, -1.593f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[17];
			break;

			
		case HAND_FRONT_UP:
			legs.transform.localPosition = new Vector2(-0.033f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[8];
			break;
			
		case HAND_FRONT_BACK:
			legs.transform.localPosition = new Vector2(0.05f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[19];
			break;
		case HAND_FRONT_BACK_WALK:
			legs.transform.localPosition = new Vector2(-0.05f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[22];
			break;
		case HAND_FRONT_BACK2:
			legs.transform.localPosition = new Vector2(0f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[23];
			break;


		case HAND_FRONT_MID:
			legs.transform.localPosition = new Vector2(-0.007f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[9];
			break;
		case HAND_FRONT:
			legs.transform.localPosition = new Vector2(-0.118f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[16];
			break;
		case HAND_FRONT_DOWN:
			legs.transform.localPosition = new Vector2(-0.097f, -1.642f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[11];
			break;
			
		case HAND_DOWN:
			legs.transform.localPosition = new Vector2(-0.055f, -1.628f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[18];
			break;
			
		case HAND_BACK_DOWN:
			legs.transform.localPosition = new Vector2(-0.055f, -1.642f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[12];
			break;
		case HAND_BACK_DOWN_WALK:
			legs.transform.localPosition = new Vector2(0.305f, -1.6f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[20];
			break;
			
		case DIED:
			legs.transform.localPosition = new Vector2(0.05f, -1.676f);
			legs.GetComponent<SpriteRenderer>().sprite = legsSprite[13];
			break;
		}
		
		// Stored only after the switch, so the next LateUpdate with the same frame returns early.
		previousSprite = currentSprite;
		
	}
	
	public void ChangeHasLegsArmor(object sender) {
		
		// Only the warrior whose GameObject name equals this one's takes the value. The sender
		// must be a WarriorBase, since the 'as' cast gives null otherwise and reading .name
		// throws.
		if(name == (sender as WarriorBase).name) {
			
			hasLegsArmor = (sender as WarriorBase).hasLegsArmor;
			
		}
		
	}
	
}
