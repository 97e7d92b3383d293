using UnityEngine;

public class Enemy : MonoBehaviour {

	public bool sleep;

	// The vehicle's hit puts the enemy to sleep.
	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Vechicle") {
			sleep = true;
		}
	}

	public void UpStandStick(){
		transform.rotation = Quaternion.identity;
	}
}
