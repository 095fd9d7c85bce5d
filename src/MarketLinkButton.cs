using UnityEngine;

/// <summary>
/// Only the Google Play id is used to build the link; the other store ids are kept as inspector
/// fields but not read here.
/// </summary>
public class MarketLinkButton : MonoBehaviour{

	public string APPSTORE_ID;					//apple app id
	public string GOOGLE_PLAY_ID;			//google play id
	public string TSTORE_ID;						//t-store id
	public string NSTORE_ID;						//n-store id
	public string OLLEH_ID;						//KT olleh id
	public string SAMSUNG_ID;					//samsung apps id
	public string OZSTORE_ID;					//ozstore id
		
	private string linkAppName;
		
	// Use this for initialization
	void Start () {

		// An empty Google Play id leaves the link empty, which disables the tk2d button below.
		linkAppName = (GOOGLE_PLAY_ID.Length == 0) ? string.Empty : "market://details?id=" + GOOGLE_PLAY_ID;

	
		if(linkAppName.Length == 0){
			tk2dButton button = GetComponent<tk2dButton>();
			if(button != null) 
				button.enabled = false;
		}
		else{
			gameObject.SetActiveRecursively (true);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void gotoMarket(){
		// Length is never negative, so this test always passes and an empty link is also opened.
		if(linkAppName.Length >= 0)
			Application.OpenURL (linkAppName);
	}
}
