/*
 * Controls each scene by finding the loaded level in sceneList and applying that row's navigation
 * targets, background flag, sounds and auto-advance time. Awake sets shared static state: the
 * screen sleep timeout is set once per run, and the iphone flag is set. On devices it also hides
 * the editor-only guides. Start makes sure the banner objects and a single bgSoundPlay object
 * exist, reads the saved gender and language, then calls setBgSprite. Update loads the forward
 * scene once after the row's TIME seconds and handles the Escape key. setPrevScene and
 * getPrevScene keep a static previous-scene name.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    const string className = "GameData";

    /// <summary>
    /// Column indexes into a sceneList row: 0 to 10 are the fixed columns, and 11 to 14 are the
    /// other voice columns, reached only by adding languageColumnShift to TOMMY or SUNNY.
    /// </summary>
    const int SCENE = 0;
    const int BACK = 1;
    const int FORWARD = 2;
    const int LOAD = 3;
    const int BGNAME = 4;
    const int FXSOUND = 5;
    const int TOMMY = 6;
    const int SUNNY = 7;
    const int SHUTTER = 8;
    const int BGSOUND = 9;
    const int TIME = 10;

    const int EN_TOMMY = 11;
    const int EN_SUNNY = 12;
    const int CH_TOMMY = 13;
    const int CH_SUNNY = 14;

    /// <summary>
    /// Resources path prefixes; the rows themselves write full paths, such as "sound_bg/b_open" in
    /// column 9.
    /// </summary>
    const string SD = "sound_dialog/";
    const string SE = "sound_effect/";
    const string SB = "sound_bg/";

    private const string PRODUCT_ID = "com.telnelio.piloslice.product1";

    /// <summary>
    /// PlayerPrefs key under which getPurchaseState reads PURCHASE_NO or PURCHASE_YES.
    /// </summary>
    const string PURCHASE = "piloslice_purchase_state";

    public const string PURCHASE_PAGE = "0201";
    public const int PURCHASE_NO = 0;
    public const int PURCHASE_YES = 1;

    const string mainScene = "main";

    /// <summary>
    /// Values stored in mode by the purchase and restore methods.
    /// </summary>
    const int BUY = 1;
    const int RESTORE = 2;
    const bool isTest = true;

    /// <summary>
    /// One row per scene. Column 0 is the scene name, 1 BACK, 2 FORWARD, 4 the background name, 5
    /// the effect clip, 6 and 7 the voice clips, 8 the shutter flag ("1" shows it), 9 the music
    /// path and 10 the auto-advance seconds. An empty string means nothing to do for that column.
    /// Row order defines the forward and back links.
    /// </summary>
    public static string[,] sceneList = new string[,] {
			{"main","main","main","","","","","","0","sound_bg/b_open","","","","",""},
			{"sceneslice","main","main","","exist","","","","0","sound_bg/b_open","","","","",""}
		};
    public static bool purchaseFlag = true;

    /// <summary>
    /// This flag is static, so only the first GameData to wake in a run sets the sleep timeout, not
    /// every scene.
    /// </summary>
    public static bool isFirst = true;

    public GameObject shutter;
    UIControl uic;

    public string spriteName;

    GameObject go;
    float length;
    float startTime;

    tk2dSprite sprite;

    public int id;

    public int oldId;

    public string bgClipName;

    public GameObject bgSound;

    int gender;


    // Hack 2011-07-11.
    // Application.platform always returns Android, even if copied to an iPhone.
    // Calling UnityEngine.Screen.height should fix this.
    public static bool iphone;

    void Awake()
    {
        if (isFirst)
        {
            Util.print(className, "isFirst Screen.sleepTimeout");
            isFirst = false;
            UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
        }

        // Both SceneName and BGSpriteGuide must exist and be active, because Find returns null
        // otherwise and the following member access throws. In the editor the SceneName object
        // stays active and the guide shows; on devices SceneName is deactivated and the guide is
        // hidden.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            sceneName = GameObject.Find("SceneName");

            GameObject.Find("BGSpriteGuide").renderer.enabled = true;
        }
        else
        {
            sceneName = GameObject.Find("SceneName");
            sceneName.SetActiveRecursively(false);  //모바일에서는 비활성화
            GameObject.Find("BGSpriteGuide").renderer.enabled = false;
        }

        // iphone is true on an iPhone player or on any screen 768 pixels high; setBgSprite uses it
        // to decide whether the shutter may appear.
        if (Application.platform == RuntimePlatform.IPhonePlayer || UnityEngine.Screen.height == 768)
        {
            iphone = true;
        }
        else
        {
            iphone = false;

        }
    }

    // Use this for initialization
    void Start()
    {
        // checkBanner runs first, so the banner objects exist in every scene that contains a
        // GameData.
        checkBanner();
        sceneRunningTime = 0;
        length = 0f;
        // startTime marks when this scene's auto-advance countdown begins; Update adds the row's
        // TIME to it.
        startTime = Time.time;

        if (!PlayerPrefs.GetInt("gender").Equals(null))
        {
            // GetInt returns 0 when no gender is saved; only the value 2 changes the voice choice
            // in setBgSprite.
            gender = PlayerPrefs.GetInt("gender");
        }

        // A bgSoundPlay object that already exists is reused instead of a second one being
        // created.
        if (GameObject.Find("bgSoundPlay"))
        {
        }
        else
        {
            GameObject temp = (GameObject)Instantiate(bgSound);
            temp.name = "bgSoundPlay";
        }

        // languageColumnShift moves the voice columns: 1 gives 5, so TOMMY 6 reads column 11; 2
        // gives 7, so column 13. Other values leave it at 0.
        if (PlayerPrefs.HasKey("lenguage"))
        {
            int language = PlayerPrefs.GetInt("lenguage");
            Debug.Log("lenguage  " + language);
            if (language == 1)
            {
                languageColumnShift = 5;
            }
            else if (language == 2)
            {
                languageColumnShift = 7;
            }
        }
        // setBgSprite runs last because it reads languageColumnShift and gender, which are set
        // above.
        setBgSprite();
    }

    int languageColumnShift;

    /// <summary>
    /// Finds the row whose SCENE column matches the loaded level name and applies it. A level that
    /// is not in sceneList changes nothing. The FxSound and DialogSound objects must exist, because
    /// their FxPlay components are fetched before the lookup.
    /// </summary>
    public void setBgSprite()
    {
        Util.print(className, "setBgSprite");
        string currentLevelName = "re";
        UIControl uiControl = GetComponent<UIControl>();
        GameObject spriteBackward = GameObject.Find("SpriteBackward");
        GameObject spriteForward = GameObject.Find("SpriteForward");
        FxPlay fxPlay = GameObject.Find("FxSound").GetComponent<FxPlay>();
        FxPlay dialogPlay = GameObject.Find("DialogSound").GetComponent<FxPlay>();


        // The running bgSoundPlay instance replaces the prefab reference, so the clip changes
        // below act on the object that is actually playing.
        if (GameObject.Find("bgSoundPlay"))
        {
            bgSound = GameObject.Find("bgSoundPlay");
        }


        currentLevelName = Application.loadedLevelName;
        for (int i = 0; i < sceneList.GetLength(0); i++)
        {
            Util.print(className, "loadedLevelName::" + currentLevelName + ":sceneList:" + sceneList[i, SCENE]);
            if (currentLevelName.Equals(sceneList[i, SCENE]))
            {
                string forward;
                string forwardScene;
                // The last row wraps forward to row 0. With two rows, i = 1 is greater than 0, so
                // forward becomes "main" and forwardScene becomes row 0's FORWARD value. On any
                // other row, forward is the next row's scene name, but forwardScene comes from the
                // current row's FORWARD column.
                if (i > (sceneList.GetLength(0) - 2))
                {
                    forward = sceneList[0, SCENE];
                    forwardScene = sceneList[0, FORWARD];
                }
                else
                {
                    forward = sceneList[i + 1, SCENE];
                    forwardScene = sceneList[i, FORWARD];
                }

                uiControl.foward = forward;
                // Back does not wrap: row 0 points back to itself.
                int tempBack = i - 1;
                if (tempBack < 0)
                {
                    tempBack = 0;
                }
                uiControl.back = sceneList[tempBack, SCENE];

                uiControl.currentName = sceneList[i, SCENE];

                // For row 1 this gives "main <-sceneslice-> main", since back is row 0 and forward
                // wraps to row 0.
                sceneInfo = sceneList[tempBack, SCENE] + " <-" + sceneList[i, SCENE] + "-> " + forward;

                if (spriteForward != null)
                {
                    TouchNext touchNext = spriteForward.GetComponent<TouchNext>();
                    touchNext.target = forward;
                    touchNext.targetTouchNext = forwardScene;
                }
                if (spriteBackward != null)
                {
                    TouchNext touchNext = spriteBackward.GetComponent<TouchNext>();
                    touchNext.target = sceneList[tempBack, SCENE];
                    // The back button's target is the previous row's scene name, while its
                    // targetTouchNext comes from the current row's BACK column.
                    touchNext.targetTouchNext = sceneList[i, BACK];
                }


                //back스프라이트 보이고 안보히는 처리			
                if (sceneList[i, BACK].Equals(""))
                {
                }
                else
                {
                    // A non-empty BACK column only ever turns the back sprite and its collider on;
                    // an empty one leaves them as the scene set them.
                    if (spriteBackward != null)
                    {
                        spriteBackward.renderer.enabled = true;
                        spriteBackward.collider.enabled = true;
                    }
                }

                //배경이미지처리
                if (sceneList[i, BGNAME].Equals(""))
                {
                    uiControl.spriteBg.renderer.enabled = false;
                }
                else
                {
                    // The name is stored in the public spriteName field; this method itself only
                    // toggles the spriteBg renderer.
                    spriteName = sceneList[i, BGNAME];
                    uiControl.spriteBg.renderer.enabled = true;


                }


                //fx사운드처리
                Util.print(className, "fsSound::" + sceneList[i, FXSOUND]);
                if (sceneList[i, FXSOUND].Equals(""))
                {

                }
                else
                {
                    fxPlay.PlayClip(sceneList[i, FXSOUND]);
                }

                //대사
                Util.print(className, "test:1:");
                // The voice column is TOMMY or SUNNY shifted by languageColumnShift. With gender
                // 2, the SUNNY clip plays unless its column is empty, in which case the TOMMY clip
                // plays; every other gender plays TOMMY. An empty TOMMY column plays nothing, even
                // if SUNNY is filled.
                if (sceneList[i, TOMMY + languageColumnShift].Equals(""))
                {

                }
                else
                {
                    if (gender != 2)
                    {
                        dialogPlay.PlayClip(sceneList[i, TOMMY + languageColumnShift]);
                    }
                    else
                    {
                        if (sceneList[i, (SUNNY + languageColumnShift)].Equals(""))
                        {
                            dialogPlay.PlayClip(sceneList[i, (TOMMY + languageColumnShift)]);
                        }
                        else
                        {
                            dialogPlay.PlayClip(sceneList[i, (SUNNY + languageColumnShift)]);
                        }
                    }



                }

                //shutter 신규에만 처리		
                Util.print(className, "test:2:");
                // Where iphone is true, a shutter is created only for rows whose SHUTTER value is
                // "1" and only if none exists yet; everywhere else, any existing one is destroyed.
                // The lookup relies on Unity naming a prefab instance with the "(Clone)" suffix.
                if (iphone)
                {
                    if (sceneList[i, SHUTTER].Equals("1") && !GameObject.Find("Shutter(Clone)"))
                    {
                        Instantiate(shutter);
                        Debug.Log(Screen.height);
                    }
                }
                else if (GameObject.Find("Shutter(Clone)"))
                {
                    Destroy(GameObject.Find("Shutter(Clone)"));

                }
                //BG사운드처리
                Util.print(className, "test:3:");
                if (!bgSound.Equals(null))
                {
                    string bgClipPath = sceneList[i, BGSOUND];

                    if (bgClipPath.Equals(""))
                    {
                    }
                    else
                    {
                        Util.print(className, "test:31:" + bgClipPath);
                        AudioClip tempClip = Resources.Load(bgClipPath) as AudioClip;
                        Util.print(className, "test:32:" + bgClipPath);
                        if (tempClip != null)
                        {
                            Util.print(className, "test:33:" + tempClip.name);
                        }
                        // The music restarts only when the loaded clip differs from the current
                        // one, so scenes sharing a BGSOUND path keep playing without a break. A
                        // path that fails to load leaves tempClip null, and the clip becomes null.
                        if (bgSound.audio.clip == null || !bgSound.audio.clip.Equals(tempClip))
                        {
                            bgSound.audio.clip = tempClip;
                            bgSound.audio.Play();
                        }
                    }

                }

                Util.print(className, "test:4:");
                //시간 초기화 
                if (sceneList[i, TIME].Equals(""))
                {
                    length = 0f;
                }
                else
                {
                    // A value of "" gives 0, which turns auto-advance off in Update; a value that
                    // is not a number makes float.Parse throw.
                    length = float.Parse(sceneList[i, TIME]);
                }
                Util.print(className, "test:5:");


            }
        }

    }

    // Update is called once per frame
    void Update()
    {

        // After length seconds, the next scene is loaded once through the forward button's target.
        // canLoadNext stops repeated loads on later frames.
        if (length > 0f)
        {
            if (Time.time > startTime + length)
            {
                if (autoLoad && canLoadNext)
                {
                    // The target is read from the forward TouchNext at the moment of loading, so
                    // it is whatever setBgSprite assigned.
                    Application.LoadLevelAsync(GameObject.Find("SpriteForward").GetComponent<TouchNext>().target);
                    canLoadNext = false;
                }

            }

        }

        //back키 확인
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape, which is also the Android back key, quits from the main scene and returns to
            // main from any other scene.
            if (Application.loadedLevelName.Equals(mainScene))
            {
                Application.Quit();
            }
            else
            {
                Application.LoadLevel(mainScene);
            }
        }
    }

    /// <summary>
    /// With autoLoad off, the scene stays until the player moves on, even when the row has a TIME
    /// value.
    /// </summary>
    public bool autoLoad = true;
    bool canLoadNext = true;

    GameObject sceneName;
    string sceneInfo;
    float sceneRunningTime;



    private int purchaseState;
    int mode;

    public GameObject adMobIOSAdapter;

    public GameObject adMobIOSManager;
    //android 추가부분 start---
    public GameObject adMobAndroidEventListener;
    public GameObject adMobAndroidBanner;
    public GameObject adMobAndroidManager;
    //android 추가부분 end---

    public void checkBanner(){
        // Each of the three objects is created from its prefab, at the prefab's own position, when
        // Find returns null for the name given here.
        GameObject eventListener = GameObject.Find("AdMobAndroidEventListener(Clone)");
        GameObject banner = GameObject.Find("AdMobAndroidBanner(Clone)");
        GameObject manager = GameObject.Find("AdMobAndroidManager");
        if(eventListener == null){
            Instantiate(adMobAndroidEventListener, adMobAndroidEventListener.transform.position, Quaternion.identity);
        }
        if(manager == null){
            Instantiate(adMobAndroidManager, adMobAndroidManager.transform.position, Quaternion.identity);
        }
        if(banner == null){
            Instantiate(adMobAndroidBanner, adMobAndroidBanner.transform.position, Quaternion.identity);
        }
    }


    public static string SCENE_NONE = "none";
    public static string SCENE_MAIN = "main";
    public static string SCENE_ALNOTIA = "selectpilo";
    /// <summary>
    /// PrevScene is static, so it keeps its value across scene loads; setPrevScene(null) stores
    /// SCENE_NONE instead of null.
    /// </summary>
    private static string PrevScene = SCENE_NONE;
    public static void setPrevScene(string sceneName)
    {
        Util.print(className, "setPrevScene():" + PrevScene + ":sceneName:" + sceneName);
        if (sceneName != null)
        {
            PrevScene = sceneName;
        }
        else
        {
            PrevScene = SCENE_NONE;
        }
    }
    public static string getPrevScene()
    {
        return PrevScene;
    }

    /** 복원시작 */
    public void restoreStart()
    {
        mode = RESTORE;
        Util.print(className, "restoreStart()");
    }

    /** 구입시작 */
    public void purchaseStart()
    {
        mode = BUY;
        Util.print(className, "purchaseStart()");
    }

    /** 복원프로세스 개시 */
    public bool startRestoreProcess()
    {
        mode = RESTORE;
        Util.print(className, "startRestoreProcess()");
        bool ret = false;//기본

        Util.print(className, "restoreCompletedTransactions():ret" + ret);
        return ret;
    }

    public bool getPurchaseFlag()
    {
       
        return purchaseFlag;
    }

    /** purchase미구입/구입완료 */
    public int getPurchaseState()
    {

        // A missing key reads as PURCHASE_NO (0); PURCHASE_YES (1) marks a completed purchase.
        purchaseState = PlayerPrefs.GetInt(PURCHASE, PURCHASE_NO);
        return purchaseState;
    }


    public bool checkPurchasePage(string pageName)
    {
        mode = BUY;
        Util.print(className, "checkPurchasePage():pageName:" + pageName);
        bool ret = false;
        if (!purchaseFlag)
        {
            Util.print(className, "purchaseFlag:" + purchaseFlag);
            return ret;
        }

        return ret;
    }


    //구입프로세스 개시
    public bool startPurchaseProcess()
    {
        Util.print(className, "startPurchaseProcess()");
        bool ret = false;
        Util.print(className, "startPurchaseProcess():ret" + ret);
        return ret;
    }

}
