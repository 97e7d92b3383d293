/*
 * Builds a chain of _empty instances, one per LineRenderer point, and hinges each to the previous
 * one, with the last attached to _target. Each frame, their local positions are copied into the
 * line.
 */
using UnityEngine;

public class Rope : MonoBehaviour {

	LineRenderer _line;
	int _count;
	public GameObject _empty;
	public GameObject[] units;
	public DistanceJoint2D _target;


	public float stepX = 1f, stepY = 1f;
	// Use this for initialization
	void Start () {
		_line = GetComponent<LineRenderer>();
		_count = _line.positionCount;
		units = new GameObject[_count];

		AddRope();
	}
	
	// Update is called once per frame
	void Update () {
	
		RefreshPosition();

	}

	void AddRope(){

		GameObject go;
		Vector3 _unitOffset;



		for (int i = 0; i < _count; i++) {
			go = Instantiate(_empty);
			go.transform.parent = this.gameObject.transform;
			// The offset shrinks along the chain. With 4 points and steps of 1, unit 0 sits at
			// (4,4) and unit 3 at (1,1) from this object.
			_unitOffset = Vector3.up * (_count - i * stepY) + Vector3.right * (_count - i * stepX);

			go.transform.position = transform.position + _unitOffset;

			units[i] = go;

			if (i != 0) {



					go.GetComponent<HingeJoint2D>().connectedBody = units[i - 1].GetComponent<Rigidbody2D>();
			}

			if (i == _count - 1 && _target != null) {
				_target.connectedBody = go.GetComponent<Rigidbody2D>();
			}

			
		}
	}

	void RefreshPosition(){

			for (int i = 0; i < _count; i++) {

					_line.SetPosition(i, units[i].transform.localPosition);
				
			}
	}
}
