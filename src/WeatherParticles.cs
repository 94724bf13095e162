/*
 * Keeps a rain or snow particle rig with the VehicleControl found at start, placing it 0.4 below
 * the vehicle for rain or 5 above it for snow each frame. Entering a trigger tagged "Stop" turns
 * off emission on every listed emitter, and leaving any trigger turns it back on.
 */
using UnityEngine;

public class WeatherParticles : MonoBehaviour {
	public enum particlesTypes{rain, snow}
	public particlesTypes myParticleType;
	Vector3 initialPos;
	float heightDiff,
	rainHeight = -3.36f;
	public Transform target;
	public ParticleEmitter[] myParticles;
	// Use this for initialization
	void Start () {
		initialPos = transform.position;
		// Any target assigned in the inspector is replaced here by the first VehicleControl found.
		target = FindObjectOfType<VehicleControl>().transform;
		initialPos.y = transform.position.y - 0.4f;
	}
	
	// Update is called once per frame
	void Update () {
	heightDiff = initialPos.y - target.position.y;
	if (myParticleType == particlesTypes.rain) {
			transform.position = new Vector3(target.position.x, target.position.y - 0.4f, target.position.z);
		} else if(myParticleType == particlesTypes.snow){
			transform.position = new Vector3(target.position.x, target.position.y + 5, target.position.z);
		}
	}

	void OnTriggerEnter (Collider col){
		if (col.gameObject.tag == "Stop"){
			for (int i = 0; i < myParticles.Length; i++) {
			myParticles[i].emit = false;
			}
		}
	}

	void OnTriggerExit(Collider col){
		for (int i = 0; i < myParticles.Length; i++) {
			myParticles[i].emit = true;
		}	
	}
}
