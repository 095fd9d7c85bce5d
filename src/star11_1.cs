/*
 * Defines a floating bubble: Awake pushes its rigidbody in a random upward-leaning direction with
 * a force of 20. A click, a single touch whose ray from "othoCamera" hits a collider with this
 * object's name, or 100 seconds passing destroys it and spawns the pops effect.
 */
using UnityEngine;
using System.Collections;

public class star11_1 : MonoBehaviour {

    public Vector3 speed;
    float time;

    public GameObject pops;//펑!effect

    RaycastHit hit;
    Ray ray;
    Camera cam;

    void Awake()
    {
        // Both ranges use integer arguments, so sx is a whole number from -30 to 29 and sy is
        // never negative. For example, (-30, 40) normalizes to (-0.6, 0.8), giving a force of
        // (-12, 16, 0).
        float sx = Random.Range(-30, 30);
         float sy = Random.Range( 50, 0);
         speed = new Vector3(sx, sy, 0);
         speed = speed.normalized;
        // The force is applied in Awake, so it takes effect as soon as the object is instantiated.
        transform.rigidbody.AddForce(speed*20f);
    }

	// Use this for initialization
	void Start () {
        cam = GameObject.Find("othoCamera").camera;
        StartCoroutine(delete());
	}
	
    void OnMouseDown()
    {
        action();
    }
	// Update is called once per frame
	void Update () {

		// Only exactly one touch is handled; two or more touches are ignored.
		if (Input.touchCount == 1) { 
			ray = cam.ScreenPointToRay(Input.GetTouch(0).position);
			if (Input.GetTouch(0).phase == TouchPhase.Began && Physics.Raycast (ray, out hit)) {
				if(hit.collider.name == this.name){
					action();
				}
				
			}
			
		}

	}

    void action(){
        // Destroy takes effect at the end of the frame, so transform.position can still be read on
        // the next line.
        Destroy(this.gameObject);
        Instantiate(pops, transform.position, Quaternion.identity);
    }
    IEnumerator delete(){
        // If the bubble was tapped earlier, this coroutine ends with the destroyed object and
        // never reaches action.
        yield return new WaitForSeconds(100f);
        action();
    }
}
