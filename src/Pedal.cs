using UnityEngine;

public class Pedal : MonoBehaviour {
public float _speed;
Rigidbody2D _body;
public bool _walk;
public bool demo;
	// Use this for initialization
	void Start () {
		_body = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {

		// In demo mode with _walk off, both rotations apply, spinning twice as fast.
		if (demo) {
				transform.Rotate (0, 0, _speed);
		}

		if (!_walk){
			transform.Rotate(0,0,_speed);
		}
		if (_walk){
			// Spin grows with squared body speed, clamped to -6 per frame (clockwise).
			_speed = _body.velocity.sqrMagnitude * -1;
			_speed = Mathf.Clamp(_speed, -6, 0);
			transform.Rotate(0,0,_speed);	
		}
		
	}
}
