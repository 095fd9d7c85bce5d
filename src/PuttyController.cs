/*
 * Runs one tappable character through a state machine kept in the inherited state field. setInfo
 * starts the jump, and endAni moves the character to idle when the jump clip ends. Each physics
 * step, move either applies the mover for the current state or calls destroy once the position
 * leaves the guide-line bounds. Taps that hit this object go through checkHit, which scores from
 * the remaining power and reverses walkers and runners; the hit that empties power adds a bonus
 * and starts a spinning flight.
 */
using UnityEngine;
using System.Collections;

public class PuttyController : CharacterController
{
	private const string className = "PuttyController";
	
	private const string ANI_IDLE = "putty@idle";
	private const string ANI_JUMP = "putty@Jump";
	private const string ANI_RUN = "putty@run";

	private const string ANI_BACK = "putty@tripping_back";
	private const string ANI_FRONT = "putty@tripping_front";
	private const string ANI_WALK = "putty@walking";

	private const int STATE_NONE = -1;
	
	private const int STATE_START_JUMP = 0;
	private const int STATE_START_IDLE = 1;

	private const int STATE_WALK_RIGHT = 2;
	private const int STATE_WALK_LEFT = 3;

	private const int STATE_RUN_RIGHT = 4;
	private const int STATE_RUN_LEFT = 5;

	private const int STATE_FLY_RIGHT = 6;
	private const int STATE_FLY_LEFT = 7;

	private const int STEP3 = 2;

	private const float BOTTOM_Y = 0.286737f;


	/// <summary>
	/// Tap cooldown in seconds; Update clears playFlag when the timer reaches it.
	/// </summary>
	private const float timeMax = 0.2f;
	private const int powerMax = 5;

	private Vector3 addScore = new Vector3(0,0,-0.2f);
	
	private const int successScore = 10;
	
	public GameObject chObj;
	private RaycastHit hit;
	
	/// <summary>
	/// Points per hit, read at the pre-hit power. After setInfo the five hits score 3, 3, 4, 4 and
	/// 5, and the last one adds successScore 10, for 29 in all.
	/// </summary>
	private int[] scores = {5,5,4,4,3,3,1,1,1,1,1};

	public GameObject scoreEffect;
	
	private float time;
	
	private int power = 3;
	
	
	public GameObject particle;
	
	private float speed;
	private int speedRotate = 2000;
	private GameObject arrowObj;
	
	
	private Vector3 speedValueTmp;
	 
	private Vector3 addArrow = new Vector3(0,0.4f,-0.1f);
	 
	 
	public override void setInfo(int id)
	{
		this.ChID = id;
	}

	public override void setInfo(Transform trans, int id)
	{
		this.transform.rotation = trans.rotation;
		
		this.ChID = id;
		this.power = powerMax;
		
		speed = 0;
		speedRotate =2000;

		this.setAniState(STATE_START_JUMP);
	}
				
	
	/// <summary>
	/// Only the first character activated while VisibleChArrow is true takes the shared arrow and
	/// clears the flag. Its non-null arrowObj later tells Enactive to detach the arrow.
	/// </summary>
	public override void Active(Vector3 posit)
	{		
		speed = 0;
		speedRotate = 2000;
		
		transform.gameObject.SetActiveRecursively(true);
		transform.position = posit;
		transform.rotation = Quaternion.identity;
		playFlag = false;
		
		if (gameManager.VisibleChArrow)
		{
			gameManager.VisibleChArrow = false;

			arrowObj = GameObject.Find("directArrow");

			ArrowController arrowController = arrowObj.GetComponent<ArrowController>();
			arrowController.setObject(this.gameObject,addArrow);
		}
		else
		{
			arrowObj = null;
		}
	}
	
	public override void Active(Transform trans)
	{
		Active(trans.position);
	}
	
	public override void Enactive()
	{
		transform.gameObject.SetActiveRecursively(false);
		transform.rotation = Quaternion.identity;
		
		if (arrowObj != null)
		{
			arrowObj = GameObject.Find("directArrow");
		
			ArrowController arrowController = arrowObj.GetComponent<ArrowController>();
			arrowController.setObject(null,addArrow);
		}
	}
	
	private void Update() {
		
		
		// The timer runs only while power is positive. After the final hit playFlag stays set, so
		// the character takes no more taps.
		if(playFlag)
		{
			if(power > 0)
			{
				time += Time.deltaTime;
			
				if (time >= timeMax) {
					time = 0;
					playFlag = false;
				}
			}
		}
		
		// The first touch is raycast every frame in any phase; checkHit's playFlag test allows one
		// scored hit per 0.2 s while the finger is held.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);

			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			if (Physics.Raycast(ray, out hit, 100)) {
				switch (touch.phase) {
				case TouchPhase.Began :
					break;
				case TouchPhase.Moved :
					break;
				case TouchPhase.Ended :
					break;
				}
				checkHit(hit);
			}
		}

		if (Application.platform != RuntimePlatform.Android &&
			Application.platform != RuntimePlatform.IPhonePlayer) {
			
			if (Input.GetMouseButtonDown(0))
			{
				if (Physics.Raycast(Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 100)) {
					checkHit(hit);
				}
			}
		}
	}

	private void checkHit(RaycastHit hit){
		
		Util.print(className,"checkHit()");
		
		// All characters see the same ray, so only the object that owns the hit collider, with the
		// friends tag, reacts.
		if ((hit.collider.tag.Equals("friends")) && 
			(hit.collider.gameObject.transform == this.gameObject.transform) && 
			(!playFlag)) {
				
			playFlag =true;
			
			GameObject effect = (GameObject)Instantiate (scoreEffect, this.transform.position+addScore , scoreEffect.transform.rotation);

			if(effect != null)
			{
				ScoreEffect scoreLabel = effect.GetComponent<ScoreEffect>();
				if(scoreLabel != null)
				{
					scoreLabel.setInfo(scores[power]);
				}
			}
			
			if(gameManager == null)
			{
				gameManager = GameObject.Find("GameSlice").gameObject.GetComponent<GameSliceManager>();
			}

			if(power > 0)
			{
				gameManager.plusScore(scores[power]);
			}
						
			power --;
			
			soundManager.playEffect(7);
			
			// The final hit spawns a particle effect that lasts 0.5 s and adds the bonus. From
			// jump or idle the fly side is chosen at random; otherwise it follows the current
			// heading.
			if (power <= 0)
			{
				
				Destroy (Instantiate (particle, this.transform.position+addScore , particle.transform.rotation),0.5f);

				gameManager.plusScore(successScore);
				
				int symbol = Random.Range(0,2);
				
				switch(state)
				{
					case STATE_START_JUMP:
					case STATE_START_IDLE:
						if(symbol == 0)
						{
							setAniState(STATE_FLY_RIGHT);
						}
						else if(symbol == 1)
						{
							setAniState(STATE_FLY_LEFT);
						}
						break;
					case STATE_WALK_RIGHT:
					case STATE_RUN_RIGHT:
						setAniState(STATE_FLY_RIGHT);
						break;
					case STATE_WALK_LEFT:
					case STATE_RUN_LEFT:
						setAniState(STATE_FLY_LEFT);
						break;
				}
			
			}
			else
			{
				// Before the final hit, walkers and runners turn around without changing gait.
				switch(state)
				{
					case STATE_WALK_RIGHT:
						setAniState(STATE_WALK_LEFT);
						break;
					case STATE_RUN_RIGHT:
						setAniState(STATE_RUN_LEFT);
						break;
					case STATE_WALK_LEFT:
						setAniState(STATE_WALK_RIGHT);
						break;
					case STATE_RUN_LEFT:
						setAniState(STATE_RUN_RIGHT);
						break;
				}
			}
		}
	}

	private void FixedUpdate(){
		
		move();
	}

	private void move(){

		if (transform.position.y>=guideLineY) {
			if (transform.position.y<=guideLineY_H) {
				
				if (transform.position.x>=guideLineX_L) {
					if (transform.position.x<=guideLineX_R) {

						// The bounds checks come first, so leaving the area ends in destroy
						// instead of another move.
						switch(state)
						{
							case STATE_START_JUMP:
								moveJump();
								break;
							case STATE_START_IDLE:
								moveDrop();
								break;
							case STATE_WALK_RIGHT:
							case STATE_WALK_LEFT:
								moveWalk();
								break;
							case STATE_RUN_RIGHT:
							case STATE_RUN_LEFT:
								moveRun();
								break;
							case STATE_FLY_RIGHT:
							case STATE_FLY_LEFT:
								moveRunFly();
								break;
						}
	
					}else{
						
						//Destroy
						destroy();
					}
				}else{
						
					//Destroy
					destroy();
				}
			}else{
						
				//Destroy
				destroy();
			}
		}else{
						
			//Destroy
			destroy();
		}
	}

	/**
	 * キャラクターの削除
	 */
	public override void destroy()
	{
		// Finds the manager by name if it is unset, and removes the character from the manager
		// before deactivating it.
		if(gameManager == null)
		{
			gameManager = GameObject.Find("GameSlice").gameObject.GetComponent<GameSliceManager>();
		}
		gameManager.deleteCharacter(this.transform);
		
		Enactive();
	}
	
	public void moveFly(){
		
		speedValueTmp = speedValue * Time.deltaTime;
		transform.position += speedValueTmp;
	}
	
	public void moveJump(){
		
		speedValueTmp = speedJumpValue * Time.deltaTime;
		transform.position -= speedValueTmp;
	}
	
	/// <summary>
	/// Sinks until y reaches BOTTOM_Y, then clamps to it. Random.Range(2,6) excludes 6, so the
	/// landing state is a walk or a run in either direction.
	/// </summary>
	public void moveDrop(){
		
		speedValueTmp = speedValue * Time.deltaTime;
		transform.position -= speedValueTmp;
		
		if (transform.position.y <= BOTTOM_Y)
		{
			transform.position = new Vector3(transform.position.x,BOTTOM_Y,transform.position.z);
			
			int direction = Random.Range(STATE_WALK_RIGHT,STATE_FLY_RIGHT);
			setAniState(direction);

		}
	}

	public void moveWalk(){
		speedValueTmp = speedWalkValue * Time.deltaTime;
		
		if(state == STATE_WALK_RIGHT)
		{
			transform.position += speedValueTmp;
		}
		else if(state == STATE_WALK_LEFT)
		{
			transform.position -= speedValueTmp;
		}
		
		moveTurn();
	}

	/// <summary>
	/// Both fly states move along speedRunValue scaled by a speed factor that grows 0.1 per step:
	/// right adds the offset and left subtracts it. The spin, applied in both states, slows by 50
	/// degrees per second each step from 2000 and reverses after 40 steps.
	/// </summary>
	public void moveRunFly(){

		speed +=0.1f;
		speedRotate -= 50;

		speedValueTmp = speedRunValue * Time.deltaTime;
		
		transform.Rotate(new Vector3(0,speedRotate*Time.deltaTime,0));
		
		if(state == STATE_FLY_RIGHT)
		{
			transform.position += speedValueTmp*speed;
		}
		else if(state == STATE_FLY_LEFT)
		{
			transform.position -= speedValueTmp*speed;
		}
	}

	public void moveRun(){

		speedValueTmp = speedRunValue * Time.deltaTime;
		
		if(state == STATE_RUN_RIGHT)
		{
			transform.position += speedValueTmp;
		}
		else if(state == STATE_RUN_LEFT)
		{
			transform.position -= speedValueTmp;
		}
		
		moveTurn();
	}
	
	/// <summary>
	/// Turns toward 270 degrees for a right heading or 90 for a left heading at 720 degrees per
	/// second. Because eulerAngles wraps into 0 to 360, passing the target lands the angle in the
	/// range test and snaps it onto the target.
	/// </summary>
	public void moveTurn(){
		
		switch(state)
		{
			case STATE_WALK_RIGHT:
			case STATE_RUN_RIGHT:
				if(transform.eulerAngles.y == 270)
				{
					return;
				}
				
				transform.Rotate(new Vector3(0,-720*Time.deltaTime,0));
				
				if( transform.eulerAngles.y > 90 && transform.eulerAngles.y <= 270)
				{
					transform.eulerAngles = new Vector3(0,270,0);
				}
				break;
			case STATE_WALK_LEFT:
			case STATE_RUN_LEFT:
				if(transform.eulerAngles.y == 90)
				{
					return;
				}
				
				transform.Rotate(new Vector3(0,720*Time.deltaTime,0));
				if(transform.eulerAngles.y < 270 && transform.eulerAngles.y >= 90)
				{
					transform.eulerAngles = new Vector3(0,90,0);
				}
				break;
		}
	}
	/**
	 * アニメーションのセット
	 * @param ch_state 状態番号
	 */
	public void setAniState(int ch_state)
	{
		// Assigned before the switch so that the movers and endAni see the new state. Jump plays
		// its clip once and schedules endAni; the fly states pick one of three sound effects and
		// loop idle.
		state = ch_state;
		
		switch(state)
		{
			case STATE_START_JUMP:
				chObj.animation.wrapMode = WrapMode.Once;
				
				chObj.animation.CrossFade(ANI_JUMP);
				StartCoroutine(endAni(chObj.animation[ANI_JUMP].length));
				
				Util.print(className,"endAni call");
				break;
			case STATE_START_IDLE:
				chObj.animation.wrapMode = WrapMode.Loop;
				chObj.animation.CrossFade(ANI_IDLE);
				break;
			case STATE_WALK_LEFT:
			case STATE_WALK_RIGHT:
				chObj.animation.wrapMode = WrapMode.Loop;
				chObj.animation.CrossFade(ANI_WALK);
				break;
			case STATE_RUN_LEFT:
			case STATE_RUN_RIGHT:
				chObj.animation.wrapMode = WrapMode.Loop;
				chObj.animation.CrossFade(ANI_RUN);
				break;
			case STATE_FLY_LEFT:
			case STATE_FLY_RIGHT:
				
				int symbol = Random.Range(0,3);
				switch(symbol)
				{
					case 0:
						soundManager.playEffect(17);
						break;
					case 1:
						soundManager.playEffect(22);
						break;
					case 2:
						soundManager.playEffect(16);
						break;
				}
				

				chObj.animation.wrapMode = WrapMode.Loop;
				chObj.animation.CrossFade(ANI_IDLE);
				break;
		}
	}
	/**
	 * アニメーション終了処理
	 */
	IEnumerator endAni (float sleep)
	{
		yield return new WaitForSeconds(sleep);
		
		// Switches to idle only if the state is still jump after the wait, so a state set during
		// the clip is kept.
		switch(state)
		{
			case STATE_START_JUMP:
				Util.print(className,"endAni sleep:"+sleep);
				
				setAniState(STATE_START_IDLE);
				break;
			case STATE_WALK_RIGHT:
				break;
			case STATE_WALK_LEFT:
				break;
		}
	}
}
