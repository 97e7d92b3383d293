using UnityEngine;

public class Nitro : MonoBehaviour {
 
 /// <summary>
 /// Not read by any code in this class.
 /// </summary>
 public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Empty: the trigger has no effect on anything inside it.
	/// </summary>
	void OnTriggerStay2D(Collider2D coll){
	}
}
