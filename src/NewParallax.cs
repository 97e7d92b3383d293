using UnityEngine;
using UnityStandardAssets._2D;

public class NewParallax : MonoBehaviour {

    public Transform _cam;

	// Use this for initialization
	void Start () {
		// move layers to back
		foreach(MeshRenderer layer in _layers)
		{
			layer.sortingOrder = -50;
		}
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < _layers.Length; i++)
		{
			// Offset is the camera position times -0.025, so at x=40 the texture shifts by -1.
			_layers[i].material.mainTextureOffset = new Vector2(_cam.position.x * 0.025f, _cam.position.y * 0.025f) * -1;
			// The holder follows the camera on x and y with z fixed at 0.
			transform.position = new Vector3(_cam.position.x, _cam.position.y, 0);
		}
	}

	public MeshRenderer[] _layers;
}
