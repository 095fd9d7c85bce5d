using UnityEngine;
using System.Collections;

public class pilosoundTouch : MonoBehaviour {
	private RaycastHit hit;
	private Ray ray;
	private Camera cam;
	private float soundTime = 0f;
	private bool timerRunning = false;

	public float soundPlayTime = 10f;
	// Use this for initialization
	void Start () {
		cam = Camera.mainCamera;
	}
	void OnMouseDown(){
		playSound();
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
						playSound();
					}
				}
			}
		}

		if(timerRunning){
			soundTime += Time.deltaTime;
			// Once the first tap sets timerRunning, the next scene loads after soundPlayTime seconds.
			// The timer resets but the flag stays set, so loading is requested again after each
			// later interval.
			if(soundTime >= soundPlayTime){
				soundTime = 0f;
				StartCoroutine(LoadNextScene());
			}
		}
	}

	private void playSound(){
		// Further taps replay the sound but do not restart the timer.
		if(!timerRunning){
			timerRunning = true;
		}
		audio.Play();
	}

	IEnumerator LoadNextScene()
	{
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevelAsync(GameObject.Find("SpriteForward").GetComponent<TouchNext>().target);
	}
}
