/*
 * Keeps one motor speed and applies it to every wheel's WheelJoint2D each frame. Accelerate input
 * adds 15 while the speed is below maxSpeed, brake input subtracts 15, and a positive speed decays
 * by 10. Escape reloads the scene.
 */
using UnityEngine;
using CnControls;

public class PlayerController : MonoBehaviour {

	public GameObject[] _wheels;
	public float currentSpeed;
	[SerializeField] private float maxSpeed;
	// Use this for initialization
	void Start () {
		currentSpeed = 0;
		GoWheels(currentSpeed);
	}
	
	// Update is called once per frame
	void Update () {

			// With accelerate held from rest, the speed goes 0 → 15 → 20 → 25, a net gain of 5 per
			// frame after the first.
			if (currentSpeed > 0) {
					currentSpeed = currentSpeed - 10;
			}

			if (Input.GetKeyDown(KeyCode.Escape))
			{
					Application.LoadLevel (Application.loadedLevel);
			}

			if (CnControls.CnInputManager.GetButton("Jump")  || Input.GetAxis("Horizontal") > 0 ) {
				if (currentSpeed < maxSpeed) {
						currentSpeed = currentSpeed + 15;
				}
			}
			if (CnControls.CnInputManager.GetButton("Brake")  || Input.GetAxis("Horizontal") < 0 ) {
				if (currentSpeed >= 0) {
						currentSpeed = currentSpeed - 15;
				}
			}

			GoWheels (currentSpeed);
	}

	public void GoWheels(float speed){

		// JointMotor2D is a struct, so each motor is copied, edited and assigned back to its
		// joint. Without that assignment the new speed would not take effect.
		if (_wheels.Length == 0) {
			return;
		}
			JointMotor2D[] _motors = new JointMotor2D[_wheels.Length];
			WheelJoint2D[] _joints = new WheelJoint2D[_wheels.Length];

			for (int i = 0; i < _wheels.Length; i++) {
				_joints[i] = _wheels[i].GetComponent<WheelJoint2D>();
				_motors[i] = _joints[i].motor;
				_motors[i].motorSpeed = speed;
				_joints[i].motor = _motors[i];
			}
	}

}
