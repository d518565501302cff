/*
 * Makes a light that starts at intensity 7, fades every frame and destroys its object once the
 * intensity reaches zero or below.
 */
using UnityEngine;

public class lightScript : MonoBehaviour {

	private bool Impact;
	public float Sqr;

	void Start(){
		Impact = true;
		gameObject.GetComponent<Light> ().intensity = 7;
		// Sqr is the intensity squared with its sign kept, so 7 gives 49.
		Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light> ().intensity*(gameObject.GetComponent<Light> ().intensity<0f?-1f:1f);
	}
	
	void Update () {
		if(Impact){
			// The step is Sqr·0.0001/deltaTime. At 60 fps that is 0.0049/0.0167 ≈ 0.29 per frame,
			// so the light is gone after about 24 frames, and sooner in real time at higher frame
			// rates.
			gameObject.GetComponent<Light> ().intensity -= 1f/Time.deltaTime*Sqr*.0001f;
			if (gameObject.GetComponent<Light> ().intensity <= 0) {
				Destroy (gameObject);
			}
		}
	}
}
