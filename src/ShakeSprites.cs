/*
 * Once a second, shakes one of boxes with iTween. It starts at a random box and then steps through
 * the rest in order, wrapping at the end.
 */
using UnityEngine;
using System.Collections;

public class ShakeSprites : MonoBehaviour {

	Vector3 origPos;
	Vector3 curMousePos;

    public GameObject chicken;


    public GameObject[] boxes;
    int indexBox;

    RaycastHit hit;
	// Use this for initialization
	void Start () {

        if (boxes != null){
            // The integer Random.Range excludes its upper bound, so the start index is 0 to
            // Length-1.
            indexBox = Random.Range(0, boxes.Length);
        }
        
        StartCoroutine(shake());
	}
	
	// Update is called once per frame
	void Update () {
   
	}

	IEnumerator shake(){
		bool isLoop = true;
		while (isLoop) {
			yield return new WaitForSeconds(1.0f);

            if (boxes != null && boxes.Length>0)
            {
                // Each shake moves the box by 0.04 in x and 0.02 in y over 0.5 seconds, inside the
                // one-second wait.
                iTween.ShakePosition(boxes[indexBox], iTween.Hash("x", 0.04f, "y", 0.02f, "time", 0.5f));
                indexBox++;
                // With three boxes and a start of 2, the order is 2, 0, 1, 2, and so on.
                if (indexBox >= boxes.Length)
                {
                    indexBox = 0;
                }
            }
		}
    }


    

}
