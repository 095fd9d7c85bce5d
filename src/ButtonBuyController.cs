/*
 * Places a buy button near the bottom-right corner of the orthographic camera's view, enlarges it,
 * and sets its visibility from GameData on "_UI" and from the scene name held by the TouchNext on
 * "SpriteForward". StartBuyProcess asks GameData whether that target scene needs a purchase and,
 * if so, starts the purchase flow. Start must run before either public method, because it is what
 * fills gameData.
 */
using UnityEngine;

public class ButtonBuyController : MonoBehaviour {

	const string className = "ButtonBuyController";
	
	Vector3 largeScale = new Vector3(2.0f, 2.0f, 2.0f);
    GameData gameData;

    public Camera othoCam;

	void Start () {

        // The screen point is 95% of the width and 8% of the height, so on a 1000x600 screen it is
        // pixel (950, 48). Its world x and y are kept, and z is replaced by -6.
        Vector3 screenPos = othoCam.ScreenToWorldPoint(new Vector3(Screen.width * 0.95f, Screen.height * 0.08f, 0));

        transform.position = new Vector3(screenPos.x, screenPos.y, -6f);
        transform.localScale = largeScale;
		gameData = GameObject.Find("_UI").GetComponent<GameData> ();

        refreshButtonBuy();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartBuyProcess()
    {
        Util.print(className, "StartBuyProcess()");

        TouchNext touchNext = GameObject.Find("SpriteForward").GetComponent<TouchNext>();
        string name = touchNext.target;
       
        Util.print(className, "StartBuyProcess():name:" + name);
        // The purchase flow starts only when GameData was found and reports that the target scene
        // is a purchase page.
        if (gameData != null && gameData.checkPurchasePage(name))
        {
            gameData.startPurchaseProcess();
        }
      
    }

    public void refreshButtonBuy()
    {

        // When no "SpriteForward" object exists, the button is deactivated.
        GameObject obj = GameObject.Find("SpriteForward");

        if (obj != null)
        {
            TouchNext touchNext = obj.GetComponent<TouchNext>();
            string name = touchNext.target;
            Util.print(className, "refreshButtonBuy():name:" + name);

            int state = gameData.getPurchaseState();
            // A purchase state of 1, or a target that is not a purchase page, deactivates the
            // button.
            if (state == 1 || !gameData.checkPurchasePage(name))
            {
                gameObject.SetActiveRecursively(false);
                
            }
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }

        gameObject.SetActiveRecursively(false);
    }
}
