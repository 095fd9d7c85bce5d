/*
 * Keeps the particle object inactive until startTimeValue seconds after Start, then activates it
 * once; isFirst stops it from being switched on again on every later frame.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour {

	const string className = "ParticleController";
	
	public GameObject particle;

	float startTime;
	public float startTimeValue = 1f;
	bool isFirst = true;

	// Use this for initialization
	void Start () {
		particle.SetActiveRecursively(false);
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(isFirst && Time.time - startTime >= startTimeValue){
			
			Util.print(className,"start Particle~!");
			particle.SetActiveRecursively(true);
			isFirst = false;
		}
	}
}
