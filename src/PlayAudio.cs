/*
 * Plays audio clips by index. Index 0 is a greeting chosen by the language read at Start: sound[0]
 * for Korean, soundHello[0] for USA and soundHello[1] for China, with nothing played for any other
 * language. Other indices play sound[index].
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {

	public GameObject[] soundHello;
	public GameObject[] sound;

	private int lang;

	// Use this for initialization
	void Start () {
		lang = Def.getLanguage();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void PlayClipIs(int _idx){
		if(_idx == 0){
			switch (lang) {
			case Def.LANG_KOREA:
				if (sound[_idx].audio.clip != null) {
					sound [_idx].audio.Play ();
				}
				break;
			case Def.LANG_USA:
				if (soundHello[0].audio.clip != null) {
					soundHello [0].audio.Play ();
				}
				break;
			case Def.LANG_CHINA:
				if (soundHello[1].audio.clip != null) {
					soundHello [1].audio.Play ();
				}
				break;
			}
		}else{
			if (sound[_idx].audio.clip != null) {
				sound [_idx].audio.Play ();
			}
		}
	}
}
