using UnityEngine;

public class CamEffect : MonoBehaviour {

	public void RestartLevel(){
		Application.LoadLevel (Application.loadedLevel);
	}

	// The black screen itself is drawing; the vehicle goes on to the level's respawn.
	public void PlayScreenBlack(GameObject _vehicle){
		FindObjectOfType<RespawnMenu>().RespawnTracktor(_vehicle);
	}
}
