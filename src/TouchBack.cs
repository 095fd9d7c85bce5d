/*
 * Positions a back button near the bottom-left of the screen. gotoPrevScene loads the scene stored
 * by GameData.getPrevScene and clears it, or loads the main scene when nothing is stored.
 * LoadScene skips loading when GameData reports that the scene needs a purchase.
 */
using UnityEngine;

public class TouchBack : MonoBehaviour {

	const string className = "TouchBack";
	string target;
	// Use this for initialization
	void Start () {
		// The button sits at 6% of the screen width and 7% of its height, with z set to -5.
		Vector3 screenPos = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.06f, Screen.height * 0.07f, 0));
			
		this.gameObject.transform.position = new Vector3(screenPos.x, screenPos.y, -5f );
	}

	public void gotoPrevScene () {

		target = GameData.getPrevScene ();

		if (target != null && !target.Equals(GameData.SCENE_NONE)) {
						// The stored scene is cleared before loading, so a later back press
						// returns to the main scene unless another scene, such as TouchGoAlnotia,
						// stores one again.
						GameData.setPrevScene(GameData.SCENE_NONE);
						Util.print (className, "goto prevScene:" + target);
						this.LoadScene (target);
				} else {
						Util.print (className, "goto default MainScene");
						this.LoadScene (GameData.SCENE_MAIN);
				}
	}
	
	public void LoadScene(string name){
		GameData gameData = GameObject.Find("_UI").GetComponent<GameData> ();
		//구매가 필요한씬일떄, 구매를 안되었을경우
		if (gameData != null && gameData.checkPurchasePage(name)) {

		} else {
						// The scene loads only when GameData is missing or reports that the scene
						// is not a purchase page; otherwise nothing happens.
						Application.LoadLevelAsync (name);
				}

	}
}
