using UnityEngine;

public class PyramideStick : MonoBehaviour {

	// Use this for initialization
public Enemy[] _pForse;
	bool activate;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Fires once: when any linked Enemy sleeps, this stands up and stops checking.
		if (!activate) {
				for (int i = 0; i < _pForse.Length; i++) {
						if (_pForse[i].sleep ){
							GetComponent<Enemy>().UpStandStick();
							activate = true;
							break;
						}
				}
		}
	}
}
