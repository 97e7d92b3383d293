using UnityEngine;

// The rider's body: the head and the spine that the skins dress.
public class Fatman : MonoBehaviour {

	public GameObject _head;
	public GameObject _spine;
}
