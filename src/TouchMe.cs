/*
 * Provides a pressable tile that hides its renderer on press and shows it on release. A mouse
 * release also calls LoadScene() on the TouchNext of this object. The touch path only toggles the
 * renderer, using rays cast from "othoCamera".
 */
using UnityEngine;

public class TouchMe : MonoBehaviour {

    Camera othoCam;
   // Use this for initialization
	void Start () {

        // The camera is found by name in Start, before the first Update uses it.
        othoCam = GameObject.Find("othoCamera").camera;

	}
	
    void OnMouseDown(){
        this.gameObject.renderer.enabled = false;
        Debug.Log("dn");


        


    }

    void OnMouseUp()
    {
        this.gameObject.renderer.enabled = true;

        // This needs a TouchNext component on the same object.
        this.gameObject.GetComponent<TouchNext>().LoadScene();
    }

	// Update is called once per frame
	void Update () {

        if (Input.touchCount > 0)
        {
            RaycastHit hit;
            Ray ray = othoCam.ScreenPointToRay(Input.GetTouch(0).position);
            if (Input.GetTouch(0).phase == TouchPhase.Began && Physics.Raycast(ray, out hit))
            {

                // A touch begin hides the renderer only when the hit collider's name equals this
                // object's name.
                if (hit.collider.name == this.name)
                {
                    this.gameObject.renderer.enabled = false;
                    Debug.Log("dn");
                }

            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended && Physics.Raycast(ray, out hit))
            {

                // A touch end restores the renderer when the ray hits any collider.
                this.gameObject.renderer.enabled = true;
                Debug.Log("up");

            }
        }
  
        }
    

}
