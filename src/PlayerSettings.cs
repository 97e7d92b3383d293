/*
 * Reads a skin number stored in PlayerPrefs under "Skin". In Awake it attaches that skin's extra
 * prefab to the head of the Fatman found in the scene, and for skin 1 also uses its spine.
 * Changing the skin saves the new number and asks the main camera's CamEffect to restart the
 * level. The new look is therefore built by the next Awake, not on the spot.
 */
using UnityEngine;

public class PlayerSettings : MonoBehaviour {

public enum Skins{
	male = 0,
	female = 1,
	sceleton = 2
}

public Skins mySkin;

public int _skin;


public Color _maleColor;
public Color _maleColor2;

public Color _femaleColor;
public Color _femaleColor2;

public Color _hulkColor;
public Color _hulkColor2;
public Color _hulkPans;
public Color _spiderColor;
public Color _spiderColor2;
public Color _spiderPans;
public Color _ironColor;
public Color _ironColor2;
public Color _ironPans;
public Color _capColor;
public Color _capColor2;
public Color _capPans;
public Color _deadColor;
public Color _deadColor2;
public Color _deadPans;
public GameObject _hairs;
public GameObject _tity;
public GameObject _hairHulk;
public GameObject _spiderEye;

public GameObject _ironHead;
public GameObject _capHead;
public GameObject _deadEye;
public GameObject _deadHand;
public GameObject _deadFoot;

public Fatman _fatman;
	// Use this for initialization
	void Awake () {


			// The Fatman must be found before the switch, because each skin method is handed its
			// head object.
			_fatman = FindObjectOfType<Fatman> ();
			if (PlayerPrefs.HasKey ("Skin")) {
				_skin = PlayerPrefs.GetInt("Skin");
			}

			// 0 is male and adds nothing.
			switch (_skin) {
			// Any value outside 1 to 6 matches no case and adds nothing, just like 0.
			case 1: FemaleSkin(_fatman._head, _fatman._spine); break;
			case 2: HulkSkin(_fatman._head); break;
			case 3: SpiderSkin(_fatman._head); break;
			case 4: IronSkin(_fatman._head); break;
			case 5: CapSkin(_fatman._head); break;
			case 6: DeadSkin(_fatman._head); break;
			}
	}

	/// <summary>
	/// Only cycles between 0 and 1: from 1 it becomes 2, which is reset to 0. A bought skin such as
	/// 4 likewise becomes 0 on the next call.
	/// </summary>
	public void ChangeSkin(){
		_skin++;
		if (_skin > 1) {
			_skin = 0;
		}

		PlayerPrefs.SetInt("Skin", _skin);
		GameObject.FindWithTag("MainCamera").GetComponent<CamEffect>().RestartLevel();
	}

	/// <summary>
	/// Stores _count as given, and the restart lets Awake build that skin.
	/// </summary>
	public void BuySkin(int _count){
		_skin = _count;

		PlayerPrefs.SetInt("Skin", _skin);
		GameObject.FindWithTag("MainCamera").GetComponent<CamEffect>().RestartLevel();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each skin helper copies the head's world rotation before parenting. Assigning
	/// transform.parent keeps the world rotation, so the part ends up aligned with the head. Local
	/// position and scale are then set relative to the head.
	/// </summary>
	public void HulkSkin(GameObject goHead){
		GameObject _goAdd;

		_goAdd = Instantiate(_hairHulk);
		_goAdd.transform.rotation = goHead.transform.rotation;
		_goAdd.transform.parent = goHead.transform;
		_goAdd.transform.localPosition = new Vector3(0f, 0.4f, 0);
		_goAdd.transform.localScale = new Vector3(1.4f, 2f, 0);
	}

	public void CapSkin(GameObject goHead){
		GameObject _goAdd;

		_goAdd = Instantiate(_capHead);
		_goAdd.transform.rotation = goHead.transform.rotation;
		_goAdd.transform.parent = goHead.transform;
		_goAdd.transform.localPosition = new Vector3(0f, 0f, 0);
		_goAdd.transform.localScale = new Vector3(1f, 1f, 0);
	}

	public void DeadSkin(GameObject goHead){
		GameObject _goAdd;

		_goAdd = Instantiate(_deadEye);
		_goAdd.transform.rotation = goHead.transform.rotation;
		_goAdd.transform.parent = goHead.transform;
		_goAdd.transform.localPosition = new Vector3(-0.28f, 0.18f, 0);
		_goAdd.transform.localScale = new Vector3(0.9f, 0.9f, 0);
	}

	public void IronSkin(GameObject goHead){
		GameObject _goAdd;

		_goAdd = Instantiate(_ironHead);
		_goAdd.transform.rotation = goHead.transform.rotation;
		_goAdd.transform.parent = goHead.transform;
		_goAdd.transform.localPosition = new Vector3(0f, 0f, 0);
		_goAdd.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
	}

	public void SpiderSkin(GameObject goHead){
		GameObject _goAdd;

		_goAdd = Instantiate(_spiderEye);
		_goAdd.transform.rotation = goHead.transform.rotation;
		_goAdd.transform.parent = goHead.transform;
		_goAdd.transform.localPosition = new Vector3(0.16f, 0.2f, 0);
		_goAdd.transform.localScale = new Vector3(0.5f, 0.5f, 0);
	}

	public void FemaleSkin(GameObject goHead, GameObject goSpine){
		GameObject _goAdd;

		_goAdd = Instantiate(_hairs);
		_goAdd.transform.rotation = goHead.transform.rotation;
		_goAdd.transform.parent = goHead.transform;
		_goAdd.transform.localPosition = new Vector3(0f, 0f, 0);
		// GetComponentsInChildren also returns the hair root's own Transform, so the root is
		// linked as well if it carries a HingeJoint2D.
		Transform[] _hairBones = _goAdd.GetComponentsInChildren<Transform>();

		foreach (Transform item in _hairBones) {
			if (item.GetComponent<HingeJoint2D>() != null) {
					// Every hinge found is connected straight to the head's Rigidbody2D, not to
					// the neighbouring hair piece.
					item.GetComponent<HingeJoint2D>().connectedBody = goHead.GetComponent<Rigidbody2D>(); 
			}


		}
	}
}
