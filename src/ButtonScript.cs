/*
 * Handles menu and in-game buttons. Restart reloads the active scene. MainMenu and Next both load
 * the MainMenu scene but set CanvasPanelHandler.levelPanelOn first, so the menu opens on its main
 * panel or on level selection. Play and Setting act through CanvasPanelHandler.Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonScript : MonoBehaviour {

	public GameObject busParent;

	public void Restart () {
		// Time scale is reset here because the pause, game-over and level-complete panels set it
		// to 0.
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void MainMenu () {
		CanvasPanelHandler.levelPanelOn = false;
		SceneManager.LoadScene ("MainMenu");

	}
	public void Next () {
		CanvasPanelHandler.levelPanelOn = true;
		SceneManager.LoadScene ("MainMenu");
	}

	public void RateUs(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.CityBusSimulator3D.heavy.driver");
	}

	public  void Play () {
		// Depends on CanvasPanelHandler.Instance, which its Start sets in the menu scene.
		CanvasPanelHandler.Instance.busSelectionPanel.gameObject.SetActive (true);
		busParent.SetActive (true);
	}

	public  void Setting () {
		CanvasPanelHandler.Instance.settings ();
	}

	public void MoreApps(){
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
	}

	public  void Quit () {
		Application.Quit ();
	}
}
