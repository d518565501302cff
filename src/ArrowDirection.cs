/*
 * Keeps this object over the car that carries RCCCarCameraConfig, copying the car's horizontal
 * position and yaw while keeping its own height, pitch and roll.
 */
using UnityEngine;

public class ArrowDirection : MonoBehaviour {
	public Transform target;
	Vector3 followPosition;
	Vector3 followAngles;
	void Start () {
		// The lookup waits one second, so Update moves nothing until a target exists.
		Invoke ("FindTarget",1);
	}
	private void FindTarget () {
		target = FindObjectOfType<RCCCarCameraConfig> ().transform;
		followPosition = transform.position;
		followAngles = transform.eulerAngles;

	}

	void Update () {
		if (target) {
			followPosition.x = target.position.x;
			followPosition.z = target.position.z;
			transform.position = followPosition;
			followAngles.y = target.eulerAngles.y;
			transform.eulerAngles = followAngles;
		}  
	}
}
