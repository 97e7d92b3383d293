// Stand-in for the Standard Assets' Camera2DFollow: each frame the camera moves to its target's
// x and y and keeps its own z (no damping, no look-ahead).
using UnityEngine;

namespace UnityStandardAssets._2D {
	public class Camera2DFollow : MonoBehaviour {
		public Transform target;

		void Update () {
			transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
		}
	}
}
