/*
 * Replays the clip ani every 1.8 seconds, alternating forward with backward passes that start from
 * the clip's end.
 */
using UnityEngine;
using System.Collections;

public class pingpongAni : MonoBehaviour {
	public string ani;
	// Use this for initialization
	void Start () {
		StartCoroutine(pingpong());
	}

	IEnumerator pingpong(){
		while(true){
			// The first pass plays backward, since a clip's speed starts at 1 by default.
			if(animation[ani].speed==1f){
				animation[ani].speed = -1f;
				animation[ani].time = animation[ani].length;
			}else{
				animation[ani].speed = 1f;
			}
			animation.Play(ani);
			yield return new WaitForSeconds(1.8f);
		}
	}
}
