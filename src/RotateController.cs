/*
 * Spins this object around z every frame and lets a tap or click on it toggle a fast mode, which
 * also changes the particle emitter. Update raycasts up to 30 units from touch 0, or from the
 * mouse when there is no touch, and passes the hit to touchBegan, touchMove or touchEnd by phase.
 * Only touchBegan acts, and only when the hit collider is on this object.
 */
using UnityEngine;

public class RotateController : MonoBehaviour {

	private const int emissionValue1 = 10;
	private const int emissionValue2 = 30;
		
	public float rotateValue;
	public GameObject particle;

	private bool fastMode;
	
	private RaycastHit hit;
	
	void Start () {
		fastMode = false;
	}

	void Update () {
		// fastMode doubles the speed: with rotateValue 90 it turns 180 degrees a second instead of 90.
		if(fastMode){
			transform.Rotate(0, 0, rotateValue * Time.deltaTime * 2);		
		}else{
			transform.Rotate(0, 0, rotateValue * Time.deltaTime);		
		}
		
		// Touch takes priority: while any finger is down, the mouse branches are skipped for that
		// frame, and a touch that hits nothing within 30 units is ignored.
		if(Input.touchCount > 0){
			Touch t = Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(t.position);
			if (Physics.Raycast(ray, out hit, 30)){
				if(t.phase == TouchPhase.Began){
					touchBegan(hit);
				}else if(t.phase == TouchPhase.Moved){
					touchMove(hit);
				}else if(t.phase == TouchPhase.Ended){
					touchEnd(hit);
				}
			}
		}else if(Input.GetMouseButtonDown(0)){
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 30)){
				touchBegan(hit);
			}			
		}else if(Input.GetMouseButton(0)){
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 30)){
				touchMove(hit);
			}			
		}else if(Input.GetMouseButtonUp(0)){
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 30)){
				touchEnd(hit);
            }			
        }
    }
	
	public void touchBegan(RaycastHit hit){
		// Only a hit on this object's own collider toggles the mode; hits on other colliders are
		// ignored.
		if(hit.collider.gameObject.transform.Equals(transform)){
			
			// Leaving fast mode sets emission back to 30 with random rotation; entering it sets 10
			// without.
			if(fastMode){
				
				if(particle != null){
					particle.particleEmitter.minEmission = emissionValue2;
					particle.particleEmitter.maxEmission = emissionValue2;
					particle.particleEmitter.rndRotation = true;
				}
				
				fastMode = false;
			}else{
				
				if(particle != null){
					particle.particleEmitter.minEmission = emissionValue1;
					particle.particleEmitter.maxEmission = emissionValue1;
					particle.particleEmitter.rndRotation = false;
				}
				
				fastMode = true;
			}
		}
	}

	public void touchMove(RaycastHit hit){
		if(hit.collider.gameObject.transform.Equals(transform)){
			
		}		
	}

	public void touchEnd(RaycastHit hit){
		if(hit.collider.gameObject.transform.Equals(transform)){
			
		}		
	}
}
