using UnityEngine;



public class Paralax : MonoBehaviour {

	// Use this for initialization

		[SerializeField] private GameObject _cam;
		private Vector3 _camStartPos; // start position for camera
		private Vector3 _camDifference; // camera ranging from camStartPos
		public GameObject[] layers;	
		Vector3 _zero;

		void Start () {
		_zero = new Vector3(0,0,0);
   		_camStartPos = _cam.transform.position;
		}
		
		// Update is called once per frame
		void Update () {


			// Measured from the camera position at Start, so layers sit at the origin before it
			// moves.
			_camDifference =  _camStartPos - _cam.transform.position;
			_zero = _cam.transform.position;
			_zero = Vector3.ClampMagnitude(_zero, 1);

			for (int i = 0; i < layers.Length; i++) {
				// Layer i moves by the camera offset times (i+1+i³)·0.025: factors 0.025, 0.075,
				// 0.275.
				layers[i].transform.position = _camDifference * ((i + 1 + i*i*i) * 0.025f);
   			}
		}
}
