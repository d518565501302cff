/*
 * Stores zero under "Panel" and then loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BeforeMainMenu : MonoBehaviour {
	
	void Awake () {
		PlayerPrefs.SetInt("Panel",0);
		SceneManager.LoadScene ("MainMenu");
	}
}
