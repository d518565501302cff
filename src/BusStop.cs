/*
 * Turns a trigger zone into a bus stop that brakes the player's car. A starting-point stop holds
 * the brakes for eight seconds after the car enters, then lets it go while it is still inside.
 * Every other stop brakes the car once its speed drops below 5. It may then spawn passengers at
 * the car's first child through Drop or Drop2, chosen by the stored level. Counter and BusIsOnStop
 * are static, so all stops share them, and each stop's Start resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BusStop: MonoBehaviour {
	public GameObject[] PassengerObj;
	public GameObject passengerOut;
	public GameObject bussTerminal;
	private int RandomNumber;

	[HideInInspector]
	public bool EnableBrake ;
	public static int Counter;
	public bool StartingPoint;

	private bool Once;
	private bool Onlyonce;
	private bool OutPassenger = true ;
	private int passcounter;
	public static bool BusIsOnStop = false;
	private GameObject Clone;

	void Start () {
		Onlyonce = true;
		Counter = 0;
		Once = true;
		passcounter = 0;
		BusIsOnStop = false ;
		// Needs a ParticleSystem on the same object and plays it at half speed.
		GetComponent<ParticleSystem> ().playbackSpeed = 0.5f;

	}
		
	void Update () {
		// This is rolled again every frame, giving an index from 0 to Length-1. Each spawn in Drop
		// or Drop2 reads the current value, so successive passengers can differ.
		RandomNumber = Random.Range (0,PassengerObj.Length);
	}

	void OnTriggerEnter(Collider col){
		if (StartingPoint &&  col.GetComponent<RCCCarControllerV2>()) {
			RCCCarControllerV2.Instance.Brake = true;
			BusIsOnStop = true;

			EnableBrake = true;
			// Eight seconds later EnableBrake clears, which switches OnTriggerStay to its release
			// branch.
			Invoke ("DisableBrakeFunc", 8f);
		}
	}

	void OnTriggerStay(Collider col){
		if (StartingPoint) {
			// While the brake window is open, the car is held every physics step with a full
			// handbrake and zero engine RPM.
			if (col.GetComponent<RCCCarControllerV2>() && EnableBrake) {
				print ("col && Enablebrake running");
				RCCCarControllerV2.Instance.handbrakeInput = 1;
					RCCCarControllerV2.Instance.engineRPM = 0;
					RCCCarControllerV2.Instance.Brake = true;
					BusIsOnStop = true;
			} else if (!EnableBrake && col.GetComponent<RCCCarControllerV2>()) {
				// After the window the brakes are released, but BusIsOnStop stays true until the
				// car exits.
				print ("Enablebrake running");
				RCCCarControllerV2.Instance.handbrakeInput = 0;
				RCCCarControllerV2.Instance.Brake = false;

			}
		} else if (col.GetComponent<RCCCarControllerV2>() && RCCCarControllerV2.Instance.speed < 5f){
			// On a non-starting stop the car is braked on every step where it is slower than 5.
			RCCCarControllerV2.Instance.handbrakeInput = 1;
			RCCCarControllerV2.Instance.engineRPM = 0;
			RCCCarControllerV2.Instance.Brake = true;
				// Passengers spawn only once Counter is above zero and the one-second OutPassenger
				// gate is open. Once then limits each stop to a single spawn sequence.
				if (Counter > 0 && OutPassenger) {
					// Levels 2, 3, 5, 6, 12 and 15 drop three passengers and all other levels drop
					// two.
					if(PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 12 || PlayerPrefs.GetInt("Level") == 15) {
							if (Once) {
								StartCoroutine (Drop ());
								BusIsOnStop = true;
								Once = false;
							}
						} else {

							if (Once) {
								StartCoroutine (Drop2 ());
								BusIsOnStop = true;
								Once = false;

							}

						}
					}


			// The gate closes here and reopens one second later. Counter grows on every qualifying
			// step, so it is usually still 0 on the very first step and above zero after that.
			OutPassenger = false;
			Invoke ("PassengerOut", 1);
			Counter++;
		}
	}

	void OnTriggerExit(Collider col){
		// Only a starting-point stop releases the brakes on exit; other stops leave the car's
		// brake state as it is.
		if (StartingPoint && col.GetComponent<RCCCarControllerV2>()) {
			Onlyonce = true;
			RCCCarControllerV2.Instance.handbrakeInput = 0;
			RCCCarControllerV2.Instance.Brake = false;
			BusIsOnStop = false;
		}
	}
		

	void PassengerOut () {
		OutPassenger = true;
	}

	void DisableBrakeFunc () {
		EnableBrake = false;
	}
		
	public IEnumerator Drop () {
		print ("here");
		// Each passenger appears at the car's first child, is destroyed after 8 seconds, and
		// spawns 2 seconds after the one before. Each is given bussTerminal as its BusTerminal.
		GameObject psng = Instantiate(PassengerObj[RandomNumber] , RCCCarControllerV2.Instance.transform.GetChild (0).transform.position , Quaternion.identity) as GameObject;
		psng.GetComponent<Passenger> ().BusTerminal = bussTerminal;
		Destroy (psng,8);
		yield return new WaitForSeconds (2f);

		GameObject psng1 = Instantiate(PassengerObj[RandomNumber] , RCCCarControllerV2.Instance.transform.GetChild (0).transform.position , Quaternion.identity) as GameObject;
		psng1.GetComponent<Passenger> ().BusTerminal = bussTerminal;
		Destroy (psng1,8);
		yield return new WaitForSeconds (2f);
		GameObject psng2 = Instantiate(PassengerObj[RandomNumber] , RCCCarControllerV2.Instance.transform.GetChild (0).transform.position , Quaternion.identity) as GameObject;
		psng2.GetComponent<Passenger> ().BusTerminal = bussTerminal;
		Destroy (psng2,8);
	}

	/// <summary>
	/// Same as Drop but spawns only two passengers.
	/// </summary>
	public IEnumerator Drop2 () {
		print ("here");
		GameObject psng = Instantiate(PassengerObj[RandomNumber] , RCCCarControllerV2.Instance.transform.GetChild (0).transform.position , Quaternion.identity) as GameObject;
		psng.GetComponent<Passenger> ().BusTerminal = bussTerminal;
		Destroy (psng,8);
		yield return new WaitForSeconds (2f);
		GameObject psng1 = Instantiate(PassengerObj[RandomNumber] , RCCCarControllerV2.Instance.transform.GetChild (0).transform.position , Quaternion.identity) as GameObject;
		psng1.GetComponent<Passenger> ().BusTerminal = bussTerminal;
		Destroy (psng1,8);
	}
}
