using UnityEngine;

/// <summary>
/// Class <c>ProjectileBase</c> constructs the main behaivor for every kind of projectile the player can execute.
/// Use this class to inherit an abstraction of every weapon regarding the positioning.
/// </summary>
public class ProjectileBase : MonoBehaviour {
	
	/// <summary>
	/// The order UP, MED, DWN gives the values 0, 1 and 2.
	/// </summary>
	public enum Projectile
	{
		UP,
		MED,
		DWN,
	}
	
	public Projectile position;
	
	public GameObject lifeText;
	public GameObject defenseText;
	
	/// <summary>
	/// Empty, so calling it has no effect.
	/// </summary>
	public void Init()
	{
		
	}
}
