/*
 * Loops the animation clip named in actionAni from Start; both PlayClipIs overloads are empty.
 */
using UnityEngine;

public class AlnotiaAniController : MonoBehaviour {
	public string actionAni;
	// Use this for initialization
	void Start () {
		animation.wrapMode = WrapMode.Loop;
		animation.Play(actionAni);
	}

	public void PlayClipIs(){
	}
	public void PlayClipIs(AnimationEvent aniEvent){
	}
}
