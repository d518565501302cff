/*
 * Runs a three-stop route. Each stop's object is tagged Stop_1, Stop_2 or Stop_3. When the car
 * enters, a round of delayed calls brakes it after 0.5 s and may show passenger-out objects. After
 * 15.5 s the round hides this stop and shows the next, provided the car is still inside. The
 * static BusOnStop is also read by LevelComplete, and leaving a stop clears it and releases the
 * brakes.
 */
using UnityEngine;

public class CityBusStop : MonoBehaviour {
	public GameObject Stop_1;
	public GameObject Stop_2;
	public GameObject Stop_3;
	public GameObject PssngerOut1;
	public GameObject PssngerOut2;
	public GameObject PssngerOut3;
	private int QueuedRounds;
	public static bool BusOnStop;
	public static CityBusStop citybusstop;

	void Start() {
		BusOnStop = false;
		// The static citybusstop ends up holding whichever instance started last.
		citybusstop = this;
		// Every start of this component adds 50 coins to the stored total.
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) + 50);
}
			

	/// <summary>
	/// Runs on every physics step while anything overlaps; only the bus's first step since it
	/// entered queues the round of delayed calls.
	/// </summary>
	public void OnTriggerStay (Collider col) {
		if (col.GetComponent<RCCCarCameraConfig> ()) {
			BusOnStop = true;
		}
		if (col.GetComponent<RCCCarCameraConfig> () && QueuedRounds == 0) {
			QueuedRounds = 1;
			if (this.gameObject.tag == "Stop_1") {
				if (BusOnStop == true) {
					Invoke ("BrakeEnabledFunc", 0.5f);
				}
				// Stop_1 gives a 15.5 s wait, then moves on to Stop_2 and releases the brakes at
				// the same moment.
				Invoke ("EndSpot_1", 15.5f);
				Invoke ("BrakeDisabledFunc", 15.5f);
			} else if (this.gameObject.tag == "Stop_2") {
				print ("Stop_2");
				if (BusOnStop == true) {

					Invoke ("BrakeEnabledFunc", 0.5f);
				}

				// Stop_2 shows the passenger-out objects at 10.5 s and 11.5 s, unless
				// TourBusScript.triggercheck is set.
				Invoke ("PssngerOut1Active", 10.5f);
				Invoke ("PssngerOut2Active", 11.5f);

				Invoke ("EndSpot_2", 15.5f);
				Invoke ("BrakeDisabledFunc", 15.5f);
			} else if (this.gameObject.tag == "Stop_3") {
				print ("Stop_3");
				if (BusOnStop == true) {

					Invoke ("BrakeEnabledFunc", 0.5f);
				}

				// Stop_3 opens the doors at 6.5 s but queues no brake release; the brakes are
				// released when the car exits.
				Invoke ("DoorOpenForStop_3", 6.5f);
				Invoke ("PssngerOut3Active",10.5f);

				Invoke ("EndSpot_3", 15.5f);
			}
		}

	}

	private void OnTriggerExit(Collider col) {
		if (col.GetComponent<RCCCarCameraConfig> ()) {
			BusOnStop = false;
			// Clearing the gate lets the next entry queue a fresh round. Calls already queued
			// still run, but the EndSpot methods check BusOnStop first.
			QueuedRounds = 0;
			BrakeDisabledFunc ();
		}
	}

	void BrakeEnabledFunc () {
		if (BusOnStop == true) {
			RCCCarControllerV2.Instance.engineRPM = 0;
			RCCCarControllerV2.Instance.Brake = true;
			RCCCarControllerV2.Instance.handbrakeInput = 1;
		}
	}

	void BrakeDisabledFunc () {
			RCCCarControllerV2.Instance.engineRPM = 0;
			RCCCarControllerV2.Instance.Brake = false;
			RCCCarControllerV2.Instance.handbrakeInput = 0;
	}

	public void EndSpot_1 () {
		if (BusOnStop == true) {
			Stop_1.SetActive (false);
			Stop_2.SetActive (true);
		}

	}

	public void EndSpot_2 () {
		if (BusOnStop == true) {
			Stop_2.SetActive (false);
			Stop_3.SetActive (true);
		}

	}

	public void EndSpot_3 () {
		if (BusOnStop == true) {
			Stop_3.SetActive (false);
		}

	}
	public void PssngerOut1Active(){
		if (TourBusScript.triggercheck != true) {
		PssngerOut1.SetActive (true);
		}
	}

	public void PssngerOut2Active(){
		if (TourBusScript.triggercheck != true) {
			PssngerOut2.SetActive (true);
		}
	}

	public void PssngerOut3Active(){
		if (TourBusScript.triggercheck != true) {
			PssngerOut3.SetActive (true);
		}
	}

	public void DoorOpenForStop_3(){
		TPassengers.tpassengers.DoorOpen ();
	}
}
