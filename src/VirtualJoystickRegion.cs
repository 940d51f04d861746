/*
 * Draws an on-screen joystick and HUD backdrop with GUITexture, and turns a touch that begins in
 * the screen's lower-left quarter into a stick offset. Update waits for such a touch through
 * GetPosition, then follows that finger. It clamps the finger position to a 50-pixel radius around
 * origin and publishes the offset in the static VJRvector and, divided by that radius, in
 * VJRnormals. ResetJoystick returns the stick to origin and opens a short window in which the same
 * finger starting again raises VJRdoubleTap. Notification handlers hide, show or re-lay out the
 * HUD.
 */
using UnityEngine;

public class VirtualJoystickRegion : MonoBehaviour {

	public Color activeColor, inactiveColor;
	public Texture2D joystick2D, background2D;
	public Texture2D HUD2D;

	
	/// <summary>
	/// Static, so every instance writes the same values. VJRvector is in pixels; each VJRnormals
	/// component stays within -1 to 1 because the offset never exceeds length.
	/// </summary>
	public static Vector2 VJRvector, VJRnormals;
	/// <summary>
	/// Set when a touch begins with the id tracked before the last reset while tapTimer is still
	/// positive; in this code only Awake sets it back to false.
	/// </summary>
	public static bool VJRdoubleTap;
	// HUD
	private GameObject backOBJ, HUDOBJ;
	private GameObject playerLifeUp, playerLifeMed, playerLifeDwn, enemyLifeUp, enemyLifeMed, enemyLifeDwn;
	private GUITexture joystick;
	private GUITexture background;
	private GUITexture hud;
	
	// Scale or take screen aspect.
	public bool useAbsoluteScales = false;
	public int[] joystickScale, backgroundScale;
	public Font font;
	public Vector3 fontPos;
	private Texture2D lifeUpTexture2D, lifeMedTexture2D, lifeDwnTexture2D;
	private GUITexture lifeUpGUITexture, lifeMedGUITexture, lifeDwnGUITexture;
	
	/// <summary>
	/// Resting centre of the stick in screen pixels; position is the knob centre, and fingerID is
	/// -1 while no touch is tracked.
	/// </summary>
	private Vector2 origin;
	public Vector2 position;
	private float length;
	private bool gotPosition;
	private int fingerID, lastID;
	private float tapTimer;
	private bool enable;

	/// <summary>
	/// The 'public' void to Disable the joystick via code.
	/// </summary>
	public void DisableJoystick()
	{
		enable = false;
		// Resetting clears the output vectors, so readers stop seeing the last offset.
		ResetJoystick();
	}
	
	public void EnableJoystick()
	{
		enable = true;
		ResetJoystick();
	}


	// Use this for initialization
	void Start () {
		// Add this gameobject listener
		GameManager.Notifications.AddListener(this, "UpdatePlayerLifeUp");
		GameManager.Notifications.AddListener(this, "UpdatePlayerLifeMed");
		GameManager.Notifications.AddListener(this, "UpdatePlayerLifeDwn");
		GameManager.Notifications.AddListener(this, "RepositionHUD");
		GameManager.Notifications.AddListener(this, "HideHUD");
		GameManager.Notifications.AddListener(this, "ShowHUD");
	}

	// Hides the HUD
	public void HideHUD() {
		backOBJ.SetActive (false);
		HUDOBJ.SetActive (false);
		this.GetComponent<GUITexture>().enabled = false;
	}

	// Shows the HUD
	public void ShowHUD() {
		backOBJ.SetActive (true);
		HUDOBJ.SetActive (true);
		this.GetComponent<GUITexture>().enabled = true;
	}

	// Updates the HUD
	public void RepositionHUD() {
		
		// A GUITexture's size is screen size times scale plus pixelInset, so zero scale leaves the
		// joystick and background sized only by the insets set in Update.
		this.gameObject.transform.localScale = new Vector3(0, 0, 0);
		backOBJ.transform.localScale = new Vector2(0, 0);
		background.texture = background2D;
		// Recomputed from the current screen, e.g. 1920x1080 gives (192, 172.8). It is set before
		// EnableJoystick so that the reset moves the knob there.
		position = new Vector2((Screen.width * 0.10f), (Screen.height * 0.16f));
		origin = position;
		gotPosition = false;
		EnableJoystick ();
		enable = true;
		
		// In viewport terms the backdrop spans the full width and the bottom half of the screen,
		// centred at (0.5, 0.25).
		HUDOBJ.transform.localScale = new Vector2(1.0f, 0.5f);
		HUDOBJ.transform.localPosition = new Vector2(0.5f, 0.25f);

		// Screen.width / 3 is integer division before the float multiply, e.g. 1920 gives 640 *
		// 2.785 = 1782.4. GameObject.Find only finds active objects, so each button must exist and
		// be active.
		GameObject.Find("ButtonUp").transform.position = Camera.main.ScreenToWorldPoint(
			new Vector3(Screen.width / 3 * 2.785f, Screen.height / 2.7f, 1));
		GameObject.Find("ButtonMed").transform.position = Camera.main.ScreenToWorldPoint(
			new Vector3(Screen.width / 3 * 2.79f, Screen.height / 7.5f, 1));
		GameObject.Find("ButtonDwn").transform.position = Camera.main.ScreenToWorldPoint(
			new Vector3(Screen.width / 3 * 2.36f, Screen.height / 7.6f, 1));
	}

	/// <summary>
	/// Resets the joystick.
	/// </summary>
	private void ResetJoystick()
	{
		VJRvector = new Vector2(0,0);
		VJRnormals = VJRvector;
		// The dropped finger becomes lastID and the double-tap window restarts at 0.15 seconds.
		lastID = fingerID;
		fingerID = -1;
		tapTimer = 0.15f;
		position = origin;
		gotPosition = false;
	}

	/// <summary>
	/// Clamps endPoint to the circle of radius maxDistance around midPoint.
	/// </summary>
	/// <returns>The clamped point.</returns>
	/// <param name="midPoint">Mid point.</param>
	/// <param name="endPoint">End point.</param>
	/// <param name="maxDistance">Max distance.</param>
	Vector2 ClampToRadius(Vector2 midPoint, Vector2 endPoint, float maxDistance)
	{
		Vector2 tempReturn = endPoint;
		
		// Example: midPoint (100,100) and endPoint (160,180) are 100 apart, so the unit direction
		// (0.6,0.8) times 50, plus midPoint, gives (130,140).
		if(Vector2.Distance(midPoint, endPoint) > maxDistance)
		{
			tempReturn = endPoint-midPoint;
			tempReturn.Normalize();
			return ((tempReturn*maxDistance)+midPoint);
		}
		
		return tempReturn;
	}

	/// <summary>
	/// Gets the position.
	/// </summary>
	void GetPosition()
	{
		foreach (Touch touch in Input.touches)
		{
			// fingerID is overwritten for each touch examined, so afterwards it holds the accepted
			// touch's id or the last one checked; the bounds test treats the id as a GetTouch
			// index.
			fingerID = touch.fingerId;
			
			if(fingerID >= 0 && fingerID < Input.touchCount) {
				// Only the lower-left quarter accepts a start; Screen.width/2 and Screen.height/2
				// are integer halves.
				if(Input.GetTouch(fingerID).position.x < Screen.width/2){
					if(Input.GetTouch(fingerID).position.y < Screen.height/2){
						
						if(Input.GetTouch(fingerID).phase == TouchPhase.Began)
						{
							fingerID = touch.fingerId;
							
							joystick.texture = joystick2D;
							background.texture = background2D;
							
							// Received a doubletap
							if(fingerID == lastID && tapTimer > 0)
							{
								VJRdoubleTap = true;
							}
							
							// Got position
							gotPosition = true;
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Gets the constraints.
	/// </summary>
	void GetConstraints()
	{
	}

	/// <summary>
	/// Gets the controls.
	/// </summary>
	/// <returns>The controls.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="ori">Origin.</param>
	Vector2 GetControls(Vector2 pos, Vector2 ori)
	{
		Vector2 tempV2;
		tempV2 = new Vector2();
		if(Vector2.Distance(pos,ori) > 0)
		{
			tempV2 = new Vector2(pos.x-ori.x, pos.y-ori.y);
		}
		
		return tempV2;
	}

	void Awake()
	{
		this.gameObject.transform.localScale = new Vector3(0, 0, 0);
		joystick = this.gameObject.AddComponent<GUITexture>();
		joystick.texture = joystick2D;
		joystick.color = new Color(1,1,1,0);
		
		backOBJ = new GameObject("Joystick Background");
		backOBJ.transform.localScale = new Vector2(0, 0);
		background = backOBJ.AddComponent<GUITexture>();
		background.texture = background2D;
		
		fingerID = -1;
		lastID = -1;
		VJRdoubleTap = false;
		tapTimer = 0;
		// Clamp radius in pixels, and also the divisor that turns VJRvector into VJRnormals, e.g.
		// (30,40) becomes (0.6,0.8).
		length = 50;
		position = new Vector2((Screen.width * 0.10f), (Screen.height * 0.16f));
		origin = position;
		gotPosition = false;
		EnableJoystick();
		enable = true;
		
		// HUD
		HUDOBJ = new GameObject("HUD Background");
		hud = HUDOBJ.AddComponent<GUITexture>();
		hud.texture = this.HUD2D;
		HUDOBJ.transform.localScale = new Vector2(1.0f, 0.5f);
		HUDOBJ.transform.localPosition = new Vector2(0.5f, 0.25f);
	}

	/// <summary>
	/// Raises the update event.
	/// </summary>
	void Update () {
			// Counts the double-tap window down each frame. Tracking is then dropped if the
			// tracked id is no longer below touchCount, e.g. fingerID 1 with one touch left.
			if(tapTimer>0)
			{
				tapTimer-=Time.deltaTime;
			}
		
			// HINT: crash protection!!!
			if(fingerID > -1 && fingerID >= Input.touchCount)
				ResetJoystick ();
		
			// If can be used
			if(enable)
			{
				if(Input.touchCount > 0 && !gotPosition)
				{
					GetPosition ();
					GetConstraints();
				}
				
				if(Input.touchCount > 0 && fingerID > -1 && fingerID < Input.touchCount && gotPosition)
				{
					foreach(Touch touch in Input.touches)
					{
						if(touch.fingerId == fingerID) {
							position = touch.position;
							position = ClampToRadius(origin, position, length);
							VJRvector = GetControls(position, origin);
							VJRnormals = new Vector2(VJRvector.x/length, VJRvector.y/length);
						}
					}
				}
				
				if (gotPosition && Input.touchCount > 0 && fingerID > -1 && fingerID < Input.touchCount)
				{
					if(Input.GetTouch(fingerID).phase == TouchPhase.Ended)
					{
					}
				}
		
				// Scale the GUI relative to the different dimensions.
				if(useAbsoluteScales)
				{
					// Absolute mode needs two entries in each scale array; otherwise it logs and
					// skips layout for this frame.
					if(joystickScale.Length < 2)
					{
						Debug.LogError(name+"(JVR): Did you setup 'X,Y' absolute scales for the joystick? Set 'Size' = 2...");
						return;						
					}
					else if(backgroundScale.Length < 2)
					{
						Debug.LogError(name+"(JVR): Did you setup 'X,Y' absolute scales for the background? Set 'Size' = 2...");
						return;						
					}
		
					// Centring uses the inset's current width and height, which are the sizes
					// written on the previous frame.
					background.pixelInset = new Rect(origin.x-background.pixelInset.width/2, origin.y-background.pixelInset.height/2, backgroundScale[0], backgroundScale[1]);
					joystick.pixelInset = new Rect(position.x-joystick.pixelInset.width/2, position.y-joystick.pixelInset.height/2, joystickScale[0], joystickScale[1]);
				}
				else
				{
					// Sizes follow the screen, e.g. 1920x1080 gives a 320x270 background at (57.6,
					// 75.6) and a 274x216 knob offset from position by (-90.24, -54).
					background.pixelInset = new Rect((Screen.width*0.03f), (Screen.height*0.07f), ((Screen.width/6)), ((Screen.height/4)));
					joystick.pixelInset = new Rect(position.x-(Screen.width*0.047f), position.y-(Screen.height*0.05f), ((Screen.width/7)), ((Screen.height/5)));
				}
			}
			else if(background.pixelInset.width > 0)
			{
				// Runs once after disabling, since the zero width then fails the test above.
				background.pixelInset = new Rect(0,0,0,0);
				joystick.pixelInset = new Rect(0,0,0,0);
			}
	}// End Update Void
}
