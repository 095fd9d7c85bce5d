/*
 * Each frame, eases this camera toward the target's height at fixed x 0 and z -14, clamped to a
 * band chosen by screen size.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	bool hasFocus;
	public Transform target;
	
	float max;
	float min;
	
	// Use this for initialization
	void Start () {
		// Only an exact 1024x768 screen gets the band 0.8 to 7.8; every other size uses -0.5 to
		// 8.5.
		if(Screen.width==1024 && Screen.height == 768){
			max = 7.8f;
			min = 0.8f;
		}else{
			max = 8.5f;
			min = -0.5f;
		}
	}
	// Update is called once per frame
	void Update () {

		Vector3 v = target.position;
		v.z = -14f;
		if(v.y < min){
			v.y = min;
		}else if(v.y>max){
			v.y = max;
		}else{
			v.y = target.position.y;
		}

		v.x = 0f;
		iTween.MoveUpdate(gameObject,v,0.8f);
		

	}

}
