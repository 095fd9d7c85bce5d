/*
 * Animates a train whose wheels spin constantly and which hops when tapped. A tap or click that
 * hits this object within 30 units, using the camera in main, starts jumpTrain unless a jump is
 * running. The jump plays the jump sound, starts one-shot animations on the three pipi riders,
 * alnotia and ts, and tweens the train up to jumpVector. iTween then calls itweenComplete with
 * "1", which tweens back to startVector, and then with "2", which loops the idle animations and
 * clears jumpOn.
 */
using UnityEngine;

public class PagelistTrainController : MonoBehaviour {

	private const string className = "PagelistTrainController";
	
	/// <summary>
	/// World y the train rises to; x and z stay at the start position.
	/// </summary>
	private float jumpY = 1.8f;
	
	public tk2dSprite[] bodys;
	public tk2dSprite[] wheels;
	public GameObject pipi1Obj;
	public GameObject pipi2Obj;
	public GameObject pipi3Obj;
	public GameObject alnotiaObj;
	public GameObject tsObj;
	private Vector3 startVector;
	private Vector3 jumpVector;
	private bool jumpOn;
	private RaycastHit hit;
	public AudioClip soundJump;
	private AudioSource audioSource;
	public Camera main;
	
	// Use this for initialization
	void Start () {
		audioSource = gameObject.AddComponent("AudioSource") as AudioSource;
		audioSource.playOnAwake = false;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		
		startVector = transform.position;
		// Example: a train starting at (2, 0.5, 0) jumps to (2, 1.8, 0) and returns to (2, 0.5,
		// 0).
		jumpVector = new Vector3(startVector.x,jumpY,startVector.z);
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < wheels.Length; i++)
		{
			// -360 degrees times the frame time turns each wheel one full turn per second about
			// its z axis, at any frame rate.
			wheels[i].transform.Rotate (0, 0, -360*Time.deltaTime);
		}
		
		if(Input.touchCount > 0 ){
			Touch touch = Input.GetTouch(0);
			Ray ray = main.ScreenPointToRay(touch.position);
			if(Physics.Raycast(ray, out hit, 30)){
				if(touch.phase == TouchPhase.Began){
					Util.print (className, "Began");
					touchBegan(hit);
				}
			}
		}
		
		//모바일시 막힘
		else if(Input.GetMouseButtonDown(0)){
			if(Physics.Raycast(main.ScreenPointToRay(Input.mousePosition), out hit, 30)){
				Util.print (className, "GetMouseButtonDown");
				touchBegan(hit);
			}
		}
	}
	
	public void touchBegan(RaycastHit hit){
		if(hit.collider.gameObject.transform.Equals( transform)){
			Util.print (className, "touchBegan");
			if(!isJumpOn()){
				jumpTrain ();	
			}
		}
	}
	
	public void jumpTrain(){
		
		if(jumpOn == false){
			audioSource.PlayOneShot(soundJump);
			jumpAniPiPiAll ();
			// jumpOn stays true until the return tween completes, which blocks further jumps for
			// about 1 second (two 0.5 s tweens).
			jumpOn = true;
			iTween.MoveTo(gameObject, iTween.Hash("position",jumpVector, "time", 0.5f, "delay", 0, 
													"easeType","easeOutExpo", "onComplete", "itweenComplete", "onCompleteParams", "1"));
		}
	}
	
	public void takeStarAniAll(){
		alnotiaObj.animation.wrapMode = WrapMode.Once;
		alnotiaObj.animation.CrossFade ("alnotia@game_mscore_success_v02");
		
		tsObj.animation.wrapMode = WrapMode.Once;
		tsObj.animation.CrossFade ("ts@game_mscore_success");
		
		// Reverts to idle after the alnotia clip's length; the ts clip is assumed to be no longer.
		Invoke ("takeStarAniComplete", alnotiaObj.animation["alnotia@game_mscore_success_v02"].length);
	}
	
	
	public void jumpAniPiPiAll(){
		
		pipi1Obj.animation.wrapMode = WrapMode.Once;
		pipi1Obj.animation.CrossFade ("pipi1@game_cook_fly");
		
		pipi2Obj.animation.wrapMode = WrapMode.Once;
		pipi2Obj.animation.CrossFade ("pipi2@game_cook_fly");
		
		pipi3Obj.animation.wrapMode = WrapMode.Once;
		pipi3Obj.animation.CrossFade ("pipi3@game_cook_fly");
		
		alnotiaObj.animation.wrapMode = WrapMode.Once;
		alnotiaObj.animation.CrossFade ("alnotia@game_mscore_success_v02");
		
		tsObj.animation.wrapMode = WrapMode.Once;
		tsObj.animation.CrossFade ("ts@game_mscore_success");
	}
	
	public bool isJumpOn(){
		return jumpOn;
	}
	
	public void takeStarAniComplete(){
		alnotiaObj.animation.wrapMode = WrapMode.Loop;
		alnotiaObj.animation.CrossFade ("alnotia@idle");
		
		tsObj.animation.wrapMode = WrapMode.Loop;
		tsObj.animation.CrossFade ("ts@idle");
	}
	
	/// <summary>
	/// Puts every rider back on looping idle; called when the return tween ends.
	/// </summary>
	public void playJumpComplete(){
		pipi1Obj.animation.wrapMode = WrapMode.Loop;
		pipi1Obj.animation.CrossFade ("pipi1@idle");
		
		pipi2Obj.animation.wrapMode = WrapMode.Loop;
		pipi2Obj.animation.CrossFade ("pipi2@idle");
		
		pipi3Obj.animation.wrapMode = WrapMode.Loop;
		pipi3Obj.animation.CrossFade ("pipi3@idle");
		
		alnotiaObj.animation.wrapMode = WrapMode.Loop;
		alnotiaObj.animation.CrossFade ("alnotia@idle");
		
		tsObj.animation.wrapMode = WrapMode.Loop;
		tsObj.animation.CrossFade ("ts@idle");
	}
	
	/// <summary>
	/// iTween passes the onCompleteParams string; int.Parse turns it back into the step, and any
	/// value other than 1 or 2 does nothing.
	/// </summary>
	public void itweenComplete(string id){
		Util.print (className, "itweenComplete::"+id);
		int idx = int.Parse (id);
		switch(idx){
		case 1:
			iTween.MoveTo(gameObject, iTween.Hash("position",startVector, "time", 0.5f, "delay", 0, 
													"easeType","easeInExpo", "onComplete", "itweenComplete", "onCompleteParams", "2"));
			break;
		case 2:
			playJumpComplete ();			
			jumpOn = false;
			break;
		}
	}
}
