using UnityEngine;

public class CamEffect : MonoBehaviour {

	public void RestartLevel(){
		Application.LoadLevel (Application.loadedLevel);
	}

	// Drawing the black screen is the renderer's part; the vehicle goes on to the level's respawn.
	public void PlayScreenBlack(GameObject _vehicle){
		FindObjectOfType<RespawnMenu>().RespawnTracktor(_vehicle);
	}
}
