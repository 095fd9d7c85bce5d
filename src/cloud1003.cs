/*
 * Start hides clouda1, cloudb1, cloudc1 and cloudd1. Update then shows each one and hides its
 * partner ending in 2 once its delay has passed: a at 2.2 s, b at 4.3 s, c at 5.1 s and d at 5.6 s
 * after Start. The conditions stay true afterwards, so each swap is reapplied on every later
 * frame.
 */
using UnityEngine;

public class cloud1003 : MonoBehaviour {

	public GameObject clouda1;
	public GameObject clouda2;
	public GameObject cloudb1;
	public GameObject cloudb2;
	public GameObject cloudc1;
	public GameObject cloudc2;
	public GameObject cloudd1;
	public GameObject cloudd2;
	
	float startTime;

	// Use this for initialization
	void Start () {
		startTime = Time.time;
		clouda1.renderer.enabled = false;
		cloudb1.renderer.enabled = false;
		cloudc1.renderer.enabled = false;
		cloudd1.renderer.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		if(Time.time > startTime + 2.2f){
			clouda1.renderer.enabled = true;
			clouda2.renderer.enabled = false;
		}
		if(Time.time > startTime + 4.3f){
			cloudb1.renderer.enabled = true;
			cloudb2.renderer.enabled = false;
		}
		if(Time.time > startTime + 5.1f){
			cloudc1.renderer.enabled = true;
			cloudc2.renderer.enabled = false;
		}
		if(Time.time > startTime + 5.6f){
			cloudd1.renderer.enabled = true;
			cloudd2.renderer.enabled = false;
		}
	}
}
