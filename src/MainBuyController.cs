/*
 * Hides the buy object when the scene starts; refreshBuy deactivates it and its children.
 */
using UnityEngine;

public class MainBuyController : MonoBehaviour {
    public GameObject buy;
    
    void Start () {
        refreshBuy();
    }
    
    public void refreshBuy() {
        GameData gameData = GameObject.Find("_UI").GetComponent<GameData>();
        bool show = false;
        buy.SetActiveRecursively(show);
    }
	
	void Update () {
	
	}
}
