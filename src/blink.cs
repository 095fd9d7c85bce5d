/*
 * Every half second, flips this object's renderer on or off, but only while splight is rendering;
 * otherwise its state is left as it is.
 */
using UnityEngine;

public class blink : MonoBehaviour {
	public GameObject splight;
	private float nTime =0;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(Time.time > nTime + 0.5f){
			if(splight.renderer.enabled){
				if(renderer.enabled){
					renderer.enabled = false;
				}else{
					renderer.enabled = true;
				}
			}
			nTime = Time.time;
		}
	}
}
