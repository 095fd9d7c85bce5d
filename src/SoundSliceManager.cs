using UnityEngine;

/// <summary>
/// Loads every slice voice, effect and category word clip once in Start, and plays them through one
/// AudioSource created at runtime.
/// </summary>
public class SoundSliceManager : MonoBehaviour{
	const string className = "SoundSliceMananager";
	
	/** sound id */
	public const int SOUND_KIWI                = 0;       /** 키위 */
    public const int SOUND_ORANGE              = 1;       /** 오렌지 */
    public const int SOUND_APPLE               = 2;       /** 사과 */
    public const int SOUND_BANANA              = 3;       /** 바나나 */
    public const int SOUND_STRAWBERRIES        = 4;       /** 딸기 */
    public const int SOUND_START               = 5;       /** Slice fruit shoot fruit */
    public const int SOUND_CLEAR               = 6;       /** 3 Stage complete! F higher! */
    /// <summary>
    /// Sizes the first dimension of audioClips and bounds the loading loop in Start: one row for
    /// each row of SOUND_NAME.
    /// </summary>
    public const int SOUND_NUM                 = 7;       /** 사운드 개수 */

    /** resource path */
    const string PATH                          = "sound/slice/";
    /// <summary>
    /// Rows from index 5 on (start and clear) load from this folder instead of PATH. The
    /// i &gt;= SOUND_START test in Start depends on that row order.
    /// </summary>
    const string PATH_DS                       = "sound_dialog/";

    /** sound name */
    public static string[,] SOUND_NAME = { {"kiwi_kr",                "kiwi_us",               "kiwi_ch"},
                                           {"orange_kr",              "orange_us",             "orange_ch"},
                                           {"apple_kr",               "apple_us",              "apple_ch"},
                                           {"banana_kr",              "banana_us",             "banana_ch"},
                                           {"strawberries_kr",        "strawberries_us",       "strawberries_ch"},
                                           {"d02_05_start_kr",      "d02_05_start_us",     "d02_05_start_ch"},
                                           {"d02_05_clear_kr",      "d02_05_clear_us",     "d02_05_clear_ch"}}; 
	
	
	/** effect id */
	public const int EFFECT_LETSGO           = 0;       /** effect :: Slice fruit opening short voice*/
    public const int EFFECT_SHOOT            = 1;       /** effect :: Slice fruit shoot sound */
	public const int EFFECT_CLEAR            = 2;       /** effect :: Slice fruit clear sound */
    public const int EFFECT_SHOOT_AB         = 3;       /** effect :: Slice fruit apple banana shoot sound */
    public const int EFFECT_SHOOT_K          = 4;       /** effect :: Slice fruit kiwi shoot sound */
    public const int EFFECT_SHOOT_SO         = 5;       /** effect :: Slice fruit strawberries orange shoot sound */
    public const int EFFECT_POOP             = 6;       /** effect :: Throw poop!! */
    public const int EFFECT_TOUCH            = 7;       /** effect :: touch sound */
    public const int EFFECT_MINUS_LIFE       = 8;       /** effect :: -1 Level */
    public const int EFFECT_HIGH_SCORE       = 9;       /** effect :: 's F higher! */
    public const int EFFECT_READY_SET_GO     = 10;      /** effect :: ready Set Go! */
    public const int EFFECT_123GO            = 11;      /** effect :: 123 Go! */
    public const int EFFECT_LETSGO_VOICE     = 12;      /** effect :: let's go! */
    public const int EFFECT_GAMEOVER         = 13;      /** effect :: game over */
    public const int EFFECT_BYEBYE           = 14;      /** effect :: byebye! */
    public const int EFFECT_EXCELLENT        = 15;      /** effect :: excellent */
    public const int EFFECT_GOOD             = 16;      /** effect :: good */
    public const int EFFECT_OHYES1           = 17;      /** effect :: oh yes1 */
    public const int EFFECT_OHYES2           = 18;      /** effect :: oh yes2 */
    public const int EFFECT_OOPS             = 19;      /** effect :: oops */
    public const int EFFECT_YE               = 20;      /** effect :: ye */
    public const int EFFECT_YES1             = 21;      /** effect :: yes1 */
    public const int EFFECT_YES2             = 22;      /** effect :: yes2 */
    public const int EFFECT_THROW            = 23;      /** effect :: throw */
    public const int EFFECT_THROWPOOP        = 24;      /** effect :: throw poop */
    public const int EFFECT_POOP2            = 25;      /** effect :: poop2 */
    public const int EFFECT_THROWPOOP2       = 26;      /** effect :: throw poop2 */
    /// <summary>
    /// Must equal the number of entries in EFFECT_NAME, which is 27 here. Start reads
    /// EFFECT_NAME[i] for every i below this value.
    /// </summary>
    public const int EFFECT_NUM              = 27;      /** 효과음 개수 */
    
    /** effect name */
    public static string[] EFFECT_NAME = { "letsgo",                    "shoot",             "clear", 
                                            "apple_banana_shoot",       "kiwi_shoot",        "strawberries_orange_shoot",
                                            "poop",                     "touch",
                                            "minus_life",               "highscore",         "readysetgo",        "123go",    "letsgovoice", 
                                            "gameover",                 "byebye",            "excellent",         "good",     "ohyes1",      "ohyes2", 
                                            "oops",                     "ye",                "yes1",              "yes2",
                                            "throw",                    "throwpoop",          
                                            "poop2",                    "throwpoop2"};
	
	public AudioSource audioSource;
    /// <summary>
    /// The second dimension of 3 holds one clip per language column of SOUND_NAME: kr, us, ch.
    /// </summary>
    public AudioClip[,] audioClips = new AudioClip[SOUND_NUM,Def.LANG_NUM];
    AudioClip[] effectClips = new AudioClip[EFFECT_NUM];
    
    /// <summary>
    /// One clip for each name of the matching Name*.NAME array: fruit 18, vegetable 20, color 11,
    /// shape 11, numbers 20 and alphabet 26.
    /// </summary>
    AudioClip[] fruitClips      = new AudioClip[NameFruit.NAME.Length];
    AudioClip[] vegetableClips  = new AudioClip[NameVegetables.NAME.Length];
    AudioClip[] colorClips      = new AudioClip[NameColor.NAME.Length];
    AudioClip[] shapeClips      = new AudioClip[NameShape.NAME.Length];
    AudioClip[] numbersClips    = new AudioClip[NameNumbers.NAME.Length];
    AudioClip[] alphabetClips   = new AudioClip[NameAlphabet.NAME.Length];
    
    /** 초기화 */
    public void init() {
        Util.print(className, "init()");
    }
    
    void Awake() {
        Util.print(className, "Awake()");
    }
    
	void Start () {
        Util.print(className, "Start()");
        // The AudioSource is created here and not in Awake, so playSound or playEffect called
        // before Start runs finds audioSource null.
        audioSource = gameObject.AddComponent("AudioSource") as AudioSource;
        audioSource.playOnAwake = false;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        
        Util.print(className, "audioclips::" + audioClips.Length + ":SOUND_NAME:" + SOUND_NAME.Length);
	    /** 사운드를 로드한다 */
	    for(int i = 0; i < SOUND_NUM; i++) {
	        for(int j = 0; j < Def.LANG_NUM; j++) {
                // Rows 5 and 6 (SOUND_START, SOUND_CLEAR) are dialog clips stored under PATH_DS.
                // Adding rows means keeping them after the fruit rows.
                if(i >= SOUND_START) {
                    audioClips[i,j] = Resources.Load(PATH_DS + SOUND_NAME[i,j]) as AudioClip;
                    Util.print(className, "path::" + PATH_DS + SOUND_NAME[i,j]);
                } else {
                    audioClips[i,j] = Resources.Load(PATH + SOUND_NAME[i,j]) as AudioClip;
                    Util.print(className, "path::" + PATH + SOUND_NAME[i,j]);
                }
	        }
	    }
	    
	    Util.print(className, "effectclips::" + effectClips.Length + ":EFFECT_NAME:" + EFFECT_NAME.Length);
	    /** 효과음을 로드한다 */
        for(int i = 0; i < EFFECT_NUM; i++) {
            // Resources.Load returns null for a missing asset, and the "as AudioClip" cast also
            // gives null. A bad name only shows up later, when the clip is played.
            effectClips[i] = Resources.Load(PATH + EFFECT_NAME[i]) as AudioClip;
            Util.print(className, "path::" + PATH + EFFECT_NAME[i]);
	    }
	    
	    /** 과일 이름을 로드한다 */
        for(int i = 0; i < NameFruit.NAME.Length; i++) {
            fruitClips[i] = Resources.Load("sound/slice_fruit/" + NameFruit.NAME[i]) as AudioClip;
	    }
	    /** 야채 이름을 로드한다 */
	    for(int i = 0; i < NameVegetables.NAME.Length; i++) {
	        vegetableClips[i] = Resources.Load("sound/slice_vegetable/" + NameVegetables.NAME[i]) as AudioClip;
	    }
	    
	    /** 색깔 이름을 로드한다 */
	    for(int i = 0; i < NameColor.NAME.Length; i++) {
	        colorClips[i] = Resources.Load("sound/slice_color/" + NameColor.NAME[i]) as AudioClip;
	    }
	    
	    /** 도형 이름을 로드한다 */
	    for(int i = 0; i < NameShape.NAME.Length; i++) {
	        shapeClips[i] = Resources.Load("sound/slice_shape/" + NameShape.NAME[i]) as AudioClip;
	    }
	    
	    /** 숫자 이름을 로드한다 */
        for(int i = 0; i < NameNumbers.NAME.Length; i++) {
            numbersClips[i] = Resources.Load("sound/slice_numbers/" + NameNumbers.NAME[i]) as AudioClip;
        }

	    /** 알파벳 이름을 로드한다 */
        for(int i = 0; i < NameAlphabet.NAME.Length; i++) {
            alphabetClips[i] = Resources.Load("sound/slice_alphabet/" + NameAlphabet.NAME[i]) as AudioClip;
        }
	}
    
	void Update () {
	}
	
    /** 사운드를 출력 */
    public void playSound(int soundID) {
        // Def.getLanguage() is used directly as the column index, so it has to return 0, 1 or 2.
        audioSource.PlayOneShot(audioClips[soundID, Def.getLanguage()]);
    }
    
	/** 사운드를 출력 */
    public void playSound(int category, int soundID) {
        // Category numbers 0 to 5 map to fruit, vegetable, color, shape, numbers and alphabet. Any
        // other value plays nothing. soundID must be below that category's array length.
        switch(category) {
            case 0:
                audioSource.PlayOneShot(fruitClips[soundID]);
                break;
            case 1:
                audioSource.PlayOneShot(vegetableClips[soundID]);
                break;
            case 2:
                audioSource.PlayOneShot(colorClips[soundID]);
                break;
            case 3:
                audioSource.PlayOneShot(shapeClips[soundID]);
                break;
            case 4:
                audioSource.PlayOneShot(numbersClips[soundID]);
                break;
            case 5:
                audioSource.PlayOneShot(alphabetClips[soundID]);
                break;
        }
    }

    /** 효과음을 출력 */
    public void playEffect(int effectID) {
        Util.print(className, "playEffect::" + effectID);
        // effectID must be in the range 0 to EFFECT_NUM - 1.
        audioSource.PlayOneShot(effectClips[effectID]);
    }
}
