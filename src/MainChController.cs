/*
 * Drives one character's animations and sounds on a main screen. Update turns the first touch, or
 * else the left mouse button, into began, move and end calls whenever a ray from the main camera
 * hits a collider within 30 units. touchBegan reacts only when the hit is this object and the
 * character is idle: it plays a sound for chID through the SoundMainManager on the object named
 * "game" and starts a random animation. setAniState cross-fades chObj, and for idle, dance and
 * success also chObjProb when set, and schedules a return to idle after the clip length.
 */
using UnityEngine;
using System.Collections;

public class MainChController : MonoBehaviour
{
	private const string className = "MainChController";
	
	/// <summary>
	/// Character ids compared with chID in touchBegan; PUTTY plays no sound there.
	/// </summary>
	private const int TS 		= 0;
	private const int ALNOTIA 		= 1;
	private const int PUTTY 	= 2;
	private const int PIPI 		= 3;
	
	public const int ANI_IDLE 			= 0;
	public const int ANI_DANCE 			= 1;
	public const int ANI_SUCCESS 		= 2;
	public const int ANI_JUMP 			= 3;
	public const int ANI_TRIPPING_FRONT	= 4;
	public const int ANI_SLICE			= 5;
	
	public GameObject chObj = null;
	/// <summary>
	/// Current animation state; any value other than ANI_IDLE blocks new touches and success
	/// requests until the scheduled Invoke returns it to idle.
	/// </summary>
	private int aniState;
	public string aniIdleName;
	public string aniDanceName;
	public string aniSuccessName;
	public string aniJumpName;
	public string aniTrippingFrontName;
	public string aniSliceName;
	
	private RaycastHit hit;
	
	//alnotia 일때 sunny tommy 의 dance, idle 같이 재생
	public GameObject chObjProb = null;
	public string aniIdleProbName;
	public string aniDanceProbName;
	public string aniSuccessProbName;
	
	public int chID;
	private SoundMainManager soundManager;

	void Start () 
	{
		// Needs a scene object named "game" that carries SoundMainManager; the non-idle states
		// play their effects through it.
		soundManager = GameObject.Find("game").GetComponent<SoundMainManager>();
		
		setAniState (ANI_IDLE);
	}
	
	void Update () 
	{
		if(Input.touchCount > 0 )
		{
			Touch touch = Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			
			// A touch phase that happens while the ray misses is dropped, so touchEnd can be
			// skipped.
			if (Physics.Raycast(ray, out hit, 30)) 
			{
				if (touch.phase == TouchPhase.Began) 
				{
					touchBegan(hit);
				}
				else if(touch.phase == TouchPhase.Moved)
				{
					touchMove(hit);
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					touchEnd(hit);
				}
			}
		}
		else if(Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast(Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 30)) 
			{
				touchBegan(hit);
			}
		}
		else if(Input.GetMouseButton(0))
		{
			if (Physics.Raycast(Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 30)) 
			{
				touchMove(hit);
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if (Physics.Raycast(Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 30))
			{
				touchEnd(hit);
			}
		}
	}
	
	public void touchBegan(RaycastHit hit){
		if(hit.collider.gameObject.transform.Equals(transform) && aniState == ANI_IDLE)
		{
			switch(chID)
			{
			case TS:
				soundManager.playSound(SoundMainManager.SOUND_HELLO);
				break;
			case ALNOTIA:
				soundManager.playEffect(SoundMainManager.EFFECT_MAIN_ALNOTIA);
				break;
			case PUTTY:
				break;
			case PIPI:
				soundManager.playEffect(SoundMainManager.EFFECT_MAIN_PIPI);
				break;
			}
			
			// Random.Range with ints excludes the maximum, so this picks 1 to 4 (dance, success,
			// jump or tripping); slice is reached only when another script calls setAniState.
			setAniState (Random.Range(ANI_DANCE, ANI_SLICE));
		}
	}
	
	public void touchMove(RaycastHit hit)
	{
		if(hit.collider.gameObject.transform.Equals(transform))
		{
		}
	}
	
	public void touchEnd(RaycastHit hit){
		if(hit.collider.gameObject.transform.Equals(transform))
		{
			Util.print (className, "touchEnd release");
		}
	}
	
	/// <summary>
	/// aniState is stored before the switch, so a value outside 0 to 5 is kept but changes no
	/// animation.
	/// </summary>
	public void setAniState(int state){ 
		aniState = state;
		switch (aniState) {
		case ANI_IDLE:
			//idle
			chObj.animation.wrapMode = WrapMode.Loop;
			chObj.animation.CrossFade(aniIdleName);
			
			if(chObjProb != null){
				chObjProb.animation.wrapMode = WrapMode.Loop;
				chObjProb.animation.CrossFade(aniIdleProbName);
			}
			
			break;
		case ANI_DANCE:
			//dance
			soundManager.playEffect(SoundMainManager.EFFECT_PUTTY_DANCE);
			
			chObj.animation.wrapMode = WrapMode.Once;
			chObj.animation.CrossFade(aniDanceName);
			
			if(chObjProb != null){
				chObjProb.animation.wrapMode = WrapMode.Once;
				chObjProb.animation.CrossFade(aniDanceProbName);
			}
			
			// After the clip's length in seconds, Invoke calls processPlay by name, which puts the
			// character back into the looping idle.
			Invoke ("processPlay", chObj.animation[aniDanceName].length);
			
			break;
		case ANI_SUCCESS:
			//success
			soundManager.playEffect(SoundMainManager.EFFECT_PUTTY_DANCE);
			
			chObj.animation.wrapMode = WrapMode.Once;
			chObj.animation.CrossFade(aniSuccessName);
			
			if(chObjProb != null){
				chObjProb.animation.wrapMode = WrapMode.Once;
				chObjProb.animation.CrossFade(aniSuccessProbName);
			}
			
			Invoke ("processPlay", chObj.animation[aniSuccessName].length);
			
			break;
		// Jump, tripping and slice animate chObj only; chObjProb keeps whatever it was playing.
		case ANI_JUMP:
			//jump
			soundManager.playEffect(SoundMainManager.EFFECT_PUTTY_JUMP);
			
			chObj.animation.wrapMode = WrapMode.Once;
			chObj.animation.CrossFade(aniJumpName);
			
			Invoke ("processPlay", chObj.animation[aniJumpName].length);
			
			break;
		case ANI_TRIPPING_FRONT:
			//TrippingFront
			
			soundManager.playEffect(SoundMainManager.EFFECT_PUTTY_FALLDOWN);

			chObj.animation.wrapMode = WrapMode.Once;
			chObj.animation.CrossFade(aniTrippingFrontName);
			Invoke ("processPlay", chObj.animation[aniTrippingFrontName].length);
			
			break;
		case ANI_SLICE:
			soundManager.playEffect(SoundMainManager.EFFECT_SLICE_PUTTY);
			
			chObj.animation.wrapMode = WrapMode.Once;
			chObj.animation.CrossFade(aniSliceName);
			Invoke ("processPlay", chObj.animation[aniSliceName].length);
			
			break;
		}

	}
	
	IEnumerator processPlay(float sleep){
		yield return new WaitForSeconds(sleep);
		setAniState (ANI_IDLE);
	}
	
	public void processPlay(){
		setAniState (ANI_IDLE);
	}
	
	/// <summary>
	/// Ignored unless idle, so it never interrupts a running one-shot animation.
	/// </summary>
	public void playSuccessAni(){
		if (aniState == ANI_IDLE) {
			setAniState(ANI_SUCCESS);
		}
	}
}
