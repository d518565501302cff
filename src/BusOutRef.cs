using UnityEngine;

/// <summary>
/// Has no fields and empty callbacks, so it adds no behaviour.
/// </summary>
public class BusOutRef : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
