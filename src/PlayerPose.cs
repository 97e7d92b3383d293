/*
 * Shows one _pose object at a time, chosen by curPose. The index is restored from PlayerPrefs on
 * enable and saved after each change.
 */
using UnityEngine;

public class PlayerPose : MonoBehaviour {

public GameObject[] _pose;
public int curPose;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		if (PlayerPrefs.HasKey ("curPose")) {
			curPose = PlayerPrefs.GetInt("curPose");
		}

		ShowPose(curPose);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NextPose(){
		curPose++;	
		// The index wraps at both ends, so with three poses NextPose from 2 gives 0 and BackPose
		// from 0 gives 2.
		if (curPose >= _pose.Length) {
			curPose = 0;
		}

		ShowPose(curPose);
		PlayerPrefs.SetInt("curPose", curPose);
	}

	public void BackPose(){
		curPose--;	
		if (curPose < 0) {
			curPose = _pose.Length - 1;
		}

		ShowPose(curPose);
		PlayerPrefs.SetInt("curPose", curPose);
	}

	void ShowPose(int count){
		for (int i = 0; i < _pose.Length; i++) {
			_pose[i].SetActive(false);
		}
		_pose[count].SetActive(true);
		PlayerPrefs.SetInt("curPose", curPose);
	}
}
