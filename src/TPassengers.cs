/*
 * Moves a passenger toward the bus to board it, or away from it, while the bus is stopped at a
 * stop. Update checks bus speed and CityBusStop.BusOnStop every frame, walks the passenger within
 * 25 units and opens both doors within 5. Touching a "Bus" trigger plays Step_Up and destroys the
 * passenger half a second later.
 */
using UnityEngine;

public class TPassengers : MonoBehaviour {

	Animator anim;
	Animator Door1Anim;
	Animator Door2Anim;
	public bool In;
	int count;

	/// <summary>
	/// Holds whichever instance ran Start last.
	/// </summary>
	public static TPassengers tpassengers;
	bool once;
	bool PassengerActive;

	public float speed = 1;

	void Start () {
		tpassengers = this;
		anim = GetComponent<Animator> ();
		Invoke ("FindDoorAnimators", 1);
		once = true;
		PassengerActive = true;
	}

	void FindDoorAnimators() {
		// Child 0 of the bus holds door 1 and door 2 at indices 0 and 1, and the boarding target
		// at index 2.
		Door1Anim = RCCCarCameraConfig.Instance.transform.GetChild (0).transform.GetChild (0).GetComponent<Animator> ();
		Door2Anim = RCCCarCameraConfig.Instance.transform.GetChild (0).transform.GetChild (1).GetComponent<Animator> ();
	}

	void Update () {
		
		
		// OnTriggerEnter clears once, which ends the approach.
		if (In & once) {
			
			if( Vector3.Distance( transform.position, RCCCarCameraConfig.Instance.transform.position ) < 25 && RCCCarControllerV2.Instance.speed < 2 && CityBusStop.BusOnStop){
				WalkIn ();
			
				if (Vector3.Distance (transform.position, RCCCarCameraConfig.Instance.transform.position) < 5 && RCCCarControllerV2.Instance.speed < 2 && CityBusStop.BusOnStop) {
					
					DoorOpen ();
				} 
			}  else{
				
				anim.Play ("Idle");
			}
		} else if (!In) {
			if (RCCCarControllerV2.Instance.speed < 2 && CityBusStop.BusOnStop) {
				WalkOut ();
			} else {
				anim.Play ("Idle");
			}
		}
	}

	void WalkIn(){
		anim.Play ("Walk");
		// Moves along local forward at speed units per second, then turns toward the boarding
		// target.
		transform.Translate (Vector3.forward * Time.deltaTime * speed);
		transform.LookAt (RCCCarCameraConfig.Instance.transform.GetChild(0).transform.GetChild(2).transform.position);
	}
	void WalkOut(){
		anim.Play ("Walk");
		transform.Translate (Vector3.forward * Time.deltaTime * speed);
	}

	void  OnTriggerEnter(Collider col) 
	{ 
		if (col.gameObject.tag == "Bus" && In == true) {
			once = false;
			print ("OnTriggerEnter...");
			anim.Play ("Step_Up");

			Invoke ("PassengersActive", 0.5f);

		}
	}

	void PassengersActive(){
		Destroy (this.gameObject);
		PassengerActive = false;
	}

	public void DoorOpen () {
		Door1Anim.Play ("Door1_Open");
		Door2Anim.Play ("Door2_Open");
	}
	public void DoorClose () {
		Door1Anim.Play ("Door1_Close");
		Door2Anim.Play ("Door2_Close");
	}

}
