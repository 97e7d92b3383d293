/*
 * When a collider tagged Vechicle enters the trigger, the CamEffect screen fade is started.
 * RespawnTracktor then replaces the zombie, and the vehicle's whole root hierarchy, with fresh
 * instances placed at _point.
 */
using UnityEngine;

public class RespawnMenu : MonoBehaviour {

	// Use this for initialization
	public GameObject zomb;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D coll){
		
			if (coll.tag == "Vechicle") {
					FindObjectOfType<CamEffect>().PlayScreenBlack(coll.gameObject);
			}

	}

	public void RespawnTracktor(GameObject _go){
		Destroy(zomb);
		zomb = Instantiate(_zombie);
		Destroy(_go.transform.root.gameObject);


		GameObject _goAdd;

		_goAdd = Instantiate(_tractor);
		// The camera follows the child holding the new tractor's PolygonCollider2D, so the prefab
		// needs one among its children.
		FindObjectOfType<UnityStandardAssets._2D.Camera2DFollow>().target = _goAdd.GetComponentInChildren<PolygonCollider2D>().gameObject.transform;
		_goAdd.transform.position = new Vector3(this._point.transform.position.x, this._point.transform.position.y, 0);
		_goAdd.transform.rotation = _point.rotation;
		_goAdd.transform.position = new Vector3(this._point.transform.position.x, this._point.transform.position.y, 0);

	}

	public Transform _point;
    public GameObject _zombie;
    public GameObject _tractor;
}
