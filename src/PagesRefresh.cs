/*
 * Re-runs checkRock on the Pages component of each object in pages. refreshBuy looks up GameData
 * on "_UI" and runs first from both Start and refreshPages.
 */
using UnityEngine;

public class PagesRefresh : MonoBehaviour {
    public GameObject[] pages;
	// Use this for initialization
	void Start () {
        refreshBuy();
	}

    public void refreshBuy()
    {
        GameData gameData = GameObject.Find("_UI").GetComponent<GameData>();
    }

    public void refreshPages()
    {
        refreshBuy();
        // A null or empty array is skipped, and so are objects without a Pages component.
        if (pages != null && pages.Length > 0)
        {
            Pages pageScript;
            for (int i = 0; i < pages.Length; i++) {
                pageScript = pages[i].GetComponent<Pages>();
                if (pageScript != null)
                {
                    pageScript.checkRock();
                }
            }
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
