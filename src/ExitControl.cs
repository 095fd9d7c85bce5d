using UnityEngine;

/// <summary>
/// Exit button control; quitting only happens on Android.
/// </summary>
public class ExitControl : MonoBehaviour {

    public GameObject exitButton;

	void Start () {
        bool isVisible = false;
         // The button is always shown.
         isVisible = true;

         exitButton.SetActiveRecursively(isVisible);
	}
	
    public void ExitApplication(){
        if (Application.platform == RuntimePlatform.Android) {
			Application.Quit();
		}
    }
}
