/*
 * Makes a horizontal category strip draggable by touch or mouse and springs it back inside its
 * bounds when released. Start snaps the strip to the screen's left edge, records that x as the
 * right limit, derives the left limit from endPoint, and lowers the strip 0.17 units. Update feeds
 * raycast hits into checkHit, checkMove and checkRelease, which set TouchFlag and move the strip;
 * FixedUpdate pulls the strip back only while TouchFlag is clear. Once setFadeOut is called, input
 * stops and every child sprite fades instead.
 */
using UnityEngine;

public class CategoryController : MonoBehaviour {
    const string className = "CategoryController";
    const float pointValue = 10.30f;
    public Camera main;
    
    Color COLOR_SPEED = new Color(0, 0, 0, 1.5f);
    tk2dSprite sprite;
    bool flagFadeOut = false;
    
	Vector3 upPosit;
	Vector3 downPosit;

    /** 터치 */
    RaycastHit hit;
    Touch touch;
    Ray ray;
    float startPositX;
    float touchStartX;
    float touchMoveX;
    float touchGap;
    bool touchFlag = false;
    public bool TouchFlag {
        get {
            return touchFlag;
        }
        set {
            if(touchFlag != value) {
                touchFlag = value;
            }
        }
    }
    
    /** 카테고리들 */
    public GameObject[] categorys;
    
    /** 끝 지점 */
    public GameObject endPoint;
    Vector3 startPosit;
    Vector3 endPosit;
    Transform trans;
    float endPositX;
    
    void Start() {
        /** set y position */
        tk2dSprite spr = GetComponent<tk2dSprite>();
        
        /** 시작 지점 설정 */
        Vector3 posit = main.ScreenToWorldPoint(new Vector3(Screen.width * 0.0f, Screen.height * 0.0f, 0));
        // Screen point (0, 0) is the bottom-left corner, so only its x is used to put the strip's
        // x at the screen's left edge.
        transform.position = new Vector3(posit.x, transform.position.y, transform.position.z);
        upPosit   = transform.position;
        downPosit = upPosit + new Vector3(0, -0.17f, 0);
        
        startPosit = transform.position;
        endPosit   = endPoint.transform.position;
        startPositX = transform.position.x;
        Util.print(className, "startPositX::" + startPositX);
        
        trans = transform;
        
        /** 끝 지점 설정 */
        Vector3 lastPosit = main.ScreenToWorldPoint(new Vector3(Screen.width * 1.0f, Screen.height * 1.0f, 0));
        // Left limit, used negated in FixedUpdate; e.g. endPoint x 8, right screen edge x 3 and
        // start x -3 give 8 - 3 + 3 = 8, so the strip may slide left to x -8.
        endPositX = endPoint.transform.position.x - lastPosit.x - startPosit.x;

        // startPosit was saved before this move down, but only its x is used, so the lowered strip
        // still springs back to the same x.
        buildCategory();
    }

    void Update() {
        if(flagFadeOut) {
            fadeOut();
        } else {
            /** mobile touch */
            if(Input.touchCount > 0) {
                Touch t = Input.GetTouch(0);
                Ray ray = Camera.main.ScreenPointToRay(t.position);
                
                // Raycasts reach only pointValue units; a touch that misses ends the drag through
                // checkEnd.
                if(Physics.Raycast(ray, out hit, pointValue) == true) {
                    if(t.phase == TouchPhase.Began) {
                        checkHit(hit, ray);
                    }
                    else if(t.phase == TouchPhase.Moved) {
                            checkMove(hit, ray);
                    }
                    else if(t.phase == TouchPhase.Ended) {
                        checkRelease(hit, ray);
                    }
                }
                else {
                    checkEnd();
                }
            }
    
            
            /** destop touch */
            if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if(Input.GetMouseButtonDown(0)) {
                    if(Physics.Raycast(ray, out hit, pointValue) == true) {
                        checkHit(hit, ray);
                    } else {
                        checkEnd();
                    }
                }
                else if(Input.GetMouseButton(0)) {
                    if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, pointValue) == true) {
                        checkMove(hit, ray);
                    } else {
                        checkEnd();
                    }
                }
                else if(Input.GetMouseButtonUp(0)) {
                    if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, pointValue) == true) {
                        checkRelease(hit, ray);
                    } else {
                        checkEnd();
                    }
                }
            }
            
        }
    }

    void checkHit(RaycastHit hit, Ray ray) {
		if(hit.collider.tag.Equals("categorylist") && hit.collider.gameObject.transform == gameObject.transform) {
		    TouchFlag = true;
	        touchStartX = ray.GetPoint(pointValue).x;
	        // touchGap keeps the grabbed point under the finger: grabbing at x 2.0 with the strip
	        // at 0.5 gives a gap of 1.5, and moving to 1.0 puts the strip at -0.5.
	        touchGap    = touchStartX - trans.position.x;
		}
    }

    void checkMove(RaycastHit hit, Ray ray) {
		if(hit.collider.tag.Equals("categorylist") && hit.collider.gameObject.transform == gameObject.transform) {
            TouchFlag = true;
            touchMoveX = ray.GetPoint(pointValue).x;
            trans.position = new Vector3(touchMoveX - touchGap, trans.position.y, trans.position.z);
		}
    }

    void checkRelease(RaycastHit hit, Ray ray) {
		if(hit.collider.tag.Equals("categorylist") && hit.collider.gameObject.transform == gameObject.transform) {
            TouchFlag = false;
		}
    }
    
    void checkEnd() {
        TouchFlag = false;
    }

    /** 끝에는 원상복구 시킨다 */
    void FixedUpdate() {
        // While a finger holds the strip it may go past either limit; on release it moves back 2
        // units per second and is clamped so it never overshoots the limit.
        if(TouchFlag == false) {
            if(trans.position.x > startPosit.x) {
                // In FixedUpdate Time.deltaTime is the fixed step, so with 0.02 s each step moves
                // 0.04 units.
                trans.position = new Vector3(trans.position.x - Time.deltaTime * 2, trans.position.y, trans.position.z);
                if(trans.position.x <= startPosit.x) {
                    trans.position = new Vector3(startPosit.x, trans.position.y, trans.position.z);
                }
            }
            else if(trans.position.x < -endPositX) {
                trans.position = new Vector3(trans.position.x + Time.deltaTime * 2, trans.position.y, trans.position.z);
                if(trans.position.x >= -endPositX) {
                    trans.position = new Vector3(-endPositX, trans.position.y, trans.position.z);
                }
            }
        }
    }
    
    /** fade out */
    public void fadeOut() {
        tk2dSprite[] list = GetComponentsInChildren<tk2dSprite>();
        
        if(list == null || list.Length <= 0) {
            return;
        }
        
        for(int i = 0; i < list.Length; i++) {
            sprite = list[i].GetComponent<tk2dSprite>();
            // COLOR_SPEED has only an alpha part, so colors keep their RGB and alpha falls by 1.5
            // per second, reaching zero from 1 in about 0.67 s.
            sprite.color -= COLOR_SPEED * Time.deltaTime;
        }
    }
    
    /** set flag fadeOut */
    public void setFadeOut() {
        flagFadeOut = true;
    }
    
    /** Category를 배치한다 */
    public void buildCategory() {
        gameObject.transform.position = downPosit;
    }
}
