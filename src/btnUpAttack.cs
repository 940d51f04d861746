/*
 * Sets Fake.ATTACKUP when a touch begins on this button's collider. It acts only while the sprite
 * is pure white, checks touch 0 and, with exactly two touches, touch 1; nothing here clears the
 * flag.
 */
using UnityEngine;

public class btnUpAttack : MonoBehaviour {
	Vector3 wp;
	Vector2 touchPos;
	void Update() {
		if (GetComponent<SpriteRenderer>().color != Color.white) return;
		if (Input.touchCount>0) {
			wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			touchPos = new Vector2(wp.x, wp.y);             
			if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos)) {
				if (Input.GetTouch(0).phase==TouchPhase.Began) {					
					Fake.ATTACKUP=true;
				}			
			}
			if (Input.touchCount==2) {
				wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position);
				touchPos = new Vector2(wp.x, wp.y);
				if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos)) {
					if(Input.GetTouch(1).phase==TouchPhase.Began) {
						Fake.ATTACKUP=true;
					}				
				}				
			}
		}
	}
}
