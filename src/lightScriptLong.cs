/*
 * Makes a light that starts at intensity 5, fades more slowly than lightScript, and destroys its
 * object once the intensity reaches zero or below.
 */
using UnityEngine;

public class lightScriptLong : MonoBehaviour {

	private bool Impact;
	public float Sqr;

	void Start(){
		Impact = true;
		gameObject.GetComponent<Light> ().intensity = 5;
		// With intensity 5, Sqr is 25.
		Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light> ().intensity*(gameObject.GetComponent<Light> ().intensity<0f?-1f:1f);
	}

	void Update () {
		if(Impact){
			// At 60 fps the step is 25·0.00005/0.0167 ≈ 0.075 per frame, so the light lasts about
			// 67 frames.
			gameObject.GetComponent<Light> ().intensity -= 1f/Time.deltaTime*Sqr*.00005f;
			if (gameObject.GetComponent<Light> ().intensity <= 0) {
				Destroy (gameObject);
			}
		}
	}
}
