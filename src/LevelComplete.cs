/*
 * Sits at the end of a route. While the car is inside, slower than 2, and CityBusStop reports it
 * on a stop, level completion is scheduled 12 s later. Completion also unlocks the next level when
 * this one was the highest unlocked.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour {

	public GameObject timer;
	int unlockedLevel;
	int level;

	void Start(){
		unlockedLevel = PlayerPrefs.GetInt ("BussLevelCompleted", 1);
		level = PlayerPrefs.GetInt ("Level");
		print ("Level: " + PlayerPrefs.GetInt ("Level"));
		print ("BussLevelCompleted: " + PlayerPrefs.GetInt ("BussLevelCompleted"));
	}

	void OnTriggerStay (Collider col) {
		if (col.GetComponent<RCCCarControllerV2> () && col.GetComponent<RCCCarControllerV2> ().speed < 2 && CityBusStop.BusOnStop) {
			// A further delayed call is queued on every physics step while the condition holds.
			Invoke ("LevelCompleteFunc", 12f);
			timer.gameObject.SetActive (false);
		}
	}

	public void LevelCompleteFunc () { 
		GameOverAndCompleteHandler.Instance.LevelCompleteFunc ();
		// For example, playing level 3 with BussLevelCompleted at 3 stores 4, while replaying
		// level 2 leaves it unchanged.
		if (level == unlockedLevel) {
			PlayerPrefs.SetInt ("BussLevelCompleted" ,level += 1); 
		}
	}

}
