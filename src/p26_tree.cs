/*
 * Reveals this object with a pop sound and a scale bounce each time it is clicked or a touch ends
 * on it. On the sixth reveal, if nextTree is set, it plays loadSound, moves nextTree 5 units right
 * and destroys itself.
 */
using UnityEngine;

public class p26_tree : MonoBehaviour {
	private RaycastHit hit;
	private Ray ray;
	public GameObject sound;
	public GameObject loadSound;
	public GameObject nextTree;
	private int count = 0;

	void OnMouseDown(){
		action();
	}
	void Start () {
		// Start replaces any assigned sound with the object named popSound; loadSound and nextTree
		// are not set anywhere in this class.
		sound = GameObject.Find("popSound");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount == 1){
			ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				if(Physics.Raycast(ray,out hit)){
					if(hit.collider.name == gameObject.name){
						action();
					}
				}
			}
		}
	}

	void action(){
		renderer.enabled = true;
		sound.audio.Play();
		iTween.ScaleFrom(gameObject,new Vector3(1.1f,1.1f,1),0.1f);
		count++;
		if(count>5 && nextTree!=null){
			loadSound.audio.Play();
			nextTree.transform.Translate(new Vector3(5,0,0));
			iTween.ScaleFrom(nextTree,new Vector3(1.1f,1.1f,1),0.1f);
			Destroy(this.gameObject);
			count = 0;
		}
	}
}
