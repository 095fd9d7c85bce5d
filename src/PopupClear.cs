/*
 * Shows the end-of-game popup and blocks its two buttons until the intro animation has finished.
 * startPopup moves the popup into view, plays the game-over sound and scales it down from double
 * size. Each iTween completion calls itweenComplete with the next step as a string: step 0 starts
 * a one-second shake, and step 1 enables the buttons. stopGame and retryGame act once, hide the
 * popup and hand control to the manager.
 */
using UnityEngine;
using System.Collections;

public class PopupClear : MonoBehaviour
{

	private const string className = "PopupStart";


	private const int STEP1=0;
	private const int STEP2=1;

	
	private GameSliceManager gameManager;
	private SoundSliceManager soundManager;

	private bool buttonFlag;
	
	private Vector3 hidePosit= new Vector3(0.5f, -0.7f, 0);
	private Vector3 showPosit= new Vector3(1.5f, 1f, -0.5f);

	private void Start () {
		
		gameManager = GameObject.Find("GameSlice").gameObject.GetComponent<GameSliceManager>();
		soundManager = GameObject.Find("GameSlice").gameObject.GetComponent<SoundSliceManager>();

		transform.position = hidePosit;
		
		buttonFlag = false;
	}

	private void Update () {
	
	}

	public void startPopup()
	{
		transform.position = showPosit;
		soundManager.playEffect(SoundSliceManager.EFFECT_GAMEOVER);
		
		// The step travels as a string, for example "0", because itweenComplete parses it back
		// with int.Parse.
		iTween.ScaleFrom(this.gameObject, iTween.Hash("x",2f,"y",2f,"time",0.2,"delay",0,"onComplete","itweenComplete","onCompleteParams",""+STEP1));
	}

	/**
	 * iTween完了処理
	 */
	public void itweenComplete(string index)
	{
		int step = int.Parse(index);
		
		
		Util.print(className,"itweenComplete()"+step);
		
		switch(step)
		{
			case STEP1:
				iTween.ShakeScale(this.gameObject, iTween.Hash("x",0.1f,"y",0.1f,"z",0.1f,"time",1.0f,"delay",0,"onComplete","itweenComplete","onCompleteParams",""+STEP2));
				break;
			case STEP2:
				buttonFlag=true;
				break;
			
		}
	}

	public void stopGame()
	{
		if(buttonFlag)
		{
			// The flag is cleared at once, so a second press cannot start another coroutine.
			buttonFlag=false;
			StartCoroutine(stopPopup());
		}
	}
	
	public void retryGame()
	{
		if(buttonFlag)
		{
			buttonFlag=false;
			StartCoroutine(retry());
		}
	}
	
	
	IEnumerator stopPopup()
	{
		// A zero-second wait defers the hide and the manager call to a later frame.
		yield return new WaitForSeconds(0);
		
		transform.position = hidePosit;
		gameManager.gameEndGoNext();
	}

	IEnumerator retry()
	{
		yield return new WaitForSeconds(0);
		
		transform.position = hidePosit;
		gameManager.popupClearEnd();
	}
}
