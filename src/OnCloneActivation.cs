/*
 * Makes this object mirror its parent's appearance. Start copies the parent's body sprite once
 * and, for the Helmet, Torso and Legs children, the matching parent child's renderer enabled state
 * and color. Update then copies those three children's sprites every frame. The body sprite,
 * enabled states and colors are not synced again after Start.
 */
using UnityEngine;

public class OnCloneActivation : MonoBehaviour {
	
	private GameObject helmetArmor;
	private GameObject torsoArmor;
	private GameObject legsArmor;
	
	void Start() {

		// Copied once only; later body frame changes on the parent are not followed.
		GetComponent<SpriteRenderer>().sprite = transform.parent.GetComponent<SpriteRenderer>().sprite;
		
		helmetArmor = transform.Find("Helmet").gameObject;
		torsoArmor = transform.Find("Torso").gameObject;
		legsArmor = transform.Find("Legs").gameObject;
		
		helmetArmor.GetComponent<SpriteRenderer>().enabled = transform.parent.Find("Helmet").GetComponent<SpriteRenderer>().enabled;
		torsoArmor.GetComponent<SpriteRenderer>().enabled = transform.parent.Find("Torso").GetComponent<SpriteRenderer>().enabled;
		legsArmor.GetComponent<SpriteRenderer>().enabled = transform.parent.Find("Legs").GetComponent<SpriteRenderer>().enabled;
		
		helmetArmor.GetComponent<SpriteRenderer>().color = transform.parent.Find("Helmet").GetComponent<SpriteRenderer>().color;
		torsoArmor.GetComponent<SpriteRenderer>().color = transform.parent.Find("Torso").GetComponent<SpriteRenderer>().color;
		legsArmor.GetComponent<SpriteRenderer>().color = transform.parent.Find("Legs").GetComponent<SpriteRenderer>().color;

	}

	/// <summary>
	/// Looks up the parent's three children with Find every frame, so each must still exist under
	/// the parent with the same name.
	/// </summary>
	void Update() {

		helmetArmor.GetComponent<SpriteRenderer>().sprite = transform.parent.Find("Helmet").GetComponent<SpriteRenderer>().sprite;
		torsoArmor.GetComponent<SpriteRenderer>().sprite = transform.parent.Find("Torso").GetComponent<SpriteRenderer>().sprite;
		legsArmor.GetComponent<SpriteRenderer>().sprite = transform.parent.Find("Legs").GetComponent<SpriteRenderer>().sprite;
		
	}

}
