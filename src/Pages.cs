/*
 * Implements a page-selection tile: number picks a scene name from page. A click, or a touch whose
 * ray from "othoCamera" hits a collider with this object's name, shakes the tile and loads that
 * scene through TouchNext 0.2 seconds later. This happens only when number is below the open-page
 * count in PlayerPrefs "pageNumber". Start writes 5 there immediately before reading it.
 */
using UnityEngine;
using System.Collections;

public class Pages : MonoBehaviour {

    RaycastHit hit;
    Ray ray;


    public int number;
    public string pageName;
    private string[] page = new string[]{
        "sceneslice",
        "scenecook",
		"scenecakedeco",
	
		"scenettrain",


    };

    int openPageNumber;
    Camera cam;

    GameData gameData;

    int purchaseNumber;
	// Use this for initialization
	void Start () {
        gameData = GameObject.Find("_UI").GetComponent<GameData>();
        // Because 5 is written just before the read, openPageNumber here is always 5.
        PlayerPrefs.SetInt("pageNumber", 5);
        // pageName is set only for an in-range number; with four entries that means 0 to 3.
        if (number < page.Length)
            pageName = page[number];
        openPageNumber = PlayerPrefs.GetInt("pageNumber");

        for (int i = 0; i < page.Length; i++) { 
            if (page[i].Equals("0201"))
            {
                purchaseNumber = i;
                break;
            }
        }

            checkRock();
        // The camera is looked up by name at the end of Start, before the first Update uses it.
        cam = GameObject.Find("othoCamera").camera;
	}

    void OnMouseDown()
    {
        actionLoad(true);
    }
    /// <summary>
    /// Only the direct children of this tile are visited. PagesRefresh calls this for every page.
    /// </summary>
    public void checkRock()
    {
        bool isSuccess = false;

        foreach (Transform child in transform) {
            if (!isSuccess )
          
            {
                child.renderer.enabled = false;
            }
            else
            {
                child.renderer.enabled = true;
            }
        }
    }
	// Update is called once per frame
	void Update () {

		if (Input.touchCount > 0)
		{
			ray = cam.ScreenPointToRay(Input.GetTouch(0).position);
			if(Input.GetTouch(0).phase == TouchPhase.Began && Physics.Raycast(ray, out hit)){
				// Hits are matched by collider name, so tiles need distinct names.
				if(hit.collider.name == this.name){
					actionLoad(true);
				}
				
			}

		}
		
	}

    void actionLoad(bool go)
    {
        
        // With openPageNumber 5, number 3 loads "scenettrain". Number 4 passes this check but
        // fails the check against page.Length (4) and logs "pageOver".
        if (openPageNumber > number )
        {
            if (number < page.Length)
            {
                // The shake lasts 0.2 seconds, the same as the delay in actionRealLoad, so it
                // finishes before the load begins.
                iTween.ShakeScale(this.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "z", 0.1f, "time", 0.2f));

                if (go)
                {
                    StartCoroutine(actionRealLoad());
                }
               
            }
            else
            {
                Debug.Log("pageOver");

              
            }
         
        }
    }

    IEnumerator actionRealLoad()
    {
        yield return new WaitForSeconds(0.2f);
        // This needs a TouchNext component on the same object.
        this.gameObject.GetComponent<TouchNext>().LoadScene(page[number]);
    }
}
