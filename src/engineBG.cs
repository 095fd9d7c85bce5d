using UnityEngine;

public class engineBG : MonoBehaviour {

	void Awake() 
	{
		if(Application.isPlaying) {
			GameData gameData = gameObject.GetComponent<GameData>();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
