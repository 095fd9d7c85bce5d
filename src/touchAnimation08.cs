/*
 * Plays the actionAni clip on pillo, once, when this object is clicked or touched; Start stops the
 * clip so nothing runs before then.
 */
using UnityEngine;

public class touchAnimation08 : MonoBehaviour {

	public string actionAni;
	
	public GameObject pillo;
	
	private RaycastHit hit;
	private Ray ray;
	
	private MainChSelect cc;
	
	public Camera cam;
	
	// Use this for initialization
	void Start () {
		pillo.animation.wrapMode = WrapMode.Once;
		pillo.animation.Stop ();
	}

	void OnMouseUp(){
		if(Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition),out hit,100)){
			if(hit.collider.gameObject.Equals(this.gameObject)){
				Debug.Log ("play   ");
				action();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount == 1){
			ray = cam.ScreenPointToRay(Input.GetTouch(0).position);

			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if (Physics.Raycast (ray,out hit)){
					
					// The mouse path checks the hit object itself, but this path compares only
					// names, so any object sharing this name also triggers the action.
					if(hit.collider.name == this.name){
						action();
					}
				}
			}
		}
	}
	private void action(){
		Debug.Log ("play   "+actionAni);
		pillo.animation.CrossFade (actionAni);
	}
}
