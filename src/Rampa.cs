/*
 * Enables the first of two ramp colliders at start and swaps to the second when a layer-9 collider
 * enters the trigger. Exiting changes nothing.
 */
using UnityEngine;

public class Rampa : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		_rampa[0].enabled = true;
		_rampa[1].enabled = false;
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.layer != 9) {
			return;
		}
		_rampa[0].enabled = false;
		_rampa[1].enabled = true;
	}

		void OnTriggerExit2D(Collider2D coll){
		if (coll.gameObject.layer != 9) {
			return;
		}
	}

	[SerializeField] private PolygonCollider2D[] _rampa;
}
