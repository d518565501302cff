/*
 * Ends the game when an object tagged Bus collides with this one.
 */
using UnityEngine;

public class BusDestroy : MonoBehaviour {
	
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Bus") {
			GameOverAndCompleteHandler.Instance.GameOverFunc ();
		}
	}
}
