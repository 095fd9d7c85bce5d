using UnityEngine;

public class TSMapChangeButton : MonoBehaviour {
	
	public int gender;
	public string tsname;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setTSMapChange(){
		GameObject tchObj;
		
		// Find returns null if no "select" object exists, and GetComponent on it then throws
		// before the null check.
		touchSelectControll tsc = GameObject.Find("select").GetComponent<touchSelectControll>();
		if(gender != 2){
			PlayerPrefs.SetString("tommymapname",tsname);
			tchObj = GameObject.Find("TS_t");
			if(tsc != null) tsc.action(1);
		}else{
			PlayerPrefs.SetString("sunnymapname",tsname);
			tchObj = GameObject.Find("TS_s");
			if(tsc != null) tsc.action(2);
		}

		if(tchObj != null){
			// refreshTS is called without checking that MainChSelect is present on the found
			// object.
			MainChSelect chSelect = tchObj.GetComponent<MainChSelect>();
			chSelect.refreshTS();
		}
	}
}
