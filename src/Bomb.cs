using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour {
	private const string className = "Bomb";
	
	// 의도된 방향
	private const float guideLineY = -0.1f;
	private const float guideLineX_R = 3.0f;	
	private const float guideLineX_L = 0.0f;

	// 여유 시작 시간
	private const float startTimeMax = 1.0f;
	
	private Vector3 addPositParticle = new Vector3(0, 0, -0.1f);
	
	
	private bool playFlag;
	
	private RaycastHit hit;
	
	private SoundSliceManager soundManager;
	private GameSliceManager gameManager;
	private int moveStep;

	// 회전 변환값
	private int rotateValue = 90;
	private tk2dSprite spriteFruit;
	
	// 투척 시작 시간
	private float startTime;
	
	// 파워변환값
	private Vector3 powerValue = new Vector3(0.0f, 0.0f, 0.0f);


	// 시작 위치 보정값
	private Vector3 addPosit = new Vector3(0, 0, 0.2f);
	
	// 초기 위치 설정
	public void setInfo(Vector3 posit){
		// Every setInfo overload ends here, so the z offset of 0.2 is always added to the given
		// position.
		transform.position = posit + addPosit;
	}
	
	// 초기 위치와 회전 값 설정.
	public void setInfo(Vector3 posit, int rotation, Vector3 power){
		this.rotateValue = rotation;
		this.powerValue = power;
		
		setInfo(posit);
	}
	
	// 초기 위치와 회전 값 설정
	public void setInfo(Transform trans){
		transform.rotation = trans.rotation;
		setInfo(trans.position);
	}
	
	// 초기 위치와 회전 값 설정
	public void setInfo(Transform trans, int rotation, Vector3 power){
		this.rotateValue = rotation;
		this.powerValue = power;
		transform.rotation = trans.rotation;
		setInfo(trans.position);
	}
	// 사용 시작
	public void ActiveBomb(Vector3 posit){
		transform.gameObject.SetActiveRecursively(true);
		playFlag = false;
		startTime = Time.time;
	}
	
	// 사용 시작
	public void ActiveBomb(Transform trans){
		ActiveBomb(trans.position);
	}
	
	// 사용 종료
	public void EnactiveBomb(){
		transform.gameObject.SetActiveRecursively(false);
		transform.rotation = Quaternion.identity;
	}
	
	// Use this for initialization
	void Start () {
		startTime = Time.time;
		
		playFlag = false;
		
		soundManager = GameObject.Find("GameSlice").gameObject.GetComponent<SoundSliceManager>();
		gameManager = GameObject.Find("GameSlice").gameObject.GetComponent<GameSliceManager>();
	}
	
	// Update is called once per frame
	void Update () {
		// 게임이 종료한 상태일때 함수 종료
		if(gameManager.getGameState() != 1){
			return;
		}

		// Collider가 없으면 동작하지 않음
		if (Input.touchCount > 0) {
			var touch = Input.GetTouch(0);
			var ray = Camera.main.ScreenPointToRay(touch.position);

			if (Physics.Raycast(ray, out hit, 100)){
				checkHit(hit);
			}
		}

		// Mouse clicks are read only off Android and iPhone, where touches are not duplicated as
		// clicks.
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
	
	
	
	void FixedUpdate () {
		move();
	}
	
	// Input의 입력에 따른 물체의 이동
	private void move() {
		// GUIDELINE 아래로 내려가지 않았는지 체크
		if(transform.position.y >= guideLineY){
			
			// X축 방향이 시연장 위에 있는지 체크
			if((transform.position.x >= guideLineX_L && transform.position.x <= guideLineX_R) || Time.time - startTime < startTimeMax){

				// 투척 중
				Vector3 addMovePosit;
				
				// 에너미가 상승 중
				if(powerValue.y > 0){
					addMovePosit = (powerValue * Time.deltaTime);
					
					// 감소
					if(powerValue.y > 0.01f){
						powerValue = new Vector3(powerValue.x * 0.95f, powerValue.y * 0.9f, powerValue.z);
					}else {
						powerValue = new Vector3(powerValue.x, -powerValue.y, powerValue.z);
					}
				// 에너미가 하강 중
				}else{
					// While falling, speed grows each step: x by 5%, y by 20%, so the bomb
					// accelerates downward until it passes guideLineY.
					addMovePosit = (powerValue * Time.deltaTime);
					powerValue = new Vector3(powerValue.x * 1.05f, powerValue.y * 1.2f, powerValue.z);
				}
				
				transform.position = transform.position + addMovePosit;
				transform.Rotate(0.0f, 0.0f, rotateValue * Time.deltaTime);
			}else{
				destroy();
			}
		}else{
			destroy();
		}
	}
	
	private void moveNormal() {
		
	}
	
	private void checkHit(RaycastHit hit){
		Util.print(className, "checkHit() bomb!!!!!");
		if(hit.collider.tag.Equals("bomb") && hit.collider.gameObject.transform == gameObject.transform){
			Util.print(className, "bomb!!!!!");
			
			// playFlag keeps the sound to one play until ActiveBomb or rotateEnd resets it;
			// destroy and touchBomb run on every hit.
			if(playFlag == false){
				playFlag = true;
				soundManager.playEffect(SoundSliceManager.EFFECT_POOP2);
			}
			// Position is read after destroy; EnactiveBomb resets only rotation, so the position
			// passed on is unchanged.
			destroy();
			gameManager.touchBomb(transform.position);
		}
	}
	
	private IEnumerator playSound(int id){
		yield return new WaitForSeconds(0.1f);
		soundManager.playSound(id);
	}
	
	//=====================================
	// Call-Back Function
	
	public void moveComplete(string index){
		Util.print(className, "moveComplete()" + index);
		int moveNum = int.Parse(index);
	}
	
	public void rotateEnd(){
		playFlag = false;
	}

	//=====================================
	// Access to GameManager Function
	
	// 물체 파괴
	public void destroy(){
		iTween.Stop(this.gameObject);
		gameManager.deleteBomb(transform);
		EnactiveBomb();
	}
}
