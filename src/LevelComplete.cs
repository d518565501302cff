using UnityEngine;

public class LevelComplete : MonoBehaviour {

	public GameObject timer;
	int i;
	int j;

	void Start(){
		// Highest unlocked level, stored under this key; defaults to 1.
		i = PlayerPrefs.GetInt ("BussLevelCompleted", 1);
		j = PlayerPrefs.GetInt ("Level");
		print ("Level: " + PlayerPrefs.GetInt ("Level"));
		print ("BussLevelCompleted: " + PlayerPrefs.GetInt ("BussLevelCompleted"));
	}

	void OnTriggerStay (Collider col) {
		if (col.GetComponent<RCCCarControllerV2> () && col.GetComponent<RCCCarControllerV2> ().speed < 2 && CityBusStop.BusOnStop) {
			// Each stay step while stopped queues another completion 12 seconds later.
			Invoke ("LevelCompleteFunc", 12f);
			timer.gameObject.SetActive (false);
		}
	}

	public void LevelCompleteFunc () { 
		GameOverAndCompleteHandler.Instance.LevelCompleteFunc ();
		// Only finishing the newest unlocked level unlocks the next: with 4 unlocked, finishing
		// level 4 stores 5.
		if (j == i) {
			PlayerPrefs.SetInt ("BussLevelCompleted" ,j += 1); 
		}
	}

}
