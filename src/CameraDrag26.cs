/*
 * Scrolls this object vertically by dragging with touch or mouse, and sets up the scene's pop
 * objects and trees at Start. Each drag step converts the pointer to a world position relative to
 * this object and keeps only the vertical change. It moves by that change unless the new height
 * would pass 2.17 or drop below 0. Touch uses this object's own camera, while the mouse path uses
 * the assigned cam.
 */
using UnityEngine;
using System.Collections;

public class CameraDrag26 : MonoBehaviour {
	Vector3 origPos;
	Vector3 curMousePos;
	Vector3 newMousePos;
	public GameObject next;
	public Camera cam;
	public GameObject[] pops;
	public GameObject[] trees;

	void Start () {
		foreach(GameObject pp in pops){
			pp.renderer.enabled = false;
			// Each pop starts hidden and gets a p26_tree component, whose action turns its
			// renderer back on when tapped.
			pp.AddComponent("p26_tree");
		}
		foreach(GameObject tt in trees){
			// Every tree starts 5 units to the left of its placed position.
			tt.transform.Translate(new Vector3(-5,0,0));
		}
	}

	void Update () {
		if(Input.touchCount>0) {
			Touch t = Input.GetTouch(0);
			if(t.phase == TouchPhase.Began) {
				curMousePos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , -1)) - transform.position;
			}
			else if(t.phase == TouchPhase.Moved){
				newMousePos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , -1)) - transform.position;
				moveCam();
				curMousePos = newMousePos;
			}
		}

		if(Input.GetMouseButtonDown(0)) {
			curMousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , -1)) - transform.position;
			StartCoroutine("DragObject");
		}
		
	}
	
	IEnumerator DragObject() {
		while(Input.GetMouseButton(0)) {
			newMousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y , -1)) - transform.position;
			moveCam();
			curMousePos = newMousePos;
			yield return 0;
		}
	}

	void moveCam(){
		Vector3 v = newMousePos - curMousePos;
		v.x = 0;
		v.z = 0;
		Vector3 camPos = transform.position;
		camPos+=v;
		// Example: at y 2.0, a drag of +0.3 would reach 2.3, so the whole step is dropped rather
		// than clipped to 2.17.
		if(camPos.y>2.17f){
			v.y = 0;
		}
		if(camPos.y < 0){
			v.y=0;
		}
		transform.Translate(v);
	}
}
