/*
 * Counts clicks on this object and touches that hit any collider. On the sixth one it plays
 * loadSound, shifts nextTree 5 units right with a scale pop, and destroys this object.
 */
using UnityEngine;

public class LoadNext : MonoBehaviour {
	private Ray ray;
	private int count = 0;
	public GameObject nextTree;
	private GameObject sound;
	private void OnMouseDown(){
		action();
	}

	// Use this for initialization
	void Start () {
		sound = GameObject.Find("loadSound");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount == 1){
			ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if(Physics.Raycast(ray,out hit)){
					action();
				}
			}
		}
	}

	void action(){
		count++;
		// count>5 means the sixth call triggers, and Destroy stops any further counting.
		if(count>5){
			sound.audio.Play();
			nextTree.transform.Translate(new Vector3(5,0,0));
			iTween.ScaleFrom(nextTree,new Vector3(1.1f,1.1f,1),0.1f);
			Destroy(this.gameObject);
		}
	}
}
