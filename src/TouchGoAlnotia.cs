using UnityEngine;

/// <summary>
/// Opens the character scene and saves the current scene so TouchBack can come back to it.
/// </summary>
public class TouchGoAlnotia : MonoBehaviour {

    const string className = "TouchGoAlnotia";
    string target;

    public void gotoAlnotiaScene()
    {
		target = GameData.SCENE_ALNOTIA;
		// SCENE_ALNOTIA is checked like any saved target before the current scene is stored.
		if (target != null && !target.Equals(GameData.SCENE_NONE)) {
			GameData.setPrevScene(Application.loadedLevelName);
			Util.print(className, "goto alnotiaScene:"+target);
            LoadScene(target);
        }
    }
	/// <summary>
	/// Same purchase check as TouchBack.LoadScene: flagged scenes are not loaded.
	/// </summary>
	public void LoadScene(string name){
		GameData gameData = GameObject.Find("_UI").GetComponent<GameData> ();
		//구매가 필요한씬일떄, 구매를 안되었을경우
		if (gameData != null && gameData.checkPurchasePage(name)) {
			
		} else {
			Application.LoadLevelAsync (name);
		}
		
	}
}
