using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class <c>PlayerSpear</c> controls player throwable weapons movements and behaivor.
/// It has 3 kinds of throws: throwup, throwmed and throwdwn.
/// It have to reach opponent in a valid distance to fire the Fatality mini-game.
/// </summary>
public class PlayerSpear : MonoBehaviour {
	
	public bool throwup = false;
	public bool throwmed = false;
	public bool throwdwn = false;
	
	private bool isInMovement = false;
	
	private bool reachedEnemy = false;
	
	public float speed = 0;
	
	private float distanceForValidAttack;
	
	void Start ()
	{
		// Movement starts on the first frame and stops only when the spear passes the enemy with
		// the matching execution counter not yet at 5.
		isInMovement = true;
		
		
		// A kinematic body lets the spear be moved by script without gravity or collisions pushing
		// it.
		gameObject.AddComponent<Rigidbody2D>();
		gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		
		// Only the enemy's x at spawn is kept, so the spear stops against where the enemy stood
		// when it was thrown.
		distanceForValidAttack = GameObject.Find("Enemy").transform.position.x;
	}
	void Update ()
	{
		if (isInMovement)
		{
			transform.position += transform.up * Time.deltaTime * speed;
			
		}
		// The distance to the enemy is checked here instead of using a collider or a trigger.
			
		if (transform.position.x > distanceForValidAttack && ! reachedEnemy)
		{
			
			// When the execution counter for this throw is 5, the spear keeps flying past the
			// enemy instead of stopping.
			if (throwup && GameManager.PlayerScore["LevelExecutionsUP"] != 5)
			{
				isInMovement = false;
			}
			if (throwmed && GameManager.PlayerScore["LevelExecutionsMED"] != 5)
			{
				isInMovement = false;
			}
			if (throwdwn && GameManager.PlayerScore["LevelExecutionsDWN"] != 5)
			{
				isInMovement = false;
			}
			
			
			// Set before the notifications so the shake, sounds and fatality fire once, even when
			// the spear keeps moving.
			reachedEnemy = true;
			GameManager.Notifications.PostNotification(this, "DoShake"); //Shake the Camera
			GameManager.Notifications.PostNotification(this, "CameraZoomIn"); //ZoomIn
			if ( ! GameManager.SFXOFF) { AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/SwordCritical"), transform.position);}
			if ( ! GameManager.SFXOFF) { AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("SFX/hurtEnemy4"), transform.position);}
			
			
			if (throwup)
			{
				GameManager.Notifications.PostNotification(this, "DieFatalityUP");
			}
			if (throwmed)
			{
				GameManager.Notifications.PostNotification(this, "DieFatalityMED");
			}
			// A low throw posts the medium fatality when its counter is 4, and the low one
			// otherwise.
			if (throwdwn && GameManager.PlayerScore["LevelExecutionsDWN"] == 4)
			{
				GameManager.Notifications.PostNotification(this, "DieFatalityMED");
			}
			else if (throwdwn && GameManager.PlayerScore["LevelExecutionsDWN"] != 4)
			{
				GameManager.Notifications.PostNotification(this, "DieFatalityDWN");
			}
			
			// The two second delay leaves the fatality time to play before OnDestroy frees the
			// player.
			Destroy(gameObject, 2.0F);
			
			
		}
	}
	
	
	void OnDestroy()
	{
		// Clearing all three ready flags together means no fatality stays armed after any spear is
		// gone.
		GameManager.FatalityDwnReady = GameManager.FatalityMedReady = GameManager.FatalityUpReady = false;
		
		GameManager.Notifications.PostNotification(this, "CameraZoomOut"); //ZoomOut
		GameManager.Notifications.PostNotification(new ActionInfo(true, true, true), "ChangePlayerAction"); // Free Player to do actions
		
		GameManager.Notifications.PostNotification(true, "ChangeEnableCaptureInput");
	}

}
