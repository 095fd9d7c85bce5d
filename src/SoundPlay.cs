using UnityEngine;

public class SoundPlay : MonoBehaviour {
	bool canPlay = true;
	// Update is called once per frame
	void Update () {
		if(iPhoneInput.touchCount > 0){
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			// The tag check and canPlay make touch play the sound only once; the mouse path has
			// no such guard.
			if(Physics.Raycast(ray,out hit,200.0f) && (hit.collider.tag=="playSound" && canPlay)){
				GameObject.Find("loadSound").audio.Stop();
				audio.Play();
				canPlay = false;
			}
		}
	}
	void OnMouseDown(){
		GameObject.Find("loadSound").audio.Stop();
		audio.Play();
		canPlay = false;
	}
}
