/*
 * Shows a short message popup that slides up, shakes, holds and slides back down, driven from
 * FixedUpdate over popupTimeMax seconds (3). startPopup sets the text and starts the timer, and
 * ignores calls while a popup is showing. startPopupSuccess first refreshes the Pages and
 * ButtonBuy objects if they are found. stopPopup, which Start also calls, parks the object at
 * positHide and hides the sprite.
 */
using UnityEngine;

public class MsgPopup : MonoBehaviour {
	
	const string facebook_success_kr = "페이스북에 올렸습니다.";
	const string facebook_fail_kr = "다시 보내주세요.";
	const string facebook_login_fail_kr = "로그인을 해주세요.";
	
	const string twitter_success_kr = "트위터에 올렸습니다.";
	const string twitter_fail_kr = "다시 보내주세요.";
	
	const string common_error_kr = "다시 시도해주세요.";
	
	string screenshotFilename = "someScreenshot.png";
	string className = "MsgPopup";
	
	public bool useTweetSheet;
	
	private bool isShowPopup;
	private float popupTime;
	private float popupTimeMax = 3f;
	
	private Vector3 speedPopup = new Vector3(0, 0.1f, 0);
	private Vector3 positHide = new Vector3(50.0192604f, -3.5f, -0.9f);
	private Vector3 positShow = new Vector3(50.0192604f, -2.4f, -0.9f);
	
	public tk2dSprite popup;
	public tk2dTextMesh msg;
	
	const float shakePower = 0.05f;
	const int shakeNum = 20;
	private Vector3[] shakes = new Vector3[shakeNum];
	private int indexShakes;
	
	void Start () {
		// The offsets come in plus and minus pairs that shrink: i = 0 gives ±0.025, i = 2 gives
		// ±0.05/6 and i = 18 gives ±0.05/38. Each pair cancels out, so the popup ends where it
		// started.
		for(int i=0; i < shakeNum; i+=2){
			shakes[i] = new Vector3(0, shakePower/((i+1)*2), 0);
			shakes[i+1] = new Vector3(0, -shakePower/((i+1)*2), 0);			
		}
		
		stopPopup();		
	}
		
	void Update () {
		
	}

	void FixedUpdate(){
		if(isShowPopup){
			// Time.deltaTime inside FixedUpdate returns the fixed step, so popupTime counts
			// physics-step seconds.
			popupTime += Time.deltaTime;
			if(popupTime >= popupTimeMax){
				popupTime = 0;
				stopPopup();
			}else{				
				// During the first 0.5 s the popup rises 0.1 per step from y -3.5 until it reaches
				// or passes -2.4, is snapped to positShow, and then plays one shake offset per
				// step. From 0.5 s to 2.5 s it holds still. In the last 0.5 s it sinks 0.1 per
				// step back to positHide.
				if(popupTime <= 0.5f){
					if(indexShakes == 0 && transform.position.y > positShow.y){
						transform.position = positShow;
					}else if(indexShakes > 0 || transform.position.y == positShow.y){
						// Shaking starts once y exactly equals the shown height and then plays
						// every offset in turn.
						if(indexShakes < shakeNum){
							transform.position += shakes[indexShakes];
							indexShakes = indexShakes + 1;	
						}
					}else{
						transform.position += speedPopup;
					}
				}else if( popupTime >= (popupTimeMax-0.5f) ){
					
					if(transform.position.y <= positHide.y){
						transform.position = positHide;
					}else{
						transform.position -= speedPopup;
					}
				}				
			}
		}
	}

	public void startPopupSuccess(string message){
		print(className, "startPopupSuccess:"+message);
		GameObject pages = GameObject.Find("Pages");
		if(pages != null){
			print(className,"obj exist");
			PagesRefresh pr = pages.GetComponent<PagesRefresh>();
			if(pr != null){
				pr.refreshPages();
			}
		}
		
		GameObject buttonBuy = GameObject.Find("ButtonBuy");
		if(buttonBuy != null){
			print(className,"buttonBuy refresh");
			ButtonBuyController bc = buttonBuy.GetComponent<ButtonBuyController>();
			if(bc != null){
				bc.refreshButtonBuy();
			}
		}	
		
		startPopup(message);
	}
	
	public void startPopup(string message){
		if(isShowPopup){
			print(className, "already popup show~! therefore return");
			return;
		}
		print(className, "startPopup::message::"+message);
		// indexShakes is reset so that every new popup replays the whole shake.
		indexShakes = 0;
		msg.text = message;
		// Commit applies the new text to the tk2d text mesh.
		msg.Commit();
		popup.renderer.enabled = true;
		isShowPopup = true;
		popupTime = 0;
	}
	
	public void stopPopup(){
		
		print(className, "stopPopup");
		transform.position = positHide;
		popup.renderer.enabled = false;
		isShowPopup = false;

	}

	private void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );	
		}
		else
		{				
			ResultLogger.logObject( result );
		}
	}
	
	/// <summary>
	/// This hides MonoBehaviour.print for this class and prefixes each log with a fixed tag and the
	/// class name.
	/// </summary>
	private void print(string className, string str){
        UnityEngine.Debug.Log("[ALNOTIA]" + "[" + className + "]" + str);
	}	
}
