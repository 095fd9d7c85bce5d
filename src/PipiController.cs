/*
 * Runs one tappable character through a state machine kept in the inherited state field. setInfo
 * starts the jump, endAni switches to idle when the jump clip ends, and FixedUpdate calls move
 * every physics step to apply the mover for the current state. Landing picks a random walk or run
 * direction. Update passes a touch or click whose ray hits this object to checkHit, which scores
 * from the remaining power and reverses direction; the fifth hit adds a bonus and sends the
 * character into a spinning flight. Leaving the guide-line bounds calls destroy.
 */
using UnityEngine;
using System.Collections;

public class PipiController : CharacterController
{
	private const string className = "PipiController";
	
	private const string ANI_IDLE = "pipi@idle";
	private const string ANI_JUMP = "pipi@jump";
	private const string ANI_RUN = "pipi@run";

	private const string ANI_BACK = "pipi@tripping_back";
	private const string ANI_FRONT = "pipi@tripping_front";
	private const string ANI_WALK = "pipi@walking";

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
	/// Cooldown in seconds after an accepted hit. Update clears playFlag once time reaches it, and
	/// checkHit ignores taps until then.
	/// </summary>
	private const float timeMax = 0.2f;
	/// <summary>
	/// Hits needed to launch the character. setInfo loads it into power, and each accepted hit
	/// subtracts one.
	/// </summary>
	private const int powerMax = 5;

	private Vector3 addScore = new Vector3(0,0,-0.2f);
	
	private const int successScore = 10;
	
	public GameObject chObj;
	private RaycastHit hit;
	
	/// <summary>
	/// Points per hit, indexed by power before it is decremented. After setInfo the hits read
	/// indices 5 down to 1, scoring 2, 2, 3, 3 and 4; the fifth hit also adds successScore 10, for
	/// 24 in all.
	/// </summary>
	private int[] scores = {4,4,3,3,2,2,1,1,1,1,1};

	public GameObject scoreEffect;
	
	private float time;
	
	private int power = 3;
	
	
	public GameObject particle;
	
	private float speed;
	/// <summary>
	/// Spin rate in degrees per second during flight. moveRunFly lowers it by 50 each step, so it
	/// passes zero after 40 steps and the spin reverses; setInfo and Active reset it to 2000.
	/// </summary>
	private int speedRotate = 2000;
	private GameObject arrowObj;
	
	
	private Vector3 speedValueTmp;
	
	/// <summary>
	/// Both fly vectors have a positive y, and moveRunFly multiplies them by a factor that keeps
	/// growing, so a flying character climbs until it leaves the top bound.
	/// </summary>
	private Vector3 speedFlyRightValue = new Vector3(0.5f,1f,0);
	private Vector3 speedFlyLeftValue = new Vector3(-0.5f,1f,0);

	private Vector3 addArrow = new Vector3(0,0.25f,-0.1f);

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
	/// Resets the flight values, the rotation and the tap lock before showing the character at
	/// posit. The first character activated while VisibleChArrow is true clears the flag and
	/// attaches the shared directArrow to itself. It keeps arrowObj non-null so that Enactive knows
	/// to release the arrow; every later character leaves arrowObj null.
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

	/// <summary>
	/// Detaches the arrow only when this character claimed it in Active, so an arrow attached to
	/// another character stays where it is.
	/// </summary>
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
		
		// The cooldown timer advances only while power is above zero. After the final hit drops
		// power to zero, playFlag stays true for good, and checkHit rejects every later tap.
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
		
		// Each character raycasts the first touch every frame, whatever its phase, so a held
		// finger calls checkHit repeatedly. The 0.2 s cooldown limits this to one scored hit per
		// interval.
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

		// The mouse is read only off Android and iOS, and only on the frame the button goes down.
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
		
		// Every character tests the same ray, so the collider must carry the friends tag and
		// belong to this very object; playFlag blocks taps while the cooldown runs.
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
						
			// Power drops after scoring, so each award uses the value from before the hit.
			power = power - 1;
			
			soundManager.playEffect(7);
			
			// On the final hit a particle burst appears and is removed after 0.5 s, and the bonus
			// is added. From the jump or idle state the fly side is random (Random.Range(0,2)
			// gives 0 or 1). A walking or running character flies toward the side it was heading.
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
				// A hit that is not final reverses a walking or running character and keeps its
				// gait; the jump and idle states stay unchanged.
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

		// The play area is y from guideLineY to guideLineY_H and x from guideLineX_L to guideLineX_R;
		// leaving it in any direction removes the character.
		if (transform.position.y>=guideLineY) {
			if (transform.position.y<=guideLineY_H) {
				
				if (transform.position.x>=guideLineX_L) {
					if (transform.position.x<=guideLineX_R) {

						// The bounds are checked before the per-state mover, so a flight that
						// carries the character out ends in destroy on the next step.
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
		// Finds the manager through the GameSlice object when the field is empty. The character is
		// removed from the manager before it is deactivated.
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
	/// The idle state sinks by speedValue each step until y reaches BOTTOM_Y, then snaps exactly
	/// onto it and picks a ground state. Random.Range with int bounds excludes the upper bound, so
	/// Range(2,6) gives 2 to 5: walk right, walk left, run right or run left, never a fly state.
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
	/// Speed grows by 0.1 each fixed step and scales the offset, so the distance per step grows
	/// linearly: at step 10 the move equals one unscaled step, and at step 20 it is twice that. The
	/// spin starts at 2000 degrees per second and falls by 50 each step.
	/// </summary>
	public void moveRunFly(){

		speed +=0.1f;
		speedRotate -= 50;

		if(state == STATE_FLY_RIGHT)
		{
			speedValueTmp = speedFlyRightValue * Time.deltaTime;
			transform.Rotate(new Vector3(0,speedRotate*Time.deltaTime,0));
			transform.position += speedValueTmp*speed;
		}
		else if(state == STATE_FLY_LEFT)
		{
			speedValueTmp = speedFlyLeftValue * Time.deltaTime;
			transform.Rotate(new Vector3(0,speedRotate*Time.deltaTime,0));
			transform.position += speedValueTmp*speed;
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
	/// Turns the model at 720 degrees per second toward 270 when heading right and toward 90 when
	/// heading left. eulerAngles wraps into 0 to 360, so the overshoot test is a range. For
	/// example, turning right from 0 with a 0.02 s step gives 345.6, 331.2 and so on; the first
	/// value at or below 270 (259.2) lies in (90, 270] and snaps to 270. Once the angle is exactly
	/// on target, the early return skips the turn.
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
		// state is set first so that move and endAni see the new value. Jump plays once and starts
		// endAni with the clip's length; the fly states play one of three random sound effects and
		// loop the idle clip while moveRunFly spins the model.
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
						soundManager.playEffect(20);
						break;
					case 1:
						soundManager.playEffect(14);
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
		// Waits out the jump clip's length. The state test means a character whose state changed
		// during the wait is not reset to idle.
		yield return new WaitForSeconds(sleep);
		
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
