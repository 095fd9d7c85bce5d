/*
 * Drives one pancake on a cooking line. It tracks a cooking state, which picks the cake texture,
 * and an animation state, which blocks new taps while a flip or fall plays. Taps and clicks are
 * raycast every frame, and an idle hit on this cake's own collider starts a flip: a sound, a call
 * to the scene manager, and an up-and-back bounce made of two chained iTween moves. Each iTween
 * step reports back through itweenComplete with its animation id as a string, and that callback
 * starts the next step or returns the cake to ANI_NONE, re-enabling taps.
 */
using UnityEngine;

public class CakeMainController : MonoBehaviour {
    const string className = "CakeMainController";

    /** 상태 */
    public const int INIT            = 0;
    public const int START           = 1;
    public const int COOK_LEVEL1     = 2;
    public const int COOK_LEVEL2     = 3;
    public const int COOK_LEVEL3     = 4;
    public const int SUCCESS         = 5;
    public const int FAIL            = 6;
    public const int FALL            = 7;
    
    /** 애니메이션 상태 */
    public const int ANI_NONE        = -1;
    public const int ANI_START       = 0;                   /** 시작한다 */
    public const int ANI_TURN_OVER   = 1;                   /** 뒤집는다 */
    public const int ANI_LEVELUP2    = 2;                   /** 레벨업2 */
    public const int ANI_LEVELUP3    = 3;                   /** 레벨업3 */
    public const int ANI_SUCCESS     = 4;                   /** 성공한다 */
    public const int ANI_FAIL        = 5;                   /** 실패한다 */
    public const int ANI_FALL        = 6;                   /** 떨어진다 */
    public const int ANI_FALL_SHAKE  = 7;                   /** 떨어지면서 흔들린다 */

    public const int LINE_1          = 0;                   /** LINE 1 */
    public const int LINE_2          = 1;                   /** LINE 2 */
    public const int LINE_3          = 2;                   /** LINE 3 */
    
    int state;	
    public GameObject cake;
    /// <summary>
    /// Indexed 0 for START, 1 for COOK_LEVEL2 and 2 for COOK_LEVEL3, so it needs at least three
    /// textures.
    /// </summary>
    public Texture2D[] mapCake;
    float time;
    float timeMax = 10.0f; 
    
	/** 라인 ID */
	int lineID;
	/// <summary>
	/// True while the front faces up; each flip plays turn_back or turn_front by this flag and then
	/// inverts it.
	/// </summary>
	bool frontFlag = true;
	
	/** 상태 */
	int aniState;
	
	/** anitmation position & quaternion */
	Vector3 addMoveTurnOver;
	Quaternion startQuaternion;
	Quaternion startCakeQuaternion;

    MainSceneManager gameManager;
    SoundMainManager soundManager;
	
	/** Start */
	void Start() {
	    /** 게임매니저 */
        gameManager = GameObject.Find("game").gameObject.GetComponent<MainSceneManager>();
        
        /** 사운드 매니저 */
        soundManager = GameObject.Find("game").GetComponent<SoundMainManager>();
        
        /** 초간조 설정 */
        startQuaternion     = transform.rotation;
        startCakeQuaternion = cake.transform.rotation;

	    /** 시간 초기화 */
	    time = 0.0f;
	
        /** transform */
        cake.renderer.materials[0].SetTexture("_MainTex", mapCake[0]);
        
        // ActiveCake sets START and texture 0, then setState(COOK_LEVEL2) switches to texture 1,
        // so a new cake begins tappable at level 2.
        aniState = ANI_NONE;
        ActiveCake(transform.position);
        setState(COOK_LEVEL2);
	}
	
    /** get line id */
    public int getLineID() {
        return lineID;
    }
	
    /** set info */
    public void setInfo(Vector3 posit, int ID) {
        transform.position = posit;
        lineID = ID;
    }

    /** 팬 케이크를 활성화 */
	public void ActiveCake(Vector3 posit) {
	    // Resets time, state, scale, facing and both rotations so a deactivated cake can be shown
	    // again as new.
	    time = 0;
        setState(START);

	    /** 활성화 */
		gameObject.transform.gameObject.SetActiveRecursively(true);
		
		/** 초깃값 설정 */
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		frontFlag = true;
		transform.rotation = startQuaternion;
		cake.transform.rotation = startCakeQuaternion;
	}
	
	/** 팬 케이크를 비활성화 */
	public void EnactiveCake() {
		/** 비활성화 */
		gameObject.transform.gameObject.SetActiveRecursively(false);
		// Rotation is cleared to identity here and put back to the stored start rotation by
		// ActiveCake.
		transform.rotation = Quaternion.identity;
	}

	/** update */
	void Update () {
	    RaycastHit outHit;
	    
	    // Touch input takes priority; the mouse branches run only when no finger is down, and only
	    // one of press, hold or release is handled per frame.
	    if(Input.touchCount > 0) {
	        Touch t = Input.GetTouch(0);
	        Ray ray = Camera.main.ScreenPointToRay(t.position);
	        
	        // Every cake runs this with the same ray, so the handlers check that the hit collider
	        // is this object's own.
	        if(Physics.Raycast(ray, out outHit, 100.0f) == true) {
	            /** 터치 */
	            if(t.phase == TouchPhase.Began) {
	                touchBegan(outHit);
	            }
	            /** 터치 이동 */
	            else if(t.phase == TouchPhase.Moved) {
	                touchMove(outHit);
	            }
	            /** 터치 취소 */
	            else if(t.phase == TouchPhase.Ended) {
	                touchEnd(outHit);
	            }
	        }
	    }
	    else if(Input.GetMouseButtonDown(0)) {
	        if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out outHit, 100.0f) == true) {
                touchBegan(outHit);
	        }
	    }
	    else if(Input.GetMouseButton(0)) {
	        if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out outHit, 100.0f) == true) {
                touchMove(outHit);
            }
	    }
	    else if(Input.GetMouseButtonUp(0)) {
	        if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out outHit, 100.0f) == true) {
                touchEnd(outHit);
	        }
	    }
	    else {
	    }
	}
	
	/** touch began */
    public void touchBegan(RaycastHit hit) {
	// Flips only when the hit object is tagged pancake, is this cake, no animation is running, and
	// the state is COOK_LEVEL1 or COOK_LEVEL2.
	if(hit.collider.tag.Equals("pancake") && hit.collider.gameObject.transform.Equals(transform) && aniState == ANI_NONE) {
	        if(state == COOK_LEVEL1) {
                setAniState(ANI_TURN_OVER);
	        }
	        else if(state == COOK_LEVEL2) {
	            setAniState(ANI_TURN_OVER);
	        }
	        else if(state == COOK_LEVEL3) {
	        }
	    }
    }
    
    /** touch move */
    public void touchMove(RaycastHit hit) {
        if(hit.collider.tag.Equals("pancake") && hit.collider.gameObject.transform.Equals(transform)) {
	    }
    }
	
	/** touch release */
	public void touchEnd(RaycastHit hit) {
	    if(hit.collider.tag.Equals("pancake")) {
	        if(hit.collider.gameObject.transform.Equals(transform)) {
	        
	        }
        }
        else {
            
        }
	}
	
	/** set state */
	public void setState(int cakeState) {
	    // For INIT, COOK_LEVEL1, SUCCESS and FAIL only the stored value changes.
	    state = cakeState;
	    switch(state) {
	        case INIT:
	            break;
	        case START:
	            Util.print(className, "setState:START:");
                cake.renderer.materials[0].SetTexture("_MainTex", mapCake[0]);
	            break;
	        case FALL:
	            Util.print(className, "setState:FALL:");
                // Falling starts a half-second move to y 0.6 whose completion sends ANI_FALL to
                // itweenComplete, which shakes the cake and then settles it at COOK_LEVEL1.
                iTween.MoveTo(gameObject, iTween.Hash("y", 0.6f, "time", 0.5f, "delay", 0, "easeType", "easeInOutBack",
			                                                      "onComplete", "itweenComplete", "onCompleteParams", "" + ANI_FALL));
	            break;
	        case COOK_LEVEL1:
	            break;
	        case COOK_LEVEL2:
	            Util.print(className, "setState:COOK_LEVEL2:");
                cake.renderer.materials[0].SetTexture("_MainTex", mapCake[1]);
	            break;
	        case COOK_LEVEL3:
	            Util.print(className, "setState:COOK_LEVEL3:");
                cake.renderer.materials[0].SetTexture("_MainTex", mapCake[2]);
	            break;
	        case SUCCESS:
	            break;
	        case FAIL:
	            break;
	    }
	}
	
	public void setAniState(int aniID) {
	    aniState = aniID;
        switch(aniState) {
            case ANI_START:
                break;
            case ANI_TURN_OVER:
                soundManager.playEffect(SoundMainManager.EFFECT_MAIN_TOUCH);
                
                gameManager.playSuccessAni();

                // The rise is a random 0.4 to 0.8 units; for example 0.6 up over 0.25 s, then the
                // callback moves it 0.6 down.
                addMoveTurnOver = new Vector3(0.0f, Random.Range(0.4f, 0.8f), 0.0f);
                iTween.MoveAdd(gameObject, iTween.Hash("amount", addMoveTurnOver, "easeType", "easeOutQuint", "time", 0.25, "delay", 0,
		            "onComplete", "itweenComplete", "onCompleteParams", "" + ANI_TURN_OVER));
	            
                if(frontFlag) {
                    cake.animation.Play("turn_back");
                    frontFlag = false;
                }
                else {
                    cake.animation.Play("turn_front");
                    frontFlag = true;
                }
                
                break;
            case ANI_LEVELUP2:
                break;
            case ANI_LEVELUP3:
                break;
            case ANI_SUCCESS:
                break;
            case ANI_FAIL:
                break;
        }
	}
	
	/** itween success callback */
	public void itweenComplete(string id) {
	    Util.print(className, "itweenComplete::" + id);
	    // The id arrives as the string built from an animation constant, e.g. "1" for
	    // ANI_TURN_OVER or "-1" for ANI_NONE, so it must parse as an integer.
	    int idValue = int.Parse(id);
        switch(idValue) {
            case ANI_NONE:
                setAniState(ANI_NONE);
                break;
            case ANI_FALL:
                iTween.ShakePosition(gameObject, iTween.Hash("x", 0.01f, "y", 0.03f, "z", 0.01f, "time", 0.2f, "delay", 0,
                    "onComplete", "itweenComplete", "onCompleteParams", "" + ANI_FALL_SHAKE));
                break;
            // End of a fall: the cake is back at cooking level 1 and idle, so it can be tapped
            // again.
            case ANI_FALL_SHAKE:
                setState(COOK_LEVEL1);
                setAniState(ANI_NONE);
                break;
            // Second half of a flip: moving back by the negated offset returns the cake to where
            // it started, and its completion id ANI_NONE clears the animation state.
            case ANI_TURN_OVER:
                iTween.MoveAdd(gameObject, iTween.Hash("amount", -addMoveTurnOver, "easeType", "easeInQuint", "time", 0.25, "delay", 0,
	                                                       "onComplete", "itweenComplete", "onCompleteParams", "" + ANI_NONE));
                break;
        }
	}
}
