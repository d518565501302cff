using UnityEngine;

public class ArrowDirection : MonoBehaviour {
	public Transform target;
	Vector3 temp1;
	Vector3 temp2;
	void Start () {
		Invoke ("Fucn",1);
	}
	private void Fucn () {
		target = FindObjectOfType<RCCCarCameraConfig> ().transform;
		temp1 = transform.position;
		temp2 = transform.eulerAngles;

	}

	/// <summary>
	/// Follows only the target's x, z and yaw; its own height, pitch and roll stay as captured.
	/// </summary>
	void Update () {
		if (target) {
			temp1.x = target.position.x;
			temp1.z = target.position.z;
			transform.position = temp1;
			temp2.y = target.eulerAngles.y;
			transform.eulerAngles = temp2;
		}  
	}
}
