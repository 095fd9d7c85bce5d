/*
 * Shows the start popup for two seconds. startPopup moves it into view and plays one of two random
 * voice clips. A coroutine then hides it and calls popupStartEnd after two seconds, independent of
 * the tweens. Meanwhile iTween scales the popup down from double size over 0.2 s and then shakes
 * it for 1 s, which ends before the hide.
 */
using UnityEngine;
using System.Collections;

public class PopupStart : MonoBehaviour
{

	private const string className = "PopupStart";


	private const int STEP1=0;
	private const int STEP2=1;

	
	private GameSliceManager gameManager;
	private SoundSliceManager soundManager;
	
	private Vector3 hidePosit= new Vector3(0.5f, -0.7f, 0f);
	private Vector3 showPosit= new Vector3(1.5f, 1f, -0.5f);

	private void Start () {
		
		gameManager = GameObject.Find("GameSlice").gameObject.GetComponent<GameSliceManager>();
		soundManager = GameObject.Find("GameSlice").gameObject.GetComponent<SoundSliceManager>();

		transform.position = hidePosit;
	}

	private void Update () {
	
	}
	
	public void startPopup()
	{
		transform.position = showPosit;
		// Random.Range(0,2) with int bounds gives 0 or 1, one value for each voice clip.
		switch(Random.Range(0,2))
		{
			case 0:
				soundManager.playEffect(SoundSliceManager.EFFECT_LETSGO_VOICE);
				break;
			case 1:
				soundManager.playEffect(SoundSliceManager.EFFECT_READY_SET_GO);
				break;
		}
		StartCoroutine(stopPopup());

		iTween.ScaleFrom(this.gameObject, iTween.Hash("x",2f,"y",2f,"time",0.2,"delay",0,"onComplete","itweenComplete","onCompleteParams",""+STEP1));
	}
	
	/**
	 * iTween完了処理
	 */
	public void itweenComplete(string index)
	{
		// The step arrives as a string from onCompleteParams; step 1 ends the tween chain.
		int step = int.Parse(index);
		
		
		Util.print(className,"itweenComplete()"+step);
		
		switch(step)
		{
			case STEP1:
				iTween.ShakeScale(this.gameObject, iTween.Hash("x",0.1f,"y",0.1f,"z",0.1f,"time",1.0f,"delay",0,"onComplete","itweenComplete","onCompleteParams",""+STEP2));
				break;
			case STEP2:
				break;
			
		}
	}


	IEnumerator stopPopup()
	{
		yield return new WaitForSeconds(2);
		
		transform.position = hidePosit;
		gameManager.popupStartEnd();
	}

}
