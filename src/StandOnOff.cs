/*
 * Toggles a scene between lit and dark when this object is clicked, or touched through the
 * othoCamerabg camera. Each tap crossfades this object's switch animation. Through setDark it
 * shifts dark1 by -10 on x, dims mylight, plays tom's animation and a sleep sound chosen by the
 * stored gender. The next tap undoes these changes. The first tap also stops the looping idle and
 * starts the star particles and the alnotia animation.
 */
using UnityEngine;

public class StandOnOff : MonoBehaviour {
	public bool stand = true;
	private Vector3 dark1Origin = new Vector3();
	private RaycastHit hit;
	private Ray ray;
	public Transform dark1;
	private Camera cam;
	public GameObject particle_star;
	public GameObject alnotia;
	public GameObject pointLight;
	private int gender;
	public GameObject tom;
	public GameObject mylight;
	
	// Use this for initialization
	void Start () {
		animation.wrapMode = WrapMode.Loop;
		animation.Play("0407idle");
		if(!PlayerPrefs.GetInt("gender").Equals(null)){
			gender = PlayerPrefs.GetInt("gender");
		}
		
		cam = GameObject.Find("othoCamerabg").camera;
	}
	
	void OnMouseDown(){
		checkDirect();
		animation.CrossFade("0407OnOff",0.5f);
		setDark();
	}
	// Update is called once per frame
	void Update () {
		if(Input.touchCount == 1){
			ray = cam.ScreenPointToRay(Input.GetTouch(0).position);
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if(Physics.Raycast(ray,out hit)){
					// The touch must hit a collider named like this object; mouse input goes
					// through OnMouseDown instead.
					if(hit.collider.name == this.name){
						checkDirect();
						animation.CrossFade("0407OnOff");
						setDark();
					}
				}
			}
		}
	}

	private void checkDirect(){
		// These effects run only once, because after the first tap wrapMode is Once and this check
		// fails.
		if(animation.wrapMode==WrapMode.Loop){
			animation.wrapMode = WrapMode.Once;
			if(particle_star != null){
				particle_star.SetActiveRecursively(true);
			}
			if(alnotia != null){
				alnotia.animation.Play("p04071");	
			}
		}
	}

	private void setDark(){
		// Toggles between light and dark; dark1Origin keeps the position before the shift so the second
		// tap can restore it exactly.
		if(stand){
			dark1Origin = dark1.position;
			dark1.position = new Vector3(-10f,0f,-0.1f)+dark1Origin;
			stand = false;
			tom.animation.Play("t0407a");
			mylight.light.intensity = 0f;
			// Any gender other than 2, including the 0 that PlayerPrefs returns for a missing key,
			// plays GameSoundtsleep.
			if(gender != 2){
				GameObject.Find("GameSoundtsleep").audio.Play();
			}else{
				GameObject.Find("GameSoundssleep").audio.Play();
			}
			if(pointLight !=null){
				pointLight.SetActiveRecursively(true);
			}
		}else{
			dark1.position = dark1Origin;
			tom.animation.CrossFade("t0407b");
			stand = true;
			mylight.light.intensity = 1f;
			GameObject.Find("GameSoundhehe").audio.Play();
			if(pointLight!=null){
				pointLight.SetActiveRecursively(false);
			}
		}
		audio.Play();
	}
}
