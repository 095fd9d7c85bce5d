/*
 * Gives press feedback by hiding the renderer on mouse down, or on a touch begin whose ray from
 * othoCam hits a collider with this object's name. The renderer shows again on mouse up, or on any
 * touch end whose ray hits any collider.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour {

	public Camera othoCam;

	RaycastHit hit;
	Ray ray;
	void OnMouseDown(){
		this.gameObject.renderer.enabled = false;
		
	}	
	
	void OnMouseUp(){
		this.gameObject.renderer.enabled = true;
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0){

			if(!othoCam.Equals(null)){
				ray = othoCam.ScreenPointToRay(Input.GetTouch(0).position);
				if(Input.GetTouch(0).phase == TouchPhase.Began && Physics.Raycast(ray, out hit)){

					// A touch begin hides the renderer only when the hit collider's name equals
					// this object's name.
					if(hit.collider.name == this.name){
						this.gameObject.renderer.enabled = false;
					}
			
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended && Physics.Raycast(ray, out hit)){
				
					// A touch end restores the renderer when the ray hits any collider, not only
					// this one.
					this.gameObject.renderer.enabled = true;
					Debug.Log("up");
				
				}
			}
			else{

			Debug.Log("cam is empty");
			}
		}
	}
}
