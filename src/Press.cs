/*
 * Switches a SliderJoint2D motor on once local y rises above 5 and off once it drops below -5.
 * Between those bounds the last state holds.
 */
using UnityEngine;

public class Press : MonoBehaviour {

	SliderJoint2D _slide;
	bool _up;
	bool _down;
	// Use this for initialization
	void Start () {
	
		_slide = GetComponent<SliderJoint2D>();

		// A piece whose sprite is named Head gets three times its mass, once at Start.
		if (this.gameObject.GetComponent<SpriteRenderer>().sprite.name == "Head") {
			this.gameObject.GetComponent<Rigidbody2D>().mass = this.gameObject.GetComponent<Rigidbody2D>().mass*3f;
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		if (this.transform.localPosition.y > 5f) {
				_up = true;
				_down = false;
		}
		if (this.transform.localPosition.y < -5f) {
				_down = true;
				_up = false;
		}

		if (_up) {
			_slide.useMotor = true;
		}

		if (!_up) {
			_slide.useMotor = false;
		}

	}
}
