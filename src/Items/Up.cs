using UnityEngine;

namespace Items{
public class Up : MonoBehaviour {

	FixedJoint2D _joint;
	Rigidbody2D _body;
	// Use this for initialization
	void Start () {
		_joint = GetComponent<FixedJoint2D>();
		_body = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter2D(Collision2D coll){

		// Collisions with the vehicle never break the joint; once destroyed, _joint is null and
		// this returns.
		if ((_joint == null) || (coll.gameObject.tag == "Vechicle")) {
			return;
		}

		// Breaks only on impacts faster than 6 units per second.
		if (coll.relativeVelocity.magnitude > 6f) {
			Destroy(_joint);
		}
	}
}
}
