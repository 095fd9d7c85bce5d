/*
 * Drags touched or clicked objects and shakes boxes until the player has touched each one. Start
 * marks every box as pending and picks a random first box. The shake coroutine then shakes the
 * next pending box each second, in circular order, and ends once none are pending. Only a touch
 * that begins on a box clears its flag; the mouse path drags without clearing any.
 */
using UnityEngine;
using System.Collections;

public class ChickenMove0207 : MonoBehaviour 
{
	private Vector3 origPos;
	private Vector3 curMousePos;
	public GameObject chicken;
	public GameObject[] boxes;
	/// <summary>
	/// Parallel to boxes; true means the box is still shaken.
	/// </summary>
	private bool[] shakes;
	private bool done = true;
	private int indexBox;
	
	void Start()
	{
		if(boxes != null){
			shakes = new bool[boxes.Length];
			for(int i=0; i<shakes.Length; i++){
				shakes[i] = true;
			}
			
			indexBox = Random.Range (0, shakes.Length);
		}
	
		StartCoroutine(shake());
	}
	
	void Update()
	{	
		RaycastHit hit;
	
		if(Input.touchCount > 0 ){
			Ray ray = camera.ScreenPointToRay(Input.GetTouch(0).position);
			// The touch path acts only when the touch ray hits a collider tagged Moveable within
			// 200 units; phases over anything else, Ended included, are ignored.
			if(Physics.Raycast(ray, out hit, 200) && hit.collider.tag == "Moveable"){
				Touch touch = Input.GetTouch(0);
				
				if(touch.phase == TouchPhase.Began){
					
					curMousePos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -1));
					// Positions are kept relative to this object, so the difference between two
					// frames is the drag delta.
					curMousePos -= transform.position;
					if(!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 100))  return;			
					chicken = hit.collider.gameObject;
					
					for(int i=0; i<boxes.Length; i++){
						if(chicken.transform == boxes[i].transform && shakes[i]){
							shakes[i] = false;
							break;
						}
					}
					
					if(chicken.audio.clip != null)
						chicken.audio.Play();
					
				}else if(touch.phase == TouchPhase.Moved && chicken != null){
					
					Vector3 newMousePos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -1));
					newMousePos -= transform.position;
					
					chicken.transform.Translate(newMousePos - curMousePos);
					curMousePos = newMousePos;
				}else if(touch.phase == TouchPhase.Ended){
					chicken = null;
				}
				
			}
			
			
		}

		if(Input.GetMouseButtonDown(0)){
			curMousePos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -1));
			curMousePos -= transform.position;
			if(!Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 200))  return;			
			chicken = hit.collider.gameObject;
			origPos = chicken.transform.position;
			if(chicken != null && chicken.audio != null && chicken.audio.clip != null)
				chicken.audio.Play();
			
			
			StartCoroutine("DragObject");
		}
	}
	
	private IEnumerator DragObject(){
		while(Input.GetMouseButton(0) && chicken != null && chicken.transform != null){
			Vector3 newMousePos = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -1));
			newMousePos -= transform.position;
			
			chicken.transform.Translate(newMousePos - curMousePos);
			curMousePos = newMousePos;
			yield return 0;
		}
		chicken = null;
	}
	
	private IEnumerator shake(){
		bool keepShaking = true;
		
		while (keepShaking) {
			yield return new WaitForSeconds(1f);
			if (boxes != null && boxes.Length > 0) {
				int foundIndex = 0;
				bool found = false;
				
				// Example: with 4 boxes and indexBox 3, the scan checks 3, 0, 1, 2 and takes the
				// first box still pending.
				for(int i=indexBox; i<indexBox+boxes.Length; i++){
					if(shakes[i%boxes.Length]){
						foundIndex = i%boxes.Length;
						found = true;
						break;
					}
				}

				if(found){
					indexBox = foundIndex;
					iTween.ShakePosition(boxes[indexBox],iTween.Hash("x", 0.04f, "y", 0.02f, "time", 0.5f));
					// Stepping past the shaken box makes the next round start with a different
					// box.
					indexBox = (indexBox+1)%boxes.Length;
				}else{
					// No pending box is left, so the coroutine ends for good.
					keepShaking = false;
				}
			}
			
		}
	}
}
