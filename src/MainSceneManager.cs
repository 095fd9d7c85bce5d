/*
 * Forwards a success-animation request to the MainChController on each object in ch; each one
 * reacts only when idle.
 */
using UnityEngine;

public class MainSceneManager : MonoBehaviour 
{
	public GameObject[] ch;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void playSuccessAni(){
		if (ch != null) {
			for(int i=0; i<ch.Length; i++)
			{
				MainChController chController = ch[i].GetComponent<MainChController>();
				
				chController.playSuccessAni();
			}
		}
	}
}
