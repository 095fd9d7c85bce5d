/*
 * Runs one tappable character through a small state machine. setInfo starts it jumping, the end of
 * the jump clip switches it to idle, and idle drops it to BOTTOM_Y and picks a random walk or run.
 * Each accepted tap scores by remaining power and reverses the walk or run, and the last tap sends
 * it flying sideways with a random sound. Leaving the play area calls destroy, which reports to
 * GameSliceManager and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class ElController : CharacterController {
	private const string className = "ElController";
	
	// 애니메이션 정보
	private const string ANI_IDLE = "el@idle";
	private const string ANI_JUMP = "el@jump";
	private const string ANI_RUN = "el@run";
	private const string ANI_BACK = "el@tripping_back";
	private const string ANI_FRONT = "el@tripping_front";
	private const string ANI_WALK = "el@walking";


	// 상태 변수 정의
	private const int STATE_NONE = -1;
	
	/// <summary>
	/// Walk and run states are adjacent values, so moveDrop can pick one of 2 to 5 with a single
	/// Random.Range.
	/// </summary>
	private const int STATE_START_JUMP = 0;
	private const int STATE_START_IDLE = 1;
	
	private const int STATE_WALK_RIGHT = 2;
	private const int STATE_WALK_LEFT = 3;
	private const int STATE_RUN_RIGHT = 4;
	private const int STATE_RUN_LEFT = 5;
	
	/// <summary>
	/// Fly states are entered only by the final tap; move then drives them through moveRunFly until
	/// the character leaves the play area.
	/// </summary>
	private const int STATE_FLY_RIGHT = 6;
	private const int STATE_FLY_LEFT = 7;
	
	
	// 점수 이펙트 보정값
	private Vector3 addScore = new Vector3(0.0f, 0.0f, -0.2f);
	
	// 상태 - 뜰 장소
	private const float BOTTOM_Y = 0.286737f;

	// 터치 클릭 유지 시간
	private const float timeMax = 0.2f;
	
	// 에너미 파워 최대치
	private const int powerMax = 7;
	
	// 에너미 성공시 점수
	private const int successScore = 10;
	
	// 에너미 점수
	private int[] scores = new int[]{5, 5, 4, 4, 3, 3, 2, 2, 1, 1, 1};
	
	// 에너미 파워
	private int power = 3;

	// 회전값
	private int speedRotate = 2000;

	
	// 애니메이션
	public GameObject chObj;
	
	private RaycastHit hit;

	// 터치 시간
	private float time;
	
	// 날라갈 때 효과
	public GameObject particle;
	public GameObject scoreEffect;
	/// <summary>
	/// Growing multiplier for the fly motion; Active and setInfo(Transform, int) reset it to zero.
	/// </summary>
	private float speed;

	// 방향 바뀐 상태 유니티에서 조정
	private bool changeDirect;

	/// <summary>
	/// Set only while this character holds the shared directArrow marker, so Enactive knows whether
	/// to hide it.
	/// </summary>
	private GameObject arrowObj;
	
	// 0 - Jump
	// 1 - Idle
	// 2 - Walk Right
	// 3 - Walk Left
	// 4 - Run Right
	// 5 - Run Left
	

	private Vector3 speedValueTmp;
	private Vector3 addArrow = new Vector3(0.0f, 0.7f, -0.1f);


	// 초기 위치 설정
	public override void setInfo(int id){
		this.ChID = id;
	}
	
	public override void setInfo(Transform trans, int id){

		transform.rotation = trans.rotation;
		this.ChID = id;
		// Full power means seven taps: taps score scores[7]..scores[1], that is 2,2,3,3,4,4,5 for
		// power 7 to 1.
		power = powerMax;
		
		changeDirect = false;
		speed = 0;
		speedRotate = 2000;
		setAniState(0);
	}
	
	// 캐릭터 사용 시작
	public override void Active(Vector3 posit){
		// 캐릭터 활동 개시
		speed = 0.0f;
		speedRotate = 2000;
		transform.gameObject.SetActiveRecursively(true);
		transform.position = posit;
		transform.rotation = Quaternion.identity;
		playFlag = false;
		
		// VisibleChArrow is cleared here, so only the first character activated while it is set
		// gets the arrow.
		if(gameManager.VisibleChArrow){
			gameManager.VisibleChArrow = false;
			arrowObj = GameObject.Find("directArrow");
			ArrowController ac = arrowObj.GetComponent<ArrowController>();
			ac.setObject(gameObject, addArrow);
		}else{
			arrowObj = null;
		}
	}

	// 캐릭터 사용 시작
	public override void Active(Transform trans){
		Active(trans.position);
		
	}
	
	// 캐릭터 사용 종료
	public override void Enactive(){
		transform.gameObject.SetActiveRecursively(false);
		transform.rotation = Quaternion.identity;
		
		// Only the character that took the arrow hides it; setObject(null) sends the arrow back to
		// its hide position.
		if(arrowObj != null){
			arrowObj = GameObject.Find("directArrow");
			ArrowController ac = arrowObj.GetComponent<ArrowController>();
			ac.setObject(null, addArrow);
		}
	}

	void Update () {
		// 터치 대기 중일 때,
		if(playFlag && power > 0){
			time += Time.deltaTime;
			if(time >= timeMax){
				time = 0;
				playFlag = false;
			}
		}
		
		// This raycast runs every frame a finger is down, not only at touch start, so a held touch
		// on the character counts again each time the 0.2 s lock lapses.
		if (Input.touchCount > 0) {
			var touch = Input.GetTouch(0);
			var ray = Camera.main.ScreenPointToRay(touch.position);

			if (Physics.Raycast(ray, out hit, 100)){
				checkHit(hit);
			}
		}

		// Mouse clicks are read only off Android and iPhone, and only on the button-down frame.
		if (Application.platform != RuntimePlatform.Android
		    && Application.platform != RuntimePlatform.IPhonePlayer) {
		
			if (Input.GetMouseButtonDown(0)) {
			
				var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 100)){
					checkHit(hit);
				}
			}
		}
	}
	
	private void checkHit(RaycastHit hit){
		Util.print(className , "checkHit()");
		// Every character receives every hit, so it acts only when the ray struck its own object
		// and that object has the tag friends.
		if(hit.collider.tag.Equals("friends") && hit.collider.gameObject.transform == gameObject.transform){
			// 제스처가 이루어진 적이 없을 경우.
			if(playFlag == false) {
				playFlag = true;
				
				// 성공 점수 효과
				GameObject effect = (GameObject) Instantiate(scoreEffect, transform.position + addScore, scoreEffect.transform.rotation);
				if(effect != null){
					ScoreEffect scoreLabel = effect.GetComponent<ScoreEffect>();
					if(scoreLabel != null){
						// The label shows scores[power] before the decrement, the same value
						// plusScore adds below; with power 7 that is scores[7] = 2.
						scoreLabel.setInfo(scores[power]);
					}
				}
				
				if(gameManager == null) {
					gameManager = GameObject.Find("GameSlice").gameObject.GetComponent<GameSliceManager>();
				}
				
				// 점수 증가
				if(power > 0){
					gameManager.plusScore(scores[power]);
				}

				power--;

				soundManager.playEffect(7);

				// The tap that takes power to 0 scores scores[1] = 5 plus the successScore bonus
				// of 10. It also spawns a particle that is removed after 0.5 s, then starts the
				// fly.
				if(power <= 0){
					Destroy(Instantiate(particle, transform.position + addScore, particle.transform.rotation), 0.5f);

					// 타격 성공 점수 획득
					gameManager.plusScore(successScore);

					// With int bounds, Random.Range excludes the upper bound, so randomS is 0 or
					// 1. From jump or idle the fly side is random; otherwise it keeps the current
					// heading.
					int randomS = Random.Range(0, 2);
					switch(state){
					case STATE_START_JUMP:
					case STATE_START_IDLE:
						if(randomS == 0){
							setAniState(STATE_FLY_RIGHT);
						}else if(randomS == 1){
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
				}else{
					// Taps before the last one flip a walk or run to the opposite direction; jump
					// and idle are left unchanged.
					switch(state){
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
			
	}
	
	
	
	void FixedUpdate () {
		move();
	}
	
	// 상태에 따른 이동
	private void move() {
		// The character stays alive only inside x guideLineX_L to guideLineX_R and y guideLineY to
		// guideLineY_H; any other position falls through to destroy.
		if(transform.position.y >= guideLineY){
			if(transform.position.y <= guideLineY_H){
				if(transform.position.x >= guideLineX_L){
					if(transform.position.x <= guideLineX_R){
						switch(state){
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
						return;
					}
				}
			}
		}
		
		destroy();
	}
	
	
	
	// 물체 파괴. 파괴할 필요가 없을 땐 Enactive 호출
	public override void destroy(){
		if(gameManager == null) {
			gameManager = GameObject.Find("GameSlice").gameObject.GetComponent<GameSliceManager>();
		}
		
		// Reports the removal to GameSliceManager first, then deactivates through Enactive, which
		// also releases the arrow.
		gameManager.deleteCharacter(transform);
		Enactive();
	}
	
	public void moveFly() {
		speedValueTmp = speedValue * Time.deltaTime;
		transform.position += speedValueTmp;
	}

	/// <summary>
	/// The jump state moves the character down at 0.4 units per second.
	/// </summary>
	public void moveJump() {
		speedValueTmp = speedJumpValue * Time.deltaTime;
		transform.position -= speedValueTmp;
	}

	public void moveDrop(){
		speedValueTmp = speedValue * Time.deltaTime;
		transform.position -= speedValueTmp;
		// The character falls at 3 units per second. On reaching BOTTOM_Y it is clamped there and
		// given state 2, 3, 4 or 5, because the upper bound 6 is excluded.
		if(transform.position.y <= BOTTOM_Y){
			transform.position = new Vector3(transform.position.x, BOTTOM_Y, transform.position.z);

			setAniState(Random.Range(STATE_WALK_RIGHT, STATE_RUN_LEFT + 1));
		}
	}
	
	public void moveWalk() {
		speedValueTmp = speedWalkValue * Time.deltaTime;
		if(state == STATE_WALK_RIGHT){			
			transform.position += speedValueTmp;
		}else if(state == STATE_WALK_LEFT){			
			transform.position -= speedValueTmp;
		}		
		moveTurn();
	}
	
	public void moveRunFly() {
		// Both change once per FixedUpdate step. After 10 steps speed is 1.0, so sideways motion
		// is 1 unit per second. After 40 steps speedRotate has fallen from 2000 to 0, and the spin
		// then reverses.
		speed += 0.1f;
		speedRotate -= 50;

		speedValueTmp = speedRunValue * Time.deltaTime;
		
		transform.Rotate(new Vector3(0, speedRotate * Time.deltaTime, 0));

		if(state == STATE_FLY_RIGHT){			
			transform.position += speedValueTmp * speed;
		}else if(state == STATE_FLY_LEFT){			
			transform.position -= speedValueTmp * speed;
		}
	}
	
	public void moveRun() {
		speedValueTmp = speedRunValue * Time.deltaTime;
		
		if(state == STATE_RUN_RIGHT){			
			transform.position += speedValueTmp;
		}else if(state == STATE_RUN_LEFT){			
			transform.position -= speedValueTmp;
		}
		
		moveTurn();
	}
	
	/// <summary>
	/// Turns the model at 720 degrees per second, toward yaw 270 for right-moving states and toward
	/// 90 for left-moving ones. It snaps to the target once the angle passes into the half-circle
	/// that ends there. For example, facing 0 and walking right, a 0.02 s step takes off 14.4
	/// degrees until yaw drops to 270.
	/// </summary>
	public void moveTurn(){
		switch (state) {
			case STATE_WALK_RIGHT:
			case STATE_RUN_RIGHT:
				if(transform.eulerAngles.y == 270.0f){
					// 조각을 아님.
				}else{
					transform.Rotate(new Vector3(0, -720 * Time.deltaTime, 0));
					
					if(transform.eulerAngles.y > 90.0f && transform.eulerAngles.y <= 270.0f){
						transform.eulerAngles = new Vector3(0, 270.0f, 0);
					}
				}
				break;
			case STATE_WALK_LEFT:
			case STATE_RUN_LEFT:
				if(transform.eulerAngles.y == 90.0f){
					// 조각을 아님.
				}else{
					transform.Rotate(new Vector3(0, 720 * Time.deltaTime, 0));
					
					if(transform.eulerAngles.y < 270.0f && transform.eulerAngles.y >= 90.0f){
						transform.eulerAngles = new Vector3(0, 90.0f, 0);
					}
				}
				break;
		}
	}
	
	public void setAniState(int ch_state){

		state = ch_state;

		switch (state) {
		case STATE_START_JUMP:
			chObj.animation.wrapMode = WrapMode.Once;
			chObj.animation.CrossFade (ANI_JUMP);
			// After the jump clip's length, endAni moves to idle, which drops to BOTTOM_Y and
			// picks a walk or run.
			StartCoroutine(endAni(chObj.animation[ANI_JUMP].length));
			Util.print(className, "endAni call");
			break;
				
		case STATE_START_IDLE:
			chObj.animation.wrapMode = WrapMode.Loop;
			chObj.animation.CrossFade (ANI_IDLE);
			break;

		case STATE_WALK_RIGHT:
		case STATE_WALK_LEFT:
			chObj.animation.wrapMode = WrapMode.Loop;
			chObj.animation.CrossFade (ANI_WALK);
			break;
				
		case STATE_RUN_RIGHT:
		case STATE_RUN_LEFT:
			chObj.animation.wrapMode = WrapMode.Loop;
			chObj.animation.CrossFade (ANI_RUN);
			break;

		case STATE_FLY_RIGHT:
		case STATE_FLY_LEFT:
			// 배경 소리
			switch(Random.Range(0, 3)){
			case 0:
				soundManager.playEffect(20);
				break;
			case 1:
				soundManager.playEffect(16);
				break;
			case 2:
				soundManager.playEffect(17);
				break;
			}
				
			chObj.animation.wrapMode = WrapMode.Loop;
			chObj.animation.CrossFade (ANI_IDLE);
			break;
		}
	}


	private IEnumerator endAni(float sleep){
		yield return new WaitForSeconds(sleep);
		// Only a character still in the jump state when the clip ends moves to idle; if a tap has
		// already changed the state, nothing happens.
		switch(state){
		case STATE_START_JUMP:
			Util.print(className, "endAni sleep:" + sleep);
			setAniState(STATE_START_IDLE);
			break;
		case STATE_WALK_RIGHT:
			break;
		case STATE_WALK_LEFT:
			break;
		}
	}
}
