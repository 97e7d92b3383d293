/*
 * Loads the camera-zoom and slow-motion values from PlayerPrefs in Start, writing the defaults 17
 * and 1.7 when a key is absent, and puts them on the two sliders. The slider callbacks then save
 * each changed value back under the same key.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettings : MonoBehaviour {

        public Slider _sliderCam;
        public Slider _sliderSlowMo;
        float _camZoom;
        float _slowMo;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey("sliderCam")) {
			_camZoom = PlayerPrefs.GetFloat("sliderCam");
		}
		else
		{
			_camZoom = 17;
			PlayerPrefs.SetFloat("sliderCam", _camZoom);
		}

		if (PlayerPrefs.HasKey("sliderSlowMo")) {
			_slowMo = PlayerPrefs.GetFloat("sliderSlowMo");
		}
		else
		{
			_slowMo = 1.7f;
			PlayerPrefs.SetFloat("sliderSlowMo", _slowMo);
		}


        _sliderCam.value =_camZoom;
        _sliderSlowMo.value =_slowMo;

	}

	public void ChangeCamZoom(){

		_camZoom = _sliderCam.value;
		PlayerPrefs.SetFloat("sliderCam", _camZoom);
	}

	public void ChangeSlowMo(){
		_slowMo = _sliderSlowMo.value;
		PlayerPrefs.SetFloat("sliderSlowMo", _slowMo);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
