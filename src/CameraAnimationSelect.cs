/*
 * Plays one of two camera animation clips at start: a screen width-to-height ratio of exactly 1.25
 * (for example 1280 by 1024) plays ipadAnimation, and any other ratio plays androidAnimation.
 */
using UnityEngine;

public class CameraAnimationSelect : MonoBehaviour {
	
	public AnimationClip ipadAnimation;
	public AnimationClip androidAnimation;

	// Use this for initialization
	void Start () {
		if(((float)Screen.width/Screen.height) == 1.25f){
			//ipad
			gameObject.animation.clip = ipadAnimation;
			animation.Play();
		}else{
			//android
			gameObject.animation.clip = androidAnimation;
			animation.Play();
		}
	}
	
}
