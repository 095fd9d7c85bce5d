/*
 * Alternates two hand sprites every half second and loads the next scene when this object is
 * clicked or any touch ends. The Blink coroutine swaps which of Hand and HandDn renders, tracking
 * the state in handShown.
 */
using UnityEngine;
using System.Collections;

public class Hand0605 : MonoBehaviour {
	private bool handShown = true;
	private GameObject hand, handDn;
	// Use this for initialization
	void Start () {
		hand = GameObject.Find("Hand");
		handDn = GameObject.Find("HandDn");
		StartCoroutine(Blink());
	}

	void OnMouseDown(){
		Application.LoadLevelAsync(GameObject.Find("SpriteForward").GetComponent<TouchNext>().target);
	}

	// Update is called once per frame
	void Update () {
		// A touch ending anywhere on screen counts, not only a touch on this object.
		if(Input.touchCount >= 1){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Application.LoadLevelAsync(GameObject.Find("SpriteForward").GetComponent<TouchNext>().target);
			}
		}
	}
	IEnumerator Blink(){
		while(true){
			yield return new WaitForSeconds(0.5f);
			if(handShown){
				hand.renderer.enabled = false;
				handDn.renderer.enabled = true;
				handShown = false;
			}else{
				hand.renderer.enabled = true;
				handDn.renderer.enabled = false;
				handShown = true;
			}
		}
	}
}
