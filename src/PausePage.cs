/*
 * Pause buttons play a click through an SEControl found once and cached, then the restart button
 * reloads the Play scene and the quit button loads Main.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PausePage : MonoBehaviour{

	private SEControl SE;

	public void ButtonSE() {
		if(SE == null)
			SE = FindObjectOfType<SEControl>();
		SE.PlayAudio("ButtonSFX_01");
	}

	public void AgainGame() {
		if(SE == null)
			SE = FindObjectOfType<SEControl>();
		SE.PlayAudio("ButtonSFX_01");
		SceneManager.LoadScene("Play");
	}

	public void QuitGame() {
		if(SE == null)
			SE = FindObjectOfType<SEControl>();
		SE.PlayAudio("ButtonSFX_01");
		SceneManager.LoadScene("Main");
	}
}
