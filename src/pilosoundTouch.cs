using UnityEngine;
using System.Collections;

public class pilosoundTouch : MonoBehaviour {
	private RaycastHit hit;
	private Ray ray;
	private Camera cam;
	private float soundTime = 0f;
	private bool soundFlag = false;

	public float soundPlayTime = 10f;
	// Use this for initialization
	void Start () {
		cam = Camera.mainCamera;
	}
	void OnMouseDown(){
		setDark();
	}
	// Update is called once per frame
	void Update () {
		if(Input.touchCount == 1){
			ray = cam.ScreenPointToRay(Input.GetTouch(0).position);
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if(Physics.Raycast(ray,out hit)){
					// Matches by object name, so two objects with the same name would both react
					// to one tap.
					if(hit.collider.name == this.name){
						setDark();
					}
				}
			}
		}

		if(soundFlag){
			soundTime += Time.deltaTime;
			// Once the first tap sets soundFlag, the next scene loads after soundPlayTime seconds.
			// The timer resets but the flag stays set, so loading is requested again after each
			// later interval.
			if(soundTime >= soundPlayTime){
				soundTime = 0f;
				StartCoroutine(LoadNectScene());
			}
		}
	}

	private void setDark(){
		// Further taps replay the sound but do not restart the timer.
		if(!soundFlag){
			soundFlag = true;
		}
		audio.Play();
	}

	IEnumerator LoadNectScene()
	{
		yield return new WaitForSeconds(0.1f);
		TouchNext tn = GameObject.Find("SpriteForward").GetComponent<TouchNext>();
		Application.LoadLevelAsync(tn.target);
	}
}
