/*
 * Scrolls a material's texture sideways in proportion to how far this object has moved along x
 * since Start. The renderer is sorted to the back.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

	// Use this for initialization

float start_pos, cur_pos;
float start_pos_y, cur_pos_y;
public Material _mat;
public float speed, speed_y;

	void Start () {
		start_pos = transform.position.x;
		start_pos_y = transform.position.y;

		GetComponent<MeshRenderer>().sortingOrder = -50;
	}
	
	// Update is called once per frame
	void Update () {
	
		cur_pos = transform.position.x;
		cur_pos_y = transform.position.y;
		_mat.mainTextureOffset = new Vector2 ((start_pos - cur_pos) * speed, 0);



	}
}
