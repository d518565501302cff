using UnityEngine;

/// <summary>
/// A passenger dropped at the bus's door by BusStop, walking to the bus terminal.
/// </summary>
public class Passenger : MonoBehaviour {
	public GameObject BusTerminal;
	public float speed = 1;
	Animator anim;

	void Start () {
		anim = GetComponent<Animator> ();
	}

	void Update () {
		anim.Play ("Walk");
		transform.LookAt (BusTerminal.transform.position);
		transform.Translate (Vector3.forward * Time.deltaTime * speed);
	}
}
