/*
 * Shows a pointing-hand hint that swaps between two renderers every half second. It destroys
 * itself on a click on its own collider or at the end of any touch.
 */
using UnityEngine;
using System.Collections;

public class Hand : MonoBehaviour {

	public GameObject hand;
	public GameObject handDn;

	/// <summary>
	/// This guard makes Destroy run once, even if a click and a touch end land in the same frame.
	/// </summary>
	bool isDestroy;

	bool handShown = true;
	void Start () {
		StartCoroutine(Blink ());
	}


	void OnMouseDown(){

		destroy();
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount >= 1) {
			// Any touch that ends, anywhere on the screen, removes the hint.
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				destroy();
			}
			
			
		}
	}

	IEnumerator Blink(){
	

		while (true) {
						yield return new WaitForSeconds (0.5f);
						// Each half second, whichever sprite is showing is hidden and the other is
						// shown.
						if (handShown) {		
				hand.renderer.enabled = false;
				handDn.renderer.enabled = true;
								handShown = false;
						} else {
					hand.renderer.enabled = true;
					handDn.renderer.enabled = false;
								handShown = true;
						}
				}
	}

	void destroy(){
		if (!isDestroy) {
			isDestroy=true;
			Destroy (this.gameObject);
		}

	}
}
