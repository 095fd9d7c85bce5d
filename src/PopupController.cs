/*
 * Shows a short slide-in message and starts Facebook or Twitter sharing on Android. sendFacebook
 * and sendTwitter post right away when a session exists, and otherwise start a login. The manager
 * events subscribed in OnEnable carry the rest of the flow, and each handled outcome ends in
 * startPopup. FixedUpdate animates the message through its timeline: it slides up, shakes, waits,
 * slides down, and hides after popupTimeMax seconds. isShowPopup blocks overlaps, so a message
 * that arrives while one is showing is dropped.
 */
using UnityEngine;
using System.Collections;

public class PopupController : MonoBehaviour {
	
	private string screenshotFilename = "someScreenshot.png";
	
	private string className = "PopupController";
	
	private string FACEBOOK_APPID = "YOUR_FACEBOOK_APP_ID";

  private string TWITTER_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
  private string TWITTER_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";
	
	private string COMPANY_NAME = "TELNELIO";
  private string COMPANY_HOME = "http://www.telnelio.example";
	private string APP_PAGE = "http://www.facebook.com/piloworld";
  
  private string APP_NAME = "필로";
	private string APP_ICON_URL = "http://telnelio.example/alnotia/alnotia.png";
	
	private const string facebook_success_kr = "페이스북에 올렸습니다.";
	private const string facebook_fail_kr = "다시 보내주세요.";
	private const string facebook_login_fail_kr = "로그인을 해주세요.";
	private const string twitter_success_kr = "트위터에 올렸습니다.";
	private const string twitter_fail_kr = "다시 보내주세요.";
	private const string common_error_kr = "다시 시도해주세요.";
  //=======================================================================================================
	
  //========================================================
  //facebook / twitter area
  //========================================================  
  
  public bool useTweetSheet=false;
  
  
  //==========================
  void OnEnable()
  {
    // These subscriptions must match the removals in OnDisable one for one. An unmatched pair
    // would leave a disabled popup still receiving callbacks, or would double the handlers after
    // the popup is re-enabled.
    FacebookManager.loginSucceededEvent  += facebookLogin;
    FacebookManager.loginFailedEvent += facebookLoginFailed;
    FacebookManager.sessionInvalidatedEvent += facebookSessionInvalidatedEvent;
    FacebookManager.dialogCompletedEvent += dialogCompletedEvent;
    FacebookManager.dialogCompletedWithUrlEvent += facebookDialogCompletedWithUrl;
    FacebookManager.dialogDidNotCompleteEvent += facebookDialogDidntComplete;
    FacebookManager.dialogFailedEvent += facebookDialogFailed;
    FacebookManager.customRequestReceivedEvent += facebookReceivedCustomRequest;
    FacebookManager.customRequestFailedEvent += facebookCustomRequestFailed;
 
    TwitterAndroidManager.loginDidSucceedEvent += loginDidSucceedEvent;	
    TwitterAndroidManager.loginDidFailEvent += loginDidFailEvent;
    TwitterAndroidManager.requestSucceededEvent += requestSucceededEvent;
    TwitterAndroidManager.requestFailedEvent += requestFailedEvent;
    TwitterAndroidManager.twitterInitializedEvent += twitterInitializedEvent;
  }


  void OnDisable()
  {
    FacebookManager.loginSucceededEvent  -= facebookLogin;
    FacebookManager.loginFailedEvent -= facebookLoginFailed;
    FacebookManager.sessionInvalidatedEvent -= facebookSessionInvalidatedEvent;
    FacebookManager.dialogCompletedEvent -= dialogCompletedEvent;
    FacebookManager.dialogCompletedWithUrlEvent -= facebookDialogCompletedWithUrl;
    FacebookManager.dialogDidNotCompleteEvent -= facebookDialogDidntComplete;
    FacebookManager.dialogFailedEvent -= facebookDialogFailed;
    FacebookManager.customRequestReceivedEvent -= facebookReceivedCustomRequest;
    FacebookManager.customRequestFailedEvent -= facebookCustomRequestFailed;
 
    TwitterAndroidManager.loginDidSucceedEvent -= loginDidSucceedEvent;
    TwitterAndroidManager.loginDidFailEvent -= loginDidFailEvent;
    TwitterAndroidManager.requestSucceededEvent -= requestSucceededEvent;
    TwitterAndroidManager.requestFailedEvent -= requestFailedEvent;
    TwitterAndroidManager.twitterInitializedEvent -= twitterInitializedEvent;
  }
  
  
  //facebook callback
  void facebookLogin()
  {
    print(className, "Successfully logged in to Facebook");
    print(className, "isSessionValid():" + FacebookAndroid.isSessionValid());
    
			// This is the second half of sendFacebook's login branch. Once the session is valid,
			// the post dialog opens with the same arguments sendFacebook uses. If it is not valid,
			// the failure is only logged and no message is shown.
			if( FacebookAndroid.isSessionValid() )
			{
        FacebookAndroid.showPostMessageDialogWithOptions(APP_PAGE,COMPANY_NAME,APP_ICON_URL,APP_NAME);
			}
      else
      {
        print(className, "login success but session valid false, so fatal error");
      }
  
  }
  // This method handles the failure of attempt to log into the user's
	// Facebook account. The Facebook error that was received is passed
	// into the method, and its value logged in the console.
	void facebookLoginFailed(string error)
	{
		print( className, "Facebook login failed: " + error );
    // The popup text comes from the Korean message constants declared at the top of the class.
    startPopup(facebook_login_fail_kr); 
	}
	
	void facebookSessionInvalidatedEvent()
	{
    print(className, "facebookSessionInvalidatedEvent");
		// Less common outcomes show a fixed retry message followed by the event name on a second
		// line.
		startPopup("다시 시도해주세요.\n facebookSessionInvalidatedEvent");
	}
	
	// Called when a dialog call is succesfully completed
	void facebookDialogCompletedWithUrl(string url)
	{
		print( className, "facebookDialogCompletedWithUrl: " + url );
		startPopup(facebook_success_kr); 
	}
	  
  /// <summary>
  /// Both dialog completion events, with or without a URL, show the same success message.
  /// </summary>
  void dialogCompletedEvent()
  {
    print(className, "dialogCompletedEvent()");
    startPopup(facebook_success_kr); 
  }
	
	
	
	void facebookDialogDidntComplete()
	{
    print(className, "facebookDialogDidntComplete");
    startPopup("다시 보내주세요.");
    
	}
	
	void facebookDialogFailed(string error)
	{
		print(className, "facebookDialogFailed: " + error);
		startPopup("다시 보내주세요.");
	}
	
	void facebookReceivedCustomRequest(object obj)
	{
		print(className, "facebookReceivedCustomRequest");
		startPopup("다시 시도해주세요.\n facebookReceivedCustomRequest");
	}
	
	void facebookCustomRequestFailed(string error)
	{
		print(className, "facebookCustomRequestFailed failed: " + error);
		startPopup("다시 시도해주세요.\n facebookCustomRequestFailed");
	}
	
	
  //twitter callback
  
  
	void loginDidFailEvent(string error)
	{
    print(className, "loginDidFailEvent. error: " + error);
    startPopup("다시 시도해주세요.\n loginDidFailEvent");
	}


	void requestSucceededEvent(object response)
	{
    print(className, "requestSucceededEvent");
    // ResultLogger writes the response to the log before the success message is shown.
    ResultLogger.logObject(response);
		
		startPopup(twitter_success_kr); 
	}


	void requestFailedEvent(string error)
	{
    print(className, "requestFailedEvent. error: " + error);

		startPopup("다시 보내주세요."); 
	}
  
  void twitterInitializedEvent()
	{
		print(className, "twitterInitializedEvent");
    // TwitterAndroid.init in sendTwitter leads to this event. It opens the login dialog, and
    // loginDidSucceedEvent then posts the image.
    TwitterAndroid.showLoginDialog();
	}
  
  void loginDidSucceedEvent(string username)
	{
    print(className, "loginDidSucceedEvent.  username: " + username);
    
    // Copies the full screen into an RGB24 texture and encodes it as JPEG at quality 75. The
    // texture is destroyed once the bytes are taken. sendTwitter does the same steps for users who
    // are already logged in.
    Texture2D t = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
    t.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
    JPGEncoder jpg = new JPGEncoder(t, 75);
    jpg.doEncoding();
    byte[] buffer = jpg.GetBytes();
    Destroy(t);
    
    //after login  --> automatic post image
    TwitterAndroid.postUpdateWithImage(APP_NAME, buffer);
	}


	void twitterLogin()
	{
		print(className, "twitterLogin()");
	}
	   
	void twitterLoginFailed( string error )
	{
		print( className, "twitterLoginFailed()" );
		startPopup("다시 시도해주세요.\n loginDidFailEvent");
	}
	
	void twitterPost()
	{
		print( className, "Successfully posted to Twitter" );
		startPopup(twitter_success_kr); 
	}
	   
	void twitterPostFailed( string error )
	{
		print( className, "Twitter post failed: " + error );
		startPopup("다시 보내주세요."); 
	}
	   
	void twitterHomeTimelineFailed( string error )
	{
		print( className, "twitterHomeTimelineFailed()" );
		startPopup("다시 시도해주세요.\n twitterHomeTimelineFailed");
	}
	   
	void twitterHomeTimelineReceived( System.Collections.ArrayList result )
	{
		print( className, "twitterHomeTimelineReceived()" + result.Count );
		startPopup("다시 시도해주세요.\n twitterHomeTimelineReceived");
	}
	   
	void twitterRequestDidFailEvent( string error )
	{
		print( className, "twitterRequestDidFailEvent()" );
		startPopup("다시 시도해주세요.\n twitterRequestDidFailEvent");
	}
	
	void twitterRequestDidFinishEvent( object result )
	{
		print( className, "twitterRequestDidFinishEvent()" );
		
		if( result != null )
			print( className, "twitterRequestDidFinishEvent:" + result.GetType().ToString() );
		else
			print( className, "twitterRequestDidFinishEvent with no data" );
	}
  
  //END facebook / twitter area
  //========================================================
  void Start()
  {
    //ios and android start capture
    Application.CaptureScreenshot(screenshotFilename);
    
    // i steps by 2 and each pass fills a pair, so shakeNum must be even and no larger than the
    // shakes array. Each pair is a nudge up and then down, and the pairs get smaller: i=0 gives
    // +0.025 then -0.025, and i=2 gives about ±0.0083. Both values use shakePower, so each pair
    // cancels out.
    for(int i=0; i<shakeNum; i+=2)
    {
      shakes[i] = new Vector3(0f, shakePower/((i+1)*2), 0f);
      shakes[i+1] = new Vector3(0f, -shakePower/((i+1)*2), 0f);
    }
    
    // Starts the popup hidden, with its renderer off, until the first startPopup.
    stopPopup();
  }
  
  
  private bool isShowPopup=false;
  
  /// <summary>
  /// Counts seconds since startPopup, and FixedUpdate compares it against popupTimeMax.
  /// </summary>
  float popupTime=0f;
  /// <summary>
  /// Sets the length of the timeline: 0 to 0.5 s is the slide-in and shake, the message then holds,
  /// from popupTimeMax-0.5 it slides out, and at popupTimeMax it hides.
  /// </summary>
  float popupTimeMax=3;
  /// <summary>
  /// The popup moves by this step once per FixedUpdate, both in and out.
  /// </summary>
  Vector3 speedPopup = new Vector3(0f, 0.1f, 0f);
  public tk2dSprite popup;
  public tk2dTextMesh msg;
  /// <summary>
  /// positShow sits 1.1 above positHide, so the slide-in takes about 11 steps of 0.1 before the
  /// snap to positShow.
  /// </summary>
  Vector3 positHide=new Vector3(50.01926f, -3.5f, -0.1f);
  Vector3 positShow=new Vector3(50.01926f, -2.4f, -0.1f);
  
  private const float shakePower=0.05f;
  private const int shakeNum=20;
  Vector3[] shakes=new Vector3[shakeNum]; 
  /// <summary>
  /// Shows how far the shake sequence has gone. startPopup sets it back to 0.
  /// </summary>
  int indexShakes=0;
  void Update () 
  {
  }
  
  void FixedUpdate ()
  {
    if(isShowPopup)
    {
      // Inside FixedUpdate, Time.deltaTime gives the fixed timestep, so the timeline advances in
      // fixed steps.
      popupTime+=Time.deltaTime;
      
      if(popupTime>=popupTimeMax)
      {
        popupTime=0;
        stopPopup();
      }
      else if(popupTime<=0.5f)
      {
        //flow pop in
        if(indexShakes == 0 && transform.position.y > positShow.y)
        {
          transform.position = positShow;
        }
        else if(indexShakes > 0 || transform.position.y == positShow.y)
        {
          if(indexShakes<shakeNum)
          {
            transform.position += shakes[indexShakes];
            indexShakes++;
          }
        }
        else
        {
          // The popup is still below positShow, so it keeps rising.
          transform.position += speedPopup;
        }
      }
      else if(popupTime>=popupTimeMax-0.5f)
      {
        //flow pop out
        
        if(transform.position.y <= positHide.y)
        {
          // On the way out, y is clamped to positHide so the popup does not sink below it.
          transform.position = positHide;
        }
        else
        {
          transform.position -= speedPopup;
        }
      }
    }
  }
  
  
  
  public void sendFacebook()
  {
    print(className,"sendFacebook()" );
    
      // With a valid session the post dialog opens right away. Otherwise the app initialises,
      // requests permissions, and loginSucceededEvent (facebookLogin) opens the dialog.
      if( FacebookAndroid.isSessionValid() )
      {
          FacebookAndroid.showPostMessageDialogWithOptions(APP_PAGE,COMPANY_NAME,APP_ICON_URL,APP_NAME);
      }
      else
      {
        FacebookAndroid.init(FACEBOOK_APPID);
        FacebookAndroid.loginWithRequestedPermissions(new string[]{"publish_stream","email","user_birthday"});
      }
  }
  
  public void sendTwitter()
  {
    print(className,"sendTwitter()" );
    
    // If the user is logged in, the screenshot is posted now. If not, init raises
    // twitterInitializedEvent, which opens the login dialog, and loginDidSucceedEvent then posts.
    if( TwitterAndroid.isLoggedIn() )
    {
      Texture2D t = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
      t.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
      JPGEncoder jpg = new JPGEncoder(t, 75);
      jpg.doEncoding();
      byte[] buffer = jpg.GetBytes();
      Destroy(t);
        
      //after login  --> automatic post image
      TwitterAndroid.postUpdateWithImage(APP_NAME, buffer);
    }
    else
    {
      //if not login, do login
      TwitterAndroid.init(TWITTER_CONSUMER_KEY, TWITTER_CONSUMER_SECRET);
    }
  }
  
  
  
  public void startPopup(string message)
  {
    // A message that arrives while one is visible is dropped, not queued.
    if(isShowPopup)
    {
      print(className, "already popup show~! therefore return");
      return;
    }
    print(className, "startPopup::message::"+message);
    // Resetting the shake index lets each new message replay the shake from its first pair.
    indexShakes=0;
    msg.text = message;
    // Commit applies the new text to the tk2dTextMesh.
    msg.Commit();
    popup.renderer.enabled = true;
    isShowPopup = true;
    popupTime=0f;
  }
  
  public void stopPopup()
  {
    print(className, "stopPopup");
    // stopPopup does not reset popupTime or indexShakes. startPopup resets both before the next
    // showing.
    transform.position = positHide;
    popup.renderer.enabled = false;
    isShowPopup = false;
  }

  private void completionHandler(string error, object result)
  {
    // If error is non-null it is logged as an error, and otherwise the result is logged.
    if (error != null)
      Debug.LogError(error);
    else
      ResultLogger.logObject(result);
  }

  private void print(string className, string str)
  {
    // Every line starts with [ALNOTIA][class] so this app's messages can be filtered in the device
    // log.
    Debug.Log("[ALNOTIA][" + className + "]" + str);
  }
}
