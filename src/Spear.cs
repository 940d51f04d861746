/*
 * Moves an enemy spear along its up axis each frame, and once its x drops below the target's x it
 * posts a hit notification for each set throw flag. The target is the player's shield, or the
 * "Child" object in the intro level. Start subscribes to player hit and defend notifications, and
 * they are removed when the spear reaches the target. A matching player hit near the shield, or a
 * defend after arrival, calls BlockedThrowableWeapon. Either way the object is destroyed a second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class <c>Spear</c> controls enemy throwable weapons movements and behaivor.
/// It has 3 kinds of throws: throwup, throwmed and throwdwn.
/// It have to reach opponent in a valid distance without being blocked to be considered a Damageble Attack.
/// </summary>
public class Spear : MonoBehaviour {

	/// <summary>
	/// The initializer reads GameManager.throwingSpeedBase when the component is created, unless a
	/// serialized value replaces it.
	/// </summary>
	public float speed = GameManager.throwingSpeedBase;
	
	public int weaponsAttackPower= 1;
	
	private bool rotate = false;
	
	public bool throwup = false;
	public bool throwmed = false;
	public bool throwdwn = false;
	
	private bool isInDistance = false;
	
	private float distanceFromPlayer;
	
	private bool reachedPlayer = false;
	
	private bool blocked = false;
	
	private float distanceForValidAttack;
	
	/// <summary>
	/// opponentsDistForValidAttack is how far past the shield a player hit can still block this
	/// spear.
	/// </summary>
	private float opponentsAttackPower, opponentsDistForValidAttack;
	
	void Start ()
	{
		// In the intro level both values keep their defaults, so opponentsDistForValidAttack stays
		// 0 there.
		if (Application.loadedLevelName != "INTROSTORYMODE") { distanceForValidAttack = GameObject.Find("Player").transform.Find("Shield").position.x; }
		if (Application.loadedLevelName != "INTROSTORYMODE") { opponentsDistForValidAttack = GameObject.Find("Player").GetComponent<PlayerBase>().distanceForValidAttack; }
		
		GameManager.Notifications.AddListener(this, "HitUpByPlayer");
		GameManager.Notifications.AddListener(this, "HitMedByPlayer");
		GameManager.Notifications.AddListener(this, "HitDwnByPlayer");
		GameManager.Notifications.AddListener(this, "PlayerDefendedUp");
		GameManager.Notifications.AddListener(this, "PlayerDefendedMed");
		GameManager.Notifications.AddListener(this, "PlayerDefendedDwn");
		
		gameObject.AddComponent<Rigidbody2D>();
		gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
	}
	void Update ()
	{
		transform.position += transform.up * Time.deltaTime * speed;
		
		if (rotate)
		{
			transform.Rotate (Vector3.forward * 10);
		}
		
		// The target x is refreshed every frame so a moving target is tracked.
		if (Application.loadedLevelName == "INTROSTORYMODE") { distanceForValidAttack = GameObject.Find("Child").transform.position.x; }
		if (Application.loadedLevelName != "INTROSTORYMODE") { distanceForValidAttack = GameObject.Find("Player").transform.Find("Shield").position.x; }
		
		// reachedPlayer makes the hit post only once, and blocked keeps a stopped spear from
		// scoring.
		if (transform.position.x < distanceForValidAttack  && ! reachedPlayer && ! blocked)
		{
			reachedPlayer = true;
			
			if (throwup)
			{
				// The flags are checked independently, so a spear with several flags set posts
				// several hits.
				GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, (distanceForValidAttack + 10), transform.position), "HitUpByEnemy");
			}
			if (throwmed)
			{
				GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower, (distanceForValidAttack + 10), transform.position), "HitMedByEnemy");
			}
			if (throwdwn)
			{
				GameManager.Notifications.PostNotification(new AtkInfo(weaponsAttackPower,(distanceForValidAttack + 10), transform.position), "HitDwnByEnemy");
			}
			
			Destroy(gameObject, 1.0f);
			
			// Unsubscribing here means later player hits or defends no longer affect this spear.
			GameManager.Notifications.RemoveListener(this, "HitUpByPlayer");
			GameManager.Notifications.RemoveListener(this, "HitMedByPlayer");
			GameManager.Notifications.RemoveListener(this, "HitDwnByPlayer");
			GameManager.Notifications.RemoveListener(this, "PlayerDefendedUp");
			GameManager.Notifications.RemoveListener(this, "PlayerDefendedMed");
			GameManager.Notifications.RemoveListener(this, "PlayerDefendedDwn");
			
		}
		
	}
	
	/// <summary>
	/// Turning physics back on with zero speed lets gravity carry the spinning spear away; it is
	/// destroyed a second later, as one that reached the player is.
	/// </summary>
	public void BlockedThrowableWeapon() {
		blocked = true;
		speed = 0;
		rotate = true;
		gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		Destroy(gameObject, 1.0f);
	}
	
	private void PlayerDefendedUp()
	{	
		// A defend only counts once the spear has already reached the target.
		if (reachedPlayer)
		{
			BlockedThrowableWeapon();
		}
	}
	
	private void PlayerDefendedMed()
	{
		if (reachedPlayer)
		{
			BlockedThrowableWeapon();
		}
	}
	
	private void PlayerDefendedDwn()
	{
		if (reachedPlayer)
		{
			BlockedThrowableWeapon();
		}
	}
	
	public void HitUpByPlayer()
	{
		if (throwup)
		{
			// For example, with the shield at x = -3 and a reach of 2, a matching hit blocks the
			// spear while its x is below -1.
			if (transform.position.x < (distanceForValidAttack + opponentsDistForValidAttack))
			{
				BlockedThrowableWeapon();
			}
		}
	}
	
	public void HitMedByPlayer()
	{
		if (throwmed)
		{
			if (transform.position.x < (distanceForValidAttack + opponentsDistForValidAttack) )
			{
				BlockedThrowableWeapon();
			}
		}
	}
	
	public void HitDwnByPlayer()
	{
		if (throwdwn)
		{
			if (transform.position.x < (distanceForValidAttack + opponentsDistForValidAttack) )
			{
				BlockedThrowableWeapon();
			}
		}
	}
	
}
