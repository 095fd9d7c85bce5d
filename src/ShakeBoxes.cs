/*
 * Every half second, toggles the tilt of one box among boxes.
 */
using UnityEngine;
using System.Collections;

public class ShakeBoxes : MonoBehaviour 
{
	private int indexBox = 0;
	public GameObject[] boxes;
	private int rotationValue = 3;
	
	void Start () 
	{
		StartCoroutine(shake());
	}
	
	void Update () 
	{
		
	}
	
	private IEnumerator shake()
	{
		while (true) {
			yield return new WaitForSeconds(0.5f);
			if (boxes != null && boxes.Length > 0) 
			{
				indexBox = Random.Range(0, boxes.Length);
				for (int i=0; i<boxes.Length; i++){
				
					// rotationValue / 2 is integer division, so 1. The first box tilted at least 1
					// degree overrides the random pick and is tweened back to 0; only when no box
					// is tilted does the random box tilt to 3 degrees.
					if (boxes[i].transform.rotation.eulerAngles.z >= (rotationValue / 2)){
						indexBox = i;
						break;
					}
				}
				if (boxes[indexBox].transform.rotation.eulerAngles.z >= (rotationValue / 2))
				{
					iTween.RotateTo(boxes[indexBox], iTween.Hash("z", 0, "transition", "easeInExpo", "time" , 0.5f));
				}
				else 
				{
					iTween.RotateTo(boxes[indexBox], iTween.Hash("z", rotationValue, "transition", "easeInExpo", "time" , 0.5f));				
				}
			}
		}
	}
}
