/*
 * Sets the light to intensity 4, doubling it to 8 while the horn button is held.
 */
using UnityEngine;

public class FlashLight: MonoBehaviour {
	
	private Light light;
	
	void Start () {
		light = GetComponent<Light>();
		light.intensity = 4.0f;
	}
	
	void Update () {
		if(SBHScript.hornButtonPressed){
			light.intensity = 8.0f;
		}else{
			light.intensity = 4.0f;
		}
	}
}
