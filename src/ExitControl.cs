/*
 * Shows the exit button at start, and quits the application only on Android; on other platforms
 * ExitApplication does nothing.
 */
using UnityEngine;

public class ExitControl : MonoBehaviour {

    public GameObject exitButton;

	void Start () {
         exitButton.SetActiveRecursively(true);
	}
	
    public void ExitApplication(){
        if (Application.platform == RuntimePlatform.Android) {
			Application.Quit();
		}
    }
}
