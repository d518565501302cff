// Stand-in for the vehicle-controller asset: the player's bus. Its driving is the host's, which sets
// speed and position; the game's scripts read and set the fields below.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public static RCCCarControllerV2 Instance;
	public float speed;
	public float engineRPM;
	public float handbrakeInput;
	public bool Brake;
	public bool steeringWheelControl = true;

	void Awake () {
		Instance = this;
	}
}

public class RCCCarCameraConfig : MonoBehaviour {
	public static RCCCarCameraConfig Instance;

	void Awake () {
		Instance = this;
	}
}
