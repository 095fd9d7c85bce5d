/*
 * Flips a saved 0/1 flag under "alnotiaSunglass" on each setAlnotiaSunglass call, then shows or
 * hides the renderer of the scene object "PSY_sunglass" to match.
 */
using UnityEngine;

public class AlnotiaSunglassButton : MonoBehaviour {
	
	private int visibleSunglass;
	
	
	
	// Use this for initialization
	void Start () {
		visibleSunglass = PlayerPrefs.GetInt("alnotiaSunglass");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setAlnotiaSunglass(){
		
		// Any stored value other than 1 counts as hidden, including the 0 that GetInt returns for
		// a missing key, so the first toggle sets it to 1.
		if(visibleSunglass== 1){
			visibleSunglass = 0;
			PlayerPrefs.SetInt("alnotiaSunglass",visibleSunglass);
		}else{
			visibleSunglass = 1;
			PlayerPrefs.SetInt("alnotiaSunglass",visibleSunglass);
		}
		
		GameObject sunglass = GameObject.Find("PSY_sunglass");
		if(sunglass != null){
			if(visibleSunglass == 1){
				sunglass.renderer.enabled = true;
			}else{
				sunglass.renderer.enabled = false;
			}
		}
		
	}
}
