/*
 * Drives a circular fill graphic for one of the enemy's three life values, choosing which one from
 * its parent's name (ButtonUp, ButtonMed or ButtonDwn). Start reads the maxima from the object
 * named Enemy and registers for three life-change notifications. Each handler copies one current
 * value from Enemy. Update turns that value into the material's _Cutoff, and while the value is
 * above zero it snaps the parent back to its starting position.
 */
using UnityEngine;

public class FillCircleBar : MonoBehaviour {

	int valueup;
    int valuemed;
    int valuedwn;
    int maxup;
    int maxmed;
    int maxdwn;
    Vector2 OriginalPos;
    bool Shaking;

	// Use this for initialization
	void Start () {
		// Stored as a Vector2, so restoring it in Update also sets the parent's z to 0.
		OriginalPos = transform.parent.position;
		GameManager.Notifications.AddListener(this, "ChangeInEnemyLifeUp");
        GameManager.Notifications.AddListener(this, "ChangeInEnemyLifeMed");
        GameManager.Notifications.AddListener(this, "ChangeInEnemyLifeDwn");
        
        if (GameObject.Find("Enemy") != null) {
        	maxup = GameObject.Find("Enemy").GetComponent<EnemyBase>().lifeMaxUp;
            maxmed = GameObject.Find("Enemy").GetComponent<EnemyBase>().lifeMaxMed;
            maxdwn = GameObject.Find("Enemy").GetComponent<EnemyBase>().lifeMaxDwn;
        }

        valueup = maxup;
        valuemed = maxmed;
        valuedwn = maxdwn;
	}
	
	void Update () {
		if (transform.parent.name == "ButtonUp") {
            // Cutoff runs from 0.5 at full life to 1 at zero: with maxup 10, valueup 10 gives
            // InverseLerp(-10, 10, 0) = 0.5 and valueup 0 gives 1. If no Enemy was found, the max
            // stays 0 and InverseLerp of equal bounds yields 0.
            GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp(-maxup, maxup, maxup - valueup));
            Shaking = valueup == 0;
            if (!Shaking) {
                transform.parent.position = OriginalPos;
            }
        }
        if (transform.parent.name == "ButtonMed") {
            GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp(-maxmed, maxmed, maxmed - valuemed));
            Shaking = valuemed == 0;
            if (!Shaking) {
                transform.parent.position = OriginalPos;
            }
                
        }
        if (transform.parent.name == "ButtonDwn") {
            GetComponent<Renderer>().material.SetFloat("_Cutoff", Mathf.InverseLerp(-maxdwn, maxdwn, maxdwn - valuedwn));
            Shaking = valuedwn == 0;
            if (!Shaking) {
                transform.parent.position = OriginalPos;
            }
        }
	}

	void ChangeInEnemyLifeUp () {
        if (GameObject.Find("Enemy") != null) {
        	valueup = GameObject.Find("Enemy").GetComponent<EnemyBase>().lifeUp;
        }
    }
    
    void ChangeInEnemyLifeMed() {
        if (GameObject.Find("Enemy") != null) {
            valuemed = GameObject.Find("Enemy").GetComponent<EnemyBase>().lifeMed;
        }
    }
    
    void ChangeInEnemyLifeDwn() {
        if (GameObject.Find("Enemy") != null) {
        	valuedwn = GameObject.Find("Enemy").GetComponent<EnemyBase>().lifeDwn;
        }
    }
}
