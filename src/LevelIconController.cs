/*
 * Enables this level button when its level is at most the stored highest unlocked level, and then
 * hides its second child if it has one. Otherwise the button is disabled.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelIconController : MonoBehaviour
{
	public static bool OnlyOnce = true;
	public int level;
	int unlockedLevel;
	void Start ()
	{
		if (OnlyOnce == true) {
			unlockedLevel = PlayerPrefs.GetInt ("BussLevelCompleted", 1);
		}
	}

	void Update ()
	{
		// If OnlyOnce was false at Start, unlockedLevel stays 0 and the button is disabled for any
		// positive level.
		if (level <= unlockedLevel) {
			this.GetComponent<Button> ().enabled = true;
			if (transform.childCount > 1) {
				transform.GetChild (1).gameObject.SetActive (false);
			}
		} else {
			this.GetComponent<Button> ().enabled = false;
		}
	}
}
