/*
 * Loads and plays the main screen's voice and effect clips on one AudioSource that it adds in
 * Start. Voice clips fill a table with one row per sound id and three language columns, loaded
 * from Resources under PATH_DS. Effect clips load under PATH and are indexed by the EFFECT_
 * constants. playSound picks the column from Def.getLanguage(); playEffect stops the source first.
 */
using UnityEngine;

public class SoundMainManager : MonoBehaviour {

	private const string className = "SoundMainManager";
	
	public const int SOUND_HELLO	= 0;
	
	/// <summary>
	/// Must equal the row count of SOUND_NAME, since Start loads that many rows.
	/// </summary>
	public const int SOUND_NUM		= 1;
	
	private const string PATH 		= "sound/main/";
	private const string PATH_DS 	= "sound_dialog/";
	
	public static string[,] SOUND_NAME = new string[,]{
		{ "dmain_ts_kr", "dmain_ts_us", "dmain_ts_ch" }
	};
	
	public const int EFFECT_MAIN_ALNOTIA		= 0;
	public const int EFFECT_MAIN_PUTTY		= 1;
	public const int EFFECT_MAIN_PIPI		= 2;
	public const int EFFECT_MAIN_TOUCH		= 3;
	public const int EFFECT_SLICE_PUTTY		= 4;
	public const int EFFECT_PUTTY_DANCE		= 5;
	public const int EFFECT_PUTTY_JUMP		= 6;
	public const int EFFECT_PUTTY_FALLDOWN	= 7;
	
	/// <summary>
	/// Must equal EFFECT_NAME's length; each EFFECT_ constant is an index into it.
	/// </summary>
	public const int EFFECT_NUM				= 8;

	public static string[] EFFECT_NAME = new string[]{ 
			"main_alnotia_effect", 
			"main_putty_effect", 
			"main_pipi_effect", 
			"main_touch_effect",
			"slice_putty",
			"puttydance",
			"puttyjump",
			"puttyfalldown"
	};
	
	public AudioSource audioSource = null;
	
	public AudioClip[,] audioClips = new AudioClip[SOUND_NUM,3];
	private AudioClip[] effectClips = new AudioClip[EFFECT_NUM];
	
	
	
	public void init(){
		Util.print (className, "init()");

	}
		
	// Use this for initialization
	void Awake () {
		Util.print (className, "Awake()");
	}
	
	void Start () {
		Util.print (className, "Start()");
		
		audioSource = gameObject.AddComponent("AudioSource") as AudioSource;
		audioSource.playOnAwake = false;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		
		Util.print (className, "audioclips::"+audioClips.Length + ":SOUND_NAME:"+SOUND_NAME.Length);
		for(int i=0; i<SOUND_NUM; i++){
			for(int j=0; j<3; j++){
				// Resources.Load with as AudioClip leaves null for a missing or non-audio asset.
				audioClips[i,j] = Resources.Load (PATH_DS+SOUND_NAME[i,j]) as AudioClip;
				Util.print (className, "path::" + PATH_DS + SOUND_NAME[i,j]);
			}
		}
		
		Util.print (className, "effectclips::"+effectClips.Length + ":EFFECT_NAME:"+EFFECT_NAME.Length);
		for(int i=0; i<EFFECT_NUM; i++){
			effectClips[i] = Resources.Load (PATH+EFFECT_NAME[i]) as AudioClip;
			Util.print (className, "path::" + PATH + EFFECT_NAME[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void playSound(int soundID ){
		// The language value is used as the column index, so it must be 0, 1 or 2.
		audioSource.PlayOneShot(audioClips[soundID,Def.getLanguage()]);
	}	
	
	public void playEffect(int effectID ){
		//1번만 재생해서 일단 다른 사운드는 정지 시킨다.
		audioSource.Stop ();
		Util.print (className, "playEffect::"+effectID);
		audioSource.PlayOneShot (effectClips[effectID]);
	}
}
