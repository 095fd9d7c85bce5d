using UnityEngine;

/// <summary>
/// Forward and back buttons: GameData fills target from sceneList, and the button's tk2dButton
/// sends LoadScene.
/// </summary>
public class TouchNext : MonoBehaviour {

	const string className = "TouchNext";
	public string target;
	public string targetTouchNext;

	public void LoadScene(){
		LoadScene(target);
	}

	/// <summary>
	/// Scenes that GameData flags as needing purchase are not loaded, as in TouchBack.LoadScene.
	/// </summary>
	public void LoadScene(string name){
		Util.print(className, "LoadScene:" + name);
		GameData gameData = GameObject.Find("_UI").GetComponent<GameData> ();
		if (gameData != null && gameData.checkPurchasePage(name)) {

		} else {
			Application.LoadLevelAsync (name);
		}
	}
}
